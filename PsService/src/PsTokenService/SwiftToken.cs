using System;

namespace PsTokenService
{
    /// <summary>
    /// What an item import reads of a token.
    /// </summary>
    public interface ISwiftToken
    {
        string Name { get; }
        string PropertyName { get; }
        string PropertyFormula { get; }
        int Color { get; }
        string Description { get; }
    }

    /// <summary>
    /// The link of one worksheet cell to one property of a takeoff item. Range is the cell's
    /// absolute A1 address (such as "$B$3"), Coords its column and row, Path the item's GUID.
    /// </summary>
    public class SwiftToken : ISwiftToken
    {
        public string TokenGuid { get; set; } = Guid.NewGuid().ToString();
        public string Group { get; set; }
        public string Name { get; set; }
        public string PropertyName { get; set; }
        public string PropertyFormula { get; set; }
        public string Value { get; set; }
        public string SheetName { get; set; }
        public string Range { get; set; }
        public int[] Coords { get; set; } = new int[2];
        public string Path { get; set; }
        public string PsData { get; set; }
        public string DigitizerType { get; set; }
        public int Color { get; set; }
        public string Description { get; set; }
        public string TargetFolder { get; set; }
        public string FromCellAddress { get; set; }
        public bool NameFromCell { get; set; }
    }
}
