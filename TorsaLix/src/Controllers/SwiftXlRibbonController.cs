/*
 * Connects the ribbon's commands to the context-menu controller and the Excel service, and keeps
 * the ribbon's look in step with the connection state. The constructor registers this instance on
 * the global ribbon and subscribes to the menu controller's property changes. A change to
 * IsConnected swaps the connect button's image and label and the group label, then recomputes
 * which buttons are enabled. Most commands forward unchanged to the menu controller. Export checks
 * that the workbook is saved and that the process is running before it imports.
 */
namespace TorsaLix.Controllers
{
    using ExcelConnectService;
    using ExcelImport;
    using PsService;
    using TorsaLix.Constants;
    using TorsaLix.Properties;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;

    public partial class SwiftXlRibbonController
    {
        public SwiftXlRibbonController(ObvavoService psService, ExcelService excelService, ExcelContextMenuController menuController)
        {
            MenuController = menuController;
            PsService = psService;
            ExcelService = excelService;
            Globals.Ribbons.SwiftXLRibbon.RibbonController = this;
            // Any code that sets MenuController.IsConnected, not just this class, ends up
            // refreshing the ribbon through this subscription.
            MenuController.PropertyChanged += MenuController_PropertyChanged;
        }

        private ExcelContextMenuController MenuController { get; }

        private ObvavoService PsService { get; }

        private ExcelService ExcelService { get; }

        /// <summary>
        /// Read from Globals on every access rather than cached, so it always reflects the current
        /// ribbon instance.
        /// </summary>
        private static SwiftXlRibbon Ribbon
        {
            get
            {
                return Globals.Ribbons.SwiftXLRibbon;
            }
        }

        private void MenuController_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsConnected matters here; other property names leave the ribbon untouched.
            if (e.PropertyName == "IsConnected")
            {
                if (MenuController.IsConnected)
                {
                    Ribbon.ConnectButton.Image = Resources.OnOffRed32;
                    Ribbon.ConnectButton.Label = Resources.Disconnect;
                    Ribbon.ObvaVo.Label = RibbonConstants.RibbonLabelConnected;
                }
                else
                {
                    Ribbon.ConnectButton.Image = Resources.OnOffGreen32;
                    Ribbon.ConnectButton.Label = Resources.Connect;
                    Ribbon.ObvaVo.Label = RibbonConstants.RibbonLabelDisconnected;
                }

                // Button states are refreshed after the labels, using the menu controller's
                // connection flag.
                Ribbon.SetRibbonButtons(
                    ExcelService.IsExcelWorkbookTemplate,
                    ExcelService.ActiveCellHasToken,
                    MenuController.IsConnected,
                    ExcelService.WorkbookHasLinkedData);
            }
        }

        public void UpdateRibbonButtons()
        {
            // Unlike the change handler, this takes the connection flag from the service rather
            // than from the menu controller.
            Ribbon.SetRibbonButtons(
                ExcelService.IsExcelWorkbookTemplate,
                ExcelService.ActiveCellHasToken,
                PsService.IsConnected,
                ExcelService.WorkbookHasLinkedData);
        }

        public void Connect()
        {
            // This only flips the flag; the image and label update comes from the PropertyChanged
            // subscription made in the constructor.
            MenuController.IsConnected = !MenuController.IsConnected;
        }

        public void Unlink()
        {
            MenuController.UnlinkJobFromWorkbook();
        }

        public void DigitizeObvaVoItem(string itemType)
        {
            MenuController.DigitizeObvaVoItem(itemType);
        }

        public void ContinueWithObvaVoItem()
        {
            MenuController.ContinueWithObvaVoItem();
        }

        public void GoToPage()
        {
            MenuController.GoToPage();
        }

        public void SelectExistingItem()
        {
            MenuController.SelectExistingItem();
        }

        public void ExportTemplateToObvavo()
        {
            // Any pending copy or cut is cancelled first, even when one of the checks below then
            // stops the export.
            ExcelService.CancelCopyCutOperation();

            // A path that is not rooted, such as a bare workbook name with no drive or directory,
            // is taken to mean the workbook was never saved.
            if (!Path.IsPathRooted(ExcelService.WorkbookPath))
            {
                MessageBox.Show(
                    "Please save your workbook before exporting to ObvaVo",
                    "Unsaved Workbook",
                    MessageBoxButtons.OK);

                return;
            }

            if (PsService.IsObvaVoProcessRunning)
            {
                // The using block disposes the importer after Import returns or throws.
                using (var excelImport = new ExcelImport(ExcelService, PsService))
                {
                    excelImport.Import();
                }
            }
            else
            {
                MessageBox.Show(Resources.CouldNotConnectToPs, Resources.PsConnectionFailure, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public void DisableButtons()
        {
            Ribbon.DisableButtons();
        }
    }
}
