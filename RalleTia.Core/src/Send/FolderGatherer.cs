using System.IO;

namespace RalleTia.Core.Send;

/// <summary>One file found while gathering, with the folders it sits in relative to the gathered
/// root. <see cref="AlbumPath"/> is null for a file the user dragged in individually, which carries
/// no album of its own. Two entries are equal when their paths match, ignoring case.</summary>
public sealed record GatheredFile(string Path, IReadOnlyList<string>? AlbumPath)
{
    /// <summary>
    /// Equality and hashing use the path alone, so two entries for the same file with different
    /// albums count as one.
    /// </summary>
    public bool Equals(GatheredFile? other) =>
        other is not null && string.Equals(Path, other.Path, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Must hash with the same case-insensitive comparer as Equals, or equal records could land in
    /// different buckets.
    /// </summary>
    public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(Path);
}

/// <summary>Expands the user's folder selection into a flat, deduplicated list of sendable files.</summary>
public static class FolderGatherer
{
    // Symlinks and Windows junctions are reported through the same attribute. An entry whose link
    // target can be read is a link and is skipped, as is one whose target cannot be read.
    private static bool IsLink(FileSystemInfo entry)
    {
        // Ordinary files and folders carry no reparse point and need no link check.
        if (!entry.Attributes.HasFlag(FileAttributes.ReparsePoint))
        {
            return false;
        }

        try
        {
            // A reparse point with no link target (some other kind of reparse data) is walked like
            // a normal entry.
            return entry.LinkTarget is not null;
        }
        catch (IOException) { return true; }
    }

    /// <summary>Expands folders recursively, keeps loose sendable files and XMP sidecars, and
    /// silently skips everything else (the user did not pick it).</summary>
    public static IReadOnlyList<GatheredFile> Gather(
        IEnumerable<string> paths, CancellationToken cancellationToken = default)
    {
        var files = new List<GatheredFile>();
        // Folder results and dragged files share one set, so a file both dragged and inside a
        // picked folder is kept once, with whichever album came first.
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var path in paths)
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (Directory.Exists(path))
            {
                foreach (var file in GatherFolder(path, cancellationToken))
                {
                    if (seen.Add(file.Path))
                    {
                        files.Add(file);
                    }
                }
                continue;
            }
            // A dragged file of any other type is dropped here without notice.
            if (File.Exists(path) && (MediaTypes.IsSendable(path) || MediaTypes.IsXmp(path)) && seen.Add(path))
            {
                // An individually dragged file carries no folder of its own.
                files.Add(new GatheredFile(path, null));
            }
        }
        return files;
    }

    // One folder level at a time; hidden and system entries are skipped.
    private static readonly EnumerationOptions Options = new()
    {
        AttributesToSkip = FileAttributes.Hidden | FileAttributes.System,
        IgnoreInaccessible = true,
        RecurseSubdirectories = false,
        ReturnSpecialDirectories = false,
    };

    /// <summary>Walks the whole tree in name order, keeping the sendable files and marking each
    /// folder that has a subfolder holding something sendable. A file directly in such a folder
    /// gets an album one level deeper, named after that folder, so it stays apart from the
    /// subfolders' albums.</summary>
    private static IEnumerable<GatheredFile> GatherFolder(string root, CancellationToken cancellationToken)
    {
        // Trimming the trailing separator makes "C:\Photos\" and "C:\Photos" give the same name
        // below.
        var rootFull = Path.TrimEndingDirectorySeparator(Path.GetFullPath(root));
        // A drive has no containing folder and IS the folder, so its whole path is its name.
        var rootName = Path.GetFileName(rootFull);
        if (string.IsNullOrEmpty(rootName))
        {
            // For "C:\" this leaves "C", which becomes the top album name.
            rootName = rootFull.TrimEnd(':', '\\');
        }

        var pending = new List<(string Path, string[] Album)>();
        // Keys are album paths joined with '\0', which cannot appear in a file name, so different
        // folder paths never share a key.
        var branches = new HashSet<string>(StringComparer.Ordinal);
        static bool Walk(string directory, string[] album, HashSet<string> branches,
            List<(string Path, string[] Album)> pending, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            bool sendable = false;
            IEnumerable<FileSystemInfo> entries;
            try
            {
                // Listing is materialised so an access error surfaces inside the try rather than
                // during the loop.
                entries = new DirectoryInfo(directory).EnumerateFileSystemInfos("*", Options)
                    .OrderBy(entry => entry.Name, StringComparer.OrdinalIgnoreCase).ToList();
            }
            catch (Exception e) when (e is IOException or UnauthorizedAccessException)
            {
                // An unreadable folder counts as holding nothing sendable, so its parent is not
                // marked because of it.
                return false;
            }

            foreach (var entry in entries)
            {
                if (IsLink(entry))
                {
                    continue;
                }
                if (entry is DirectoryInfo child)
                {
                    // Children are walked before the parent's result is known, so a folder's
                    // branch mark depends only on descendants that hold sendable files.
                    if (Walk(child.FullName, [.. album, child.Name], branches, pending, cancellationToken))
                    {
                        // Marks the parent's album, not the child's: the parent has a subfolder
                        // with content.
                        branches.Add(string.Join('\0', album));
                        sendable = true;
                    }
                }
                else if (MediaTypes.IsSendable(entry.FullName) || MediaTypes.IsXmp(entry.FullName))
                {
                    pending.Add((entry.FullName, album));
                    sendable = true;
                }
            }
            return sendable;
        }

        // Marks are only complete after the whole walk, which is why albums are resolved
        // afterwards over the pending list.
        Walk(rootFull, [rootName], branches, pending, cancellationToken);
        GatheredFile Location((string Path, string[] Album) entry)
        {
            // Example: root "Trip" with a.jpg and subfolder "Day1" holding b.jpg gives a.jpg album
            // [Trip, Trip] and b.jpg [Trip, Day1].
            var album = branches.Contains(string.Join('\0', entry.Album))
                ? [.. entry.Album, entry.Album[^1]]
                : entry.Album;
            return new GatheredFile(entry.Path, album);
        }
        // Deferred query; Location runs when the caller enumerates, after the walk finished.
        return pending.Select(Location);
    }
}
