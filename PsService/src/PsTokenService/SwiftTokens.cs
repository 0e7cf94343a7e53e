using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace PsTokenService
{
    /// <summary>
    /// The cell links of a workbook, kept in the workbook as XML.
    /// </summary>
    public class SwiftTokens
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(SwiftTokens));

        public ObservableCollection<SwiftToken> Tokens { get; set; } = new ObservableCollection<SwiftToken>();

        /// <summary>
        /// A token whose TokenGuid is already held replaces that entry, so the change carries it as a
        /// new item.
        /// </summary>
        public void Add(SwiftToken token)
        {
            var held = FindByTokenGuid(token.TokenGuid);
            if (held == null)
                Tokens.Add(token);
            else
                Tokens[Tokens.IndexOf(held)] = token;
        }

        public void Delete(SwiftToken token) => Tokens.Remove(FindByTokenGuid(token.TokenGuid));

        public SwiftToken FindByTokenGuid(string tokenGuid) => Tokens.FirstOrDefault(x => x.TokenGuid == tokenGuid);

        public SwiftToken FindByCellAddress(string range, string sheetName) =>
            Tokens.FirstOrDefault(x => x.Range == range && x.SheetName == sheetName);

        public List<SwiftToken> FindByRow(int row) => Tokens.Where(x => x.Coords[1] == row).ToList();

        public List<SwiftToken> FindByColumn(int column) => Tokens.Where(x => x.Coords[0] == column).ToList();

        public List<SwiftToken> FindAllTokensAfterRow(int row) => Tokens.Where(x => x.Coords[1] > row).ToList();

        public List<SwiftToken> FindAllTokensAfterColumn(int column) => Tokens.Where(x => x.Coords[0] > column).ToList();

        /// <summary>
        /// The tokens whose item name is taken from the cell at this address.
        /// </summary>
        public List<SwiftToken> FindAllFromCell(string address) => Tokens.Where(x => x.FromCellAddress == address).ToList();

        public List<SwiftToken> FindAllTokensForSheet(string sheetName) => Tokens.Where(x => x.SheetName == sheetName).ToList();

        public List<SwiftToken> FindByGroupId(string group) => Tokens.Where(x => x.Group == group).ToList();

        public List<string> GetFolderNames() =>
            Tokens.Select(x => x.TargetFolder).Where(x => !string.IsNullOrEmpty(x)).Distinct().ToList();

        public string ToXml()
        {
            using (var writer = new StringWriter())
            {
                Serializer.Serialize(writer, this);
                return writer.ToString();
            }
        }

        /// <summary>
        /// No XML gives an empty list, not null.
        /// </summary>
        public static SwiftTokens FromXml(string xml)
        {
            if (string.IsNullOrEmpty(xml)) return new SwiftTokens();
            using (var reader = new StringReader(xml))
                return (SwiftTokens)Serializer.Deserialize(reader);
        }
    }
}
