using System.Globalization;
using System.Text.RegularExpressions;
using RalleTia.Core.Protocol;
using MetadataExtractor;
using MetadataExtractor.Formats.Bmp;
using MetadataExtractor.Formats.Exif;
using MetadataExtractor.Formats.Gif;
using MetadataExtractor.Formats.Heif;
using MetadataExtractor.Formats.Jpeg;
using MetadataExtractor.Formats.Png;
using MetadataExtractor.Formats.WebP;
using MetadataExtractor.Formats.QuickTime;

namespace RalleTia.Core.Media;

/// <summary>
/// Turns a file on disk into <see cref="MediaMetadata"/>: the structured tag directories
/// MetadataExtractor exposes, projected down to the handful of values the rest of the
/// pipeline consumes.
///
/// This is the one place that knows MetadataExtractor by name; everything else consumes
/// <see cref="MediaMetadata"/>.
///
/// Best-effort across the board: a file that cannot be parsed yields <see cref="MediaMetadata.Empty"/>
/// rather than an exception.
/// </summary>
public static partial class MediaMetadataReader
{
    /// <summary>
    /// Never throws: any failure to open or parse the file, for image or video alike, returns
    /// MediaMetadata.Empty. A null zone means the machine's local zone, used only when the file
    /// records no offset of its own.
    /// </summary>
    public static MediaMetadata Read(string path, bool isVideo, TimeZoneInfo? localZone = null)
    {
        localZone ??= TimeZoneInfo.Local;
        try
        {
            return isVideo ? ReadVideo(path, localZone) : ReadImage(path, localZone);
        }
        catch (Exception)
        {
            return MediaMetadata.Empty;
        }
    }

