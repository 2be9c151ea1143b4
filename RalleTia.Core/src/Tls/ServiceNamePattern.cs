/*
 * Accepts exactly five characters from lowercase a–z and 2–7 (the lowercase base32 alphabet); "\z"
 * also rejects a trailing newline.
 */
using System.Text.RegularExpressions;

namespace RalleTia.Core.Tls;

internal sealed partial class ServiceNamePattern()
{

[GeneratedRegex(@"^[a-z2-7]{5}\z", RegexOptions.CultureInvariant)]
public  static partial Regex Instance { get; }
}
