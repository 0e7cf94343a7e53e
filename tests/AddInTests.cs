using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExcelConnectService;
using ObvaVo9;
using PsTokenService;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    /// <summary>
    /// The add-in's jobs, each from ThisAddIn on the Excel and ObvaVo stand-ins, as a user does them.
    /// </summary>
    public class AddInTests
    {
        private const string Slab = "{C3000000-0000-4000-8000-000000000003}";
        private static readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        private static void Connect(AddInSession excel)
        {
            excel.Click("Connect");
            Assert.Equal("Disconnect", excel.Button("Disconnect").Label);
        }

        [Fact]
        public void Job01_StartShowsTheRibbonAndMenuAndLoadsTheWorkbooksLinks()
        {
            using (var job = new ObvaVoJob())
            {
                var file = Path.Combine(Folder, "Start.xlsx");
                var prepared = new Excel.Application();
                prepared.Workbooks.Add();
                var tokens = new SwiftTokens();
                var service = new ExcelService(prepared, tokens);
                service.LoadComments(false);
                tokens.Add(new SwiftToken { Name = "Slab", PropertyName = "Qty", SheetName = "Sheet1", Range = "$A$1", Path = Slab, Value = "1250" });
                service.SaveLinkedData("Sample Job", @"\Job");
                prepared.ActiveWorkbook.SaveAs(file);

                using (var excel = new AddInSession())
                {
                    Assert.Equal("ObvaVo", excel.Ribbon.Tabs[1].Label);
                    Assert.Equal("ObvaVo Takeoff", excel.Menu.Caption);
                    Assert.Equal(9, excel.Menu.Controls.Count);
                    excel.Excel.Workbooks.Open(file);

                    Assert.True(excel.Button("Connect").Enabled);
                    Assert.False(excel.Button("Area").Enabled);
                    Assert.False(excel.MenuButton("Continue With Takeoff").Visible);
                    excel.ForegroundChanged();
                    Assert.True(excel.MenuButton("Continue With Takeoff").Visible);
                    Assert.True(excel.MenuButton("Go to Page").Enabled);
                }
            }
        }

        [Fact]
        public void Job02_ConnectLinksTheWorkbookToTheOpenJobAndDisconnectSavesTheLink()
        {
            using (var job = new ObvaVoJob())
            using (var excel = new AddInSession())
            {
                excel.Excel.Workbooks.Add();
                excel.Click("Connect");

                Assert.Equal("ObvaVo ◉", excel.Ribbon.Tabs[1].Label);
                Assert.True(excel.Button("Area").Enabled);
                Assert.Equal("True", ObvaVoJob.Formula(job.Read(), "ExcelWorkbookID"));
                Assert.Equal((string)job.Read().Attribute("GUID"), excel.DocumentProperty("JobUniqueID"));

                excel.Click("Disconnect");
                Assert.Equal("ObvaVo", excel.Ribbon.Tabs[1].Label);
                Assert.False(excel.Button("Area").Enabled);
                Assert.Equal(new[] { "Sample Job", @"\Job" }, new[] { excel.DocumentProperty("ObvaVoJobName"), excel.DocumentProperty("ObvaVoJobGuid") });
            }
        }

        [Fact]
        public void Job02_AJobConnectedToAnotherWorkbookAsksToResetItsLink()
        {
            using (var job = new ObvaVoJob())
            using (var excel = new AddInSession())
            {
                new ObvaVo().GetItem(@"\Job").SetPropertyFormula("ExcelWorkbookID", "True");
                excel.Excel.Workbooks.Add();

                using (var dialogs = new Dialogs(DialogResult.Yes))
                {
                    excel.Click("Connect");
                    Assert.Equal(new[] { "Reset the job link" }, dialogs.Shown);
                }

                Assert.Equal("Connect", excel.Button("Connect").Label);
                Assert.Equal("False", ObvaVoJob.Formula(job.Read(), "ExcelWorkbookID"));
            }
        }

        [Fact]
        public void Job03_AreaMakesAnItemAndBindsTheCellAskingFirstOnABoundCell()
        {
            using (var job = new ObvaVoJob())
            using (var excel = new AddInSession())
            {
                excel.Excel.Workbooks.Add();
                Connect(excel);
                excel.Select("$B$3");
                excel.MenuButton("Area Takeoff").Execute();

                var item = job.Item("New Area");
                Assert.Equal("Area", (string)item.Attribute("Type"));
                Assert.Equal(0.0, excel.Cell("$B$3").Value2);
                Assert.Equal("Item Name: New Area\nProperty: Qty", excel.Cell("$B$3").Comment.Text());
                Assert.Contains("Range=$B$3", ObvaVoJob.Formula(item, "Sheet1$B$3"));
                Assert.Equal("Sample Job", excel.DocumentProperty("ObvaVoJobName"));

                using (var dialogs = new Dialogs(DialogResult.No))
                {
                    excel.Click("Linear");
                    Assert.Equal(new[] { "Existing Link" }, dialogs.Shown);
                }
                Assert.Null(job.Item("New Linear"));
            }
        }
    }
}
