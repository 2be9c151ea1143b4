/*
 * Matches only the first step of a path starting with "$": either ".name" (captured as plain,
 * stopping at "." or "[") or "['name']" (captured as quoted).
 */
using System.Text.RegularExpressions;

namespace RalleTia.Core.Payloads;

internal sealed partial class JsonArrayCompactPattern()
{
    [GeneratedRegex(@"^\$(?:\.(?<plain>[^.\[]+)|\['(?<quoted>[^']+)'\])")]
    public static partial Regex Instance { get; }
}
