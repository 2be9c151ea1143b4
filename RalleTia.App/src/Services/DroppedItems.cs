using RalleTia.Core.Diagnostics;
using RalleTia.Core.Receive;
using Windows.Storage;

namespace RalleTia.App.Services;

/// <summary>
/// Files and folders dragged from Explorer, and anything else that has a path.
/// Items that come without a path are copied into a fresh app-owned temp folder, and the copied
/// top-level items are handed on as paths instead.
/// </summary>
internal static class DroppedItems
{
    // Space that must still be free on the temp drive once the dropped files are copied.
    private const long FreeSpaceFloor = 500L * 1024 * 1024;

    internal sealed record Result(IReadOnlyList<string> Paths, string? CopyFolder, int FailedCount, bool NotEnoughSpace);

    public static async Task<Result> ResolveAsync(IReadOnlyList<IStorageItem> items)
    {
        var paths = new List<string>();
        var contents = new List<IStorageItem>();
        foreach (var item in items)
        {
            if (!string.IsNullOrEmpty(item.Path))
            {
                paths.Add(item.Path);
            }
            else
            {
                contents.Add(item);
            }
        }

        TransferLog.Info("ui", $"drop: {items.Count} items, {paths.Count} with a path, {contents.Count} without");

        var failed = 0;
        if (contents.Count == 0)
        {
            return new Result(paths, null, failed, false);
        }

        // A mix of items with and without a path is copied together, so the drop stays a single send.
        if (paths.Count > 0)
        {
            // Every item, including those with a path, is collected again, and the caller receives
            // only the copied folders.
            contents = [.. items];
            paths.Clear();
        }

        var files = new List<(IStorageFile File, string Relative)>();
        foreach (var item in contents)
        {
            failed += await CollectAsync(item, "", files);
        }

        // Best-effort: a file whose size can't be read adds nothing to the total.
        var bytes = 0L;
        foreach (var (file, _) in files)
        {
            try
            {
                var properties = await file.GetBasicPropertiesAsync();
                bytes += (long)properties.Size;
            }
            catch (Exception ex)
            {
                TransferLog.Debug("ui", $"drop: no size for {file.Name}: {ex.Message}");
            }
        }

        if (!HasRoom(bytes))
        {
            TransferLog.Info("ui", $"drop: {files.Count} files ({bytes} bytes) don't fit on the temp drive");
            // Nothing has been copied yet, so there is no folder to clean up and no failures are
            // reported.
            return new Result(paths, null, 0, NotEnoughSpace: true);
        }

        // A new folder for each drop keeps files from separate drops apart and lets
        // FileMode.CreateNew below never meet a leftover file.
        var destination = Path.Combine(TempFolders.Root, "dropped-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(destination);

        var copied = 0;
        var folders = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var (file, relative) in files)
        {
            var target = Path.Combine(destination, relative);
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(target)!);

                await using (var source = await file.OpenStreamForReadAsync())
                await using (var destinationStream = new FileStream(target, FileMode.CreateNew, FileAccess.Write, FileShare.None, 64 * 1024, useAsync: true))
                {
                    await source.CopyToAsync(destinationStream);
                }

                // Keep the original dates on the copy instead of today's.
                try
                {
                    var properties = await file.GetBasicPropertiesAsync();
                    var modified = properties.DateModified;
                    // A year of 1601 or earlier is treated as no real date; those would otherwise
                    // stamp the copy with the file-time epoch.
                    if (modified.Year > 1601)
                    {
                        File.SetLastWriteTimeUtc(target, modified.UtcDateTime);
                    }

                    // The creation time is the earlier of created and modified, so the copy never
                    // shows a creation after its last write.
                    var dates = new[] { file.DateCreated, modified }.Where(date => date.Year > 1601).ToList();
                    if (dates.Count > 0)
                    {
                        File.SetCreationTimeUtc(target, dates.Min().UtcDateTime);
                    }
                }
                catch (Exception)
                {
                    // A copy with today's timestamp is still a copy.
                }

                // Only top-level entries are returned, so a dropped folder is sent once as a
                // folder and not file by file.
                var top = relative.Split(Path.DirectorySeparatorChar)[0];
                folders.Add(Path.Combine(destination, top));
                copied++;
            }
            catch (Exception ex)
            {
                failed++;
                TransferLog.Error("ui", $"drop: copying {relative} failed: {ex.Message}");
                try
                {
                    // A half-written target is removed; if the file was never created this fails
                    // quietly.
                    File.Delete(target);
                }
                catch (Exception)
                {
                }
            }
        }

        paths.AddRange(folders);
        TransferLog.Info("ui", $"drop: copied {copied} of {files.Count} files to {destination}, {failed} failed");
        // When nothing was copied the empty temp folder is deleted and CopyFolder is null, so the
        // caller owns a folder only if it holds files.
        return new Result(paths, folders.Count > 0 ? destination : DeleteAndNull(destination), failed, false);
    }

    // When the drive can't be asked, the copy goes ahead.
    private static bool HasRoom(long bytes)
    {
        try
        {
            var root = Path.GetPathRoot(Path.GetFullPath(TempFolders.Root));
            if (string.IsNullOrEmpty(root))
            {
                return true;
            }

            // For example, with 2 GB free and 1.6 GB to copy, 400 MB would be left, which is below
            // the 500 MB floor, so the drop is refused.
            return new DriveInfo(root).AvailableFreeSpace - bytes > FreeSpaceFloor;
        }
        catch (Exception)
        {
            return true;
        }
    }

    private static string? DeleteAndNull(string folder)
    {
        TempFolders.Delete(folder);
        return null;
    }

    private static async Task<int> CollectAsync(IStorageItem item, string parent, List<(IStorageFile File, string Relative)> files)
    {
        // Without a path, the relative path has to be invented: the file's own name, or the folder's.
        var relative = parent.Length == 0 ? SafeName(item.Name) : Path.Combine(parent, SafeName(item.Name));
        try
        {
            if (item is IStorageFile file)
            {
                // Uniqueness is checked against the files collected so far, so the first of two
                // equal names keeps its name.
                files.Add((file, Unique(relative, files)));
                return 0;
            }

            if (item is IStorageFolder folder)
            {
                var failed = 0;
                foreach (var child in await folder.GetItemsAsync())
                {
                    failed += await CollectAsync(child, relative, files);
                }

                return failed;
            }

            // Neither a file nor a folder.
            return 1;
        }
        catch (Exception ex)
        {
            // An item that can't be read or listed counts as one failure.
            TransferLog.Error("ui", $"drop: listing {relative} failed: {ex.Message}");
            return 1;
        }
    }

    /// <summary>Two offered items may have the same name.</summary>
    private static string Unique(string relative, List<(IStorageFile File, string Relative)> files)
    {
        // The comparison ignores case, as Windows file names do, so "A.jpg" and "a.jpg" would
        // still collide on disk.
        var taken = new HashSet<string>(files.Select(f => f.Relative), StringComparer.OrdinalIgnoreCase);
        if (!taken.Contains(relative))
        {
            return relative;
        }

        var directory = Path.GetDirectoryName(relative) ?? "";
        var name = Path.GetFileNameWithoutExtension(relative);
        var extension = Path.GetExtension(relative);
        var n = 2;
        while (true)
        {
            // For example, a second "IMG.jpg" in the same folder becomes "IMG (2).jpg", and a
            // third becomes "IMG (3).jpg".
            var candidate = Path.Combine(directory, $"{name} ({n}){extension}");
            if (!taken.Contains(candidate))
            {
                return candidate;
            }

            n++;
        }
    }

    /// <summary>
    /// Replaces characters that aren't valid in a path component with underscores.
    /// </summary>
    private static string SafeName(string name)
    {
        // Trim strips surrounding spaces, so a name made only of spaces ends up empty.
        var safe = new string(name.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c).ToArray()).Trim();
        // Empty, "." and ".." would point at the parent or the current folder once combined, so
        // they become "_".
        return safe is "" or "." or ".." ? "_" : safe;
    }
}
