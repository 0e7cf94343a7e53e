namespace ExcelConnectService.Helpers
{
    public static class DigitizerTypeHelper
    {

        /// <summary>
        /// Gets digitizer type based on number.
        /// </summary>
        /// <param name="number">Number from 0 to 6.</param>
        /// <returns>String with digitizer type.</returns>
        public static string GetDigitizerType(int number)
        {
            // Any value outside 1 to 3, including 0 and numbers out of range, gives "Area".
            switch (number)
            {
                case 1:
                    return "Linear";
                case 2:
                    return "Segment";
                case 3:
                    return "Count";
                default:
                    return "Area";
            }
        }
    }
}
