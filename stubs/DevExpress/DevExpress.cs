// Stand-in for DevExpress (a Windows Forms control library that can't be had here): thin
// subclasses of the Windows Forms controls, with the members that the add-in's forms set.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public enum ImageAlignToText { None, LeftCenter, RightCenter, TopCenter, BottomCenter }

    public class LookAndFeelOptions
    {
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
    }

    public class ImageOptions
    {
        public Image Image { get; set; }
        public int ImageIndex { get; set; }
        public ImageAlignToText ImageToTextAlignment { get; set; }
        public int ImageToTextIndent { get; set; }
    }

    /// <summary>
    /// The image and look-and-feel settings are only stored here and never drawn, unlike
    /// DevExpress, whose button paints ImageOptions.Image beside its text in the chosen skin.
    /// </summary>
    public class SimpleButton : Button
    {
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public LookAndFeelOptions LookAndFeel { get; } = new LookAndFeelOptions();
    }

    public class ListBoxControl : ListBox, ISupportInitialize
    {
        public LookAndFeelOptions LookAndFeel { get; } = new LookAndFeelOptions();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public LookAndFeelOptions LookAndFeel { get; } = new LookAndFeelOptions();
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraPrinting.Native
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> items, System.Action<T> action)
        {
            foreach (var item in items) action(item);
        }
    }
}
