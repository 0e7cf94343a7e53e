/*
 * Command-line entry point: given the argument "ExcelImport", it asks for a workbook, shows a
 * progress form and runs a file path import on a worker thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace ExcelImport
{
    public static class Program
    {
        private const string ExcelImport = "ExcelImport";

        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // With no argument there is nothing to do, so the process ends without opening any
            // window.
            if (args.Length == 0)
                return;

            var action = args[0];
            // Created before the action runs so that ShowProgressPanel and the import thread use
            // this one instance.
            ProgressForm = new ProgressForm();
            RunTemplateDialogExplorer(action);
        }

        private static ProgressForm ProgressForm { get; set; }

        private static void ShowProgressPanel()
        {
            ProgressForm.BringToFront();
            ProgressForm.Visible = true;
        }

        private static void RunTemplateDialogExplorer(string action)
        {
            // ExcelImport is the only action handled; any other value matches no case and Main
            // returns.
            switch (action)
            {
                case ExcelImport:
                    var dialog = new OpenFileDialog();
                    var dialogResult = dialog.ShowDialog();
                    // A cancelled dialog gives an empty path, which ends the run before the
                    // progress form is shown.
                    var filePath = dialogResult == DialogResult.OK ? dialog.FileName : string.Empty;
                    if (string.IsNullOrEmpty(filePath))
                        return;

                    ShowProgressPanel();
                    // The import runs on a worker thread; the UI thread keeps handling the progress
                    // form's messages until it ends, after which the progress form is closed.
                    var importThread = new Thread(() =>
                    {
                        var importService = new ImportService(filePath);
                        importService.ImportToObvaVo(ProgressForm);
                    });
                    importThread.Start();
                    // Each round waits at most 50 ms for the thread, so pending messages are
                    // handled about twenty times a second.
                    while (!importThread.Join(50))
                        Application.DoEvents();
                    // Closed only after Join returns true, once the worker thread has ended.
                    ProgressForm.Close();
                    break;
            }
        }
    }
}
