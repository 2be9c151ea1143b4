using System.Text.Json;
using System.Text.Json.Serialization;

namespace RalleTia.Core.Protocol;

/// <summary>
/// Case-insensitive enum converter that accepts every common naming policy:
/// PascalCase, camelCase, snake_case and SCREAMING_SNAKE_CASE. Values are always written
/// in camelCase.
/// </summary>
public sealed class LenientEnumConverter<TEnum> : JsonConverter<TEnum> where TEnum : struct, Enum
{
    /// <summary>
    /// Accepts only a JSON string token; a number or null token is rejected, so numeric enum values
    /// never deserialize.
    /// </summary>
    public override TEnum Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType != JsonTokenType.String)
            throw new JsonException($"Expected string for {typeof(TEnum).Name}, got {reader.TokenType}.");

        var raw = reader.GetString();
        if (raw is null)
            throw new JsonException($"Null not allowed for {typeof(TEnum).Name}.");

        // Variants are tried in order and the first defined match wins; an unrecognised name
        // throws rather than falling back to a default.
        foreach (var candidate in Variants(raw))
        {
            // IsDefined rejects inputs TryParse still accepts, such as numeric strings like "5" or
            // comma lists that form no single named value.
            if (Enum.TryParse<TEnum>(candidate, ignoreCase: true, out var parsed) &&
                Enum.IsDefined(parsed))
            {
                return parsed;
            }
        }

        throw new JsonException($"Unknown {typeof(TEnum).Name} value: '{raw}'.");
    }

    public override void Write(Utf8JsonWriter writer, TEnum value, JsonSerializerOptions options)
        => writer.WriteStringValue(CamelCase(value.ToString()));

    private static string CamelCase(string pascal)
    {
        if (pascal.Length == 0) return pascal;
        // Lowers only the first character: "PixelPro" becomes "pixelPro", "HP" becomes "hP", so
        // acronym names keep their remaining capitals.
        return char.ToLowerInvariant(pascal[0]) + pascal[1..];
    }

    // Removes an underscore placed between a lowercase letter and a following digit
    // (e.g. "d_17Mini"), so that form maps to the same enum value as "d17Mini".
    private static string StripMisplacedDigitUnderscore(string s)
    {
        if (s.IndexOf('_') < 0) return s;
        var sb = new System.Text.StringBuilder(s.Length);
        for (int i = 0; i < s.Length; i++)
        {
            // Only an underscore between a lowercase letter and a digit is dropped; "D_17" keeps
            // its underscore because 'D' is uppercase.
            if (i + 1 < s.Length && s[i] == '_' && i > 0 &&
                char.IsAsciiLetterLower(s[i - 1]) && char.IsAsciiDigit(s[i + 1]))
                continue; // drop the underscore
            sb.Append(s[i]);
        }
        return sb.ToString();
    }

    private static IEnumerable<string> Variants(string raw)
    {
        yield return raw;                                            // as-is (PascalCase fallback)

        var stripped = StripMisplacedDigitUnderscore(raw);
        if (!string.Equals(stripped, raw, StringComparison.Ordinal))
            yield return stripped;                                   // "d_17Mini" -> "d17Mini"

        // An empty string yields only itself, and the steps below would index raw[0].
        if (raw.Length == 0) yield break;

        // snake_case + SCREAMING_SNAKE_CASE -> Pascal
        var pascal = string.Concat(raw.Split('_', StringSplitOptions.RemoveEmptyEntries)
            .Select(p => char.ToUpperInvariant(p[0]) + p[1..].ToLowerInvariant()));
        // "GALAXY_TAB" gives "GalaxyTab", but "D17_SE" gives "D17Se", which still matches only
        // through TryParse's ignoreCase.
        if (!string.Equals(pascal, raw, StringComparison.Ordinal))
            yield return pascal;

        // camelCase -> Pascal
        if (char.IsLower(raw[0]))
            yield return char.ToUpperInvariant(raw[0]) + raw[1..];
    }
}
