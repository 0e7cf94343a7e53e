/*
 * Coordinates the add-in's response to Excel events, keeping a shared token collection in step
 * with cell comments and the linked items held by the service. The constructor creates one token
 * collection and hands it to both services before building the menu and ribbon controllers, which
 * need those services. SheetChange classifies each edit by the shape of the changed address: whole
 * columns or rows shift or drop tokens, a paste during cut or copy moves or duplicates them, and
 * any other edit removes tokens from emptied cells and refreshes references. SelectionChange
 * records the cut/copy mode that SheetChange then reads. Structural changes finish by saving
 * linked data to the workbook.
 */
namespace TorsaLix.Controllers
{
    using ExcelConnectService;
    using Microsoft.Office.Interop.Excel;
    using PsService;
    using PsTokenService;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Dynamic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Excel = Microsoft.Office.Interop.Excel;

    public partial class ThisAddInController
    {
        public ThisAddInController(Excel.Application application)
        {
            // The same collection goes to both services and is kept here, so the lookups and
            // deletions below work on it.
            Comments = new SwiftTokens();
            PsService = new ObvavoService(Comments);
            ExcelService = new ExcelService(application, Comments);
            ContextMenuController = new ExcelContextMenuController(PsService, ExcelService);
            // Built last because it takes the menu controller, whose IsConnected changes it
            // subscribes to.
            RibbonController = new SwiftXlRibbonController(PsService, ExcelService, ContextMenuController);
            PsService.PropertyChanged += PsService_PropertyChanged;
        }

        private ObvavoService PsService { get; }

        private ExcelService ExcelService { get; }

        private ExcelContextMenuController ContextMenuController { get; }

        private SwiftXlRibbonController RibbonController { get; }

        private SwiftTokens Comments { get; }

        /// <summary>
        /// Set after the first paste of a cut and cleared when a new cut starts in SelectionChange;
        /// it decides whether a cut paste clears the selection.
        /// </summary>
        private bool HasPerformedPaste { get; set; }

        /// <summary>
        /// [Public Required for LifeCycle Shutdown]
        /// </summary>
        public void RemoveJobLink()
        {
            PsService.RemoveActiveWbId();
        }

        private void PsService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // With no workbook open there is nothing to reload; the next workbook's activation
            // resets the menu.
            if (e.PropertyName == "JobClosed" && ExcelService.ActiveWorkbook != null)
            {
                InitializeMenu();
            }

            // An item change during a copy or cut ends that operation by clearing the selection,
            // passing true.
            if (e.PropertyName == "ItemChanged" && (ExcelService.IsCopying || ExcelService.IsCutting))
            {
                ExcelService.ClearSelection(true);
            }
        }

        public void Activate(Workbook wb)
        {
            // Tokens from the previously active workbook are dropped before the menu reloads
            // comments for the new one; the connection is left first, so that the disconnect
            // saves nothing into the workbook that has just become active.
            Comments.Tokens.Clear();
            PsService.Disconnect();
            InitializeMenu();
        }

        /// <summary>
        /// Templates always save; other workbooks save only while the service reports a connection,
        /// after a true job status is passed back through SetJobConnectionStatus(true).
        /// </summary>
        public void SaveLinkedData(Workbook wb)
        {
            if (ExcelService.IsExcelWorkbookTemplate)
            {
                ExcelService.SaveLinkedData(PsService.ActiveJobName, PsService.ActiveJobPath);
            }
            else
            {
                if (PsService.GetJobConnectionStatus())
                {
                    PsService.SetJobConnectionStatus(true);
                }

                if (!PsService.IsConnected)
                {
                    return;
                }

                ExcelService.SaveLinkedData(PsService.ActiveJobName, PsService.ActiveJobPath);
            }
        }

        /// <summary>
        /// Resets the menu to disconnected before refreshing buttons, then reloads comments from
        /// the workbook.
        /// </summary>
        public void InitializeMenu()
        {
            ContextMenuController.IsConnected = false;
            RibbonController.UpdateRibbonButtons();
            ExcelService.LoadComments(false);
        }

