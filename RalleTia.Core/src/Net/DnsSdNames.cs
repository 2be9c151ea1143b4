using System.Text;
using System.Text.RegularExpressions;

namespace RalleTia.Core.Net;

/// <summary>
/// DNS-SD instance-name conventions. The raw names carry the encoding constraints;
/// <see cref="LegacyDisplayName"/> adds NorroVan's compatibility names for peers that
/// haven't learned the current v5 TXT claim.
/// </summary>
public static class DnsSdNames
{
    /// <summary>
    /// Display-only transformations for peers whose names predate v5. Any uppercase means the name is
    /// already authored by its peer and must not be rewritten by this implementation.
    /// </summary>
    public static string LegacyDisplayName(string label)
    {
        // A single uppercase letter anywhere returns the whole label untouched.
        if (label.Any(char.IsUpper))
            return label;
        // The length check keeps a bare "wpc_" from becoming an empty name; "wpc_abc" becomes
        // "ABC".
        if (label.StartsWith("wpc_", StringComparison.Ordinal) && label.Length > 4)
            return label[4..].ToUpperInvariant();

        // Apple devices default to their common name. Replace each recognized Apple product word with
        // Apple's casing while other words remain lowercase.
        var transformed = Regex.Replace(label, @"\b(iphone|ipad|ipod|imac|macbook|mac|pro|air|max)\b",
            match => AppleWords[match.Value]);
        // An Apple word at the start already has its intended casing, such as "iPhone", whose
        // second letter is uppercase, so the first letter isn't capitalized; "john's iphone"
        // becomes "John's iPhone".
        var leadingInitialism = transformed.Length > 1 && char.IsUpper(transformed[1]);
        return transformed is [var first, ..] && char.IsLower(first) && !leadingInitialism
            ? char.ToUpperInvariant(first) + transformed[1..]
            : transformed;
    }

    /// <summary>
    /// The DNS-SD instance-name portion of a full service-instance name
    /// (<c>label._service._proto.domain.</c>), with the first label's DNS-SD escapes decoded.
    /// </summary>
    public static string InstanceLabel(string fullName)
    {
        // Escapes decode to raw bytes, which may form multi-byte UTF-8 sequences together, so the
        // label is collected as bytes and decoded once at the end.
        var bytes = new List<byte>(fullName.Length);
        Span<byte> utf8 = stackalloc byte[4];

        for (var i = 0; i < fullName.Length; i++)
        {
            var ch = fullName[i];
            // An unescaped dot ends the instance label; "\." was consumed as an escape and never
            // reaches this check.
            if (ch == '.') break;
            if (ch == '\\' && i + 1 < fullName.Length)
            {
                // "\DDD" is a decimal byte value; "\065" adds byte 65. Values above 255 aren't
                // decimal escapes and fall back to escaping the next character.
                if (i + 3 < fullName.Length && char.IsAsciiDigit(fullName[i + 1])
                    && char.IsAsciiDigit(fullName[i + 2]) && char.IsAsciiDigit(fullName[i + 3]))
                {
                    var value = (fullName[i + 1] - '0') * 100 + (fullName[i + 2] - '0') * 10 + (fullName[i + 3] - '0');
                    if (value <= 255)
                    {
                        bytes.Add((byte)value);
                        i += 3;
                        continue;
                    }
                }
                // Any other escaped character is taken literally. A trailing backslash has nothing
                // after it and is kept as itself.
                ch = fullName[++i];
            }

            // A surrogate pair must be encoded together to give one four-byte UTF-8 scalar; a lone
            // surrogate is encoded alone.
            if (char.IsHighSurrogate(ch) && i + 1 < fullName.Length && char.IsLowSurrogate(fullName[i + 1]))
            {
                Span<char> scalar = [ch, fullName[++i]];
                bytes.AddRange(utf8[..Encoding.UTF8.GetBytes(scalar, utf8)]);
            }
            else
            {
                bytes.AddRange(utf8[..Encoding.UTF8.GetBytes(new ReadOnlySpan<char>(in ch), utf8)]);
            }
        }

        return Encoding.UTF8.GetString([.. bytes]);
    }

    private static readonly Dictionary<string, string> AppleWords = new(StringComparer.Ordinal)
    {
        ["iphone"] = "iPhone", ["ipad"] = "iPad", ["ipod"] = "iPod", ["imac"] = "iMac",
        ["macbook"] = "MacBook", ["mac"] = "Mac", ["pro"] = "Pro", ["air"] = "Air", ["max"] = "Max",
    };
}
