using System.Globalization;
using System.Text.RegularExpressions;
using RalleTia.Core.Media;
using RalleTia.Core.Protocol;
using RalleTia.Core.Settings;

namespace RalleTia.Core.Receive;

/// <summary>One save: name it, place it in its folder, stamp its capture time.</summary>
public sealed partial class ImportManager
{
    private readonly ImportOptions _options;
    private readonly TimeZoneInfo _localZone;
    private readonly Func<string, bool, MediaMetadata> _readMetadata;

    /// <summary>
    /// A private-use character that a filename cannot contain, so it marks where the sequence
    /// number goes without clashing with template text or a prefix.
    /// </summary>
    private const string SequenceMarker = "\uE000";

    public ImportManager(
        ImportOptions options,
        TimeZoneInfo? localZone = null,
        Func<string, bool, MediaMetadata>? readMetadata = null)
    {
        _options = options;
        _localZone = localZone ?? TimeZoneInfo.Local;
        _readMetadata = readMetadata
            ?? ((path, isVideo) => MediaMetadataReader.Read(path, isVideo, _localZone));
    }

    public ImportOptions Options => _options;
    public string RootPath => _options.RootPath;

    /// <summary>
    /// Moves the received file into the library and returns where it ended up; when an identical
    /// copy is already there, the source file is left in place and the copy's path comes back as a
    /// duplicate.
    /// </summary>
    public ImportResult ImportFile(
        string filePath,
        MediaKind kind,
        string reportedDate,
        IReadOnlyList<string>? albumPath = null,
        string? assetIdentifier = null,
        string? sourceDevice = null,
        string? companionExtension = null)
    {
        var originalFileName = Path.GetFileNameWithoutExtension(filePath);
        var ext = Path.GetExtension(filePath).TrimStart('.');
        var dotExt = PathSafety.DotExtension(PathSafety.SafeExtension(ext));

        var metadata = _readMetadata(filePath, kind == MediaKind.Video);
        // The wall clock names files and folders, while the instant is stamped as the file date;
        // both come from the same source so they agree.
        var (clock, instant) = CaptureTime(CaptureDate.Parse(reportedDate), metadata, filePath);
        var millisecond = metadata.Millisecond;

        var unknown = _options.UnknownValue;
        var tokens = NameTokens.Values(
            originalFileName, clock, millisecond,
            string.IsNullOrWhiteSpace(sourceDevice) ? unknown : sourceDevice,
            metadata.Make ?? unknown, metadata.Model ?? unknown, metadata.Dimensions ?? unknown);

        var reportedAlbum = PathSafety.SafeLevels(albumPath ?? []);
        var isAlbumItem = reportedAlbum.Count > 0;
        // An album item follows the device's own folder arrangement.
        var levels = isAlbumItem ? reportedAlbum
            : _options.SubfolderFormat == SubfolderFormat.Custom
                ? PathSafety.SafeLevels(SplitLevels(_options.SubfolderTemplate).Select(template =>
                    NameTokens.Render(template, tokens)))
                : SubfolderLevels(_options.SubfolderFormat, clock);
        // Reusing existing folders happens before the inside-root check, so a reused spelling is
        // checked as well.
        var directory = ExistingFolders(_options.RootPath, levels);
        // Album levels come from the device, so the resolved path is checked against the root
        // before anything is created.
        if (!PathSafety.IsInside(_options.RootPath, directory))
            throw new IOException("The destination folder is outside the save location.");

        Directory.CreateDirectory(directory);

        // Album items keep their original name unless the user asked for the style to apply to
        // them too.
        var style = isAlbumItem && !_options.ApplyStyleToAlbumItems ? FileNameStyle.Filename : _options.FileNameStyle;

        // Sequence and custom-token styles can save the same photo again; find it first.
        if (style == FileNameStyle.Sequential
            || (style == FileNameStyle.Custom && NameTokens.UsesSequence(_options.FileNameTemplate)))
        {
            // Only files with the same extension count, so a JPEG and a HEIC of one scene are not
            // mistaken for each other.
            var duplicate = FileComparison.FindIdentical(filePath, directory,
                candidate => string.Equals(Path.GetExtension(candidate).TrimStart('.'), ext,
                    StringComparison.OrdinalIgnoreCase));
            if (duplicate != null)
                return new ImportResult(ImportOutcome.Duplicate, duplicate, instant);
        }

        string baseName = style switch
        {
            FileNameStyle.DateTime => $"{clock.DateString} {clock.TimeString(millisecond)}",
            FileNameStyle.Sequential => _options.SequentialPrefix + SequenceMarker,
            FileNameStyle.Custom => NameTokens.Render(_options.FileNameTemplate, tokens, SequenceMarker),
            _ => originalFileName,
        };

        // A numbered name is chosen to skip existing names, so it never reaches the conflict step
        // with an existing file unless another save races it.
        var filename = baseName.Contains(SequenceMarker, StringComparison.Ordinal)
            ? NumberedFilename(baseName, dotExt, directory)
            : PathSafety.SafeFileBaseName(baseName, dotExt) + dotExt;

        var targetPath = Path.Combine(directory, filename);
        // The stored spelling matters: a name typed in decomposed form must find the composed file
        // already on disk.
        var existing = ExistingEntry(directory, filename);
        if (existing != null && FileComparison.AreIdentical(filePath, existing))
            return new ImportResult(ImportOutcome.Duplicate, existing, instant);

        // The companion's name counts too, so a Live Photo pair never ends up split across two
        // names.
        if (existing != null || IsTaken(directory, filename, companionExtension))
        {
            var variants = ConflictVariantPattern(filename);
            // An earlier save of the same photo may sit under a " (2)" or "~id" variant of this
            // name; finding it first stops the same picture being saved twice.
            var identicalVariant = FileComparison.FindIdentical(filePath, directory,
                candidate => variants.IsMatch(PathSafety.Composed(Path.GetFileName(candidate))));
            if (identicalVariant != null)
                return new ImportResult(ImportOutcome.Duplicate, identicalVariant, instant);
            filename = ConflictFilename(filename, assetIdentifier, directory, companionExtension);
            targetPath = Path.Combine(directory, filename);
        }

        try
        {
            // Without overwrite, the move fails instead of replacing a file that appeared after
            // the checks above.
            MoveIntoPlace(filePath, targetPath);
        }
        catch (IOException e) when (IsAlreadyExists(e))
        {
            // Another save chose the same name between the check and the move; never overwrite it.
            targetPath = Path.Combine(directory, UniqueFilename(filename, directory, companionExtension));
            MoveIntoPlace(filePath, targetPath);
        }

        // Called after the move so the stamp lands on the saved file; a move can keep the source's
        // old creation time.
        TrySetCreationTime(targetPath, instant);

        return new ImportResult(ImportOutcome.Saved, targetPath, instant);
    }

