/*
 * Copies linked tokens from an Excel workbook into ObvaVo items and records the link back in the
 * workbook. Built from a file path, it opens the workbook in its own Excel and ObvaVo instances
 * and reads the tokens from the custom XML part named by a document property. It writes them, then
 * stores the job name, job path and updated tokens in the workbook and saves it. Built from the
 * two services, it reads tokens from ExcelService, reaches items through PsService and lets
 * ExcelService save the link. Both routes share the writer, which replaces each token's Path with
 * its item's GUID before the tokens are saved.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExcelConnectService;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using ObvaVo9;
using PsService;
using PsTokenService;
using PsTokenService.Extensions;

// ReSharper disable ConditionIsAlwaysTrueOrFalse

namespace ExcelImport
{
    public partial class ImportService
    {

        //////////////////////////////////////
        // Obvavo Excel Implementation
        //////////////////////////////////////
        #region Obvavo Excel Implementation

        public ImportService(string filePath)
        {
            // Starts a separate Excel process that is closed and quit after saving, or when the
            // file can't be opened.
            Excel = new Microsoft.Office.Interop.Excel.Application();
            Obvavo = new ObvaVo();
            ActiveWorkbook = Excel.ActiveWorkbook;
            var workbooks = Excel.Workbooks;
            try
            {
                // A failed open quits the new Excel before rethrowing, because no ImportService
                // exists afterwards to close it.
                ActiveWorkbook = workbooks.Open(filePath);
            }
            catch
            {
                Excel.Quit();
                throw;
            }
            workbooks[ActiveWorkbook.Name].Activate();
            FilePath = filePath;
        }


        public ImportService(ExcelService excelService, ObvavoService psService)
        {
            ExcelService = excelService;
            PsService = psService;
        }

        private ExcelService ExcelService { get; set; }

        /// <summary>
        /// Set only by the add-in constructor, beside ExcelService.
        /// </summary>
        private ObvavoService PsService { get; set; }

        /// <summary>
        /// Null when built from services, which is how WriteObvavoItem chooses between ObvaVo
        /// and PsService.
        /// </summary>
        private ObvaVo Obvavo { get; }
        private Microsoft.Office.Interop.Excel.Application Excel { get; }
        private Workbook ActiveWorkbook { get; }
        private string FilePath { get; set; }

        /// <summary>
        /// These setters write custom document properties of the workbook; null is stored as an
        /// empty string.
        /// </summary>
        private string LinkedObvavoJobName
        {
            set => SetDocumentProperty(ImportConstants.ObvaVoJobName, value ?? string.Empty);
        }

        /// <summary>
        /// Stored under the ObvaVoJobGuid key; SaveExcelFile passes the job's full path here.
        /// </summary>
        private string LinkedObvaVoPath
        {
            set => SetDocumentProperty(ImportConstants.ObvaVoJobGuid, value ?? string.Empty);
        }

        /// <summary>
        /// Id of the custom XML part that holds the token list; empty when the property is missing,
        /// which SaveLinkedData treats as no part yet.
        /// </summary>
        private string LinkedDataId
        {
            get => GetDocumentProperty(ImportConstants.LinkedId);
            set => SetDocumentProperty(ImportConstants.LinkedId, value ?? string.Empty);
        }

        /// <summary>
        /// Looks up the part named by LinkedDataId and parses its XML on each access, so
        /// ImportToObvaVo reads it once and keeps that collection; null when there is no
        /// ActiveWorkbook.
        /// </summary>
        private ObservableCollection<SwiftToken> LinkedData => ActiveWorkbook != null ? SwiftTokens.FromXml(ActiveWorkbook.CustomXMLParts?.SelectByID(LinkedDataId)?.XML)?.Tokens : null;




        /// <summary>
        /// Scans the custom properties with late binding and returns the value of the first one
        /// whose Name matches, or an empty string when none does.
        /// </summary>
        private string GetDocumentProperty(string propertyName)
        {
            var properties = ActiveWorkbook.CustomDocumentProperties;
            dynamic prop = null;
            foreach (dynamic item in properties)
            {
                if (item.Name != propertyName)
                    continue;

                prop = item;
                break;
            }
            
                
            return prop == null ? string.Empty : prop.Value;
        }

        private void SetDocumentProperty(string propertyName, string value)
        {
            var collection = ActiveWorkbook.CustomDocumentProperties as DocumentProperties;

            // Reuses the first property with this name, or else adds a string property holding the
            // value; a null collection leaves prop null, and the method returns without writing.
            var prop =
                collection?.Cast<DocumentProperty>()
                    .FirstOrDefault(x => x.Name == propertyName) ?? collection?.Add(propertyName, false, MsoDocProperties.msoPropertyTypeString, value);

            if (prop == null)
                return;

            // Needed for a property that already existed; a newly added one already holds the
            // value.
            prop.Value = value;
        }


        public void ImportToObvaVo(Form progressForm = null)
        {
            // LinkedData is read once, so the same token objects are written and then saved,
            // carrying the GUIDs set during writing.
            var swiftTokens = new SwiftTokens { Tokens = LinkedData };
            try
            {
                WriteTokensToObvavo(swiftTokens);
                // Runs after writing because the saved XML has to hold each token's new Path.
                SaveExcelFile(swiftTokens);
            }
            finally
            {
                // Excel is closed even when the writing or the save fails, so no hidden instance is
                // left running.
                Excel.Workbooks.Close();
                Excel.Quit();
            }
        }

        #endregion //////////////////////////////////////
        // - End Obvavo Excel Implementation
        //////////////////////////////////////

        //////////////////////////////////////
        // Excel Plugin Implementation
        //////////////////////////////////////
        #region Excel Plugin Implementation


        public void ImportToObvaVo()
        {
            // Job name and path are read before any item is written and are handed to ExcelService
            // with the link afterwards.
            var psJobName = PsService.ActiveJobName;
            var psJobPath = PsService.ActiveJobPath;
            var swiftTokens = ExcelService.Comments;

            WriteTokensToObvavo(swiftTokens);
            ExcelService.SaveLinkedData(psJobName, psJobPath);
        }

        #endregion //////////////////////////////////////
        // - End Excel Plugin Implementation
        //////////////////////////////////////

        private void WriteTokensToObvavo(SwiftTokens swiftTokens)
        {
            // One item is written per token, in collection order.
            foreach (var token in swiftTokens.Tokens)
            {
                WriteObvavoItem(token);
            }
        }

        private void WriteObvavoItem(SwiftToken token)
        {
            // Every token is placed under \Job\Takeoff, which is looked up again for each token;
            // PsService is used only when there is no ObvaVo instance.
            ObvaVo9.IItem parentItem = Obvavo == null ? PsService.GetItemById(@"\Job\Takeoff") : Obvavo.GetItem(@"\Job\Takeoff");
            
            // An item already found at token.Path is updated in place rather than created again,
            // so importing the same Path twice changes one item.
            ObvaVo9.IItem targetItem = Obvavo == null ? PsService.GetItemById(token.Path) : Obvavo.GetItem(token.Path);
            
            if (targetItem != null)
            {
                WriteItemProperties(targetItem, token);
                WriteItemExcelProperties(targetItem, token);
                // Replacing Path with the item's GUID means the tokens saved afterwards hold the
                // GUID for the next lookup.
                token.Path = targetItem.GUID();
                return;
            }
            // With a TargetFolder, the item goes into a direct child of Takeoff with that name,
            // and a Folder item is created when none matches; without one, it goes straight under
            // Takeoff.
            if (!string.IsNullOrEmpty(token.TargetFolder))
            {
                parentItem = FindFolder(parentItem, token.TargetFolder) ?? parentItem.NewItem(ImportConstants.Folder, token.TargetFolder);
            }

            // DigitizerType gives the new item's type and Name gives its name.
            targetItem = parentItem.NewItem(token.DigitizerType, token.Name);
            token.Path = targetItem.GUID();
            WriteItemProperties(targetItem, token);
            WriteItemExcelProperties(targetItem, token);
        }

        private void WriteItemProperties(ObvaVo9.IItem itm, ISwiftToken token)
        {
            itm.Name = token.Name;            
            itm.SetPropertyFormula(token.PropertyName, token.PropertyFormula);
            itm.SetPropertyFormula(ImportConstants.Color, token.Color.ToString());
            itm.SetPropertyFormula(ImportConstants.Description, token.Description);
            itm.NewProperty("SwiftExcelLinkedItem", true.ToString(), PropertyTypes.ptCheckBox);
        }

        private void WriteItemExcelProperties(ObvaVo9.IItem itm, SwiftToken token)
        {
            // One property per linked cell, named from SheetName and Range joined with no
            // separator: sheet "Bid" and range "B4" give "BidB4".
            var propertyName = $"{token.SheetName}{token.Range}";
            // An existing property is reused, so importing again overwrites its formula instead of
            // adding another; a new one starts as a number property with an empty formula.
            var propertyObject = itm.GetProperty(propertyName) ??
                                 itm.NewProperty(propertyName, string.Empty, PropertyTypes.ptNumber);

            propertyObject.Formula = token.ToTokenString();
            propertyObject.UserLocked = true;
            propertyObject.UserHidden = true;
            propertyObject.Group = ImportConstants.SwiftExcel;
        }

        private IItem FindFolder(ObvaVo9.IItem item, string folderName)
        {
            // Checks only direct children, by exact name, and returns the first match; null lets
            // the caller create the folder.
            for (int i = 0; i < item.ChildCount(); i++)
            {
                if(item[i].Name==folderName)
                    return item[i];
            }

            return null;
        }

        

        /// <summary>
        /// Reached only from the file path route, since it uses the ObvaVo instance and FilePath
        /// set by that constructor.
        /// </summary>
        private void SaveExcelFile(SwiftTokens tokens)
        {
            // Get Planwift Job Name
            string psJobName = Obvavo.GetItem(@"\Job").GetPropertyResultAsString("Name", "");
            string psJobPath = Obvavo.GetItem(@"Job").FullPath();

            // The job name, path and tokens are stored before SaveAs so that they are written into
            // the saved file.
            SaveLinkedData(tokens, psJobName, psJobPath);


            // Set Excel File Path: a template or an old format is saved as an Open XML workbook,
            // macro-enabled when the file was, for example "Bid.xltx" or "Bid.xls" becomes
            // "Bid.xlsx" and "Bid.xltm" becomes "Bid.xlsm".
            var macroEnabled = FilePath.EndsWith(".xlsm") || FilePath.EndsWith(".xltm");
            FilePath = Path.ChangeExtension(FilePath, macroEnabled ? ".xlsm" : ".xlsx");

            // SaveAs writes to the new path, so when the extension changed the original file stays
            // as it was; for example, Bid.xls remains beside the new Bid.xlsx.
            ActiveWorkbook.SaveAs(FilePath, macroEnabled ? XlFileFormat.xlOpenXMLWorkbookMacroEnabled : XlFileFormat.xlOpenXMLWorkbook);
        }

        private void SaveLinkedData(SwiftTokens tokens, string jobName, string jobPath)
        {
            LinkedObvavoJobName = jobName;
            LinkedObvaVoPath = jobPath;
            
            // The first save creates the part and records its id. Later saves delete the part
            // named by the stored id and add a fresh one, so LinkedDataId names the part holding
            // the latest tokens.
            if (string.IsNullOrEmpty(LinkedDataId))
            {
                var part = ActiveWorkbook.CustomXMLParts.Add(tokens.ToXml());
                LinkedDataId = part.Id;
                return;
            }

            ActiveWorkbook.CustomXMLParts.SelectByID(LinkedDataId).Delete();
            var newPart = ActiveWorkbook.CustomXMLParts.Add(tokens.ToXml());
            LinkedDataId = newPart.Id;
        }
    }
}
