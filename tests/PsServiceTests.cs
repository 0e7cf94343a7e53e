/*
 * Tests two services. SwiftTokens, the list of cell-to-item links, is tested on its own:
 * replacement by TokenGuid, lookups by cell, row, column, group and sheet, and the XML round trip.
 * ObvavoService is tested against a running ObvaVo process that holds a fresh copy of the sample
 * job. Each service test wraps its work in ObvaVoJob, calls Connect before any other service call,
 * and checks its effects by reading the job file back.
 */
using System.Collections.Specialized;
using System.Linq;
using ObvaVo9;
using PsService;
using PsTokenService;
using Xunit;

namespace Tests
{
    public class SwiftTokensTests
    {
        /// <summary>
        /// Name is set to the range so tokens can be told apart; Coords is column then row,
        /// matching Range, so $D$5 gives 4 and 5.
        /// </summary>
        private static SwiftToken Token(string sheet, string range, int column, int row, string group = null) =>
            new SwiftToken { SheetName = sheet, Range = range, Coords = new[] { column, row }, Group = group, Name = range };

        [Fact]
        public void AddReplacesTheTokenWithTheSameGuidAndCarriesItAsNew()
        {
            var tokens = new SwiftTokens();
            var first = Token("Sheet1", "$B$3", 2, 3);
            tokens.Add(first);
            NotifyCollectionChangedEventArgs change = null;
            tokens.Tokens.CollectionChanged += (s, e) => change = e;
            var moved = Token("Sheet1", "$C$3", 3, 3);
            // Sharing first's TokenGuid makes Add replace instead of append, and the change event
            // carries the new token in NewItems.
            moved.TokenGuid = first.TokenGuid;

            tokens.Add(moved);

            Assert.Same(moved, tokens.Tokens.Single());
            Assert.Same(moved, change.NewItems[0]);
            // A new SwiftToken gets a TokenGuid different from first's, so the shared guid above
            // comes only from the copy.
            Assert.NotEqual(first.TokenGuid, new SwiftToken().TokenGuid);
        }

        [Fact]
        public void FindsByCellRowColumnGroupAndSheet()
        {
            var tokens = new SwiftTokens();
            tokens.Add(Token("Sheet1", "$B$3", 2, 3, "g1"));
            tokens.Add(Token("Sheet1", "$D$5", 4, 5, "g1"));
            tokens.Add(Token("Sheet2", "$B$3", 2, 3, "g2"));

            // $B$3 has a token on two sheets; the sheet name picks the Sheet2 one, and an address
            // without a token gives null.
            Assert.Equal("Sheet2", tokens.FindByCellAddress("$B$3", "Sheet2").SheetName);
            Assert.Null(tokens.FindByCellAddress("$B$4", "Sheet1"));
            // Row 3 has two tokens on different sheets, and both count, so row lookup ignores the
            // sheet.
            Assert.Equal(2, tokens.FindByRow(3).Count);
            // The after-row and after-column lookups leave out row 3 and column 2 themselves, so
            // only $D$5 (column 4, row 5) is returned.
            Assert.Equal(new[] { "$D$5" }, tokens.FindAllTokensAfterRow(3).Select(t => t.Range));
            Assert.Equal(new[] { "$D$5" }, tokens.FindByColumn(4).Select(t => t.Range));
            Assert.Equal(new[] { "$D$5" }, tokens.FindAllTokensAfterColumn(2).Select(t => t.Range));
            Assert.Equal(2, tokens.FindByGroupId("g1").Count);
            Assert.Single(tokens.FindAllTokensForSheet("Sheet2"));
            tokens.Delete(tokens.FindByCellAddress("$B$3", "Sheet2"));
            Assert.Empty(tokens.FindAllTokensForSheet("Sheet2"));
        }

        [Fact]
        public void XmlRoundTripKeepsEveryTokenAndNoXmlGivesAnEmptyList()
        {
            var tokens = new SwiftTokens();
            tokens.Add(new SwiftToken { Name = "Wall", Range = "$A$1", Coords = new[] { 1, 1 }, TargetFolder = "Walls", NameFromCell = true, Color = 255 });

            var back = SwiftTokens.FromXml(tokens.ToXml()).Tokens.Single();

            Assert.Equal(tokens.Tokens[0].TokenGuid, back.TokenGuid);
            Assert.Equal(new[] { "Wall", "$A$1", "Walls" }, new[] { back.Name, back.Range, back.TargetFolder });
            Assert.Equal(new[] { 1, 1 }, back.Coords);
            Assert.True(back.NameFromCell);
            // One token with TargetFolder Walls gives the single folder name Walls.
            Assert.Equal(new[] { "Walls" }, SwiftTokens.FromXml(tokens.ToXml()).GetFolderNames());
            // FromXml(null) gives an empty list rather than failing.
            Assert.Empty(SwiftTokens.FromXml(null).Tokens);
        }
    }

    public class ObvavoServiceTests
    {
        /// <summary>
        /// GUID of the Slab item in the sample job, as the ItemToComment assertion below confirms.
        /// </summary>
        private const string Slab = "{C3000000-0000-4000-8000-000000000003}";