    private static MediaMetadata ReadImage(string path, TimeZoneInfo localZone)
    {
        IReadOnlyList<MetadataExtractor.Directory> directories;
        using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, 65536))
        {
            directories = ImageMetadataReader.ReadMetadata(stream);
        }

        var ifd0 = directories.OfType<ExifIfd0Directory>().FirstOrDefault();
        var subIfd = directories.OfType<ExifSubIfdDirectory>().FirstOrDefault();

        string? make = NonEmpty(ifd0?.GetString(ExifDirectoryBase.TagMake));
        string? model = NonEmpty(ifd0?.GetString(ExifDirectoryBase.TagModel));

        // The displayed frame: when the stored frame is turned a quarter, width and height
        // swap.
        var (width, height, quarterTurned) =
            ImageSize(directories, ifd0, subIfd);

        RecordedCapture? recorded = null;
        var millisecond = 0;
        if (subIfd is not null)
        {
            var offset = ParseUtcOffset(subIfd.GetString(ExifDirectoryBase.TagTimeZoneOriginal));
            if (ParseWallClock(subIfd.GetString(ExifDirectoryBase.TagDateTimeOriginal)) is { } wall)
                recorded = MakeRecorded(wall, offset, localZone);
            millisecond = MillisecondsFromSubsec(
                subIfd.GetString(ExifDirectoryBase.TagSubsecondTimeOriginal)
                ?? subIfd.GetString(ExifDirectoryBase.TagSubsecondTime));
        }

        return new MediaMetadata
        {
            Make = make,
            Model = model,
            Width = width is null ? null : quarterTurned ? height : width,
            Height = height is null ? null : quarterTurned ? width : height,
            Recorded = recorded,
            Millisecond = millisecond,
        };
    }

    /// <summary>
    /// The frame dimensions and whether the stored frame is turned a quarter, in which case
    /// the caller swaps.
    ///
    /// Every format directory found contributes a candidate and the largest area wins; the
    /// EXIF sizes are used only when no format directory gave one.
    /// </summary>
    /// <remarks>
    /// A HEIF rotation decides the turn when present; otherwise the EXIF orientation does.
    /// </remarks>
    private static (int? Width, int? Height, bool QuarterTurned) ImageSize(
        IReadOnlyList<MetadataExtractor.Directory> directories, ExifIfd0Directory? ifd0, ExifSubIfdDirectory? subIfd)
    {
        var candidates = new List<(int W, int H)>();
        // Set only by a HEIF rotation; null otherwise, so the EXIF orientation decides.
        bool? heifQuarterTurn = null;

        foreach (var directory in directories)
        {
            switch (directory)
            {
                case JpegDirectory jpeg:
                    Collect(jpeg, JpegDirectory.TagImageWidth, JpegDirectory.TagImageHeight);
                    break;
                case PngDirectory png:
                    Collect(png, PngDirectory.TagImageWidth, PngDirectory.TagImageHeight);
                    break;
                case GifHeaderDirectory gif:
                    Collect(gif, GifHeaderDirectory.TagImageWidth, GifHeaderDirectory.TagImageHeight);
                    break;
                case BmpHeaderDirectory bmp:
                    Collect(bmp, BmpHeaderDirectory.TagImageWidth, BmpHeaderDirectory.TagImageHeight);
                    break;
                case WebPDirectory webp:
                    Collect(webp, WebPDirectory.TagImageWidth, WebPDirectory.TagImageHeight);
                    break;
                case HeicImagePropertiesDirectory heic:
                    Collect(heic, HeicImagePropertiesDirectory.TagImageWidth, HeicImagePropertiesDirectory.TagImageHeight);
                    if (heic.TryGetInt32(HeicImagePropertiesDirectory.TagRotation, out var rotation))
                        heifQuarterTurn = (heifQuarterTurn ?? false) || rotation % 180 != 0;
                    break;
            }
        }

        // EXIF sizes are a fallback only, since a format directory reports the frame actually
        // stored; the sub-IFD pixel sizes are tried before the IFD0 ones.
        if (candidates.Count == 0 && subIfd is not null)
            Collect(subIfd, ExifDirectoryBase.TagExifImageWidth, ExifDirectoryBase.TagExifImageHeight);
        if (candidates.Count == 0 && ifd0 is not null)
            Collect(ifd0, ExifDirectoryBase.TagImageWidth, ExifDirectoryBase.TagImageHeight);

        if (candidates.Count == 0) return (null, null, false);

        // Area is computed in long so two large int sides cannot overflow; a thumbnail directory
        // therefore loses to the full frame, e.g. 4032x3024 beats 160x120.
        var (width, height) = candidates.MaxBy(c => (long)c.W * c.H);

        // A HEIF rotation of 90 or 270 forces the swap even when EXIF says otherwise; only without
        // any HEIF rotation do EXIF orientations 5 to 8, the quarter-turned ones, decide.
        return (width, height, heifQuarterTurn
            ?? (ifd0 is not null && ifd0.TryGetInt32(ExifDirectoryBase.TagOrientation, out var orientation)
                && orientation is >= 5 and <= 8));

        void Collect(MetadataExtractor.Directory directory, int widthTag, int heightTag)
        {
            if (directory.TryGetInt32(widthTag, out var w)
                && directory.TryGetInt32(heightTag, out var h)
                && w > 0 && h > 0)
                candidates.Add((w, h));
        }
    }

    private static MediaMetadata ReadVideo(string path, TimeZoneInfo localZone)
    {
        IReadOnlyList<MetadataExtractor.Directory> directories;
        using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, 65536))
            directories = QuickTimeMetadataReader.ReadMetadata(stream);

        RecordedCapture? recorded = null;
        double? duration = null;

        // The metadata header carries make, model and the creation date.
        var header = directories.OfType<QuickTimeMetadataHeaderDirectory>().FirstOrDefault();
        string? make = NonEmpty(header?.GetString(QuickTimeMetadataHeaderDirectory.TagMake));
        string? model = NonEmpty(header?.GetString(QuickTimeMetadataHeaderDirectory.TagModel));

        // The first track with a positive size gives the displayed frame; a quarter-turn
        // rotation swaps its axes.
        int? width = default;
        int? height = default;
        // Tracks with no size, such as audio, report zero or nothing and are skipped, so the first
        // visual track decides.
        foreach (var track in directories.OfType<QuickTimeTrackHeaderDirectory>())
        {
            if (!track.TryGetDouble(QuickTimeTrackHeaderDirectory.TagWidth, out var w)
                || !track.TryGetDouble(QuickTimeTrackHeaderDirectory.TagHeight, out var h)
                || w <= 0 || h <= 0) continue;

            // The rotation is rounded before the modulo so 89.9 or -90 still count; 90, 270 and
            // -90 all swap, while 0 and 180 do not.
            var rotated = Math.Abs(Math.Round(
                track.TryGetDouble(QuickTimeTrackHeaderDirectory.TagRotation, out var degrees) ? degrees : 0) % 180) == 90;
            width = (int)Math.Round(rotated ? h : w);
            height = (int)Math.Round(rotated ? w : h);
            break;
        }

        var creationDate = header?.GetObject(QuickTimeMetadataHeaderDirectory.TagCreationDate);
        // A typed offset is taken as written: the wall clock in its own zone, its UTC instant and
        // its offset in seconds, e.g. +02:00 gives 7200.
        if (creationDate is DateTimeOffset offset)
            recorded = new RecordedCapture(CaptureClock.From(offset.DateTime),
                offset.UtcDateTime, (int)offset.Offset.TotalSeconds);
        else if (creationDate is not null && RecordedFromText(Convert.ToString(creationDate, CultureInfo.InvariantCulture), localZone) is { } fromText)
            recorded = fromText;

        // Movie header, only as the fallback: its timestamp is UTC, so without any zone in the
        // file the local zone gives the wall clock.
        var movie = directories.OfType<QuickTimeMovieHeaderDirectory>().FirstOrDefault();
        if (recorded is null && movie is not null
            && movie.TryGetDateTime(QuickTimeMovieHeaderDirectory.TagCreated, out var movieTime)
            && movieTime.Year >= 1971)
        {
            var utc = DateTime.SpecifyKind(movieTime, DateTimeKind.Utc);
            // The offset is the local zone's at that UTC instant, so daylight saving at capture
            // time is applied, not today's.
            var localOffset = localZone.GetUtcOffset(utc);
            recorded = new RecordedCapture(CaptureClock.From(utc + localOffset), utc,
                (int)localOffset.TotalSeconds);
        }

        // The duration comes either as a time span or as raw units over the time scale.
        if (movie?.GetObject(QuickTimeMovieHeaderDirectory.TagDuration) is TimeSpan d && d >= TimeSpan.Zero)
            duration = d.TotalSeconds;
        else if (movie is not null
            && movie.TryGetInt64(QuickTimeMovieHeaderDirectory.TagDuration, out var units)
            && movie.TryGetInt64(QuickTimeMovieHeaderDirectory.TagTimeScale, out var scale)
            && scale > 0 && units >= 0)
            duration = (double)units / scale;

        return new MediaMetadata
        {
            Make = make,
            Model = model,
            Width = width,
            Height = height,
            Recorded = recorded,
            DurationSeconds = duration,
        };
    }

    /// <summary>
    /// A date stamp in text with an optional trailing UTC offset.
    /// </summary>
    private static RecordedCapture? RecordedFromText(string? text, TimeZoneInfo localZone)
    {
        if (ParseWallClock(text) is not { } clock) return null;
        int? offset = null;
        if (text is not null)
        {
            // The text is trimmed first so trailing spaces do not hide an offset at the end.
            var match = TrailingOffset().Match(text.Trim());
            offset = ParseUtcOffset(match.Success ? match.Value : null);
        }
        return MakeRecorded(clock, offset, localZone);
    }

    /// <summary>
    /// With a recorded offset the instant follows from it; without one the wall clock is read
    /// in the given zone. Null when the instant cannot be represented.
    /// </summary>
    private static RecordedCapture? MakeRecorded(CaptureClock clock, int? utcOffset, TimeZoneInfo localZone)
    {
        DateTime? instant;
        try
        {
            // The wall clock minus its offset is the UTC instant, e.g. 12:00 at +02:00 is 10:00
            // UTC.
            instant = utcOffset is { } off
                ? DateTime.SpecifyKind(clock.ToDateTime() - TimeSpan.FromSeconds(off), DateTimeKind.Utc)
                : CaptureDate.WallClockToUtc(clock.ToDateTime(), localZone);
        }
        catch (ArgumentException) // an offset that pushed the wall clock past the end of time
        {
            instant = null;
        }
        // Null when the instant cannot be formed, so a capture is never kept with an invented
        // instant.
        return instant is { } i ? new RecordedCapture(clock, i, utcOffset) : null;
    }

    [GeneratedRegex(@"([0-9]{4})[:\-]([0-9]{2})[:\-]([0-9]{2})[ T]([0-9]{2}):([0-9]{2}):([0-9]{2})",
        RegexOptions.CultureInvariant)]
    private static partial Regex WallClockPattern();

    [GeneratedRegex(@"^([+-])([0-9]{2}):?([0-9]{2})$", RegexOptions.CultureInvariant)]
    private static partial Regex OffsetPattern();

    /// <remarks>
    /// A zone ("Z", "+hh:mm", "+hhmm") counts only at the very end of the text, so digits in
    /// the middle of a longer value are never taken for an offset.
    /// </remarks>
    [GeneratedRegex(@"(Z|[+-][0-9]{2}:?[0-9]{2})$", RegexOptions.CultureInvariant)]
    private static partial Regex TrailingOffset();

    /// <summary>A date stamp such as "YYYY:MM:DD HH:mm:ss" or "YYYY-MM-DDTHH:mm:ss", anywhere
    /// in the text; null when absent or not a valid date and time.</summary>
    internal static CaptureClock? ParseWallClock(string? text)
    {
        if (text is null) return null;
        var match = WallClockPattern().Match(text);
        if (!match.Success) return null;
        // NumberStyles.None rejects signs and spaces; the pattern already limits each group to
        // ASCII digits.
        int I(int g) => int.Parse(match.Groups[g].ValueSpan, NumberStyles.None,
            CultureInfo.InvariantCulture);
        var (year, month, day) = (I(1), I(2), I(3));
        var (hour, minute, second) = (I(4), I(5), I(6));
        // Each field is range-checked here so an impossible date such as 31 February yields null
        // instead of throwing; a second of 60 passes, allowing a leap second.
        if (year < 1 || month is < 1 or > 12 || day < 1 || day > DateTime.DaysInMonth(year, month)
            || hour > 23 || minute > 59 || second > 60) return null;
        return new CaptureClock(year, month, day, hour, minute, second);
    }

    /// <summary>"Z", "+hh:mm" or "-hhmm" in seconds. Offsets above 18 hours or with more
    /// than 59 minutes are rejected.</summary>
    internal static int? ParseUtcOffset(string? text)
    {
        var t = text?.Trim();
        if (string.IsNullOrEmpty(t)) return null;
        if (t.Equals("Z", StringComparison.OrdinalIgnoreCase)) return 0;
        var match = OffsetPattern().Match(t);
        if (!match.Success) return null;
        var hours = int.Parse(match.Groups[2].ValueSpan, CultureInfo.InvariantCulture);
        var minutes = int.Parse(match.Groups[3].ValueSpan, CultureInfo.InvariantCulture);
        // The pattern accepts any two digits, so out-of-range values are filtered here, e.g.
        // "-05:30" gives -19800 and "+19:00" gives null.
        if (hours > 18 || minutes > 59) return null;
        return (match.Groups[1].Value == "-" ? -1 : 1) * (hours * 3600 + minutes * 60);
    }

    /// <summary>The trimmed text without trailing NULs, or null when nothing is left.</summary>
    private static string? NonEmpty(string? text)
    {
        // Trimming again after removing trailing NULs drops any spaces the padding hid, so "Canon
        // \0\0" becomes "Canon".
        var t = text?.Trim().TrimEnd('\0').Trim();
        return string.IsNullOrEmpty(t) ? null : t;
    }

    /// <summary>SubSecTime is a decimal fraction of a second of any length; the first three
    /// digits, padded with zeros, give the milliseconds.</summary>
    internal static int MillisecondsFromSubsec(string? subsec)
    {
        var t = subsec?.Trim();
        if (string.IsNullOrEmpty(t) || !t.All(char.IsAsciiDigit)) return 0;
        // Padding then cutting to three digits reads "5" as 500, "05" as 50 and "123456" as 123;
        // text with anything but digits gives 0.
        return int.Parse((t + "000").Substring(0, 3), CultureInfo.InvariantCulture);
    }
}
