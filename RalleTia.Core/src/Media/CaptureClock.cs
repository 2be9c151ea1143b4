using System.Globalization;

namespace RalleTia.Core.Media;

/// <summary>
/// A capture time taken literally: the fields as a camera recorded them, with no time zone to
/// interpret them against. A <c>2026:07:20 09:13:51</c> in <c>DateTimeOriginal</c> is this
/// clock — not 09:13-in-UTC and not 09:13-here, and converting it either way silently changes
/// which day, and therefore which folder, a photo lands in.
/// </summary>
public readonly record struct CaptureClock(int Year, int Month, int Day, int Hour, int Minute, int Second)
{
    /// <summary>The filename form: <c>yyyyMMdd</c>.</summary>
    public string DateString => string.Create(
        CultureInfo.InvariantCulture, $"{Year:D4}{Month:D2}{Day:D2}");

    /// <summary>
    /// The filename form: <c>HHmmss</c>, plus <c>_fff</c> when a millisecond was actually recorded —
    /// the receiver appends <c>.ext</c>. The recorded seconds are written regardless of any number
    /// smaller: on Sony that number is <c>SubSecTime</c> and means 1/100 s, which <c>_002</c> both
    /// hides and states wrongly as 2 ms rather than 20.
    /// </summary>
    public string TimeString(int millisecond) => millisecond > 0
        ? string.Create(
            CultureInfo.InvariantCulture, $"{Hour:D2}{Minute:D2}{Second:D2}_{millisecond:D3}")
        : string.Create(
            CultureInfo.InvariantCulture, $"{Hour:D2}{Minute:D2}{Second:D2}");

    /// <summary>
    /// The recorded fields as a wall-clock instant — no offset and no zone applied. The only
    /// legitimate use is arithmetic among clocks of the same event, which run on the
    /// same clock by definition.
    /// </summary>
    public DateTime ToDateTime() =>
        new DateTime(Year, Month, Day, Hour, Minute, 0, DateTimeKind.Unspecified).AddSeconds(Second);

    /// <summary>
    /// A clock taken from a wall-clock <see cref="DateTime"/> — the unadjusted file time, the one
    /// place where no offset arithmetic applies, so the fields carry over unchanged.
    /// </summary>
    public static CaptureClock From(DateTime wallClock) => new(
        wallClock.Year, wallClock.Month, wallClock.Day,
        wallClock.Hour, wallClock.Minute, wallClock.Second);
}
