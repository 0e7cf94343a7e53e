/*
 * Mirrors tokens held in a SwiftTokens collection onto cells of the running Excel application and
 * stores them in the active workbook. Each token is tied to a cell by sheet name plus A1 address.
 * Its cell gets a comment whose shape alternative text carries the token GUID, and the token's
 * value is written into the cell. Link settings are kept as custom document properties, and the
 * token list is serialized into a custom XML part whose id is one of those properties.
 * LoadComments must run first: it clears the tokens, may migrate an older file, loads tokens from
 * the XML part and subscribes to collection changes so added tokens are pushed to the sheet.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using PsTokenService;
using PsTokenService.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using ExcelConnectService.Properties;
using ExcelConnectService.Helpers;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace ExcelConnectService
{
    public class ExcelService
    {
        /// <summary>
        /// The constructor does not subscribe to token changes; that only happens in LoadComments
        /// and ConvertToNewFileType.
        /// </summary>
        public ExcelService(Application excelApp, SwiftTokens comments)
        {
            ExcelApp = excelApp;
            Comments = comments;
        }

        /// <summary>
        /// Removals and resets carry no new items and are ignored, so only tokens that are added or
        /// replaced reach the sheet.
        /// </summary>
        private void Tokens_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems == null) return;

            UpdateComments(e.NewItems);
        }

        public bool IsSaved { get; set; }
        private Application ExcelApp { get; }
        public SwiftTokens Comments { get; }
        public Workbook ActiveWorkbook => ExcelApp.ActiveWorkbook;
        public Worksheet ActiveWorkSheet => ExcelApp.ActiveSheet;
        public Range ActiveCell => ExcelApp.ActiveCell;
        public CommandBar ContextMenu => ExcelApp.CommandBars["Cell"];
        public CommandBar ColumnContextMenu => ExcelApp.CommandBars["Column"];
        public CommandBar RowContextMenu => ExcelApp.CommandBars["Row"];

        /// <summary>
        /// Matching is an exact string comparison against the absolute A1 address Excel returns,
        /// e.g. "$B$3", so a token stored as "B3" would not match.
        /// </summary>
        public bool ActiveCellHasToken => CommentsContainsRange(ActiveWorkSheet.Name, 
            ActiveCell.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1]);
        public SwiftToken ActiveCellToken => !ActiveCellHasToken ? null :
            Comments.Tokens.FirstOrDefault(x => x.Range == ActiveCell.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1] 
            && x.SheetName == ActiveWorkSheet.Name);

        public bool IsExcelWorkbookTemplate => ExcelApp.ActiveWorkbook != null && ExcelApp.ActiveWorkbook.FullName.Contains(".xlt");

        /// <summary>
        /// These four properties are string custom document properties of the active workbook. A
        /// missing one reads as an empty string and writing null stores an empty string, so callers
        /// test them with string.IsNullOrEmpty.
        /// </summary>
        public string LinkedObvavoJobName
        {
            get => GetDocumentProperty("ObvaVoJobName");
            set => SetDocumentProperty("ObvaVoJobName", value ?? string.Empty);
        }

        /// <summary>
        /// Stored under the key "ObvaVoJobGuid".
        /// </summary>
        public string LinkedObvaVoPath
        {
            get => GetDocumentProperty("ObvaVoJobGuid");
            set => SetDocumentProperty("ObvaVoJobGuid", value ?? string.Empty);
        }

        public string JobGuid
        {
            get => GetDocumentProperty("JobUniqueID");
            set => SetDocumentProperty("JobUniqueID", value ?? string.Empty);
        }

        public string LinkedDataId
        {
            get => GetDocumentProperty("LinkedDataId");
            set => SetDocumentProperty("LinkedDataId", value ?? string.Empty);
        }

        /// <summary>
        /// Re-reads the XML part named by LinkedDataId on each access and yields null when no
        /// workbook is active.
        /// </summary>
        private ObservableCollection<SwiftToken> LinkedData
        {
            get
            {
                return ExcelApp.Application.ActiveWorkbook != null
                    ? SwiftTokens.FromXml(ExcelApp.Application.ActiveWorkbook.CustomXMLParts?.SelectByID(LinkedDataId)?.XML)?.Tokens
                    : null;
            }
        }

        /// <summary>
        /// While IsCopying is set, UpdateComments rewrites only the cell comment and leaves the
        /// cell value as it is.
        /// </summary>
        public bool IsCopying { get; set; }
        public bool IsCutting { get; set; }

        public string WorkbookPath => ActiveWorkbook.FullName;

        public bool WorkbookHasLinkedData => LinkedData.Any();

        /// <summary>
        /// The comment is rewritten first, then the token with this GUID, which must already be in
        /// Comments, takes the new sheet and address. Coords holds the column at index 0 and the
        /// row at index 1, so "$C$5" gives 3 and 5; that range is resolved on the active sheet.
        /// </summary>
        public void UpdatedCellReference(string itemName, string propertyName, Worksheet sheet, string address,
            string tokenGuid)
        {
            UpdateCellComment(itemName, propertyName, sheet, address, tokenGuid);
            var token = Comments.FindByTokenGuid(tokenGuid);
            token.Name = itemName;
            token.PropertyName = propertyName;
            token.SheetName = sheet.Name;
            token.Range = address;
            var range = ActiveWorkSheet.Range[address];
            token.Coords[0] = range.Column;
            token.Coords[1] = range.Row;
        }

        /// <summary>
        /// The comment text has two lines, item name then property. The alternative text
        /// "TokenGuid=&lt;guid&gt;" is what RemoveCellComment checks for. An existing comment is
        /// rewritten instead of added, because a cell holds only one comment.
        /// </summary>
        public void UpdateCellComment(string itemName, string propertyName, Worksheet sheet, string address, string tokenGuid)
        {
            string commentText = $"Item Name: {itemName}" +
                                 $"\nProperty: {propertyName}";

            var cell = sheet.Range[address];

            if (cell.Comment == null)
            {
                cell.AddComment(commentText);
                cell.Comment.Shape.AlternativeText = $"TokenGuid={tokenGuid}";
                return;
            }
            cell.Comment.Text(commentText);
            cell.Comment.Shape.AlternativeText = $"TokenGuid={tokenGuid}";
        }

        /// <summary>
        /// Removes shape comment (which is an excel property) located in the given cell
        /// </summary>
        /// <param name="cell">Excel cell with Comment attached</param>
        public void RemoveCellComment(Range cell)
        {
            // A null cell or a cell without a comment does nothing. Only comments whose
            // alternative text contains "TokenGuid" are cleared, so comments typed by users stay.
            var alternativeText = cell?.Comment?.Shape?.AlternativeText;
            if (alternativeText != null && alternativeText.Contains("TokenGuid"))
                cell.ClearComments();
        }
        
        private bool CommentsContainsRange(string sheetName, string range)
            => Comments.Tokens.Any(x => x.SheetName == sheetName
                        && x.Range == range);

        public void SendExcelToFront() => ExcelApp.Application.BringExcelToFront();

        /// <summary>
        /// Returns the first property with exactly this name, or an empty string when it is missing
        /// or the collection is not DocumentProperties.
        /// </summary>
        private string GetDocumentProperty(string propertyName)
        {
            var property = ActiveWorkbook.CustomDocumentProperties is DocumentProperties docProperties 
                ? docProperties.Cast<DocumentProperty>().FirstOrDefault(p => p.Name == propertyName) : null;
            return property != null ? property.Value : string.Empty;
        }

        /// <summary>
        /// A missing property is added as a string that is not linked to content, and its value is
        /// then assigned. If the collection cannot be cast, nothing is stored.
        /// </summary>
        private void SetDocumentProperty(string propertyName, string value)
        {
            var docProperties = ActiveWorkbook.CustomDocumentProperties as DocumentProperties;
            var property = docProperties?.Cast<DocumentProperty>().FirstOrDefault(x => x.Name == propertyName);

            //In case a property is new, add it to the list of properties on the Excel Workbook
            if (property == null)
            {
                property = docProperties?.Add(propertyName, false, MsoDocProperties.msoPropertyTypeString,
                    value);
            }

            if (property != null)
                property.Value = value;
        }

        public void DeleteExcelComment(SwiftToken token)
        {
            Comments.Delete(token);
        }

        /// <summary>
        /// Name and path are written only while LinkedObvaVoPath is empty, so later calls keep the
        /// first link. The token XML is rewritten on every call, and because the replacement part
        /// gets a new id, LinkedDataId is updated each time.
        /// </summary>
        public void SaveLinkedData(string jobName, string jobPath)
        {
            if (string.IsNullOrEmpty(LinkedObvaVoPath))
            {
                LinkedObvavoJobName = jobName;
                LinkedObvaVoPath = jobPath;
            }

            if (string.IsNullOrEmpty(LinkedDataId))
            {
                var newData = ActiveWorkbook.CustomXMLParts.Add(Comments.ToXml());
                LinkedDataId = newData.Id;
            }

            else
            {
                //Remove old custom xml part 
                ActiveWorkbook.CustomXMLParts.SelectByID(LinkedDataId).Delete();
                var newPart = ActiveWorkbook.CustomXMLParts.Add(Comments.ToXml());
                LinkedDataId = newPart.Id;
            }
        }

        /// <summary>
        /// Searches the "Cell" context menu, including its submenus, for a control whose Tag equals
        /// controlName.
        /// </summary>
        public CommandBarControl FindControl(string controlName) => ExcelApp.CommandBars["Cell"].FindControl(Type.Missing, 1, controlName, Type.Missing, true);

        /// <summary>
        /// For each token the sheet is found by name and the comment is rewritten; then, unless
        /// copying, the value is written. An empty value clears the cell, numeric text is written
        /// as a double and anything else as text.
        /// </summary>
        public void UpdateComments(IList items)
        {
            foreach (SwiftToken token in items)
            {
                // Once no workbook is active, the tokens that remain in the batch are not
                // processed.
                if (ExcelApp?.ActiveWorkbook == null) return;

                var sheets = ExcelApp.ActiveWorkbook.Sheets;
                Worksheet ws;

                // Indexing Sheets with an unknown name throws; the catch ends processing of the
                // remaining tokens as well.
                try
                {
                    ws = sheets[token.SheetName];
                }
                catch
                {
                    return;
                }

                var range = ws.Range[token.Range];

                UpdateCellComment(token.Name, token.PropertyName, ws, token.Range, token.TokenGuid);

                if (IsCopying)
                {
                    return; //Stop here when the current op is Copying
                }

                //Update the New cell to reflect the changes of the original cell
                //New cell knows nothing about the token value, so we change to that
                if (string.IsNullOrEmpty(token.Value))
                {
                    // Both Value2 and Value are set, here and in the branches below.
                    range.Value2 = string.Empty;
                    range.set_Value(Type.Missing, string.Empty);
                    return;
                }

                //Check if the value is a number

                if (double.TryParse(token.Value, out double cellValue))
                {
                    ExcelApp.ScreenUpdating = true;
                    // TryParse follows the current culture, so "1,5" counts as a number under a
                    // comma-decimal culture and is written as 1.5.
                    range.Value2 = cellValue;
                    range.set_Value(Type.Missing, cellValue);
                    continue;
                }

                range.Value2 = token.Value;
                range.set_Value(Type.Missing, token.Value);
            }
        }

        /// <summary>
        /// Coords are rebuilt from the token's Range string alone, without reading the worksheet.
        /// </summary>
        public void UpdateCellCoordinates(SwiftToken token)
        {
            token.Coords = MigrationHelper.GetCoordinatesFromAddress(token.Range);
        }

        /// <summary>
        /// The tokens are cleared first. If the user declines conversion, the method returns false
        /// with the tokens empty. Otherwise the collection is replaced with the workbook's linked
        /// data whenever there is any.
        /// </summary>
        public bool LoadComments(bool showConvertDialog)
        {
            Comments.Tokens.Clear();

            if (!ConvertToNewFileType(showConvertDialog)) return false;

            if(LinkedData.Any())
                Comments.Tokens = LinkedData;

            // The handler is taken off first, so a collection that no linked data replaced keeps
            // only one, and UpdateComments runs once per change.
            Comments.Tokens.CollectionChanged -= Tokens_CollectionChanged;
            Comments.Tokens.CollectionChanged += Tokens_CollectionChanged;

            return true;
        }

        /// <summary>
        /// Clears current selection relative to the actual selected range.
        /// Example: If a range was selected before using Copy or Cut operations and you want to free this operation, you need to set
        /// clearCopyCutOperion to true;s
        /// </summary>
        /// <param name="clearCopyCutOperation"></param>
        public void ClearSelection(bool clearCopyCutOperation = false)
        {
            if(clearCopyCutOperation)
                ExcelApp.CutCopyMode = XlCutCopyMode.xlCopy;

            // The active cell is taken before the selection moves, so it can be selected again
            // afterwards.
            Range cell = ExcelApp.ActiveCell;
            // Selecting the cell below and then coming back drops the marching-ants selection.
            ActiveWorkSheet.Cells[(cell.Row + 1), cell.Column].Select();

            Range range = ActiveWorkSheet.Range[cell.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1], 
                Type.Missing];

            range.Select();
        }


        /// <summary>
        /// Sets the same mode as ClearSelection(true) but leaves the selection where it is.
        /// </summary>
        public void CancelCopyCutOperation()
        {
            ExcelApp.CutCopyMode = XlCutCopyMode.xlCopy;
        }
        /// <summary>
        /// Returns true without asking when MigrationHelper reports that no message is needed.
        /// After a Yes, comments are migrated into Comments, saved to a new XML part, and only then
        /// is the file type changed. The stored name and path are passed back, so the link
        /// properties stay as they were.
        /// </summary>
        private bool ConvertToNewFileType(bool showConvertMessage)
        {
            if (!MigrationHelper.ShouldShowConversionMessage(ExcelApp, showConvertMessage))
                return true;

            var dialogResult = MessageBox.Show(Resources.ConverFileMessage,
                Resources.ConvertTitle,
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            //Stop the process to change file type and continue with older version of file
            if (dialogResult == DialogResult.No)
                return false;

            //Remove CollectionChanged handler to avoid running UpdateComments method during this operation
            Comments.Tokens.CollectionChanged -= Tokens_CollectionChanged;

            MigrationHelper.MigrateComments(ActiveWorkbook, Comments);
            SaveLinkedData(LinkedObvavoJobName, LinkedObvaVoPath);
            MigrationHelper.MigrateFileType(ExcelApp);

            //Adding again CollectionChanged handler to loaded comments
            Comments.Tokens.CollectionChanged += Tokens_CollectionChanged;

            return true;
        }

        public bool FileNeedsConversion()
        {
            return MigrationHelper.FileNeedsConversion(ExcelApp);
        }

        /// <summary>
        /// A template that needs conversion is always disabled; otherwise the button is enabled
        /// only when no conversion prompt would be shown.
        /// </summary>
        public bool ConnectButtonShouldBeEnabled(bool isObvavoRunning)
        {
            if (MigrationHelper.FileNeedsConversion(ExcelApp) && IsExcelWorkbookTemplate)
                return false;

            return !MigrationHelper.ShouldShowConversionMessage(ExcelApp, true);
        }
    }
}
