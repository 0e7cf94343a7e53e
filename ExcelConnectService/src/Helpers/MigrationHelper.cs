/*
 * Moves a workbook off old cell notes and legacy file formats. MigrateComments collects the notes
 * on every worksheet, reads key=value lines from each note shape's alternative text, turns each
 * set into a SwiftToken added to the given collection, and then clears that text. MigrateFileType
 * picks an Open XML format based on the current one, asks the user for a file name ending in "
 * (Converted)", saves, reopens non-template workbooks and shows an acknowledgement.
 * FileNeedsConversion and ShouldShowConversionMessage let callers decide beforehand whether a
 * conversion applies and whether to prompt for it.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using PsTokenService;
using ExcelConnectService.Properties;
using System;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace ExcelConnectService.Helpers
{
    public static class MigrationHelper
    {
        public static void MigrateComments(Workbook activeWorkbook, SwiftTokens tokens)
        {
            ConvertToNewComments(activeWorkbook, tokens);
        }
        public static void MigrateFileType(Microsoft.Office.Interop.Excel.Application excelApp) => ConvertAndSaveFile(excelApp);

        /// <summary>
        /// True for any format other than the four Open XML workbook and template formats, so a
        /// legacy .xls or .xlt file, for example, needs conversion.
        /// </summary>
        public static bool FileNeedsConversion(Microsoft.Office.Interop.Excel.Application excelApp)
        {
            var activeWorkbook = excelApp.Application.ActiveWorkbook;
            var fileType = activeWorkbook.FileFormat;
            
            return !fileType.Equals(XlFileFormat.xlOpenXMLTemplate) &&
                   !fileType.Equals(XlFileFormat.xlOpenXMLWorkbook) &&
                   !fileType.Equals(XlFileFormat.xlOpenXMLWorkbookMacroEnabled) &&
                   !fileType.Equals(XlFileFormat.xlOpenXMLTemplateMacroEnabled);
        }

        /// <summary>
        /// Prompts only for a file that needs conversion and is either a legacy .xlt template or
        /// being connected; a legacy .xls workbook gives true when connecting and false otherwise.
        /// </summary>
        public static bool ShouldShowConversionMessage(Microsoft.Office.Interop.Excel.Application excelApp, bool isConnecting)
        {
            var activeWorkbook = excelApp.Application.ActiveWorkbook;
            var fileType = activeWorkbook.FileFormat;
            var fileNeedsConversion = FileNeedsConversion(excelApp);
            var fileIsTemplate = fileType == XlFileFormat.xlTemplate;
            
            return fileNeedsConversion && (fileIsTemplate || isConnecting);
        }

        #region Helpers

        
        /// <summary>
        /// Builds the suggested name from the full path, for example "C:\Jobs\Bid.xls" becomes
        /// "C:\Jobs\Bid (Converted)", and lets the save dialog add the extension chosen by the
        /// filter.
        /// </summary>
        private static void ConvertAndSaveFile(Microsoft.Office.Interop.Excel.Application excelApp)
        {
            var activeWorkbook = excelApp.ActiveWorkbook;
            var fileName = activeWorkbook.FullName;
            var extension = Path.GetExtension(fileName);

            if (!string.IsNullOrEmpty(extension))
            {
                // Only the trailing extension is removed, so a folder or name containing its text
                // stays as it is.
                fileName = fileName.Remove(fileName.Length - extension.Length) + " (Converted)";
            }
            else
            {
                fileName += " (Converted)";
            }

            XlFileFormat fileTypeToSave = GetFileTypeToSave(activeWorkbook);
            var newFileExtension = GetNewFileExtension(fileTypeToSave);

            // Turning off the compatibility check and alerts keeps SaveAs from stopping on prompts
            // about features or overwriting; the alerts are set back as they were afterwards.
            activeWorkbook.CheckCompatibility = false;
            var displayAlerts = excelApp.DisplayAlerts;
            excelApp.DisplayAlerts = false;

            // The filter string from GetNewFileExtension limits the dialog to the target format;
            // the result is dynamic because Excel returns either a path string or False.
            var saveFileName = activeWorkbook.Application.GetSaveAsFilename(fileName, newFileExtension, Type.Missing, Type.Missing, Type.Missing);

            // A non-string result means the dialog was cancelled, so the alert setting is restored
            // and nothing is saved.
            if (!saveFileName.GetType().Name.Equals("String") && !saveFileName)
            {
                excelApp.DisplayAlerts = displayAlerts;
                return;
            }

            activeWorkbook.SaveAs(saveFileName, fileTypeToSave);

            // Workbooks are closed without saving and opened again from the new file; templates
            // stay open as they were saved.
            if (!fileTypeToSave.Equals(XlFileFormat.xlOpenXMLTemplate) && !fileTypeToSave.Equals(XlFileFormat.xlOpenXMLTemplateMacroEnabled))
            {
                activeWorkbook.Close(false, saveFileName);
                excelApp.Workbooks.Open(saveFileName);
            }

            excelApp.DisplayAlerts = displayAlerts;
            ShowAcknowledgeMessage(false);
        }
        
        private static void ShowAcknowledgeMessage(bool isTemplate)
        {
            MessageBox.Show(Resources.AcknowledgeMessage, Resources.AcknowledgeTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private static string GetNewFileExtension(XlFileFormat fileType)
        {
            switch (fileType)
            {
                case XlFileFormat.xlOpenXMLTemplate:
                    return "Excel Template, *.xltx";
                case XlFileFormat.xlOpenXMLTemplateMacroEnabled:
                    return "Excel Macro-Enabled Template, *.xltm";
                case XlFileFormat.xlOpenXMLWorkbookMacroEnabled:
                    return "Excel Macro-Enabled Workbook, *.xlsm";
                default:
                    return "Excel Workbook, *.xlsx";
            }
        }
        /// <summary>
        /// Maps the current format to its Open XML counterpart: xlTemplate becomes
        /// xlOpenXMLTemplate, xlIntlMacro becomes a macro-enabled workbook, and any other format,
        /// including the legacy binary ones, becomes a plain xlsx workbook.
        /// </summary>
        private static XlFileFormat GetFileTypeToSave(Workbook activeWorkbook)
        {
            XlFileFormat fileTypeToSave;

            switch (activeWorkbook.FileFormat)
            {
                case XlFileFormat.xlTemplate:
                    fileTypeToSave = XlFileFormat.xlOpenXMLTemplate;
                    break;
                case XlFileFormat.xlOpenXMLTemplateMacroEnabled:
                    fileTypeToSave = XlFileFormat.xlOpenXMLTemplateMacroEnabled;
                    break;
                case XlFileFormat.xlIntlMacro:
                    fileTypeToSave = XlFileFormat.xlOpenXMLWorkbookMacroEnabled;
                    break;
                default:
                    fileTypeToSave = XlFileFormat.xlOpenXMLWorkbook;
                    break;
            }

            return fileTypeToSave;
        }
        /// <summary>
        /// For a note whose shape text is "Name=Wall\nColor=255" on cell B4, the dictionary becomes
        /// {Name: Wall, Color: 255, Range: $B$4}, and that dictionary becomes one token.
        /// </summary>
        private static void ConvertToNewComments(Workbook activeWorkbook, SwiftTokens tokens)
        {
            var oldStyleComments = GetAllOldStyleComments(activeWorkbook);

            if (!oldStyleComments.Any()) return;

            foreach (var comment in oldStyleComments)
            {
                var address = comment.Parent.Address;
                var alternativeText = comment.Shape.AlternativeText;
                // Lines without '=' are skipped, and a value keeps any '=' of its own; a repeated
                // key throws in ToDictionary. Text without pairs is no link and the note is skipped.
                var properties = (!string.IsNullOrEmpty(alternativeText) ? alternativeText.Split('\n') : null)?.Select(l => l.Trim())
                    .Where(l => l.Contains("="))
                    .Select(property => property.Split(new[] { '=' }, 2))
                    .ToDictionary(key => key[0], value => value[1]);

                if (properties == null || properties.Count == 0) continue;

                // Add throws if the note text itself has a "Range" key, so a note cannot set its
                // own range.
                properties.Add("Range", address);


                // The sheet name falls back to the sheet that holds the note.
                var newToken = CreateNewTokenFromComment(comment.Parent.Worksheet, properties);

                tokens.Add(newToken);
                if (comment.Shape != null)
                {
                    // Clearing the text means the note no longer parses to any pairs, so running
                    // the migration again skips it instead of adding a duplicate token.
                    comment.Shape.AlternativeText = string.Empty;
                }
            }
        }

        /// <summary>
        /// All notes are gathered into a list first, so the conversion loop does not walk the
        /// Comments collections while changing their shapes.
        /// </summary>
        private static List<Comment> GetAllOldStyleComments(Workbook activeWorkbook)
        {
            var oldStyleComments = new List<Comment>();

            // Chart sheets hold no cell notes and are passed over.
            foreach (var worksheet in activeWorkbook.Sheets.OfType<Worksheet>().Where(worksheet => worksheet.Comments.Count > 0))
            {
                foreach (var comment in worksheet.Comments.Cast<Comment>())
                {
                    oldStyleComments.Add(comment);
                }
            }

            return oldStyleComments;
        }

        /// <summary>
        /// Each missing key takes a default, for example DigitizerType "Area", PropertyName "Qty"
        /// and PropertyFormula "[Takeoff]". Color and DigitizerType go through int.Parse and
        /// NameFromCell through bool.Parse, so non-numeric or non-boolean text throws and stops the
        /// whole migration.
        /// </summary>
        private static SwiftToken CreateNewTokenFromComment(Worksheet activeWorkSheet, Dictionary<string, string> dictionary)
        {
            string psData = dictionary.ContainsKey("PSData") ? dictionary["PSData"] : string.Empty;
            string digitizerType = dictionary.ContainsKey("DigitizerType") ? DigitizerTypeHelper.GetDigitizerType(int.Parse(dictionary["DigitizerType"])) : "Area";
            string name = dictionary.ContainsKey("Name") ? dictionary["Name"] : string.Empty;
            string sheetName = dictionary.ContainsKey("Tab") ? dictionary["Tab"] : activeWorkSheet.Name;
            int color = dictionary.ContainsKey("Color") ? int.Parse(dictionary["Color"]) : 0;
            string description = dictionary.ContainsKey("Description") ? dictionary["Description"] : string.Empty;
            // "Folder" wins over "TargetFolder"; with neither key present, the literal "Folder" is
            // used.
            string targetFolder = dictionary.ContainsKey("Folder") ? dictionary["Folder"] : dictionary.ContainsKey("TargetFolder") ? dictionary["TargetFolder"] : "Folder";
            string fromCellAddress = dictionary.ContainsKey("FromCellAddress") ? dictionary["FromCellAddress"] : string.Empty;
            bool nameFromCell = dictionary.ContainsKey("NameFromCell") && bool.Parse(dictionary["NameFromCell"]);
            string propertyFormula = dictionary.ContainsKey("PropertyFormula") ? dictionary["PropertyFormula"] : "[Takeoff]";
            string propertyName = dictionary.ContainsKey("PropertyName") ? dictionary["PropertyName"] : "Qty";
            string path = dictionary.ContainsKey("Path") ? dictionary["Path"] : string.Empty;
            // Range is always present because ConvertToNewComments adds the cell address before
            // calling this method.
            string range = dictionary["Range"];
       
                // Every token gets a new GUID as its Group, so no two migrated notes share a
                // group, and Coords are derived from the same range text.
                var result = new SwiftToken
                {
                    PsData = psData,
                    DigitizerType = digitizerType,
                    Name = name,
                    SheetName = sheetName,
                    Color = color,
                    Description = description,
                    TargetFolder = targetFolder,
                    FromCellAddress = fromCellAddress,
                    NameFromCell = nameFromCell,
                    PropertyFormula = propertyFormula,
                    PropertyName = propertyName,
                    Path = path,
                    Range = range,
                    Group = Guid.NewGuid().ToString(),
                    Coords = GetCoordinatesFromAddress(range)
                };

                return result;
        }

        /// <summary>
        /// Uses the first run of digits as the row and the letters, each letter's code modulo 32 in
        /// base 26, as the column; for "$C$5" this gives column 67 % 32 = 3, row 5, and "AB" gives
        /// 1 * 26 + 2 = 28.
        /// </summary>
        internal static int[] GetCoordinatesFromAddress(string address)
        {
            // An address with no digits, such as a whole column "$C:$C", leaves the match empty
            // and int.Parse throws.
            var row = int.Parse(Regex.Match(address, @"\d+").Value);
            var column = Regex.Match(address, @"[a-zA-Z]+").Value.Aggregate(0, (letters, c) => letters * 26 + c % 32);

            // The column comes first, so "$C$5" returns {3, 5}.
            return new[] { column, row };
        }
        
        #endregion
    }
}