    /// <summary>
    /// The one capture instant every part of the app uses.
    /// <list type="number">
    /// <item>A capture the sender handed over wins outright, with its stated zone.</item>
    /// <item>Otherwise the file's own capture record.</item>
    /// <item>Otherwise the filesystem's record of when the file came to be here.</item>
    /// </list>
    /// When a handed-over capture has no instant, the current time stands in for it.
    /// </summary>
    private (CaptureClock Clock, DateTime InstantUtc) CaptureTime(
        CaptureDate.Parsed? reported, MediaMetadata metadata, string filePath)
    {
        if (reported is { } parsed)
        {
            var wallClock = CaptureClock.From(parsed.WallClock);
            // With no zone in the report, the wall clock is read in the local zone; a null here
            // means no instant could be formed.
            var fromReport = parsed.InstantOrIn(_localZone);
            var instant = fromReport ?? DateTime.UtcNow;
            return (wallClock, instant);
        }

        if (metadata.Recorded is { } recorded)
            return (recorded.Clock, recorded.InstantUtc);

        var fromFilesystem = SafeCreationTimeUtc(filePath);
        // The filesystem time is UTC, so the wall clock is derived from it in the local zone to
        // keep folder dates local.
        return (CaptureClock.From(TimeZoneInfo.ConvertTimeFromUtc(fromFilesystem, _localZone)), fromFilesystem);
    }

