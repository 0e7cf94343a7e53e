/*
 * String constants that name job, linked-data and workbook identifiers; two of the values,
 * ExcelWorkbookID and JobUniqueID, differ from their field names.
 */
namespace ExcelConnectService.Constants
{
    public static class ExcelServiceConstants
    {
        public const string ObvaVoJobName = "ObvaVoJobName";
        public const string ObvaVoJobGuid = "ObvaVoJobGuid";
        public const string LinkedDataId = "LinkedDataId";
        public const string ExcelWorkbookId = "ExcelWorkbookID";
        public const string JobId = "JobUniqueID";
    }
}
