/*
 * Picks the plural category name for a count in a given localization, applying the rule of each
 * listed language to the count's absolute value.
 */
namespace RalleTia.Core.Localization;

public static class PluralRules
{
    public static string Category(string localization, long count)
    {
        var absolute = Math.Abs(count);
        switch (localization)
        {
            case "ja" or "ko" or "zh-Hans" or "zh-Hant":
                return "Other";
            case "fr" or "pt-BR":
                return absolute <= 1 ? "One" : "Other";
            case "ru":
            {
                var mod10 = absolute % 10;
                var mod100 = absolute % 100;
                // Russian example: 21 gives One, 11 gives Many, 23 gives Few, 13 gives Many.
                if (mod10 is 1 && mod100 is not 11)
                    return "One";
                return mod10 is >= 2 and <= 4 && mod100 is not (>= 12 and <= 14) ? "Few" : "Many";
            }
            default:
                // Any other key, "en" included, gives One only for exactly 1, so 0 is Other.
                return absolute == 1 ? "One" : "Other";
        }
    }
}
