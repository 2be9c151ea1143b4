using RalleTia.Core.Diagnostics;
using RalleTia.Core.Protocol;
using RalleTia.Core.Receive;

namespace RalleTia.Core.Sessions;

public sealed partial class ReceiverSession {
    /// <summary>
    /// A header opens an item: a temp folder with one sink per announced piece, and the router
    /// that splits the following chunks between them. An item the sender could not read comes
    /// without bytes and is acknowledged as failed.
    /// </summary>
    private void BeginItem(FileHeaderMessage header) {
        var item = header.Item;
        if (header.Unavailable is { } reason) {
            TransferLog.Info(Log, $"item {item.Index} unavailable at the sender: {reason}");
            // The failure takes the same way back as a save that failed.
            Enter(Step.SavingItem);
            Post(new ItemSaved(item, new(FileStatus.Failed, reason, null)));
            return;
        }
        // Each field is set as soon as it exists, so a sink that fails to open leaves the ones
        // before it to DiscardInFlight.
        _item = item;
        _itemDirectory = TempFolders.Create();
        _primary = new FileSink(TempPath(_itemDirectory, item.Filename));
        if (item.Alternate is { } alternate) _alternate = new FileSink(TempPath(_itemDirectory, alternate.Filename));
        if (item.XmpFilename is { } xmpName) _xmp = new FileSink(TempPath(_itemDirectory, xmpName));
        _router = new ChunkRouter(header.PrimaryBytes, header.AlternateBytes, header.SidecarBytes);
        _itemBytes = header.PrimaryBytes + header.AlternateBytes + header.SidecarBytes;
        _itemReceived = 0;
        Enter(Step.ReceivingItem);
        // An item of no bytes at all is complete before any chunk.
        if (_router.IsComplete) FinishItem();
    }

    /// <summary>
    /// A piece keeps the sender's name, made safe for this file system, so the save names it and
    /// reads its kind from it.
    /// </summary>
    private static string TempPath(string directory, string filename) {
        var dotExtension = PathSafety.DotExtension(PathSafety.SafeExtension(Path.GetExtension(filename).TrimStart('.')));
        return Path.Combine(directory,
            PathSafety.SafeFileBaseName(Path.GetFileNameWithoutExtension(filename), dotExtension) + dotExtension);
    }
}
