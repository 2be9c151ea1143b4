using System.Globalization;
using Microsoft.Windows.ApplicationModel.Resources;
using RalleTia.Core.Localization;
using Windows.System.UserProfile;

namespace RalleTia.App.Services;

/// <summary>
/// The app's words, from Strings/&lt;language&gt;/Resources.resw through the Windows App SDK
/// resource loader, which takes each string in the user's best language the app has.
/// </summary>
public static class Strings
{
    private static readonly ResourceLoader Loader = new();

    public static string Get(string key) => Loader.GetString(key);

    /// <summary>Fills the string's {0}, {1}… with the arguments, in the user's number format.</summary>
    public static string Format(string key, params object[] args) =>
        string.Format(CultureInfo.CurrentCulture, Get(key), args);

    /// <summary>
    /// A counted noun, with the count as {0}: the key plus the plural category, so "Photo" with 1
    /// reads "PhotoOne" and with 3 "PhotoOther". The category follows the rules of the language the
    /// strings come from, which each Resources.resw names under "Localization" (PluralRules' names).
    /// </summary>
    public static string Count(string key, int count) =>
        Format(key + PluralRules.Category(Get("Localization"), count), count);

    /// <summary>Joins names as the language does: "A", "A and B", "A, B and C".</summary>
    public static string List(IReadOnlyList<string> items) => items.Count switch
    {
        0 => "",
        1 => items[0],
        _ => Format("ListFormat", string.Join(Get("ListSeparator"), items.Take(items.Count - 1)), items[^1]),
    };

    /// <summary>The user's languages as language tags ("en-GB"), best first.</summary>
    public static IReadOnlyList<string> PreferredLanguages() => GlobalizationPreferences.Languages;
}
