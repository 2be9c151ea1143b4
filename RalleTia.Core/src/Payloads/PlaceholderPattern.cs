/*
 * Finds brace-wrapped, letters-only tokens such as "{Name}" anywhere in a string.
 */
using System.Text.RegularExpressions;

namespace RalleTia.Core.Payloads;

internal sealed partial class PlaceholderPattern()
{
    [GeneratedRegex(@"\{[A-Za-z]+\}")]
    public static partial Regex Instance { get; }
}