        [Fact]
        public void ConnectsOnlyWhileObvaVoRuns()
        {
            // With running false the job file is prepared but no process starts, so Connect
            // returns false.
            using (new ObvaVoJob(running: false))
                Assert.False(new ObvavoService(new SwiftTokens()).Connect(""));
            using (var job = new ObvaVoJob())
            {
                var service = new ObvavoService(new SwiftTokens());
                // Connect with an empty string still attaches to the running job, whose name and
                // file path the service then reports.
                Assert.True(service.Connect(""));
                Assert.True(service.IsConnected);
                Assert.Equal("Sample Job", service.ActiveJobName);
                Assert.Equal(job.JobFile, service.ActiveJobPath);
                // A path to an item that does not exist gives null.
                Assert.Null(service.GetItemGuid(@"\Job\Takeoff\Nothing"));
            }
        }

        [Fact]
        public void CreateAndRecordMakesARecordedTakeoffItemInTheJob()
        {
            using (var job = new ObvaVoJob())
            {
                var service = new ObvavoService(new SwiftTokens());
                service.Connect("");
                var token = new SwiftToken { Name = "New Area", SheetName = "Sheet1", Range = "$B$3" };

                // Creates an Area item named after the token and records the link: the token gets
                // the new GUID as Path, Qty as PropertyName and value 0, and the item gets a
                // Sheet1$B$3 property whose formula contains the TokenGuid.
                var guid = service.CreateAndRecord("Area", token, true);

                var item = job.Item("New Area");
                Assert.Equal(guid, (string)item.Attribute("GUID"));
                Assert.Equal(guid, token.Path);
                Assert.Equal("Qty", token.PropertyName);
                Assert.Equal("0", token.Value);
                Assert.Contains($"TokenGuid={token.TokenGuid}", ObvaVoJob.Formula(item, "Sheet1$B$3"));
                // The new item has a child item with a PageGUID formula, and GetPagesFromComment
                // then names that page Level 1.
                Assert.Equal("{A1000000-0000-4000-8000-000000000001}", ObvaVoJob.Formula(item.Element("Item"), "PageGUID"));
                Assert.Equal(new[] { "Level 1" }, service.GetPagesFromComment(token).Keys);
            }
        }

        [Fact]
        public void BindsAnExistingItemAndRemovesItsRecord()
        {
            using (var job = new ObvaVoJob())
            {
                var service = new ObvavoService(new SwiftTokens());
                service.Connect("");

                // Binding fills the token from the existing item (name, current value 1250, type
                // Area, GUID as Path) and writes a Sheet1$C$4 record on the item.
                var token = service.ItemToComment(Slab, "Sheet1", "$C$4", "Qty");

                Assert.Equal(new[] { "Slab", "1250", "Area", Slab }, new[] { token.Name, token.Value, token.DigitizerType, token.Path });
                Assert.NotNull(ObvaVoJob.Formula(job.Item("Slab"), "Sheet1$C$4"));
                // A TokenGuid that matches no record leaves the record in place; only the bound
                // token's own guid removes it.
                service.RemoveCommentFromItem(Slab, "another token");
                Assert.NotNull(ObvaVoJob.Formula(job.Item("Slab"), "Sheet1$C$4"));
                service.RemoveCommentFromItem(Slab, token.TokenGuid);
                Assert.Null(ObvaVoJob.Formula(job.Item("Slab"), "Sheet1$C$4"));
            }
        }

        [Fact]
        public void ListsPagesGoesToAPageAndShowsTheTakeoffTree()
        {
            using (var job = new ObvaVoJob())
            {
                var service = new ObvavoService(new SwiftTokens());
                service.Connect("");

                // Slab is on Level 2 only, so the map from page name to page id has one entry;
                // GoToPage with that id sets the job's Page attribute.
                var pages = service.GetPagesFromComment(new SwiftToken { Path = Slab });
                service.GoToPage(pages["Level 2"]);
                // Adds a Count item named Doors under Takeoff, which then appears after Slab in
                // the model tree.
                service.GetItemById(@"\Job\Takeoff").NewItem("Count", "Doors");
                // ActiveJobModel has a single root, Takeoff, whose children keep job order and
                // carry the root's Id as ParentId.
                var takeoff = service.ActiveJobModel.Single();

                Assert.Equal(new[] { "Level 2" }, pages.Keys);
                Assert.Equal("{A2000000-0000-4000-8000-000000000002}", (string)job.Read().Attribute("Page"));
                Assert.Equal("Takeoff", takeoff.Name);
                Assert.Equal(new[] { "Slab", "Doors" }, takeoff.ChildModels.Select(m => m.Name));
                Assert.Equal(new[] { "Area", "Count" }, takeoff.ChildModels.Select(m => m.Type));
                Assert.Equal(takeoff.Id, takeoff.ChildModels[0].ParentId);
            }
        }

        [Fact]
        public void ClosingTheJobRaisesJobClosedAndMarksAreKeptOnTheJob()
        {
            using (new ObvaVoJob())
            {
                var service = new ObvavoService(new SwiftTokens());
                service.Connect("");
                // The connection mark is kept on the job: setting it true reads back true, and
                // RemoveActiveWbId clears it.
                service.SetJobConnectionStatus(true);
                Assert.True(service.GetJobConnectionStatus());
                service.RemoveActiveWbId();
                Assert.False(service.GetJobConnectionStatus());
                var raised = false;
                service.PropertyChanged += (s, e) => raised |= e.PropertyName == "JobClosed";

                // A separate ObvaVo object closes the job; the service gets this through
                // JobClosed, which ObvaVoJob clears at the start of each run, then reports no open
                // job and an empty ActiveJobGuid.
                new ObvaVo().CloseJob();

                Assert.True(raised);
                Assert.False(service.HasOpenJob);
                Assert.Equal(string.Empty, service.ActiveJobGuid);
            }
        }
    }
}
