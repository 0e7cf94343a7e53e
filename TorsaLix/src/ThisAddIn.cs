/*
 * Connects the add-in to Excel: startup builds one controller over the application, routes
 * workbook activation, saving, closing, cell edits, selection changes and sheet deletion to it,
 * and starts a listener whose window changes refresh the controller's menu status. Shutdown stops
 * that listener before calling the controller's RemoveJobLink.
 */
using System;
using TorsaLix.Controllers;
using TorsaLix.Helpers;
using Excel = Microsoft.Office.Interop.Excel;

namespace TorsaLix
{
    public partial class ThisAddIn
    {
        private ThisAddInController Controller { get; set; }

        private WindowsEventListeners WindowListeners { get; set; }

        /// <summary>
        /// Creates the add-in's controller and hands Excel's events to it.
        /// </summary>
        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            // The controller has to exist before the next subscription, which binds
            // Controller.Activate to this instance when subscribing; the lambdas below read the
            // property only when their event fires.
            Controller = new ThisAddInController(Application);
            Application.WorkbookActivate += Controller.Activate;
            Application.WorkbookBeforeSave += (Excel.Workbook wb, bool saveAsUi, ref bool cancel) => Controller.SaveLinkedData(wb);
            Application.WorkbookAfterSave += (wb, success) => Controller.Save();
            Application.WorkbookBeforeClose += (Excel.Workbook wb, ref bool cancel) => Controller.WorkbookBeforeClose(wb, cancel);
            Application.SheetChange += (sh, target) => Controller.SheetChange((Excel.Worksheet)sh, target);
            // Only the cut-or-copy state at that moment is passed on; the sheet and range are
            // dropped.
            Application.SheetSelectionChange += (sh, target) => Controller.SelectionChange(Application.CutCopyMode);
            Application.SheetBeforeDelete += sh => Controller.SheetBeforeDelete((Excel.Worksheet)sh);

            WindowListeners = new WindowsEventListeners();
            WindowListeners.ActiveWindowChanged += (s, args) => Controller.EnableMenuStatus();
            WindowListeners.StartListeningForWindowChanges();
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            WindowListeners.StopListeningForWindowChanges();
            Controller.RemoveJobLink();
        }

        private void InternalStartup()
        {
            Startup += ThisAddIn_Startup;
            Shutdown += ThisAddIn_Shutdown;
        }
    }
}
