using System.Text;

namespace RalleTia.Core.Receive;

/// <summary>
/// Names that come from another device, or from a template, made fit to save under: no
/// character a Windows file name cannot hold, no level that climbs out of its folder.
/// </summary>
public static class PathSafety
{
    /// <summary>Longest name a folder entry can have, in UTF-16 units.</summary>
    private const int MaxNameLength = 255;

    /// <summary>The characters Windows refuses in a file name, on any file system.</summary>
    private static readonly char[] Invalid =
        [.. Enumerable.Range(0, 32).Select(c => (char)c), '"', '<', '>', '|', ':', '*', '?', '\\', '/'];

    /// <summary>"jpg" becomes ".jpg"; no extension stays empty.</summary>
    public static string DotExtension(string extension) => extension.Length == 0 ? "" : "." + extension;

    /// <summary>An extension without the characters a name cannot hold, trimmed as Windows would.</summary>
    public static string SafeExtension(string extension)
        => string.Concat(extension.Where(c => Array.IndexOf(Invalid, c) < 0)).Trim().TrimEnd('.');

    /// <summary>
    /// A base name that, with <paramref name="dotExtension"/> after it, can be saved as it reads:
    /// invalid characters become "_", trailing dots and spaces go (Windows drops them), and the
    /// whole fits one folder entry. An empty result becomes "_".
    /// </summary>
    public static string SafeFileBaseName(string name, string dotExtension)
    {
        var safe = new StringBuilder(name.Length);
        foreach (var c in name)
            safe.Append(Array.IndexOf(Invalid, c) < 0 ? c : '_');
        var text = safe.ToString().Trim().TrimEnd('.');

        var room = Math.Max(MaxNameLength - dotExtension.Length, 1);
        if (text.Length > room)
        {
            // A cut never splits a surrogate pair.
            var cut = char.IsHighSurrogate(text[room - 1]) ? room - 1 : room;
            text = text[..cut].TrimEnd().TrimEnd('.');
        }
        return text.Length == 0 ? "_" : text;
    }

    /// <summary>
    /// Folder levels made safe one by one; a level that is empty, "." or ".." is dropped, so no
    /// level can lead out of the folder above it.
    /// </summary>
    public static IReadOnlyList<string> SafeLevels(IEnumerable<string> levels)
        => [.. levels.Select(level => level.Trim().TrimEnd('.'))
            .Where(level => level.Length > 0)
            .Select(level => SafeFileBaseName(level, ""))];

    /// <summary>Whether <paramref name="path"/> is <paramref name="root"/> or lies below it.</summary>
    public static bool IsInside(string root, string path)
    {
        var relative = Path.GetRelativePath(Path.GetFullPath(root), Path.GetFullPath(path));
        return !Path.IsPathRooted(relative) && relative != ".."
               && !relative.StartsWith(".." + Path.DirectorySeparatorChar, StringComparison.Ordinal);
    }

    /// <summary>
    /// The composed (NFC) spelling, so "é" typed as e plus an accent matches "é" stored as one
    /// character. Text that cannot be normalized, such as a lone surrogate, is kept as it is.
    /// </summary>
    public static string Composed(string text)
    {
        try { return text.Normalize(NormalizationForm.FormC); }
        catch (ArgumentException) { return text; }
    }
}
