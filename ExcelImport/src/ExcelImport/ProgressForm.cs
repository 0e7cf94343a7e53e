/*
 * Builds a fixed, screen-centred window with a looping marquee bar under a centred label while the
 * import runs; it tracks no actual progress.
 */
using System.Windows.Forms;

namespace ExcelImport
{
    /// <summary>
    /// The small window that shows while the import runs.
    /// </summary>
    public class ProgressForm : Form
    {
        public ProgressForm()
        {
            Text = "ObvaVo Import";
            ClientSize = new System.Drawing.Size(300, 70);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            // Marquee style animates on its own without a Value, so nothing has to update it
            // during the import.
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Bottom });
            Controls.Add(new Label { Text = "Importing the workbook into ObvaVo...", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
        }
    }
}
