namespace RalleTia.Core.Localization;

public static class Localizations
{
    public const string Fallback = "en";

    // Chooses which stored localization a client's own preferences ask for best: the language
    // tags the client asks for, best first; null when nothing matches.
    public static string? BestMatch(IEnumerable<string> available, IEnumerable<string> preferences)
    {
        // Blank keys are dropped, and ordinal sorting makes the first hit among keys that differ
        // only in case the same on every run.
        var keys = available.Where(key => !string.IsNullOrWhiteSpace(key)).Order(StringComparer.Ordinal).ToList();
        // Preferences are tried in the client's order, so an exact or script-level hit on an
        // earlier preference beats any hit on a later one.
        foreach (var preference in preferences)
        {
            var wanted = Parse(preference);
            if (wanted is null)
                continue;

            // Same tag, ignoring case.
            foreach (var candidate in wanted.Candidates())
            {
                // Candidates run from most to least specific, e.g. "pt-BR" tries "pt-BR" and then
                // "pt" before the next preference is looked at.
                if (keys.FirstOrDefault(key => key.Equals(candidate, StringComparison.OrdinalIgnoreCase)) is { } exact)
                    return exact;
            }

            // "zh-Hans-SG" matches "zh-Hans": a locale without the country still fits that script.
            if (keys.FirstOrDefault(key =>
            {
                var tag = Parse(key);
                return tag is not null && tag.Language == wanted.Language && tag.Script == wanted.Script;
            }) is { } fallback)
                return fallback;
        }

        // Callers decide what to do with null; Fallback is not applied here.
        return null;
    }

    // Tag -> language, script and region, each in its usual casing; only language, script
    // and region participate in the match.
    private static Tag? Parse(string tag)
    {
        var subtags = (tag ?? "").Trim().Split('-', '_');
        // An empty or whitespace tag splits to one empty subtag and fails the 2 to 3 letter check,
        // so a null or blank preference is skipped, never thrown on.
        if (subtags[0].Length is < 2 or > 3 || !subtags[0].All(char.IsAsciiLetter))
            return null;

        var language = subtags[0].ToLowerInvariant();
        string? script = null, region = null;
        foreach (var subtag in subtags.Skip(1))
        {
            // Subtags that are neither a script nor a region (variants, extensions, private
            // use) are skipped.
            if (script is null && region is null && subtag.Length == 4 && subtag.All(char.IsAsciiLetter))
            {
                script = char.ToUpperInvariant(subtag[0]) + subtag[1..].ToLowerInvariant();
                continue;
            }

            // A region is two letters or three digits, e.g. "419" for Latin America; only the
            // first one counts.
            if (region is null && ((subtag.Length == 2 && subtag.All(char.IsAsciiLetter)) || (subtag.Length == 3 && subtag.All(char.IsAsciiDigit))))
                region = subtag.ToUpperInvariant();
        }

        // A "zh" tag without a script: Traditional for Taiwan, Hong Kong and Macau,
        // Simplified otherwise.
        if (language == "zh" && script is null)
            script = region is "TW" or "HK" or "MO" ? "Hant" : "Hans";

        return new(tag.Trim(), language, script, region);
    }

    private sealed record Tag(string Original, string Language, string? Script, string? Region)
    {
        public IEnumerable<string> Candidates()
        {
            // The trimmed original comes first, so a stored key spelled like the request wins over
            // a normalised form.
            yield return Original;
            if (Script is not null && Region is not null)
                yield return $"{Language}-{Script}-{Region}";
            if (Script is not null)
                yield return Language + "-" + Script;
            if (Region is not null)
                yield return Language + "-" + Region;
            yield return Language;
        }
    }
}