        public void Save()
        {
            // For a template, saving also sets the job status and, if connected, turns the menu to
            // disconnected, which updates the ribbon labels through its handler; other workbooks
            // save with no connection check.
            if (ExcelService.IsExcelWorkbookTemplate)
            {
                ExcelService.SaveLinkedData(PsService.ActiveJobName, PsService.ActiveJobPath);
                PsService.SetJobConnectionStatus(true);

                if (PsService.IsConnected)
                {
                    ContextMenuController.IsConnected = false;
                }
            }
            else
            {
                ExcelService.SaveLinkedData(PsService.ActiveJobName, PsService.ActiveJobPath);
            }
        }

        public void EnableMenuStatus()
        {
            ContextMenuController.SetParentEnabledButton();
        }

        /// <summary>
        /// Handles a paste: each non-empty target cell's source token is found by the GUID in its
        /// comment's alternative text, so "TokenGuid=abc" yields "abc". A cut moves that token to
        /// the cell; a copy creates a new linked token there.
        /// </summary>
        private void CutCopyTokens(Excel.Range target)
        {
            foreach (Range cell in target.Cells)
            {
                // Empty cells are skipped, so tokens are neither moved to them nor overwritten
                // there.
                if (cell.Value2 != null)
                {
                    string range = cell.get_Address();
                    string tokenGuid = cell.Comment?.Shape?.AlternativeText?.Replace("TokenGuid=", "");
                    SwiftToken tokenByGuid = Comments.FindByTokenGuid(tokenGuid);

                    // A cut pasted back onto its own cell and sheet is skipped so the token keeps
                    // its address and its link.
                    if (ExcelService.IsCutting && tokenByGuid?.Range == range && tokenByGuid.SheetName == cell.Worksheet.Name)
                    {
                        continue;
                    }

                    // A token already sitting at the destination is overwritten: it is removed
                    // from the collection and unlinked from its item.
                    SwiftToken moveToken = Comments.FindByCellAddress(range, cell.Worksheet.Name);

                    if (moveToken != null)
                    {
                        Comments.Delete(moveToken);
                        PsService.RemoveCommentFromItem(moveToken.Path, moveToken.TokenGuid);
                    }

                    // Only a source token with a known range is moved or copied.
                    if (tokenByGuid?.Range != null)
                    {
                        if (ExcelService.IsCutting)
                        {
                            tokenByGuid.Range = range;
                            // Coords hold column then row, read from the active sheet at the same
                            // address; for $C$5 they become 3 and 5.
                            var selectedItemRange = ExcelService.ActiveWorkSheet.Range[range];
                            tokenByGuid.SheetName = cell.Worksheet.Name;
                            tokenByGuid.Coords[0] = selectedItemRange.Column;
                            tokenByGuid.Coords[1] = selectedItemRange.Row;
                        }

                        if (ExcelService.IsCopying)
                        {
                            SwiftToken copiedToken = PsService.ItemToComment(tokenByGuid.Path, ExcelService.ActiveWorkSheet.Name, range, tokenByGuid.PropertyName);
                            ExcelService.UpdateCellComment(copiedToken.Name, copiedToken.PropertyName, ExcelService.ActiveWorkSheet, copiedToken.Range, copiedToken.TokenGuid);
                            ExcelService.UpdateCellCoordinates(copiedToken);
                            PsService.UpdateComment(copiedToken.Path);
                            Comments.Add(copiedToken);
                        }
                    }
                }
            }

            // Saved once, after every target cell has been handled.
            ExcelService.SaveLinkedData(PsService.ActiveJobName, PsService.ActiveJobPath);
        }

        /// <summary>
        /// Removes tokens from cells that an edit has emptied, dropping each from the collection,
        /// the cell and its linked item.
        /// </summary>
        private void DeleteComments(Excel.Range target)
        {
            if (ExcelService.FileNeedsConversion())
            {
                return;
            }

            foreach (Range cell in target.Cells)
            {
                // && binds tighter than ||, so a cell is skipped if it still has a value, or if
                // the workbook is a template and the cell still has a comment.
                if (cell.Value2 != null || ExcelService.IsExcelWorkbookTemplate && cell.Comment != null)
                {
                    continue;
                }

                string tokenGuid = cell.Comment?.Shape?.AlternativeText?.Replace("TokenGuid=", "");
                // Templates and comments without a GUID fall back to lookup by address, on the
                // cell's own sheet.
                SwiftToken token = (ExcelService.IsExcelWorkbookTemplate || string.IsNullOrEmpty(tokenGuid)) ? Comments.FindByCellAddress(cell.get_Address(), cell.Worksheet.Name) : Comments.FindByTokenGuid(tokenGuid);
                if (token != null)
                {
                    Comments.Delete(token);
                    ExcelService.RemoveCellComment(cell);
                    PsService.RemoveCommentFromItem(token.Path, token.TokenGuid);
                }
            }
        }

