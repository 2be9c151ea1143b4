using RalleTia.Core.Diagnostics;
using RalleTia.Core.Protocol;

namespace RalleTia.Core.Receive;

/// <summary>Saving one item to disk.</summary>
public static class ItemSaver
{
    private const string Log = "transfer.save";

    /// <summary>
    /// Imports the received primary by the library's folder and name rules, then keeps its
    /// alternate and XMP sidecar beside it under the same base name. A photo the library already
    /// holds is Skipped; a save that throws fails the item with <paramref name="couldNotSaveText"/>.
    /// </summary>
    public static Outcome Save(ManifestItem item, string primaryPath, string? alternatePath,
        ImportManager manager, bool structured, string? sourceDevice, string couldNotSaveText,
        string? xmpPath = null)
    {
        try
        {
            // The sender's album arrangement is followed only when the sender asked for it.
            var albumPath = structured ? item.AlbumPaths?.FirstOrDefault() : null;
            var companion = alternatePath is null ? null : Path.GetExtension(alternatePath).TrimStart('.');
            var result = manager.ImportFile(primaryPath, item.Kind, item.CreationDate ?? "", albumPath,
                item.AssetIdentifier, sourceDevice, companion);
            // A duplicate's copy gets the same: a pair's file already beside it is kept, a stale
            // sidecar is replaced.
            if (alternatePath is not null)
                WriteBeside(alternatePath, result.Path, result.CaptureInstantUtc, isPair: true);
            if (xmpPath is not null)
                WriteBeside(xmpPath, result.Path, result.CaptureInstantUtc, isPair: false);
            var status = result.Outcome == ImportOutcome.Duplicate ? FileStatus.Skipped : FileStatus.Saved;
            TransferLog.Info(Log, $"item {item.Index} {status}: {result.Path}");
            return new Outcome(status, null, result.Path);
        }
        catch (Exception e)
        {
            TransferLog.Error(Log, $"item {item.Index} not saved: {e.Message}");
            return new Outcome(FileStatus.Failed, couldNotSaveText, null);
        }
    }

    /// <summary>
    /// Keeps the second file of a pair or an XMP sidecar stored beside the primary file, under
    /// the name it shares with it.
    /// </summary>
    internal static void WriteBeside(string sourcePath, string primary, DateTime captureInstantUtc,
        bool isPair)
    {
        var destination = Path.ChangeExtension(primary, Path.GetExtension(sourcePath));
        // With the same extension the file would land on the primary itself, so nothing is
        // written.
        if (string.Equals(destination, primary, StringComparison.OrdinalIgnoreCase))
            return;

        if (File.Exists(destination))
        {
            // A file already beside a pair is kept. Otherwise the stale file is re-saved in
            // place -- to a sibling name first, then a rename, so a failure never costs the
            // file already there.
            if (isPair)
                return;
            ReplaceSidecar(sourcePath, destination);
        }
        else
        {
            // Without overwrite, a file that appeared since the existence check is kept, not
            // replaced.
            try { File.Copy(sourcePath, destination); }
            catch (Exception e) when (e is IOException or UnauthorizedAccessException)
            {
                // Another save can claim the name after the check above; only a partial copy of our own is removed.
                if (!ImportManager.IsAlreadyExists(e)) ImportManager.DeletePartial(destination);
                throw;
            }
        }
        ImportManager.TrySetCreationTime(destination, captureInstantUtc);
    }

    /// <summary>Replaces a stale file in one step where the file system allows it.</summary>
    private static void ReplaceSidecar(string sourcePath, string destination)
    {
        // The sibling sits in the same folder, so the rename stays on one volume and replaces the
        // file in one step.
        var replacement = destination + ".partial";
        try
        {
            File.Copy(sourcePath, replacement, overwrite: true);
            File.Move(replacement, destination, overwrite: true);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            ImportManager.DeletePartial(replacement);
            throw;
        }
    }

    public readonly record struct Outcome(FileStatus Status, string? Error, string? SavedPath);
}
