using RalleTia.Core.Media;
using RalleTia.Core.Protocol;

namespace RalleTia.Core.Send;

/// <summary>Live Photo detection by filename pairing and the RAW+companion pairing rules.</summary>
public static class SendPlanner
{
    /// <summary>
    /// Live Photo clip limits: at most 15 MB and 3.5 s.
    /// 15_728_640 bytes is 15 × 1024 × 1024.
    /// </summary>
    public const ulong LivePhotoMaxVideoBytes = 15_728_640;
    public const double LivePhotoMaxVideoSeconds = 3.5;

    /// <summary>Plans transfer items from gathered files. <paramref name="iOSMajorVersion"/> 0
    /// means unknown — JXL is then not filtered. <paramref name="aspectRatiosMatch"/> is injectable
    /// so unit tests can supply synthetic paths; production reads real file headers.</summary>
    public static IReadOnlyList<SendItem> Plan(
        IReadOnlyList<GatheredFile> files,
        int iOSMajorVersion,
        Func<string, string, bool>? aspectRatiosMatch = null)
    {
        // Dimension checks read file headers, so the default needs real files on disk.
        aspectRatiosMatch ??= AspectRatiosMatch;
        // JXL is sendable only on iOS 17 and later. Unknown (0) keeps it.
        var kept = files
            .Where(f => iOSMajorVersion <= 0 || iOSMajorVersion >= 17 ||
                        !MediaTypes.Extension(f.Path).Equals("JXL", StringComparison.OrdinalIgnoreCase))
            .ToList();

        // Key is the full path minus extension, lowercased: "D:\A\IMG_1.HEIC" and "d:\a\img_1.mov"
        // share "d:\a\img_1".
        static string Key(string path) =>
            Path.Combine(Path.GetDirectoryName(path) ?? "", Path.GetFileNameWithoutExtension(path))
                .ToLowerInvariant();

        var byBaseName = new Dictionary<string, List<GatheredFile>>();
        foreach (var file in kept.Where(f => !MediaTypes.IsXmp(f.Path)))
        {
            if (!byBaseName.TryGetValue(Key(file.Path), out var group))
            {
                // Groups keep the gathered order, so pairing picks the first match in name order.
                byBaseName[Key(file.Path)] = group = [];
            }
            group.Add(file);
        }

        // Sidecar per base name (file sidecars keeping the full filename: IMG_1000.JPG.xmp).
        var xmpFor = new Dictionary<string, string>();
        foreach (var file in kept.Where(f => MediaTypes.IsXmp(f.Path)))
        {
            // For "IMG_1000.JPG.xmp" the key ends in "img_1000.jpg", matching the primary's full
            // lowercased path; for "IMG_1000.xmp" it matches the base name. A later sidecar with
            // the same key replaces an earlier one.
            xmpFor[Key(file.Path)] = file.Path;
        }

        // Live Photos: a still plus the .MOV with the same base name. A clip too big or too long
        // to be a Live Photo clip, or one whose aspect ratio differs from the still, is not paired.
        var pairedMovieByImage = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        // A clip already taken is skipped, so two stills with one base name (JPG and HEIC) never
        // share one clip.
        var pairedMovies = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var image in kept.Where(f => IsLivePhotoStill(f.Path)))
        {
            var clip = (byBaseName.GetValueOrDefault(Key(image.Path)) ?? [])
                .FirstOrDefault(s => MediaTypes.Extension(s.Path).Equals("MOV", StringComparison.OrdinalIgnoreCase)
                                     && !pairedMovies.Contains(s.Path));
            // Size and duration are checked before aspect ratio; any failing check leaves the clip
            // as a separate item.
            if (clip is not null && IsLivePhotoClip(clip.Path) && aspectRatiosMatch(image.Path, clip.Path))
            {
                pairedMovieByImage[image.Path] = clip.Path;
                pairedMovies.Add(clip.Path);
            }
        }