        /// <summary>
        /// Shifts each token along a single axis: isRow moves rows and otherwise columns, and
        /// isDelete subtracts numberOfIndeces while insertion adds it. Deleting 2 columns moves
        /// $E$3 to $C$3; inserting 3 rows moves $B$10 to $B$13.
        /// </summary>
        private void UpdateTokenAddresses(List<SwiftToken> tokens, int numberOfIndeces, bool isDelete, bool isRow)
        {
            foreach (SwiftToken token in tokens)
            {
                int column = ExcelService.ActiveWorkSheet.Range[token.Range].Column;
                int row = ExcelService.ActiveWorkSheet.Range[token.Range].Row;

                int newColumnIndex = isRow ? column : isDelete ? column - numberOfIndeces : column + numberOfIndeces;
                // Clamped to 1 so a shift never leaves the sheet; column 2 minus 3 gives 1, not
                // -1.
                newColumnIndex = newColumnIndex > 0 ? newColumnIndex : 1;
                int newRowIndex = !isRow ? row : isDelete ? row - numberOfIndeces : row + numberOfIndeces;
                newRowIndex = newRowIndex > 0 ? newRowIndex : 1;
                string range = ((Excel.Range)ExcelService.ActiveWorkSheet.Cells[newRowIndex, newColumnIndex]).get_Address();
                token.Range = range;
                Excel.Range selectedItemRange = ExcelService.ActiveWorkSheet.Range[range];
                token.Coords[0] = selectedItemRange.Column;
                token.Coords[1] = selectedItemRange.Row;
                Comments.Add(token);
            }
        }

        /// <summary>
        /// Tokens in the affected columns index to index+numberOfColumns-1 are collected; on
        /// deletion they are unlinked and their comments removed, and on insertion they shift right
        /// with the later ones.
        /// </summary>
        private void ColumnChanged(int index, int numberOfColumns, bool isDelete)
        {
            var allTokensInChange = new List<SwiftToken>();

            for (int i = index; i < index + numberOfColumns; i++)
            {
                List<SwiftToken> tokens = Comments.FindByColumn(i);

                if (tokens.Any())
                {
                    allTokensInChange.AddRange(tokens);
                }
            }

            if (isDelete)
            {
                foreach (SwiftToken token in allTokensInChange)
                {
                    ExcelService.DeleteExcelComment(token);
                    ExcelService.RemoveCellComment(ExcelService.ActiveWorkSheet.Range[token.Range]);
                    PsService.RemoveCommentFromItem(token.Path, token.TokenGuid);
                }
            }

            // Tokens past the last affected column; inserting 2 columns at C (index 3) selects
            // those after column 4.
            var tokensToUpdate = Comments.FindAllTokensAfterColumn(index + (numberOfColumns - 1));

            if (!isDelete)
            {
                tokensToUpdate.AddRange(allTokensInChange);
            }

            UpdateTokenAddresses(tokensToUpdate, numberOfColumns, isDelete, false);
            ExcelService.SaveLinkedData(PsService.ActiveJobName, PsService.ActiveJobPath);
        }

        /// <summary>
        /// Mirrors ColumnChanged for rows: tokens in deleted rows are removed and unlinked, and
        /// later tokens, plus the affected ones on insertion, are shifted by numOfRows.
        /// </summary>
        private void RowChanged(int index, int numOfRows, bool isDelete)
        {
            var allTokensInChange = new List<SwiftToken>();

            for (int i = index; i < index + numOfRows; i++)
            {
                List<SwiftToken> tokens = Comments.FindByRow(i);

                if (tokens.Any())
                {
                    allTokensInChange.AddRange(tokens);
                }
            }

            if (isDelete)
            {
                foreach (SwiftToken token in allTokensInChange)
                {
                    Comments.Delete(token);
                    ExcelService.RemoveCellComment(ExcelService.ActiveWorkSheet.Range[token.Range]);
                    PsService.RemoveCommentFromItem(token.Path, token.TokenGuid);
                }
            }

            var tokensToUpdate = Comments.FindAllTokensAfterRow(index + (numOfRows - 1));

            if (!isDelete)
            {
                tokensToUpdate.AddRange(allTokensInChange);
            }

            UpdateTokenAddresses(tokensToUpdate, numOfRows, isDelete, true);
            ExcelService.SaveLinkedData(PsService.ActiveJobName, PsService.ActiveJobPath);
        }

