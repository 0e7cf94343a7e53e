namespace PsService
{
    /// <summary>
    ///     Strings to identify the digitizer tools in PS.
    /// </summary>
    public static class DigitizerConstants
    {
        /// <summary>
        /// These strings are compared against tool names in the host, so changing the text breaks
        /// matching, not just display.
        /// </summary>
        public const string Area = "Area";
        public const string Linear = "Linear";
        public const string Segment = "Segment";
        public const string Count = "Count";
        public const string Folder = "Folder";
        public const string Other = "Other";
    }
}