        // RAW+companion pairing (DNG outranks other RAWs).
        var pairedRawByCompanion = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var pairedRaws = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var companion in kept.Where(f =>
                     !MediaTypes.IsXmp(f.Path) && !MediaTypes.IsRaw(f.Path) && !MediaTypes.IsVideo(f.Path) &&
                     !pairedMovieByImage.ContainsKey(f.Path)))
        {
            var candidates = (byBaseName.GetValueOrDefault(Key(companion.Path)) ?? [])
                .Where(s => MediaTypes.IsRaw(s.Path) && !pairedRaws.Contains(s.Path)).ToList();
            // With NEF and DNG sharing a name, the DNG is chosen; the NEF stays free for another
            // companion or its own item.
            var raw = candidates.FirstOrDefault(s => MediaTypes.Extension(s.Path)
                .Equals("DNG", StringComparison.OrdinalIgnoreCase)) ?? candidates.FirstOrDefault();
            if (raw is not null)
            {
                pairedRawByCompanion[companion.Path] = raw.Path;
                pairedRaws.Add(raw.Path);
            }
        }

        var consumed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var items = new List<SendItem>();
        foreach (var file in kept)
        {
            var path = file.Path;
            // Paired alternates and sidecars are skipped even if they come before their primary in
            // the list.
            if (MediaTypes.IsXmp(path) || consumed.Contains(path) ||
                pairedMovies.Contains(path) || pairedRaws.Contains(path))
            {
                continue;
            }
            var kind = MediaTypes.IsVideo(path) ? MediaKind.Video : MediaKind.Image;
            AlternateRole? role = null;
            string? alternate = null;
            if (pairedMovieByImage.TryGetValue(path, out var movie))
            {
                role = AlternateRole.PairedVideo;
                alternate = movie;
            }
            else if (pairedRawByCompanion.TryGetValue(path, out var raw))
            {
                role = AlternateRole.RawPhoto;
                alternate = raw;
            }
            // Full-filename sidecar wins over the base-name one.
            var xmp = xmpFor.GetValueOrDefault(path.ToLowerInvariant()) ?? xmpFor.GetValueOrDefault(Key(path));
            if (alternate is not null) { consumed.Add(alternate); }
            if (xmp is not null) { consumed.Add(xmp); }
            // Marking the primary stops a repeated path in the input from producing a second item.
            consumed.Add(path);
            items.Add(new SendItem(path, kind, role, alternate, file.AlbumPath, xmp));
        }
        return items;
    }

    private static bool IsLivePhotoStill(string path)
    {
        var extension = MediaTypes.Extension(path).ToUpperInvariant();
        return extension is "JPG" or "JPEG" or "HEIC";
    }

    /// <summary>Live Photo limits on the movie. A MOV that does not qualify is an ordinary clip
    /// and travels as its own item.</summary>
    public static bool IsLivePhotoClip(string movie)
    {
        var size = SendItem.FileSize(movie);
        // A zero size also covers an unreadable file, which is then not paired.
        if (size == 0 || size > LivePhotoMaxVideoBytes)
        {
            return false;
        }
        var duration = MediaMetadataReader.Read(movie, isVideo: true).DurationSeconds;
        // An unknown duration does not block pairing; only a known one over 3.5 s does.
        return duration is null || duration <= LivePhotoMaxVideoSeconds;
    }

    /// <summary>A Live Photo whose clip has another shape than its still is not paired.</summary>
    public static bool AspectRatiosMatch(string image, string movie)
    {
        var imageSize = MediaMetadataReader.Read(image, isVideo: false);
        var movieSize = MediaMetadataReader.Read(movie, isVideo: true);
        // Any missing or non-positive dimension refuses the pair rather than dividing by zero.
        if (imageSize.Width is not > 0 || imageSize.Height is not > 0 ||
            movieSize.Width is not > 0 || movieSize.Height is not > 0)
        {
            return false;
        }
        var imageRatio = (double)imageSize.Width!.Value / imageSize.Height!.Value;
        var movieRatio = (double)movieSize.Width!.Value / movieSize.Height!.Value;
        // Tolerance of 0.005: 4032×3024 (1.3333) matches 1440×1080 (1.3333) but not 1920×1080
        // (1.7778).
        return Math.Abs(imageRatio - movieRatio) < 0.005;
    }

    /// <summary>Short stable identifier from a path.</summary>
    public static string ShortIdentifier(string path) => Handshake.Code(System.Text.Encoding.UTF8.GetBytes(path));

    /// <summary>Major version from an operating-system string such as "iOS 18.2" — 0 when unreadable.</summary>
    public static int IOSMajorVersion(string os)
    {
        if (string.IsNullOrEmpty(os))
        {
            return 0;
        }
        var lower = os.ToLowerInvariant();
        if (!lower.Contains("ios", StringComparison.Ordinal) && !lower.Contains("ipados", StringComparison.Ordinal))
        {
            return 0;
        }
        // Takes the first run of digits: "iOS 18.2" gives "18".
        var number = new string([.. os.SkipWhile(c => !char.IsAsciiDigit(c)).TakeWhile(char.IsAsciiDigit)]);
        // Runs of six or more digits return 0, which also keeps int.Parse from overflowing.
        return number.Length is > 0 and < 6 ? int.Parse(number, System.Globalization.CultureInfo.InvariantCulture) : 0;
    }
}
