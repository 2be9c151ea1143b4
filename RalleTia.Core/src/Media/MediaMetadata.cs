using RalleTia.Core.Protocol;

namespace RalleTia.Core.Media;

/// <summary>
/// The typed projection of what a file said about one image or video: camera, displayed
/// size, capture time and duration.
///
/// Deliberately not the full MetadataExtractor directory tree; only the values below are
/// carried, and the raw tags stop at this type.
/// </summary>
public sealed record MediaMetadata
{
    /// <summary>Nothing recorded at all.</summary>
    public static readonly MediaMetadata Empty = new();

    /// <summary>
    /// Camera maker and model as recorded, trimmed of padding and trailing NULs; null when absent
    /// or blank.
    /// </summary>
    public string? Make { get; init; }
    public string? Model { get; init; }

    /// <summary>Pixel width of the displayed frame, orientation applied.</summary>
    public int? Width { get; init; }
    /// <summary>
    /// Pixel height of the displayed frame, orientation applied; null when unknown.
    /// </summary>
    public int? Height { get; init; }

    /// <summary>The recorded capture time; see <see cref="RecordedCapture"/> for why the two
    /// parts of it are separable.</summary>
    public RecordedCapture? Recorded { get; init; }

    /// <summary>Sub-second part of the capture time, 0 to 999, taken from the sub-second tag
    /// and kept apart from the instant.</summary>
    public int Millisecond { get; init; }

    /// <summary>
    /// Length of the video in seconds, set only for videos whose movie header gives a duration;
    /// always null for images.
    /// </summary>
    public double? DurationSeconds { get; init; }

    /// <summary>The displayed size as "WxH", or null when either axis is unknown.</summary>
    public string? Dimensions => Width is { } w && Height is { } h ? $"{w}x{h}" : null;
}
