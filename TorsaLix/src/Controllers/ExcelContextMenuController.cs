/*
 * Drives a takeoff/designer popup in Excel's context menus, linking worksheet cells to items in a
 * separate ObvaVo job through tokens held in STokens. Connection starts by assigning IsConnected,
 * which runs ConnectServices. That method checks the workbook's job guid, validates the running
 * process and open job, loads comments, and finally sets which buttons are shown and enabled. Each
 * menu action first clears any copy or cut selection. The actions then create, select, continue or
 * unlink tokens through ObvavoService and ExcelService, and often bring one window or the other to
 * the front. The row and column deletion flags are static, so every instance shares them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.XtraPrinting.Native;
using ExcelConnectService;
using ExcelImport;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using PsService;
using PsService.Annotations;
using PsService.Models;
using TorsaLix.Forms;
using TorsaLix.Helpers;
using TorsaLix.Menus;
using TorsaLix.Properties;
using PsTokenService;
using Application = Microsoft.Office.Interop.Excel.Application;
using DialogResult = System.Windows.Forms.DialogResult;

namespace TorsaLix.Controllers
{
    public partial class ExcelContextMenuController : INotifyPropertyChanged
    {
        private bool _contextMenuConnected;

        private bool _isConnected;

        /// <summary>
        /// Static, like _isRowDeleted, so the flag is shared across all controller instances rather
        /// than per workbook.
        /// </summary>
        private static bool _isColumnDeleted;

        private static bool _isRowDeleted;
        public ExcelContextMenuController(ObvavoService psService, ExcelService excelService)
        {
            ObvavoService = psService;
            ExcelService = excelService;

            // The view receives this controller and is not kept in a field; button state is set
            // only after it has been built.
            new ViewExcelContextMenu(this);
            SetParentEnabledButton();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Finds the button by its Tag rather than by caption, because the caption flips between
        /// connect and disconnect text; yields null when no button carries the tag.
        /// </summary>
        private CommandBarButton ConnectBtn => ((CommandBarPopup) TakeoffPopup).Controls.Cast<CommandBarButton>()
            .FirstOrDefault(btn => btn.Tag == "Connect");

        private CommandBarButton UnlinkBtn => ((CommandBarPopup) TakeoffPopup).Controls.Cast<CommandBarButton>()
            .FirstOrDefault(btn => btn.Tag == "UnlinkJob");

        private ObvavoService ObvavoService { get; }

        private ExcelService ExcelService { get; }

        [UsedImplicitly] private ImportService ImportService { get; set; }

        public bool IsConnected
        {
            get { return _isConnected; }
            // Every assignment, even of an unchanged value, runs ConnectServices before
            // PropertyChanged is raised. ConnectServices itself assigns false on failure, which
            // re-enters this setter and takes its disconnect branch.
            set
            {
                _isConnected = value;
                ConnectServices();
                OnPropertyChanged();
            }
        }

        public bool IsDeletingCell { get; set; }

        public bool ContextMenuConnected
        {
            get { return _contextMenuConnected; }
            set
            {
                _contextMenuConnected = value;
                OnPropertyChanged();
            }
        }

        public bool IsWorkbookTemplate => ExcelService.IsExcelWorkbookTemplate;

        private SwiftTokens STokens => ExcelService.Comments;

        private CommandBarControl TakeoffPopup =>
            ExcelService.FindControl(Resources.ObvavoTakeoff);

        public CommandBar ContextMenu => ExcelService.ContextMenu;
        public CommandBar RowCommandBar => ExcelService.RowContextMenu;
        public CommandBar ColumnCommandBar => ExcelService.ColumnContextMenu;

        public void SetParentEnabledButton()
        {
            // Nothing to configure until both the popup and an active sheet exist.
            if (TakeoffPopup == null || ExcelService.ActiveWorkSheet == null)
            {
                return;
            }
            EnableButtons(IsConnected, ExcelService.ActiveCellHasToken);
            // Draws a group separator above the popup in the Office command bar.
            TakeoffPopup.BeginGroup = true;
        }

        private void EnableTemplateButtons(bool enabled)
        {
            var c = (CommandBarPopup) TakeoffPopup;
            c.Caption = Resources.ObvaVoTemplateDefinition;
            c.Controls.Cast<CommandBarButton>().ForEach(x =>
            {
                // Template mode rewrites captions from Takeoff to Designer; EnableTakeoffButtons
                // applies the reverse replacement, so toggling between modes keeps captions
                // consistent.
                x.Caption = x.Caption.Replace("Takeoff", "Designer");
                // These four actions apply only to linked takeoff jobs, so they are hidden in a
                // template workbook.
                if (x.Tag == "ContinueWith" ||
                    x.Tag == "Connect" ||
                    x.Tag == "SelectExistingItem" ||
                    x.Tag == "GoToPage")
                {
                    x.Visible = false;
                    x.Enabled = false;
                }

                x.Enabled = enabled;
            });
        }

        public void UnlinkJobFromWorkbook()
        {
            // Clears a pending copy or cut marquee before the modal dialogs appear.
            if (ExcelService.IsCopying || ExcelService.IsCutting)
            {
                ExcelService.ClearSelection(true);
            }
            var result = MessageBox.Show(Resources.UnlinkWbFromJob, "Linked Job", MessageBoxButtons.YesNo,
                MessageBoxIcon.Exclamation);
            // Asks a second confirmation only after a Yes. Either No leaves result as No, so both
            // prompts must be confirmed before anything is removed.
            result = result == DialogResult.Yes
                ? MessageBox.Show(Resources.AreYouSure, "Are you sure?", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation)
                : result;
            if (result == DialogResult.No)
            {
                return;
            }
            // Removes each token's comment from its ObvaVo item before the local list is cleared,
            // while the paths and guids are still available.
            foreach (var t in STokens.Tokens)
            {
                ObvavoService.RemoveCommentFromItem(t.Path, t.TokenGuid);
            }
            STokens.Tokens.Clear();
            SetConnectButtonValue(false);
            EnableButtons(false, false);
            ExcelService.LinkedDataId = string.Empty;
            ExcelService.LinkedObvaVoPath = string.Empty;
            ExcelService.LinkedObvavoJobName = string.Empty;
            // Persists the emptied job name and path so that the link does not return when the
            // workbook is reopened.
            ExcelService.SaveLinkedData(ExcelService.LinkedObvavoJobName, ExcelService.LinkedObvaVoPath);
            ObvavoService.RemoveActiveWbId();
            ObvavoService.IsConnected = false;
        }

        private void EnableTakeoffButtons(bool enabled, bool continueWithVisible)
        {
            var c = (CommandBarPopup) TakeoffPopup;
            c.Caption = Resources.ObvaVoTakeoffDigitizerItems;
            c.Controls.Cast<CommandBarButton>().ForEach(x =>
            {
                x.Caption = x.Caption.Replace("Designer", "Takeoff");
                // The buttons are matched by Tag. ContinueWith is shown only when
                // continueWithVisible is true, i.e. when the active cell has a token. GoToPage is
                // always shown but is enabled by that same flag.
                switch (x.Tag)
                {
                    case "ContinueWith":
                    {
                        x.Visible = continueWithVisible;
                        x.Enabled = enabled;
                        break;
                    }
                    case "GoToPage":
                    {
                        x.Visible = true;
                        x.Enabled = continueWithVisible;
                        break;
                    }
                    case "SelectExistingItem":
                    {
                        x.Visible = true;
                        x.Enabled = enabled;
                        break;
                    }
                    // The Connect button is left untouched here and is handled as a whole by
                    // SetConnectButtonValue after the loop.
                    case "Connect":
                        break;
                    default:
                    {
                        x.Enabled = enabled;
                        break;
                    }
                }
            });
            SetConnectButtonValue(enabled);
        }

        private void SetConnectButtonValues(string caption, string tag, Image picture, bool visible = true,
            bool enabled = true, Image mask = null)
        {
            // Any failure in the lookup or in setting a property, such as a missing tag giving a
            // null button, is written to the console and the menu is left partly updated.
            try
            {
                var cb = ConnectBtn;
                cb.Caption = caption;
                // Every caller passes "Connect", which keeps ConnectBtn able to find the button
                // the next time.
                cb.Tag = tag;
                cb.Visible = visible;
                cb.Enabled = enabled;
                cb.Picture = IconHelper.GetIPictureDispFromImage(picture);
                // The unlink button is visible only while the Connect button shows the disconnect
                // caption, that is, while connected.
                UnlinkBtn.Visible = caption == Resources.ButtonCaptionDisconnect;
                if (mask != null)
                {
                    cb.Mask = IconHelper.GetIPictureDispFromImage(mask);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        private void SetConnectButtonValue(bool connected)
        {
            // When connected, the button offers disconnecting with the red icon; otherwise it
            // offers connecting with the green icon. Both use the same mask.
            if (connected)
            {
                SetConnectButtonValues(Resources.ButtonCaptionDisconnect, "Connect", Resources.OnOffRed16,
                    true, true, Resources.onoff16Mask);
            }
            else
            {
                SetConnectButtonValues(Resources.ButtonCaptionConnect, "Connect", Resources.OnOffGreen16, true,
                    true, Resources.onoff16Mask);
            }
        }

        public void EnableButtons(bool enabled, bool continueWithVisible)
        {
            // A template workbook always enables its designer buttons whatever the arguments are,
            // and hides the unlink button.
            if (IsWorkbookTemplate)
            {
                EnableTemplateButtons(true);
                UnlinkBtn.Visible = false;
            }
            else
            {
                EnableTakeoffButtons(enabled, continueWithVisible);
            }
        }

        public void ContinueWithObvaVoItem()
        {
            ExcelService.ClearSelection(true);
            // Only a cell already carrying a token can be continued.
            if (!ExcelService.ActiveCellHasToken)
            {
                return;
            }
            var group = ExcelService.ActiveCellToken.Group;
            var token = ExcelService.ActiveCellToken;
            WindowHelpers.BringToFront(ObvavoService);
            // The service returns the path of the item that continues the token. Every token in
            // the same group is then repointed to that path, its property value is re-read, and it
            // is added back to STokens.
            var newPath = ObvavoService.ContinueWith(token);
            var tokens = STokens.FindByGroupId(group);
            foreach (var t in tokens)
            {
                t.Path = newPath;
                t.Value = ObvavoService.GetPropertyResultFromItem(newPath, t.PropertyName);
                STokens.Add(t);
            }
            // Re-reads the group after the updates so the cell comments reflect the stored tokens.
            tokens = STokens.FindByGroupId(group);
            ExcelService.UpdateComments(tokens);
            WindowHelpers.BringToFront(ExcelService);
        }

        public void GoToPage()
        {
            ExcelService.ClearSelection(true);
            if (!ExcelService.ActiveCellHasToken)
            {
                return;
            }
            // The pages come back as a sorted list keyed by display name; GotoPageForm shows the
            // keys and returns the matching value.
            var pages = ObvavoService.GetPagesFromComment(ExcelService.ActiveCellToken);

            using (var f = new GotoPageForm(pages))
            {
                if (f.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                ObvavoService.GoToPage(f.SelectedPageGuid);
                WindowHelpers.BringToFront(ObvavoService);
            }
        }

        private bool ConfirmCommentRemoval()
        {
            var dialogResult = MessageBox.Show(Resources.MessageCheckForExistingValues_,
                Resources.CaptionCheckForExistingValues, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            return dialogResult == DialogResult.Yes;
        }

        private bool RemoveExistingComment()
        {
            if (!ConfirmCommentRemoval())
            {
                return false;
            }
            // Passing null as the token guid, unlike the per-token removal in
            // UnlinkJobFromWorkbook.
            ObvavoService.RemoveCommentFromItem(ExcelService.ActiveCellToken.Path, null);
            STokens.Delete(ExcelService.ActiveCellToken);
            return true;
        }

        private bool ValidateExistingComment()
        {
            // True means the caller should stop. That happens only when the cell has a token and
            // the user declines to replace it. A cell without a token, or a confirmed removal,
            // lets the caller go on.
            return ExcelService.ActiveCellHasToken && !RemoveExistingComment();
        }

        public void SelectExistingItem()
        {
            ExcelService.ClearSelection(true);
            if (ValidateExistingComment())
            {
                return;
            }
            var existingItems = ObvavoService.ActiveJobModel;
            using (var f = new ExistingItemsForm(ObvavoService, existingItems))
            {
                if (f.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // An empty property name from the form falls back to "Qty".
                var propName = string.IsNullOrEmpty(f.PropertyName) ? "Qty" : f.PropertyName;
                var token = ObvavoService.ItemToComment(f.ItemGuid, ExcelService.ActiveWorkSheet.Name,
                    ExcelService.ActiveCell.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1], propName);
                ExcelService.UpdateCellCoordinates(token);
                STokens.Add(token);
            }
        }

        private void SendToObvaVo(string itemType, string sheetName, string address)
        {
            // Coords hold column first and then row; for example, address B3 gives {2, 3}.
            var cell = ExcelService.ActiveWorkSheet.Range[address];

            var token = new SwiftToken
            {
                Name = $"New {itemType}",
                SheetName = sheetName,
                Range = address,
                Coords = new[] {cell.Column, cell.Row}
            };

            // An empty or null result from CreateAndRecord means no item was created, so no token
            // is stored.
            if (string.IsNullOrEmpty(ObvavoService.CreateAndRecord(itemType, token, true)))
            {
                return;
            }
            // The first token in a workbook records the active job's name and path as the
            // workbook's link.
            if (!STokens.Tokens.Any())
            {
                ExcelService.SaveLinkedData(ObvavoService.ActiveJobName, ObvavoService.ActiveJobPath);
            }
            STokens.Add(token);
        }

        private void CreateTemplateItem(string itemType)
        {
            ExcelService.ClearSelection(true);

            using (
                var f = new DesignTemplatesForm(ExcelService, itemType, STokens.GetFolderNames()))
            {
                // Read before the dialog opens, so the token uses the cell that was active when
                // the command was chosen.
                var cell = ExcelService.ActiveCell;
                if (f.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Template tokens have an empty Path because no ObvaVo item exists yet. Each one
                // gets a fresh Group guid.
                var token = new SwiftToken
                {
                    PsData = true.ToString(),
                    Name = f.PropertyItemName,
                    Path = string.Empty,
                    Color = Convert.ToInt32(f.PropertyCellColor),
                    Description = f.PropertyDescription,
                    DigitizerType = f.FormDigitizerType,
                    PropertyName = f.PropertyName,
                    PropertyFormula = f.PropertyFormula,
                    TargetFolder = f.PropertyTargetFolder,
                    NameFromCell = f.FromCell,
                    Range = ExcelService.ActiveCell?.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1] ?? string.Empty,
                    Coords = new[] {cell.Column, cell.Row},
                    SheetName = ExcelService.ActiveWorkSheet?.Name ?? string.Empty,
                    FromCellAddress = f.FromCellAddress,
                    Group = Guid.NewGuid().ToString()
                };
                STokens.Add(token);
            }
        }

        public void DigitizeObvaVoItem(string itemType)
        {
            ExcelService.ClearSelection(true);
            if (ValidateExistingComment())
            {
                return;
            }
            // The existing-comment check runs first, so templates also ask before replacing a
            // token; only then does the method split into template definition or live digitizing.
            if (IsWorkbookTemplate)
            {
                CreateTemplateItem(itemType);
                return;
            }
            // ObvaVo is brought forward for digitizing, then Excel is brought back once the token
            // has been recorded.
            WindowHelpers.BringToFront(ObvavoService);

            SendToObvaVo(itemType, ExcelService.ActiveWorkSheet.Name,
                ExcelService.ActiveCell.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1]);
            WindowHelpers.BringToFront(ExcelService);
        }

        private bool CheckForMatchingJobWbId()
        {
            // There are three cases: the ids match, the workbook has no id yet, or the ids differ.
            if (ObvavoService.ActiveJobGuid == ExcelService.JobGuid)
            {
                ObvavoService.SetJobConnectionStatus(true);
                return true;
            }
            if (string.IsNullOrEmpty(ExcelService.JobGuid))
            {
                // A job not yet marked as connected is claimed by this workbook: the workbook
                // takes the job's guid.
                if (!ObvavoService.GetJobConnectionStatus())
                {
                    ObvavoService.SetJobConnectionStatus(true);
                    ExcelService.JobGuid = ObvavoService.ActiveJobGuid;
                    return true;
                }
                var result = MessageBox.Show(Resources.JobHasAlreadyBeenConnected, "Reset the job link",
                    MessageBoxButtons.YesNo);

                // Yes resets the job's connection status, but this attempt still fails either way;
                // connecting again can then claim the job through the branch above.
                if (result == DialogResult.Yes)
                {
                    ObvavoService.SetJobConnectionStatus(false);
                    return false;
                }
                return false;
            }

            //the linked wb id does not match the connected job's stored wb id
            // On success the workbook adopts the open job's id and data is synced.
            if (!TryOpenLinkedJob())
            {
                return false;
            }
            ExcelService.JobGuid = ObvavoService.ActiveJobGuid;
            ObvavoService.SyncData();
            return true;
        }

        private void ConnectServices()
        {
            if (ExcelService.IsCopying || ExcelService.IsCutting)
            {
                ExcelService.ClearSelection(true);
            }
            if (IsConnected)
            {
                // The steps must run in this order: connect, reconcile job ids, validate process
                // and job, load comments. Each failure sets IsConnected to false, and the
                // re-entrant setter then runs the disconnect branch and the button update.
                ObvavoService.Connect("");

                if (!CheckForMatchingJobWbId())
                {
                    IsConnected = false;
                    return;
                }

                if (!ValidateConnection())
                {
                    MessageBox.Show(Resources.CouldNotConnectToPs, Resources.PsConnectionFailure,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    IsConnected = false;
                    return;
                }

                // If the comments cannot load, the service is disconnected explicitly and the
                // method falls through to disable the buttons.
                if (!ExcelService.LoadComments(true))
                {
                    ObvavoService.Disconnect();
                    IsConnected = false;
                }
            }
            else
            {
                // Disconnecting saves the active job's name and path first, so the link survives.
                if (ObvavoService.IsConnected)
                {
                    ExcelService.SaveLinkedData(ObvavoService.ActiveJobName, ObvavoService.ActiveJobPath);
                    ObvavoService.Disconnect();
                }
            }
            // The ContinueWith and GoToPage buttons start disabled until a cell with a token is
            // evaluated by SetParentEnabledButton.
            EnableButtons(IsConnected, false);
        }

        private bool TryOpenLinkedJob()
        {
            var result = MessageBox.Show(Resources.MessageDifferentJob,
                Resources.OpenLinkedJob,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            switch (result)
            {
                case DialogResult.Yes:
                    // A null guid means the linked path was not found. Declining to remove the
                    // link keeps it and returns false without connecting.
                    var itemGuid = ObvavoService.GetItemGuid(ExcelService.LinkedObvaVoPath);
                    if (itemGuid == null)
                    {
                        if (MessageBox.Show(Resources.CouldNotConnectRemoveLink, "Try Open Job",
                                MessageBoxButtons.YesNo) != DialogResult.Yes)
                        {
                            return false;
                        }
                        // Clearing the workbook's job guid drops the stale link before a connect
                        // with a null guid is attempted.
                        ExcelService.JobGuid = string.Empty;
                    }
                    if (ObvavoService.Connect(itemGuid))
                    {
                        ObvavoService.SetJobConnectionStatus(true);
                        ExcelService.JobGuid = ObvavoService.ActiveJobGuid;
                        return true;
                    }
                    // A failed connect and any dialog result other than Yes or No all end at the
                    // false return below.
                    MessageBox.Show("Could not connect to job", "Job Connection Error", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    break;
                case DialogResult.No:
                    return false;
            }
            return false;
        }

        private bool ValidateConnection()
        {
            // The checks run in order. An empty linked path with a data id passes without an open
            // job. With no open job, a data id leads to the prompt to open the linked job, and
            // otherwise the check fails. An open job with no data id passes. Otherwise the linked
            // path must equal the active job path or the linked job must be opened.
            if (!ObvavoService.IsObvaVoProcessRunning)
            {
                return false;
            }
            if (string.IsNullOrEmpty(ExcelService.LinkedObvaVoPath) &&
                !string.IsNullOrEmpty(ExcelService.LinkedDataId))
            {
                return true;
            }
            if (!ObvavoService.HasOpenJob && !string.IsNullOrEmpty(ExcelService.LinkedDataId))
            {
                return TryOpenLinkedJob();
            }
            if (!ObvavoService.HasOpenJob)
            {
                return false;
            }
            if (string.IsNullOrEmpty(ExcelService.LinkedDataId))
            {
                return true;
            }
            return ExcelService.LinkedObvaVoPath == ObvavoService.ActiveJobPath || TryOpenLinkedJob();
        }

        #region Deletion flags

        public void SetDeleteColumnFlag(bool flag)
        {
            _isColumnDeleted = flag;
        }

        public bool GetDeleteColumnFlag()
        {
            return _isColumnDeleted;
        }

        public void SetDeleteRowFlag(bool flag)
        {
            _isRowDeleted = flag;
        }

        public bool GetDeleteRowFlag()
        {
            return _isRowDeleted;
        }

        #endregion
    }
}