    private static DateTime SafeCreationTimeUtc(string path)
    {
        try { return File.GetCreationTimeUtc(path); }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException) { return DateTime.UtcNow; }
    }

    /// <summary>
    /// Move into place and drop nothing that is not ours. A cross-volume move that stops
    /// part-way must not leave a name held by a partial file, or a retry would number its
    /// way around a picture that was never saved.
    /// </summary>
    private static void MoveIntoPlace(string source, string target)
    {
        try
        {
            File.Move(source, target);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException
                                  && !IsAlreadyExists(e) && File.Exists(source))
        {
            DeletePartial(target);
            throw;
        }
    }

    internal static void DeletePartial(string path)
    {
        try { if (File.Exists(path)) File.Delete(path); }
        catch (Exception e) when (e is (IOException or UnauthorizedAccessException)) { }
    }

    internal static bool IsAlreadyExists(Exception e)
    {
        // The low 16 bits of HResult carry the Win32 error code, e.g. 0x80070050 gives 0x50.
        int win32 = e.HResult & 0xFFFF;
        return win32 is 0x50 /* ERROR_FILE_EXISTS */ or 0xB7 /* ERROR_ALREADY_EXISTS */;
    }

    /// <summary>
    /// The capture date is the photo's own creation date as well. It fails soft: a file
    /// whose date cannot be set is still a saved file.
    /// </summary>
    internal static void TrySetCreationTime(string path, DateTime instantUtc)
    {
        // The kind is forced to UTC so an Unspecified value is not shifted by the local offset.
        try { File.SetCreationTimeUtc(path, DateTime.SpecifyKind(instantUtc, DateTimeKind.Utc)); }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or ArgumentException) { }
    }

    private static IEnumerable<string> SplitLevels(string template)
        => template.Split(['/', '\\'], StringSplitOptions.None);

    public static IReadOnlyList<string> SubfolderLevels(SubfolderFormat format, CaptureClock c)
    {
        var year = c.Year.ToString("D4", CultureInfo.InvariantCulture);
        var month = c.Month.ToString("D2", CultureInfo.InvariantCulture);
        var day = c.Day.ToString("D2", CultureInfo.InvariantCulture);
        return format switch
        {
            SubfolderFormat.Year => [year],
            SubfolderFormat.Month => [$"{year}.{month}"],
            SubfolderFormat.Date => [$"{year}.{month}.{day}"],
            SubfolderFormat.YearMonth => [year, month],
            SubfolderFormat.YearDate => [year, $"{month}.{day}"],
            SubfolderFormat.YearMonthDay => [year, month, day],
            _ => [],
        };
    }

    public static IReadOnlyList<string> RenderFolderTemplate(string template, Func<string, string> render)
        => PathSafety.SafeLevels(SplitLevels(template).Select(render));

    private string SequenceString(int number)
        => _options.SequentialDigits > 0
            ? number.ToString("D" + _options.SequentialDigits, CultureInfo.InvariantCulture)
            : number.ToString(CultureInfo.InvariantCulture);

    /// <summary>Numbered names skip past everything already in the folder.</summary>
    private string NumberedFilename(string baseName, string dotExt, string directory)
    {
        var existing = ExistingBaseNames(directory);
        // A negative start is raised to 0, so numbers are never negative.
        var number = Math.Max(_options.SequentialStart, 0);
        string Candidate()
            => PathSafety.SafeFileBaseName(
                baseName.Replace(SequenceMarker, SequenceString(number), StringComparison.Ordinal), dotExt);

        // Comparison uses composed, case-insensitive base names, so "IMG 1" blocks "img 1"
        // whatever the extension.
        while (existing.Contains(PathSafety.Composed(Candidate())))
            number++;
        return Candidate() + dotExt;
    }

    private static HashSet<string> ExistingBaseNames(string directory)
    {
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        try
        {
            foreach (var path in Directory.EnumerateFileSystemEntries(directory))
                names.Add(PathSafety.Composed(Path.GetFileNameWithoutExtension(path)));
        }
        catch (Exception e) when (e is (IOException or UnauthorizedAccessException)) { }
        return names;
    }

    /// <summary>
    /// The saved name as the file system stores it, whatever form it is typed in.
    /// An ASCII name has a single spelling, so it is looked up directly; only a name
    /// with accents repeats the directory's own spelling for the comparison.
    /// </summary>
    private static string? ExistingEntry(string directory, string name)
    {
        var direct = Path.Combine(directory, name);
        if (Exists(direct)) return direct;
        // An ASCII name has no other normalized spelling, so a failed direct lookup is final and
        // no listing is needed.
        if (System.Text.Ascii.IsValid(name)) return null;

        var normalized = PathSafety.Composed(name);
        try
        {
            foreach (var path in Directory.EnumerateFileSystemEntries(directory))
                if (string.Equals(PathSafety.Composed(Path.GetFileName(path)),
                        normalized, StringComparison.OrdinalIgnoreCase))
                    return path;
        }
        catch (Exception e) when (e is (IOException or UnauthorizedAccessException)) { }
        return null;
    }

    /// <summary>An existing folder is reused at each level, so repeated saves of one album land in one folder, however its name was spelled before.</summary>
    private static string ExistingFolders(string root, IReadOnlyList<string> levels)
    {
        var current = root;
        foreach (var level in levels)
        {
            var existing = ExistingEntry(current, level);
            // A file with the level's name is not reused as a folder; the combined path then
            // points at it and creation later fails.
            current = existing != null && Directory.Exists(existing) ? existing : Path.Combine(current, level);
        }
        return current;
    }

    /// <summary>The same photo saved before shows up here with " (2)" names or a "~id" part.</summary>
    public static Regex ConflictVariantPattern(string filename)
    {
        var stem = Regex.Escape(Path.GetFileNameWithoutExtension(filename));
        var ext = Path.GetExtension(filename).TrimStart('.');
        var extPart = ext.Length == 0 ? "" : @"\." + Regex.Escape(ext);
        // The five-character id uses the same alphabet as the asset identifier, so only variants
        // this code could have written match, e.g. "a~abcde (3).jpg".
        return new Regex(@"^" + stem + @"(~[a-z2-7]{5})?( \([0-9]+\))?" + extPart + @"$",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
    }

    /// <summary>
    /// Name for a file that is saved twice. The name itself always differs from an existing
    /// file, so nothing is overwritten.
    /// </summary>
    public static string ConflictFilename(string filename, string? identifier, string directory,
        string? companionExtension = null)
    {
        // An identifier outside that alphabet could put path characters into the name, so it falls
        // back to plain numbering.
        if (identifier is null || !AssetIdentifierPattern().IsMatch(identifier))
            return UniqueFilename(filename, directory, companionExtension);

        var attempt = $"{Path.GetFileNameWithoutExtension(filename)}~{identifier}{Path.GetExtension(filename)}";
        return IsTaken(directory, attempt, companionExtension)
            ? UniqueFilename(attempt, directory, companionExtension)
            : attempt;
    }

    [GeneratedRegex("^[a-z2-7]{5}\\z", RegexOptions.CultureInvariant)]
    private static partial Regex AssetIdentifierPattern();

    public static string UniqueFilename(string filename, string directory,
        string? companionExtension = null)
    {
        var stem = Path.GetFileNameWithoutExtension(filename);
        var ext = Path.GetExtension(filename);
        var candidate = filename;
        // Numbering starts at 2, since the unnumbered name counts as the first: "a.jpg", then "a
        // (2).jpg".
        var n = 2;
        while (IsTaken(directory, candidate, companionExtension))
        {
            candidate = $"{stem} ({n}){ext}";
            n++;
        }
        return candidate;
    }

    /// <summary>A pair's companion (its Live Photo video or RAW file) must keep the primary's name, so that name must be free too.</summary>
    private static bool IsTaken(string directory, string filename, string? companionExtension)
        => ExistingEntry(directory, filename) != null
           || (!string.IsNullOrEmpty(companionExtension)
               && ExistingEntry(directory, Path.GetFileNameWithoutExtension(filename) + "." + companionExtension) != null);

    private static bool Exists(string path) => File.Exists(path) || Directory.Exists(path);
}
