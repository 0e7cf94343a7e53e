using System.Linq;

namespace PsTokenService.Extensions
{
    public static class Extensions
    {
        /// <summary>
        /// The token as one string for an item's hidden property: a Name=Value line for each of its
        /// fields, with Coords as "column,row".
        /// </summary>
        public static string ToTokenString(this SwiftToken token) =>
            string.Join("\n", typeof(SwiftToken).GetProperties().Select(p =>
                $"{p.Name}={(p.GetValue(token) is int[] coords ? string.Join(",", coords) : p.GetValue(token))}"));
    }
}
