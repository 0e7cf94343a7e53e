/*
 * Holds the fixed strings that name elements and their properties in PS, as const fields that the
 * compiler copies into each place that uses them.
 */
namespace PsService.Constants
{
    /// <summary>
    ///     Constant strings to identify elements in PS.
    /// </summary>
    public static class ObvavoConstants
    {
        public const string Takeoff = "Takeoff";
        public const string Type = "Type";
        public const string Job = "Job";
        public const string Folder = "Folder";
        public const string IsSection = "IsSection";
        public const string Color = "Color";
        public const string AreaSubtractSection = "Area Subtract Section";
        public const string Qty = "Qty";
        public const string DefaultTakeoff = "[Takeoff]";
        public const string Description = "Description";
        /// <summary>
        /// A string holding zero rather than a number.
        /// </summary>
        public const string DefaultInt = "0";
        public const string PageGuid = "PageGUID";
        public const string Guid = "GUID";
        public const string Name = "Name";
        public const string Designer = "Designer";
        public const string IsTakeoffItem = "IsTakeoffItem";
        /// <summary>
        /// Ends with a space, so text joined after it is separated, as "New " plus "Takeoff" gives
        /// "New Takeoff".
        /// </summary>
        public const string New = "New ";
        public const string Plansw = "PLANSW";
        public const string GroupId = "GroupId";
        /// <summary>
        /// These four hold the same text as the matching DigitizerConstants fields.
        /// </summary>
        public const string Area = "Area";
        public const string Linear = "Linear";
        public const string Segment = "Segment";
        public const string Count = "Count";
        public const string JobId = "JobId";
    }
}
