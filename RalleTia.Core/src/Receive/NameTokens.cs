using System.Globalization;
using System.Text.RegularExpressions;
using RalleTia.Core.Media;

namespace RalleTia.Core.Receive;

/// <summary>
/// The names a custom filename or folder template may contain. A token stands for one
/// value, computed once per import and then written as-is.
/// </summary>
public static partial class NameTokens
{
    public const string FileName = "{FileName}";
    public const string OriginalFileName = "{OriginalFileName}";
    public const string Sequence = "{Sequence}";
    public const string Date = "{Date}";
    public const string Time = "{Time}";
    public const string Year = "{Year}";
    public const string Month = "{Month}";
    public const string Day = "{Day}";
    public const string Hour = "{Hour}";
    public const string Minute = "{Minute}";
    public const string Second = "{Second}";
    public const string Device = "{Device}";
    public const string Make = "{Make}";
    public const string CameraModel = "{CameraModel}";
    public const string Dimensions = "{Dimensions}";

    /// <summary>"{Year}" becomes "Year".</summary>
    public static string Name(string token) => token[1..^1];

    /// <summary>
    /// The tokens having a value for one picture, keyed by their braced names. The clock
    /// part is the capture's wall-clock time.
    /// </summary>
    public static IReadOnlyDictionary<string, string> Values(
        string fileName,
        CaptureClock clock,
        int millisecond,
        string device,
        string make,
        string cameraModel,
        string dimensions)
    {
        // Two-digit fields are zero-padded with the invariant culture, so the 5th gives "05" on
        // any locale.
        static string Two(int value) => value.ToString("D2", CultureInfo.InvariantCulture);
        return new Dictionary<string, string>(StringComparer.Ordinal)
        {
            [FileName] = fileName,
            [OriginalFileName] = fileName,
            [Date] = clock.DateString,
            [Time] = clock.TimeString(millisecond),
            [Year] = clock.Year.ToString("D4", CultureInfo.InvariantCulture),
            [Month] = Two(clock.Month),
            [Day] = Two(clock.Day),
            [Hour] = Two(clock.Hour),
            [Minute] = Two(clock.Minute),
            [Second] = Two(clock.Second),
            [Device] = device,
            [Make] = make,
            [CameraModel] = cameraModel,
            [Dimensions] = dimensions,
        };
    }

    /// <summary>True when a template numbers its files, which is what duplicate detection needs.</summary>
    public static bool UsesSequence(string template) => template.Contains(Sequence, StringComparison.Ordinal);

    /// <summary>Replaces every token it knows and leaves any other brace text alone.</summary>
    public static string Render(
        string template,
        IReadOnlyDictionary<string, string> values,
        string? sequence = null)
        => Pattern().Replace(template, match =>
            match.Value == Sequence
                ? sequence ?? match.Value
                : values.TryGetValue(match.Value, out var value) ? value : match.Value);

    /// <summary>Brace-only tokens, so "{FileName}" is a token but "FileName" is ordinary text.</summary>
    [GeneratedRegex(@"\{[A-Za-z]+\}")]
    private static partial Regex Pattern();

    /// <summary>
    /// A null entry stands for a separator between groups in the menu.
    /// </summary>
    public static IReadOnlyList<string> FileNameMenu { get; } =
    [
        FileName, Sequence, null, Date, Time, Year, Month, Day, Hour, Minute, Second, null,
        Device, Make, CameraModel, Dimensions,
    ];

    /// <summary>
    /// Folders offer no sequence or time-of-day tokens, so one capture date maps to one folder.
    /// </summary>
    public static IReadOnlyList<string> FolderMenu { get; } =
    [
        Year, Month, Day, Date, null, Device, Make, CameraModel,
    ];
}
