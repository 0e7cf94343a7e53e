/*
 * Brings the ObvaVo window to the front through the Win32 SetForegroundWindow call. Also converts
 * colors between .NET Color values and integer or hex-string forms.
 */
using System.Runtime.InteropServices;
using System;
using ObvaVo9;
using System.Drawing;

namespace PsService.Helpers
{
    public static class PsServiceHelper
    {
        [DllImport("USER32.DLL")]
        private static extern bool SetForegroundWindow(IntPtr handle);

        public static void BringObvavoToFront(this ObvaVo obvavo)
        {
            SetForegroundWindow(new IntPtr(obvavo.Handle()));
        }

        public static string ToDelphiColor(this Color color)
        {
            var red = color.R.ToString("X2");
            var green = color.G.ToString("X2");
            var blue = color.B.ToString("X2");
            // Hex digits go in blue-green-red order, so R=0x12, G=0x34, B=0x56 gives "563412",
            // which is returned as "5649426".
            return Convert.ToString(Convert.ToInt32(blue + green + red, 16));
        }


        public static string GetHex(this ObvavoService service, int color)
        {
            var conv = Color.FromArgb(color);
            // Alpha is dropped and the output is RRGGBB.
            return conv.R.ToString("X2") + conv.G.ToString("X2") + conv.B.ToString("X2");
        }
    }
}
