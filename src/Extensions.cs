/*
 * Adds a NavigationManager helper that parses the current URI's query string into name-value
 * pairs, or returns an empty collection when the URI has no '?'.
 */
namespace wPostGet_All;

public static class Extensions
{
    public static System.Collections.Specialized.NameValueCollection GetParameters(this Microsoft.AspNetCore.Components.NavigationManager navManager)
    {
        int idx = navManager.Uri.IndexOf('?');
        // The slice keeps the '?' itself. A '?' at index 0 is treated as having no query.
        if (idx > 0)
            return System.Web.HttpUtility.ParseQueryString(navManager.Uri[idx..]);

        return new();

    }
}
