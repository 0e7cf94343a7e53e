/*
 * Runs ExcelImport on workbooks saved to the temp folder while an ObvaVoJob copy is open, then
 * reads the job XML and the resaved workbook to check the result. The first test writes two tokens
 * into a template through ExcelService.SaveLinkedData and imports it. It checks that each token
 * becomes an item, placed under its TargetFolder or directly under Takeoff, with a hidden Swift
 * Excel record for its cell. It also checks that the .xlsx copy holds tokens whose Path is each
 * item's GUID. The second test checks which extension each saved copy gets.
 */
using System.IO;
using System.Linq;
using ExcelConnectService;
using PsTokenService;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    public class ImportTests
    {
        [Fact]
        public void ImportingATemplateWritesItsTokensAsItemsAndSavesItAsAWorkbook()
        {
            using (var job = new ObvaVoJob())
            {
                var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xltx");
                var excel = new Excel.Application();
                excel.Workbooks.Add();
                var tokens = new SwiftTokens();
                tokens.Add(new SwiftToken { Name = "Footing", DigitizerType = "Linear", PropertyName = "Qty", PropertyFormula = "[Takeoff]", SheetName = "Sheet1", Range = "$B$2", Color = 255, TargetFolder = "Foundations" });
                tokens.Add(new SwiftToken { Name = "Slab on grade", DigitizerType = "Area", PropertyName = "Qty", PropertyFormula = "[Takeoff]", SheetName = "Sheet1", Range = "$B$3" });
                // The job name and path are saved empty, yet the reloaded copy reports the running
                // job's name and file, so the import links the workbook to the open job.
                new ExcelService(excel, tokens).SaveLinkedData("", "");
                excel.ActiveWorkbook.SaveAs(file);

                new ExcelImport.ExcelImport(null, null).Import(file);

                var footing = job.Item("Footing");
                // Ancestors are nearest first: Footing sits in Foundations, which sits in Takeoff;
                // Slab on grade has no TargetFolder and sits directly in Takeoff.
                Assert.Equal(new[] { "Foundations", "Takeoff" }, footing.Ancestors().Take(2).Select(x => (string)x.Attribute("Name")));
                Assert.Equal("Takeoff", (string)job.Item("Slab on grade").Parent.Attribute("Name"));
                Assert.Equal("Linear", (string)footing.Attribute("Type"));
                // The record property is named by sheet plus address, so Sheet1 and $B$2 give
                // Sheet1$B$2.
                var record = footing.Elements("Property").Single(p => (string)p.Attribute("Name") == "Sheet1$B$2");
                Assert.Equal(new[] { "Swift Excel", "true" }, new[] { (string)record.Attribute("Group"), (string)record.Attribute("UserHidden") });
                Assert.Equal("True", ObvaVoJob.Formula(footing, "SwiftExcelLinkedItem"));

                var saved = new Excel.Application();
                // The import writes an .xlsx beside the .xltx; a second Excel instance opens it to
                // read back what the import stored.
                saved.Workbooks.Open(Path.ChangeExtension(file, ".xlsx"));
                var savedTokens = new SwiftTokens();
                var service = new ExcelService(saved, savedTokens);
                service.LoadComments(false);
                // Assert.Equal compares sequences in order, so the tokens must come back in the
                // order they were added.
                Assert.Equal(new[] { (string)footing.Attribute("GUID"), (string)job.Item("Slab on grade").Attribute("GUID") },
                    savedTokens.Tokens.Select(t => t.Path));
                Assert.Equal(new[] { "Sample Job", job.JobFile }, new[] { service.LinkedObvavoJobName, service.LinkedObvaVoPath });
            }
        }

        [Fact]
        public void AnOldOrMacroEnabledFileIsSavedAsTheOpenXmlWorkbookOfItsKind()
        {
            using (new ObvaVoJob())
                foreach (var (extension, saved) in new[] { (".xls", ".xlsx"), (".xltm", ".xlsm") })
                {
                    var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + extension);
                    var excel = new Excel.Application();
                    excel.Workbooks.Add();
                    excel.ActiveWorkbook.SaveAs(file);

                    new ExcelImport.ExcelImport(null, null).Import(file);

                    // The extension is the assertion message, so a failure names its case.
                    Assert.True(File.Exists(Path.ChangeExtension(file, saved)), extension);
                }
        }
    }
}
