/*
 * Subclasses AxHost only to reach its protected static picture conversion, turning a
 * System.Drawing image into the OLE picture that Office buttons take.
 */
using System.Windows.Forms;

namespace TorsaLix.Helpers
{
    public class IconHelper : AxHost
    {
        public IconHelper() : base(string.Empty) { }

        public static stdole.IPictureDisp GetIPictureDispFromImage(System.Drawing.Image image)
        {
            return (stdole.IPictureDisp)GetIPictureDispFromPicture(image);
        }
    }
}
