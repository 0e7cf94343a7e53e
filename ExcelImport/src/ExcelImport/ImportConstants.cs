/*
 * Names shared by the import: keys of the workbook's custom document properties, ObvaVo property
 * and item type names, and the Swift Excel property group.
 */
namespace ExcelImport
{
    public class ImportConstants
    {
        public const string ObvaVoJobName = "ObvaVoJobName";
        public const string ObvaVoJobGuid = "ObvaVoJobGuid";
        public const string LinkedId = "LinkedDataId";
        public const string Description = "Description";
        public const string Color = "Color";
        public const string Name = "Name";
        public const string Folder = "Folder";
        public const string Job = "Job";
        public const string SwiftExcel = "Swift Excel";
    }
}
