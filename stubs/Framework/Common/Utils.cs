// Stand-in for the platform's shared framework: its text helpers.
using System.Text.RegularExpressions;

namespace GALREVAN.Framework.Common;

public static class Utils
{
    /// <summary>
    /// Removes HTML tags; null or empty text comes back as it is.
    /// </summary>
    public static string StripHTML(string html)
    {
        return string.IsNullOrEmpty(html) ? html : Regex.Replace(html, "<[^>]*>", string.Empty);
    }
}
