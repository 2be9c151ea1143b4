/*
 * Pins down small parsing and matching rules through direct calls. The rules covered are capture
 * dates with and without an offset, JSON enums that accept several naming styles but refuse
 * numbers, choosing a localization from a preference list, and plural categories per language. The
 * tests share no state.
 */
using System.Text.Json;
using RalleTia.Core.Localization;
using RalleTia.Core.Media;
using RalleTia.Core.Protocol;

namespace RalleTia.Core.Tests;

public sealed class RulesTests
{
    [Fact]
    public void CaptureDateWithAnOffsetIsThatInstant()
    {
        // The offset fixes the instant. 09:13:51 at +02:00 is 07:13:51 UTC, so the zone passed to
        // InstantOrIn cannot change it. WallClock keeps the written time as is.
        var parsed = CaptureDate.Parse("2026-07-20T09:13:51+02:00")!.Value;

        Assert.Equal(new DateTime(2026, 7, 20, 9, 13, 51), parsed.WallClock);
        Assert.Equal(new DateTime(2026, 7, 20, 7, 13, 51, DateTimeKind.Utc), parsed.InstantOrIn(TimeZoneInfo.Utc));
    }

    [Fact]
    public void CaptureDateWithoutAnOffsetIsReadInTheGivenZone()
    {
        var zone = TimeZoneInfo.CreateCustomTimeZone("plus5", TimeSpan.FromHours(5), "plus5", "plus5");
        var parsed = CaptureDate.Parse("2026-07-20T09:13:51")!.Value;

        Assert.Equal(new DateTime(2026, 7, 20, 9, 13, 51), parsed.WallClock);
        // With no offset, the wall clock is read in the given zone: 09:13:51 at +05:00, minus five
        // hours, gives 04:13:51 UTC.
        Assert.Equal(new DateTime(2026, 7, 20, 4, 13, 51, DateTimeKind.Utc), parsed.InstantOrIn(zone));
        Assert.Null(CaptureDate.Parse("yesterday"));
        Assert.Null(CaptureDate.Parse(""));
    }

    [Theory]
    [InlineData("\"pairedVideo\"", AlternateRole.PairedVideo)]
    [InlineData("\"PairedVideo\"", AlternateRole.PairedVideo)]
    [InlineData("\"paired_video\"", AlternateRole.PairedVideo)]
    [InlineData("\"PAIRED_VIDEO\"", AlternateRole.PairedVideo)]
    [InlineData("\"rawphoto\"", AlternateRole.RawPhoto)]
    public void LenientEnumsAcceptEveryNamingStyle(string json, AlternateRole expected)
    {
        // Reading accepts camel, Pascal, snake and upper snake names in any case. Writing gives
        // the camel-case name in quotes.
        Assert.Equal(expected, JsonSerializer.Deserialize<AlternateRole>(json));
        Assert.Equal("\"pairedVideo\"", JsonSerializer.Serialize(AlternateRole.PairedVideo));
    }

    [Theory]
    [InlineData("1")]
    [InlineData("null")]
    [InlineData("\"5\"")]
    [InlineData("\"\"")]
    [InlineData("\"hologram\"")]
    public void LenientEnumsRefuseNumbersAndUnknownNames(string json) =>
        Assert.Throws<JsonException>(() => JsonSerializer.Deserialize<AlternateRole>(json));

    /// <summary>
    /// In the cases, a preference may fit a sibling region: pt-PT picks pt-BR before de is tried.
    /// An unlisted region falls back to its bare language, with case ignored ("PT-br" to "pt").
    /// zh-TW lands on zh-Hant. No fit gives null.
    /// </summary>
    [Theory]
    [InlineData(new[] { "en", "de", "pt-BR" }, new[] { "pt-PT", "de" }, "pt-BR")]
    [InlineData(new[] { "en", "pt", "pt-BR" }, new[] { "pt-BR" }, "pt-BR")]
    [InlineData(new[] { "en", "pt" }, new[] { "PT-br" }, "pt")]
    [InlineData(new[] { "zh-Hans", "zh-Hant" }, new[] { "zh-TW" }, "zh-Hant")]
    [InlineData(new[] { "zh-Hans", "zh-Hant" }, new[] { "zh-Hans-SG" }, "zh-Hans")]
    [InlineData(new[] { "en", "fr" }, new[] { "ja", "", "x" }, null)]
    public void BestMatchTakesTheFirstPreferenceThatFits(string[] available, string[] preferences, string? expected) =>
        Assert.Equal(expected, Localizations.BestMatch(available, preferences));

    /// <summary>
    /// For Russian, 21 is One, 22 is Few and 12 is Many, and -3 is read like 3, giving Few. French
    /// puts 0 in One, and Japanese only ever gives Other here.
    /// </summary>
    [Theory]
    [InlineData("en", 1, "One")]
    [InlineData("en", 0, "Other")]
    [InlineData("fr", 0, "One")]
    [InlineData("ja", 1, "Other")]
    [InlineData("ru", 21, "One")]
    [InlineData("ru", 22, "Few")]
    [InlineData("ru", 12, "Many")]
    [InlineData("ru", -3, "Few")]
    public void PluralCategories(string localization, long count, string expected) =>
        Assert.Equal(expected, PluralRules.Category(localization, count));
}