        public void SheetChange(Excel.Worksheet sh, Excel.Range target)
        {
            // Buttons are refreshed first so they reflect the change even on the early-return
            // paths below.
            RibbonController.UpdateRibbonButtons();
            // Whole-row addresses look like "$3:$5" and whole-column ones like "$C:$D"; an
            // ordinary range such as "$A$3:$B$5" matches neither.
            bool isMatchRow = Regex.Match(target.get_Address(), @"(\${1}\d+):(\${1}\d+)").Success;
            bool isMatchCol = Regex.Match(target.get_Address(), @"(\${1}[a-zA-Z]+):(\${1}[a-zA-Z]+)").Success;
            bool isDeleteColumn = ContextMenuController.GetDeleteColumnFlag();
            bool isDeleteRow = ContextMenuController.GetDeleteRowFlag();
            bool isDeleting = ContextMenuController.IsDeletingCell;

            if (isMatchCol)
            {
                // Whether it is a deletion comes from flags set by the context menu; they are
                // cleared right away so the next change starts fresh.
                ColumnChanged(target.Column, target.Columns.Count, isDeleteColumn || isDeleting);
                ContextMenuController.SetDeleteColumnFlag(false);
                ContextMenuController.IsDeletingCell = false;
                return;
            }

            if (isMatchRow)
            {
                RowChanged(target.Row, target.Rows.Count, isDeleteRow || isDeleting);
                ContextMenuController.SetDeleteRowFlag(false);
                ContextMenuController.IsDeletingCell = false;
                return;
            }

            if (ExcelService.IsCopying || ExcelService.IsCutting)
            {
                CutCopyTokens(target);

                // Copy pastes always clear the selection; a cut's first paste does not
                // (HasPerformedPaste is still false), and any later paste of that cut does.
                if (ExcelService.IsCopying ||
                    ExcelService.IsCutting && HasPerformedPaste)
                {
                    ExcelService.ClearSelection(false);
                }

                if (ExcelService.IsCutting)
                {
                    HasPerformedPaste = true;
                }

                return;
            }

            // An ordinary edit: tokens of emptied cells are deleted before menu buttons are
            // re-enabled.
            DeleteComments(target);
            ContextMenuController.EnableButtons(true, ExcelService.ActiveCellHasToken);

            foreach (SwiftToken token in Comments.FindAllFromCell(target.get_Address()))
            {
                // Each token at the changed address gets the new cell text, or null when the cell
                // is now empty.
                ExcelService.UpdatedCellReference(target.Value2?.ToString(), token.PropertyName, sh, token.Range, token.TokenGuid);
            }

            ContextMenuController.IsDeletingCell = false;
        }

        public void SelectionChange(XlCutCopyMode cutCopyMode)
        {
            // Both flags are false for any mode other than cut or copy.
            ExcelService.IsCutting = cutCopyMode == XlCutCopyMode.xlCut;
            ExcelService.IsCopying = cutCopyMode == XlCutCopyMode.xlCopy;
            RibbonController.UpdateRibbonButtons();

            if (ExcelService.IsCutting)
            {
                // A new cut makes its first paste keep the selection.
                HasPerformedPaste = false;
            }
        }

        /// <summary>
        /// Removes and unlinks every token on a sheet about to be deleted; a sheet with no tokens
        /// returns at once.
        /// </summary>
        public void SheetBeforeDelete(Excel.Worksheet sheet)
        {
            var allTokensInChange = Comments.FindAllTokensForSheet(sheet.Name);

            if (allTokensInChange.Count == 0)
            {
                return;
            }

            foreach (SwiftToken token in allTokensInChange)
            {
                Comments.Delete(token);
                PsService.RemoveCommentFromItem(token.Path, token.TokenGuid);
            }
        }

        public void WorkbookBeforeClose(Excel.Workbook wb, bool cancel)
        {
            // The buttons are disabled only when the close goes ahead; a cancelled close leaves
            // them as they were.
            if (cancel == false)
            {
                RibbonController.DisableButtons();
            }
        }
    }
}
