using RalleTia.Core.Protocol;

namespace RalleTia.Core.Send;

/// <summary>One transfer: normally one file, but a Live Photo (a photo plus its short clip) or a
/// RAW+companion pair travels as one item.</summary>
public sealed record SendItem(
    string Primary,
    MediaKind Kind,
    AlternateRole? AlternateRole,
    string? Alternate,
    /// <summary>The folders between the gathered root and this item, one per level. Null means an
    /// individually dragged file.</summary>
    IReadOnlyList<string>? AlbumPath,
    /// <summary>Rides along with the primary as its XMP sidecar.</summary>
    string? Xmp = null)
{
    /// <summary>Wire payload size: primary, plus the alternate, plus the sidecar.</summary>
    public ulong TotalBytes =>
        FileSize(Primary) + (Alternate is null ? 0UL : FileSize(Alternate)) + (Xmp is null ? 0UL : FileSize(Xmp));

    /// <summary>Size of a payload file on disk; 0 when it cannot be read.</summary>
    public static ulong FileSize(string path)
    {
        // A missing or locked file counts as 0 bytes rather than failing the size total.
        try { return (ulong)new FileInfo(path).Length; }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException) { return 0; }
    }
}
