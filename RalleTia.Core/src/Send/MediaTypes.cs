/*
 * Classifies a path by its extension alone, checked without regard to case. Three frozen sets hold
 * the image, video and RAW kinds, a path is sendable when it is in any of them, and XMP sidecars
 * are matched by their own check.
 */
using System.Collections.Frozen;

namespace RalleTia.Core.Send;

/// <summary>Sendable file kinds by extension: media only, never documents or archives. XMP
/// sidecars are recognised separately.</summary>
public static class MediaTypes
{
    private static FrozenSet<string> Set(params string[] extensions) =>
        extensions.ToFrozenSet(StringComparer.OrdinalIgnoreCase);

    public static readonly FrozenSet<string> Image = Set(
        "JPG", "JPEG", "JP2", "JXL", "HEIC", "HEICS", "PNG", "GIF", "TIFF", "TIF",
        "WEBP", "AVIF", "AVIFS", "BMP");

    public static readonly FrozenSet<string> Video = Set("MP4", "MOV", "M4V");

    public static readonly FrozenSet<string> Raw = Set(
        "RAW", "3FR", "ARI", "NEF", "NRW", "ARW", "SRF", "SR2", "ORF", "BAY", "PEF", "PTX", "CRW",
        "CR2", "CR3", "DSC", "DNG", "RW2", "RWL", "X3F", "MOS", "FFF", "MEF", "MDC", "RAF",
        "KDC", "DCR", "DRF", "K25");

    /// <summary>
    /// For "IMG.jpg" this gives "jpg", which matches "JPG" in the case-insensitive sets. A path
    /// with no extension gives an empty string and matches nothing.
    /// </summary>
    public static string Extension(string path) =>
        Path.GetExtension(path).TrimStart('.');

    public static bool IsVideo(string path) => Video.Contains(Extension(path));

    public static bool IsRaw(string path) => Raw.Contains(Extension(path));

    public static bool IsXmp(string path) =>
        Extension(path).Equals("XMP", StringComparison.OrdinalIgnoreCase);

    public static bool IsSendable(string path)
    {
        var extension = Extension(path);
        // XMP is in none of the sets, so a sidecar is never sendable here and needs IsXmp on its
        // own.
        return Image.Contains(extension) || Video.Contains(extension) || Raw.Contains(extension);
    }
}
