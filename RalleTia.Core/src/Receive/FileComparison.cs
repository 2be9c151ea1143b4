using System.Security.Cryptography;

namespace RalleTia.Core.Receive;

/// <summary>
/// Deciding whether two files are the same photo, or only a photo with the same name.
///
/// Sizes are compared first, so a differently-sized file costs nothing. Matching sizes
/// are compared chunk by chunk, so a difference stops the reading early and no file is
/// ever loaded whole: only one chunk of each file is held at a time.
/// </summary>
public static class FileComparison
{
    private const int ChunkSize = 1 << 20;

    public static bool AreIdentical(string path1, string path2)
    {
        try
        {
            var first = new FileInfo(path1);
            var second = new FileInfo(path2);
            if (!first.Exists || !second.Exists || first.Length != second.Length)
                return false;

            using var fromFirst = new FileStream(path1, FileMode.Open, FileAccess.Read,
                FileShare.ReadWrite, 1, FileOptions.SequentialScan);
            using var fromSecond = new FileStream(path2, FileMode.Open, FileAccess.Read,
                FileShare.ReadWrite, 1, FileOptions.SequentialScan);
            var a = new byte[ChunkSize];
            var b = new byte[ChunkSize];
            for (;;)
            {
                // ReadAtLeast fills the whole chunk unless the file ends, so both counts match for
                // equal files and the chunks line up.
                var n = fromFirst.ReadAtLeast(a, ChunkSize, throwOnEndOfStream: false);
                var m = fromSecond.ReadAtLeast(b, ChunkSize, throwOnEndOfStream: false);
                if (n != m) return false;
                // Both files ended together with every chunk equal; the early length check makes
                // this the usual exit.
                if (n == 0) return true;
                if (!a.AsSpan(0, n).SequenceEqual(b.AsSpan(0, m))) return false;
            }
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException) { return false; }
    }

    /// <summary>
    /// The identical file an earlier save already put here, if one exists. Only the directory's
    /// own top level is scanned, hidden and system files are skipped, and the file itself
    /// never counts as its own copy.
    /// </summary>
    public static string? FindIdentical(string file, string directory, Func<string, bool> matches)
    {
        try
        {
            var size = new FileInfo(file).Length;
            var options = new EnumerationOptions
            {
                AttributesToSkip = FileAttributes.Hidden | FileAttributes.System,
                IgnoreInaccessible = true,
                RecurseSubdirectories = false,
            };
            foreach (var candidate in new DirectoryInfo(directory).EnumerateFiles("*", options))
            {
                // Size is checked before the name filter and content, as it is the cheapest test.
                if (candidate.Length != size) continue;
                if (!matches(candidate.FullName)) continue;
                // The path check keeps a file already inside the folder from matching itself.
                if (string.Equals(Path.GetFullPath(candidate.FullName), Path.GetFullPath(file), StringComparison.OrdinalIgnoreCase)) continue;
                if (AreIdentical(file, candidate.FullName)) return candidate.FullName;
            }
        }
        catch (Exception e) when (e is (IOException or UnauthorizedAccessException)) { }
        return null;
    }
}
