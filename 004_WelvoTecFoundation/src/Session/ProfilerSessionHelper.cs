/*
 * Builds a session title from two format templates. An empty list gives null. The first profilee
 * title fills profileeTemplate, and the result fills titleTemplate.
 */
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Session;

internal static class ProfilerSessionHelper
{
    internal static string? FormatSessionTitle(string titleTemplate, string profileeTemplate, IEnumerable<string> profileeTitles)
    {
        ArgumentNullException.ThrowIfNull(titleTemplate);
        ArgumentNullException.ThrowIfNull(profileeTitles);

        List<string> profileeTitleList = profileeTitles.ToList();
        if (profileeTitleList.Count < 1)
        {
            return null;
        }

        string formattedProfileeTitle = string.Format(profileeTemplate, profileeTitleList[0]);
        if (profileeTitleList.Count > 1)
        {
            // With three titles, the first formatted title is wrapped by Strings.PlusXOthers with
            // the count 2 before it goes into the session title.
            formattedProfileeTitle = string.Format(Strings.PlusXOthers, formattedProfileeTitle, profileeTitleList.Count - 1);
        }

        return string.Format(titleTemplate, formattedProfileeTitle);
    }
}
