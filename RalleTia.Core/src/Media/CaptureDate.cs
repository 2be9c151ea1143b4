using System.Globalization;

namespace RalleTia.Core.Media;

// The creationDate a sender reports in the manifest: ISO 8601, a wall clock with or without a
// UTC offset ("2026-07-20T09:13:51", "2026-07-20T09:13:51+02:00", "...Z").
public static class CaptureDate
{
    public readonly record struct Parsed(DateTime WallClock, TimeSpan? UtcOffset)
    {
        // The instant: from the stated offset, else the wall clock read in the given zone; null
        // when it can't be represented.
        public DateTime? InstantOrIn(TimeZoneInfo zone)
        {
            try
            {
                return UtcOffset is { } offset
                    ? DateTime.SpecifyKind(WallClock - offset, DateTimeKind.Utc)
                    : WallClockToUtc(WallClock, zone);
            }
            catch (ArgumentException) { return null; }
        }
    }

    // Null for an empty or unreadable date.
    public static Parsed? Parse(string? text)
    {
        if (string.IsNullOrWhiteSpace(text))
            return null;
        if (!DateTimeOffset.TryParse(text.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var value))
            return null;
        var hasOffset = DateTime.TryParse(text.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var roundTrip)
            && roundTrip.Kind != DateTimeKind.Unspecified;
        return new Parsed(DateTime.SpecifyKind(value.DateTime, DateTimeKind.Unspecified), hasOffset ? value.Offset : null);
    }

    // A wall clock in `zone` as UTC. A clock that the zone skips (spring forward) or repeats
    // is read with the zone's offset for it, so this never refuses a real camera time.
    public static DateTime WallClockToUtc(DateTime wallClock, TimeZoneInfo zone) =>
        DateTime.SpecifyKind(wallClock - zone.GetUtcOffset(DateTime.SpecifyKind(wallClock, DateTimeKind.Unspecified)), DateTimeKind.Utc);
}
