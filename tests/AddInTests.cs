/*
 * Runs the add-in's user scenarios end to end. Each test starts an ObvaVoJob, which holds a job
 * file, and an AddInSession, then acts through ribbon buttons, Cell menu buttons, cell edits and
 * sheet commands. Dialogs is given the answers for the dialogs a click brings up, and its Shown
 * lists their titles in order. Checks read the ribbon's labels and Enabled flags, the workbook's
 * cells, comments, custom properties and saved tokens, and the job file, where each link is a
 * property formula named after the sheet and cell address. Bound gives a connected session with a
 * New Area item on one cell and leaves both objects for the caller to dispose.
 */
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
    /// What the add-in does, each run from ThisAddIn on the Excel and ObvaVo stand-ins as a user does it.
    /// </summary>
    public class AddInTests
    {
        /// <summary>
        /// Path of the job's Slab item: the start test links $A$1 to it, and the select test finds
        /// the tree node with this key.
        /// </summary>
        private const string Slab = "{C3000000-0000-4000-8000-000000000003}";
        /// <summary>
        /// One random folder under the temp path, made once when the class is first used, holds
        /// every workbook the tests save.
        /// </summary>
        private static readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        /// <summary>
        /// Connect must relabel the button to Disconnect; Button uses Single, so the lookup itself
        /// throws if the relabel did not happen.
        /// </summary>
        private static void Connect(AddInSession excel)
        {
            excel.Click("Connect");
            Assert.Equal("Disconnect", excel.Button("Disconnect").Label);
        }

        [Fact]
        public void StartShowsTheRibbonAndMenuAndLoadsTheWorkbooksLinks()
        {
            using (var job = new ObvaVoJob())
            {
                // The workbook is prepared in a second Excel without the add-in: a token ties
                // Sheet1 $A$1 to Slab's Qty, and SaveLinkedData is given the job name and job file
                // before the save.
                var file = Path.Combine(Folder, "Start.xlsx");
                var prepared = new Excel.Application();
                prepared.Workbooks.Add();
                var tokens = new SwiftTokens();
                var service = new ExcelService(prepared, tokens);
                service.LoadComments(false);
                tokens.Add(new SwiftToken { Name = "Slab", PropertyName = "Qty", SheetName = "Sheet1", Range = "$A$1", Path = Slab, Value = "1250" });
                service.SaveLinkedData("Sample Job", job.JobFile);
                prepared.ActiveWorkbook.SaveAs(file);

                using (var excel = new AddInSession())
                {
                    // The add-in's tab is the ribbon's second, and without a connection its label
                    // has no ◉ marker.
                    Assert.Equal("ObvaVo", excel.Ribbon.Tabs[1].Label);
                    Assert.Equal("ObvaVo Takeoff", excel.Menu.Caption);
                    Assert.Equal(9, excel.Menu.Controls.Count);
                    // Opening the linked workbook does not connect: Connect stays enabled and item
                    // buttons such as Area stay disabled.
                    excel.Excel.Workbooks.Open(file);

                    Assert.True(excel.Button("Connect").Enabled);
                    Assert.False(excel.Button("Area").Enabled);
                    Assert.False(excel.MenuButton("Continue With Takeoff").Visible);
                    // Continue With Takeoff stays hidden until the foreground hook runs; the
                    // simulated window switch makes it visible.
                    AddInSession.ForegroundChanged();
                    Assert.True(excel.MenuButton("Continue With Takeoff").Visible);
                    Assert.True(excel.MenuButton("Go to Page").Enabled);
                }
            }
        }

        [Fact]
        public void ConnectLinksTheWorkbookToTheOpenJobAndDisconnectSavesTheLink()
        {
            using (var job = new ObvaVoJob())
            using (var excel = new AddInSession())
            {
                excel.Excel.Workbooks.Add();
                excel.Click("Connect");

                // The ◉ marker shows a live connection; the job gets ExcelWorkbookID "True" and
                // the workbook takes the job's GUID as JobUniqueID.
                Assert.Equal("ObvaVo ◉", excel.Ribbon.Tabs[1].Label);
                Assert.True(excel.Button("Area").Enabled);
                Assert.Equal("True", ObvaVoJob.Formula(job.Read(), "ExcelWorkbookID"));
                Assert.Equal((string)job.Read().Attribute("GUID"), excel.DocumentProperty("JobUniqueID"));

                // Disconnect removes the marker and disables item buttons, and leaves the job name
                // and the job file path in ObvaVoJobName and ObvaVoJobGuid.
                excel.Click("Disconnect");
                Assert.Equal("ObvaVo", excel.Ribbon.Tabs[1].Label);
                Assert.False(excel.Button("Area").Enabled);
                Assert.Equal(new[] { "Sample Job", job.JobFile }, new[] { excel.DocumentProperty("ObvaVoJobName"), excel.DocumentProperty("ObvaVoJobGuid") });
            }
        }

        [Fact]
        public void AJobConnectedToAnotherWorkbookAsksToResetItsLink()
        {
            using (var job = new ObvaVoJob())
            using (var excel = new AddInSession())
            {
                // The job is marked as linked already, as if another workbook held it, before this
                // one connects.
                new ObvaVo().GetItem(@"\Job").SetPropertyFormula("ExcelWorkbookID", "True");
                excel.Excel.Workbooks.Add();

                // Yes to the reset leaves this workbook unconnected and sets the job's
                // ExcelWorkbookID to "False".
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
        public void WithoutObvaVoRunningConnectFailsAndSaysSo()
        {
            // With running: false there is no ObvaVo to reach, so Connect shows the failure dialog
            // and the tab keeps its plain label.
            using (new ObvaVoJob(running: false))
            using (var excel = new AddInSession())
            {
                excel.Excel.Workbooks.Add();

                using (var dialogs = new Dialogs(DialogResult.OK))
                {
                    excel.Click("Connect");
                    Assert.Equal(new[] { "ObvaVo Connection Failure" }, dialogs.Shown);
                }

                Assert.Equal("ObvaVo", excel.Ribbon.Tabs[1].Label);
            }
        }

        [Theory]
        [InlineData(DialogResult.Yes, "ObvaVo ◉")]
        [InlineData(DialogResult.No, "ObvaVo")]
        public void AWorkbookOfAnotherJobOffersThatJobAndAdoptsTheOpenOneOnlyWhenItsLinkIsRemoved(DialogResult removeLink, string tab)
        {
            using (var job = new ObvaVoJob())
            using (var excel = new AddInSession())
            {
                // The workbook claims another job through JobUniqueID, so Connect first offers to
                // open that job, then asks whether to drop the link.
                excel.Excel.Workbooks.Add();
                ((Microsoft.Office.Core.DocumentProperties)excel.Excel.ActiveWorkbook.CustomDocumentProperties)
                    .Add("JobUniqueID", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, "{another job}");

                // The second answer decides: Yes replaces JobUniqueID with the open job's GUID and
                // connects, while No keeps "{another job}" and leaves the tab plain.
                using (var dialogs = new Dialogs(DialogResult.Yes, removeLink))
                {
                    excel.Click("Connect");
                    Assert.Equal(new[] { "Open Linked Job", "Try Open Job" }, dialogs.Shown);
                }

                Assert.Equal(tab, excel.Ribbon.Tabs[1].Label);
                Assert.Equal(removeLink == DialogResult.Yes ? (string)job.Read().Attribute("GUID") : "{another job}", excel.DocumentProperty("JobUniqueID"));
            }
        }

        [Fact]
        public void AreaMakesAnItemAndBindsTheCellAskingFirstOnABoundCell()
        {
            using (var job = new ObvaVoJob())
            using (var excel = new AddInSession())
            {
                excel.Excel.Workbooks.Add();
                Connect(excel);
                excel.Select("$B$3");
                // Runs Area Takeoff from the Cell context menu rather than the ribbon; the new
                // item is named New Area, the cell starts at 0, and it gets a comment naming the
                // item and property.
                excel.MenuButton("Area Takeoff").Execute();

                var item = job.Item("New Area");
                Assert.Equal("Area", (string)item.Attribute("Type"));
                Assert.Equal(0.0, excel.Cell("$B$3").Value2);
                Assert.Equal("Item Name: New Area\nProperty: Qty", excel.Cell("$B$3").Comment.Text());
                // The link lives on the item as a formula named Sheet1$B$3, sheet name then
                // address, whose text carries Range=$B$3.
                Assert.Contains("Range=$B$3", ObvaVoJob.Formula(item, "Sheet1$B$3"));
                Assert.Equal("Sample Job", excel.DocumentProperty("ObvaVoJobName"));

                // A second takeoff on a bound cell asks first; answering No creates no New Linear
                // item.
                using (var dialogs = new Dialogs(DialogResult.No))
                {
                    excel.Click("Linear");
                    Assert.Equal(new[] { "Existing Link" }, dialogs.Shown);
                }
                Assert.Null(job.Item("New Linear"));
            }
        }
    

        private static (ObvaVoJob, AddInSession) Bound(string address = "$B$3")
        {
            // The caller owns both objects and disposes them with using blocks after the call.
            var job = new ObvaVoJob();
            var excel = new AddInSession();
            excel.Excel.Workbooks.Add();
            Connect(excel);
            excel.Select(address);
            excel.Click("Area");
            // The bound cell is selected again, so callers start on it.
            excel.Select(address);
            return (job, excel);
        }

        [Fact]
        public void ContinueWithGoesOnWithTheCellsItemAndRefreshesItsCells()
        {
            var (job, excel) = Bound();
            using (job)
            using (excel)
            {
                // ObvaVo's user measures: another writer changes the job file.
                var file = job.Read();
                file.Descendants("Property").Single(p => (string)p.Attribute("Name") == "Takeoff" && (string)p.Parent.Attribute("Name") == "New Area").SetAttributeValue("Formula", "42");
                file.Save(job.JobFile);

                // Continue With, then New Section, bring the file's value 42 into B3; the item
                // ends with three Item children and keeps Takeoff 42.
                excel.Click("Continue With");
                excel.Click("New Section");

                Assert.Equal(42.0, excel.Cell("$B$3").Value2);
                Assert.Equal(3, job.Item("New Area").Elements("Item").Count());
                Assert.Equal("42", ObvaVoJob.Formula(job.Item("New Area"), "Takeoff"));
            }
        }

        [Fact]
        public void GoToPageShowsTheChosenPageThatHoldsTheTakeoff()
        {
            var (job, excel) = Bound();
            using (job)
            using (excel)
            {
                // ObvaVo is moved to another page first; Select Page lists only Level 1, and
                // choosing it makes that page the job's Page.
                new ObvaVo().ShowPage("{A2000000-0000-4000-8000-000000000002}");

                // The callback fills the dialog: it finds the form's one ListBox, checks its items
                // and selects index 0 before returning OK.
                using (var dialogs = new Dialogs((Func<Form, DialogResult>)(form =>
                {
                    var pages = Dialogs.All(form).OfType<ListBox>().Single();
                    Assert.Equal(new[] { "Level 1" }, pages.Items.Cast<string>());
                    pages.SelectedIndex = 0;
                    return DialogResult.OK;
                })))
                {
                    excel.Click("Go to Page");
                    Assert.Equal(new[] { "Select Page" }, dialogs.Shown);
                }

                Assert.Equal("{A1000000-0000-4000-8000-000000000001}", (string)job.Read().Attribute("Page"));
            }
        }

        [Fact]
        public void SelectExistingItemBindsTheChosenItemAndProperty()
        {
            using (var job = new ObvaVoJob())
            using (var excel = new AddInSession())
            {
                excel.Excel.Workbooks.Add();
                Connect(excel);
                excel.Select("$C$4");

                // The callback picks the node keyed by Slab, searching all levels, and the
                // property Takeoff; the cell then shows 1250 and a comment for Slab's Takeoff.
                using (new Dialogs((Func<Form, DialogResult>)(form =>
                {
                    var tree = Dialogs.All(form).OfType<TreeView>().Single();
                    tree.SelectedNode = tree.Nodes.Find(Slab, true).Single();
                    Dialogs.All(form).OfType<ListBox>().Single().SelectedItem = "Takeoff";
                    return DialogResult.OK;
                })))
                    excel.Click("Select Existing Item");

                Assert.Equal(1250.0, excel.Cell("$C$4").Value2);
                Assert.Equal("Item Name: Slab\nProperty: Takeoff", excel.Cell("$C$4").Comment.Text());
                Assert.Contains("PropertyName=Takeoff", ObvaVoJob.Formula(job.Item("Slab"), "Sheet1$C$4"));
            }
        }

        [Fact]
        public void UnlinkAsksTwiceThenTakesTheLinksFromItemsAndWorkbook()
        {
            var (job, excel) = Bound();
            using (job)
            using (excel)
            {
                // Answering Yes then No makes the second question cancel, so the item keeps its
                // link.
                using (new Dialogs(DialogResult.Yes, DialogResult.No))
                    excel.Click("Unlink");
                Assert.NotNull(ObvaVoJob.Formula(job.Item("New Area"), "Sheet1$B$3"));

                // Confirming both questions removes the item's link, empties ObvaVoJobName and the
                // saved tokens, and takes ExcelWorkbookID off the job entirely, null rather than
                // "False".
                using (var dialogs = new Dialogs(DialogResult.Yes, DialogResult.Yes))
                {
                    excel.Click("Unlink");
                    Assert.Equal(new[] { "Linked Job", "Are you sure?" }, dialogs.Shown);
                }

                Assert.Null(ObvaVoJob.Formula(job.Item("New Area"), "Sheet1$B$3"));
                Assert.Equal(string.Empty, excel.DocumentProperty("ObvaVoJobName"));
                Assert.Empty(excel.SavedLinks.Tokens);
                Assert.Null(ObvaVoJob.Formula(job.Read(), "ExcelWorkbookID"));
            }
        }

        [Fact]
        public void ExportWritesEveryTokenIntoTheJob()
        {
            var (job, excel) = Bound();
            using (job)
            using (excel)
            {
                // Export needs the workbook on disk, so it is saved first; afterwards the item
                // carries SwiftExcelLinkedItem "True" and the one token's Path is the item's GUID.
                excel.Excel.ActiveWorkbook.SaveAs(Path.Combine(Folder, "Export.xlsx"));
                excel.Select("$B$3");

                excel.Click("Export to ObvaVo");

                Assert.Equal("True", ObvaVoJob.Formula(job.Item("New Area"), "SwiftExcelLinkedItem"));
                Assert.Equal((string)job.Item("New Area").Attribute("GUID"), excel.SavedLinks.Tokens.Single().Path);
            }
        }

        [Fact]
        public void AnUnsavedWorkbookIsNotExported()
        {
            var (job, excel) = Bound();
            using (job)
            using (excel)
            {
                // The inserted row moves the bound cell from B3 to B4, and the workbook has never
                // been saved, so Export stops at the Unsaved Workbook dialog and writes nothing.
                excel.Cell("1:1").Insert();
                excel.Select("$B$4");
                using (var dialogs = new Dialogs(DialogResult.OK))
                {
                    excel.Click("Export to ObvaVo");
                    Assert.Equal(new[] { "Unsaved Workbook" }, dialogs.Shown);
                }

                Assert.Null(ObvaVoJob.Formula(job.Item("New Area"), "SwiftExcelLinkedItem"));
            }
        }

        [Fact]
        public void TemplateDesignBindsATemplateItemThatSavingKeeps()
        {
            using (var job = new ObvaVoJob())
            using (var excel = new AddInSession())
            {
                // For an .xltx template, Connect stays disabled and takeoffs bind template items;
                // no item is made in the job.
                var file = Path.Combine(Folder, "Design.xltx");
                excel.Excel.Workbooks.Add();
                excel.Excel.ActiveWorkbook.SaveAs(file);
                excel.Select("$B$2").Formula = "Footing A";
                excel.Select("$C$2");
                Assert.False(excel.Button("Connect").Enabled);

                // The Template Linear Item form gets folder Foundations and takes its name from
                // cell B2.
                using (var dialogs = new Dialogs((Func<Form, DialogResult>)(form =>
                {
                    Dialogs.All(form).Single(c => c.Name == "comboBoxFolder").Text = "Foundations";
                    ((CheckBox)Dialogs.All(form).Single(c => c.Name == "checkBoxFromCell")).Checked = true;
                    Dialogs.All(form).Single(c => c.Name == "textBoxFromCell").Text = "B2";
                    return DialogResult.OK;
                })))
                {
                    excel.Click("Linear");
                    Assert.Equal(new[] { "Template Linear Item" }, dialogs.Shown);
                }
                // After the binding, B2 changes twice; the saved token's name follows its last
                // text, Footing B, and so does C2's comment.
                excel.Select("$B$2").Formula = "101";
                excel.Select("$B$2").Formula = "Footing B";
                excel.Excel.ActiveWorkbook.Save();
                excel.Excel.ActiveWorkbook.Close();
                excel.Excel.Workbooks.Open(file);

                // Reopening reads the token back from the file: the item sits at C2, named from
                // B2, with property Qty.
                var token = excel.SavedLinks.Tokens.Single();
                Assert.Equal(new[] { "Footing B", "Linear", "Foundations", "$C$2", "$B$2", "Qty" },
                    new[] { token.Name, token.DigitizerType, token.TargetFolder, token.Range, token.FromCellAddress, token.PropertyName });
                Assert.Equal("Item Name: Footing B\nProperty: Qty", excel.Cell("$C$2").Comment.Text());
                Assert.Null(job.Item("New Linear"));
            }
        }

        /// <summary>The links a workbook file holds, read by another Excel.</summary>
        private static SwiftTokens LinksIn(string file) => AddInSession.LinksIn(new Excel.Application().Workbooks.Open(file));

        [Fact]
        public void SavingKeepsTheJobLinkAndCellLinksForTheNextOpening()
        {
            var file = Path.Combine(Folder, "Saved.xlsx");
            var (job, excel) = Bound();
            using (job)
            using (excel)
            {
                // Closing the workbook disables Disconnect; reopening and connecting again
                // restores the job properties and the B3 link, so Continue With is enabled there.
                excel.Excel.ActiveWorkbook.SaveAs(file);
                excel.Excel.ActiveWorkbook.Close();
                Assert.False(excel.Button("Disconnect").Enabled);

                excel.Excel.Workbooks.Open(file);
                Connect(excel);
                excel.Select("$B$3");

                Assert.Equal(new[] { "Sample Job", job.JobFile }, new[] { excel.DocumentProperty("ObvaVoJobName"), excel.DocumentProperty("ObvaVoJobGuid") });
                Assert.True(excel.Button("Continue With").Enabled);
                excel.Excel.ActiveWorkbook.Save();
                // A separate Excel reads the saved file, so the check sees what was written to
                // disk.
                Assert.Equal("$B$3", LinksIn(file).Tokens.Single().Range);
            }
        }

        /// <summary>
        /// Gives the job's record of a Sheet1 cell link, the formula named Sheet1 plus the address,
        /// or null once unlinked.
        /// </summary>
        private static string Record(ObvaVoJob job, string item, string cell) => ObvaVoJob.Formula(job.Item(item), "Sheet1" + cell);

        private static void Delete(AddInSession excel, string bar, string address)
        {
            // Takes the control with id 293 from the Row bar, or 294 from any other bar, and
            // executes it on the selected cell.
            excel.Select(address);
            ((Microsoft.Office.Core.CommandBarButton)excel.Excel.CommandBars[bar].FindControl(Id: bar == "Row" ? 293 : 294)).Execute();
        }

        [Fact]
        public void InsertedAndDeletedRowsAndColumnsShiftOrUnlinkTheLinks()
        {
            var (job, excel) = Bound("$B$3");
            using (job)
            using (excel)
            {
                // Adds a second link, New Linear at D5, next to New Area at B3.
                excel.Select("$D$5");
                excel.Click("Linear");

                // Inserting row 1 and column A moves B3 to C4 and D5 to E6, and the comment moves
                // with its cell.
                excel.Cell("1:1").Insert();
                excel.Cell("A:A").Insert();
                Assert.Equal(new[] { "$C$4", "$E$6" }, excel.SavedLinks.Tokens.Select(t => t.Range));
                Assert.Equal("Item Name: New Area\nProperty: Qty", excel.Cell("$C$4").Comment.Text());

                // Deleting row 4 drops the Area link and lifts E6 to E5; the record, still keyed
                // by its first address B3, is removed.
                Delete(excel, "Row", "$C$4");
                Assert.Equal(new[] { "$E$5" }, excel.SavedLinks.Tokens.Select(t => t.Range));
                Assert.Null(Record(job, "New Area", "$B$3"));

                // Deleting column A moves E5 to D5; deleting column D then removes the last link
                // and the Linear record.
                Delete(excel, "Column", "$A$5");
                Assert.Equal(new[] { "$D$5" }, excel.SavedLinks.Tokens.Select(t => t.Range));
                Delete(excel, "Column", "$D$5");
                Assert.Empty(excel.SavedLinks.Tokens);
                Assert.Null(Record(job, "New Linear", "$D$5"));
            }
        }

        [Fact]
        public void TypingClearingCutCopyPasteAndDeletingASheetKeepTheLinksRight()
        {
            var (job, excel) = Bound("$B$3");
            using (job)
            using (excel)
            {
                excel.Select("$B$3").Formula = "7";
                // The token's GUID is read back from the comment's alternative text, after its
                // TokenGuid= prefix.
                var area = excel.Cell("$B$3").Comment.Shape.AlternativeText.Replace("TokenGuid=", "");

                // Cut and paste moves the link, value and comment from B3 to D3.
                excel.Select("$B$3").Cut();
                excel.Select("$D$3");
                excel.Excel.ActiveSheet.Paste();
                Assert.Equal("$D$3", excel.SavedLinks.FindByTokenGuid(area).Range);
                Assert.Equal(7.0, excel.Cell("$D$3").Value2);
                Assert.Null(excel.Cell("$B$3").Comment);

                // Pasting a cut cell onto itself, after selecting elsewhere, keeps the link at D3.
                excel.Select("$D$3").Cut();
                excel.Select("$E$3");
                excel.Select("$D$3");
                excel.Excel.ActiveSheet.Paste();
                Assert.Equal("$D$3", excel.SavedLinks.FindByTokenGuid(area)?.Range);

                // Copying makes a second token for the same item with a new GUID, which the copy's
                // comment carries.
                excel.Select("$D$3").Copy();
                excel.Select("$F$3");
                excel.Excel.ActiveSheet.Paste();
                var copy = excel.SavedLinks.FindByCellAddress("$F$3", "Sheet1");
                Assert.Equal(excel.SavedLinks.FindByTokenGuid(area).Path, copy.Path);
                Assert.NotEqual(area, copy.TokenGuid);
                Assert.Equal($"TokenGuid={copy.TokenGuid}", excel.Cell("$F$3").Comment.Shape.AlternativeText);

                // The first edit after a copy still goes the paste way; typing or clearing ends the copy.
                excel.Select("$F$3").ClearContents();
                excel.Cell("$F$3").ClearContents();
                Assert.Null(excel.Cell("$F$3").Comment);
                Assert.Null(Record(job, "New Area", "$F$3"));

                // Sheets.Add makes the new Sheet2 active, so the following cell calls act on it.
                excel.Excel.ActiveWorkbook.Sheets.Add();
                // Clearing Sheet2's D3 leaves the link of Sheet1's D3, recorded on its item at B3.
                excel.Select("$D$3").ClearContents();
                Assert.Contains($"TokenGuid={area}", Record(job, "New Area", "$B$3"));
                excel.Select("$A$1");
                // A Count takeoff on Sheet2 is recorded as Sheet2$A$1, and deleting the sheet
                // removes that record.
                excel.Click("Count");
                Assert.NotNull(ObvaVoJob.Formula(job.Item("New Count"), "Sheet2$A$1"));
                excel.Excel.ActiveSheet.Delete();
                Assert.Null(ObvaVoJob.Formula(job.Item("New Count"), "Sheet2$A$1"));
            }
        }

        [Fact]
        public void ConnectingAnOldWorkbookConvertsItsNotesIntoLinksInACopy()
        {
            using (var job = new ObvaVoJob())
            using (var excel = new AddInSession())
            {
                var file = Path.Combine(Folder, "Old.xls");
                excel.Excel.Workbooks.Add();
                excel.Cell("$C$5").Value2 = 3;
                // Sets up an old-style link: a plain note whose alternative text holds Name and
                // DigitizerType lines.
                excel.Cell("$C$5").AddComment("Wall").Shape.AlternativeText = "Name=Wall\nDigitizerType=1";
                excel.Excel.ActiveWorkbook.SaveAs(file);

                // Yes converts the file, the Save As dialog is answered by clicking its Save
                // button, and OK closes the notice.
                using (var dialogs = new Dialogs(DialogResult.Yes, Dialogs.Click("Save"), DialogResult.OK))
                {
                    excel.Click("Connect");
                    Assert.Equal(new[] { "Convert File Type", "Save As", "New Features Now Exist!" }, dialogs.Shown);
                }

                // The converted copy is saved as an .xlsx next to the old file with (Converted)
                // added to its name and becomes the active workbook; its note becomes a Wall
                // Linear token at C5.
                var converted = Path.Combine(Folder, "Old (Converted).xlsx");
                Assert.Equal(converted, excel.Excel.ActiveWorkbook.FullName);
                var token = LinksIn(converted).Tokens.Single();
                Assert.Equal(new[] { "Wall", "Linear", "$C$5" }, new[] { token.Name, token.DigitizerType, token.Range });
                excel.Excel.ActiveWorkbook.Save();
                Assert.Equal("$C$5", LinksIn(converted).Tokens.Single().Range);
            }
        }

        [Fact]
        public void TheAddInFollowsJobClosingWorkbookClosingShutdownAndWindowChanges()
        {
            // Bound is called outside the using blocks so the job can outlive the first session.
            var (job, excel) = Bound("$B$3");
            using (job)
            {
                using (excel)
                {
                    Assert.False(excel.MenuButton("Continue With Takeoff").Visible);
                    AddInSession.ForegroundChanged();
                    Assert.True(excel.MenuButton("Continue With Takeoff").Visible);

                    // Closing the workbook disables the buttons but leaves ExcelWorkbookID "True"
                    // until the session ends; disposing the session disconnects, and the mark is
                    // removed.
                    excel.Excel.ActiveWorkbook.Close();
                    Assert.False(excel.Button("Disconnect").Enabled);
                    Assert.False(excel.Button("Area").Enabled);
                    Assert.Equal("True", ObvaVoJob.Formula(job.Read(), "ExcelWorkbookID"));
                }
                Assert.Null(ObvaVoJob.Formula(job.Read(), "ExcelWorkbookID"));

                using (var again = new AddInSession())
                {
                    again.Excel.Workbooks.Add();
                    Connect(again);
                    again.Select("$B$3");
                    again.Click("Area");
                    // Closing the job in ObvaVo resets the ribbon to Connect and a plain tab while
                    // the workbook stays open.
                    new ObvaVo().CloseJob();
                    Assert.Equal("Connect", again.Button("Connect").Label);
                    Assert.Equal("ObvaVo", again.Ribbon.Tabs[1].Label);

                    // Reconnecting a workbook whose job is closed offers to open that job; Yes
                    // reopens it.
                    using (var dialogs = new Dialogs(DialogResult.Yes))
                    {
                        Connect(again);
                        Assert.Equal(new[] { "Open Linked Job" }, dialogs.Shown);
                    }
                    Assert.True((bool)job.Read().Attribute("Open"));

                    // With the workbook closed and the job closed too, Area stays disabled.
                    again.Excel.ActiveWorkbook.Close();
                    new ObvaVo().CloseJob();
                    Assert.False(again.Button("Area").Enabled);
                }
            }
        }
    }
}
