/*
 * Hosts the add-in the way a test sees it: an Excel Application is made, and ThisAddIn is built on
 * an ApplicationFactory around it and loaded. The session then reaches the single ribbon, its
 * buttons by label, the Cell context menu popup tagged "ObvaVo Takeoff", cells of the active
 * sheet, and the active workbook's custom properties and stored links. Dispose unloads the add-in
 * and then, through reflection on non-public members, disconnects the controller's ObvaVo service.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Ribbon;
using PsService;
using PsTokenService;
using TorsaLix.Controllers;
using TorsaLix;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    /// <summary>
    /// Excel (the stand-in) with the add-in loaded as Excel loads it, and what a user does there.
    /// </summary>
    public sealed class AddInSession : IDisposable
    {
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        public AddInSession()
        {
            // Excel's property initializer runs before this constructor body, so the factory wraps
            // the session's Application, not null.
            AddIn = new ThisAddIn(new ApplicationFactory(Excel), null);
            AddIn.Load();
        }

        public Excel.Application Excel { get; } = new Excel.Application();

        public ThisAddIn AddIn { get; }

        /// <summary>
        /// Single throws unless the add-in made exactly one ribbon.
        /// </summary>
        public RibbonBase Ribbon => (RibbonBase)AddIn.Ribbons.Single();

        /// <summary>
        /// Throws when no button, or more than one, has the label, so a relabelled button fails the
        /// lookup.
        /// </summary>
        public RibbonButton Button(string label) => Ribbon.Buttons.Single(b => b.Label == label);

        public void Click(string label) => Button(label).PerformClick();

        public CommandBarPopup Menu => (CommandBarPopup)Excel.CommandBars["Cell"].FindControl(Tag: "ObvaVo Takeoff", Recursive: true);

        public CommandBarButton MenuButton(string caption) => Menu.Controls.Cast<CommandBarButton>().Single(b => b.Caption == caption);

        public Excel.Range Cell(string address) => Excel.ActiveSheet.Range[address];

        public Excel.Range Select(string address)
        {
            Cell(address).Select();
            return Cell(address);
        }

        public string DocumentProperty(string name) => DocumentProperty(Excel.ActiveWorkbook, name);

        /// <summary>
        /// Gives null when the workbook has no custom property of that name.
        /// </summary>
        private static string DocumentProperty(Excel.Workbook workbook, string name) =>
            ((DocumentProperties)workbook.CustomDocumentProperties).Cast<DocumentProperty>().FirstOrDefault(p => p.Name == name)?.Value;

        /// <summary>The links the active workbook holds.</summary>
        public SwiftTokens SavedLinks => LinksIn(Excel.ActiveWorkbook);

        /// <summary>The links a workbook holds.</summary>
        public static SwiftTokens LinksIn(Excel.Workbook workbook) =>
            SwiftTokens.FromXml(workbook.CustomXMLParts.SelectByID(DocumentProperty(workbook, "LinkedDataId"))?.XML);

        /// <summary>The user switching windows: user32's stand-in calls the foreground hook back.</summary>
        [DllImport("user32.dll")]
        public static extern void ForegroundChanged();

        /// <summary>Excel shuts down; its process ends, and the add-in's ObvaVo connection with it.</summary>
        public void Dispose()
        {
            AddIn.Unload();
            // Controller on ThisAddIn and PsService on ThisAddInController are non-public, so they
            // are read with Hidden; a renamed member makes GetProperty return null and this
            // throws.
            var controller = typeof(ThisAddIn).GetProperty("Controller", Hidden).GetValue(AddIn);
            ((ObvavoService)typeof(ThisAddInController).GetProperty("PsService", Hidden).GetValue(controller)).Disconnect();
        }
    }
}
