/*
 * Drives ItemSaver.Save against a library folder made for each test. Each received file is written
 * into its own random folder under "in". Save then builds an ImportManager in UTC from options
 * whose sequence starts at P007. The tests check where a file lands, which depends on its date,
 * the subfolder format, the name style and the album. They also check when a repeat is skipped or
 * renamed, that companion files keep the primary's base name, and that a thrown error comes back
 * as the given text.
 */
using System.Globalization;
using System.Text;
using RalleTia.Core.Protocol;
using RalleTia.Core.Receive;
using RalleTia.Core.Settings;

namespace RalleTia.Core.Tests;

public sealed class SavingTests : IDisposable
{
    /// <summary>
    /// Passed as couldNotSaveText; the failure test expects exactly this text back.
    /// </summary>
    private const string Failed = "Could not save.";
    private readonly TestFolder _folder = new();
    private string Library => _folder.File("library");

    public void Dispose() => _folder.Dispose();

    /// <summary>
    /// A JPEG holding only an EXIF DateTimeOriginal (none when null) and a comment byte that tells
    /// two photos apart.
    /// </summary>
    private static byte[] Jpeg(string? taken = "2025:03:09 14:05:07", byte variant = 0)
    {
        // Starts with the JPEG start-of-image marker; the EXIF segment, when asked for, comes
        // right after it.
        var jpeg = new List<byte> { 0xFF, 0xD8 };
        if (taken != null)
        {
            // Little-endian TIFF: IFD0 points at the Exif IFD, which holds the 20-byte date at 44.
            byte[] tiff =
            [
                (byte)'I', (byte)'I', 42, 0, 8, 0, 0, 0,
                1, 0, 0x69, 0x87, 4, 0, 1, 0, 0, 0, 26, 0, 0, 0, 0, 0, 0, 0,
                1, 0, 0x03, 0x90, 2, 0, 20, 0, 0, 0, 44, 0, 0, 0, 0, 0, 0, 0,
                .. Encoding.ASCII.GetBytes(taken + "\0"),
            ];
            // The APP1 length counts its own two bytes, the six-byte "Exif\0\0" header and the
            // TIFF block. With the default date the block is 44 + 20 = 64 bytes, so the length is
            // 72. The next line writes it high byte first.
            var length = 2 + 6 + tiff.Length;
            jpeg.AddRange([0xFF, 0xE1, (byte)(length >> 8), (byte)length, .. "Exif\0\0"u8, .. tiff]);
        }
        // A comment segment of length 3 holds the single variant byte, so two photos can differ in
        // content only; the end-of-image marker follows.
        jpeg.AddRange([0xFF, 0xFE, 0, 3, variant, 0xFF, 0xD9]);
        return [.. jpeg];
    }

    /// <summary>A received file in its own temporary folder, as the receiver leaves it.</summary>
    private string Received(string name, byte[]? bytes = null)
    {
        // A fresh folder per file lets the same name be received again while an earlier copy is
        // still there, as in the skip test, which keeps its received file.
        var folder = Path.Combine(_folder.Path, "in", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        var path = Path.Combine(folder, name);
        File.WriteAllBytes(path, bytes ?? Jpeg());
        return path;
    }

    private static ManifestItem Item(string name = "IMG_0001.JPG", string? creationDate = null,
        string[]? album = null, string? id = null) => new()
    {
        Index = 0, Kind = MediaKind.Image, Filename = name, IsLivePhoto = false,
        CreationDate = creationDate, AssetIdentifier = id, AlbumPaths = album is null ? null : [album],
    };

    /// <summary>
    /// The item name defaults to the received file's name. UTC makes the EXIF time pass unchanged
    /// into names, and "Phone" is what {Device} expands to.
    /// </summary>
    private ItemSaver.Outcome Save(string primary, ImportOptions? options = null, ManifestItem? item = null,
        string? alternate = null, bool structured = false, string? xmp = null)
        => ItemSaver.Save(item ?? Item(Path.GetFileName(primary)), primary, alternate,
            new ImportManager(options ?? Options(), TimeZoneInfo.Utc),
            structured: structured, sourceDevice: "Phone", couldNotSaveText: Failed, xmpPath: xmp);

    /// <summary>
    /// With prefix P, start 7 and three digits, the first sequential name is "P007".
    /// </summary>
    private ImportOptions Options(SubfolderFormat folders = SubfolderFormat.None,
        FileNameStyle style = FileNameStyle.Filename, string template = "") => new()
    {
        RootPath = Library, SubfolderFormat = folders, SubfolderTemplate = "{Year}-{Month}/{Device}",
        FileNameStyle = style, FileNameTemplate = template, SequentialPrefix = "P", SequentialStart = 7,
        SequentialDigits = 3,
    };

    private string InLibrary(params string[] parts) => Path.Combine([Library, .. parts]);

    [Theory]
    [InlineData(SubfolderFormat.None, "")]
    [InlineData(SubfolderFormat.Year, "2025")]
    [InlineData(SubfolderFormat.Month, "2025.03")]
    [InlineData(SubfolderFormat.Date, "2025.03.09")]
    [InlineData(SubfolderFormat.YearMonth, "2025/03")]
    [InlineData(SubfolderFormat.YearDate, "2025/03.09")]
    [InlineData(SubfolderFormat.YearMonthDay, "2025/03/09")]
    [InlineData(SubfolderFormat.Custom, "2025-03/Phone")]
    public void PhotoLandsInTheFolderOfItsExifDate(SubfolderFormat format, string folder)
    {
        // The default EXIF date is 2025:03:09 14:05:07. With Custom, the template
        // {Year}-{Month}/{Device} therefore becomes "2025-03/Phone".
        var received = Received("IMG_0001.JPG");

        var outcome = Save(received, Options(format));

        Assert.Equal(FileStatus.Saved, outcome.Status);
        // RemoveEmptyEntries turns the empty folder of None into no segment, so that file sits
        // directly in the library.
        Assert.Equal(InLibrary([.. folder.Split('/', StringSplitOptions.RemoveEmptyEntries), "IMG_0001.JPG"]),
            outcome.SavedPath);
        // The saved file matches the received bytes, and the received copy is gone afterwards.
        Assert.Equal(Jpeg(), File.ReadAllBytes(outcome.SavedPath!));
        Assert.False(File.Exists(received));
    }

    /// <summary>
    /// The test JPEG has no camera make, and the expected name shows "Unknown" in its place. The
    /// sequence renders as 007 from start 7 and three digits.
    /// </summary>
    [Theory]
    [InlineData(FileNameStyle.Filename, "", "IMG_0001.JPG")]
    [InlineData(FileNameStyle.DateTime, "", "20250309 140507.JPG")]
    [InlineData(FileNameStyle.Sequential, "", "P007.JPG")]
    [InlineData(FileNameStyle.Custom, "{Year}{Month}{Day}-{Hour}{Minute}-{Device}-{Make}-{FileName}-{Sequence}",
        "20250309-1405-Phone-Unknown-IMG_0001-007.JPG")]
    public void PhotoIsNamedByTheStyle(FileNameStyle style, string template, string expected)
        => Assert.Equal(InLibrary(expected), Save(Received("IMG_0001.JPG"), Options(style: style, template: template)).SavedPath);

    [Fact]
    public void SequenceSkipsNumbersAlreadyUsed()
    {
        // P007.HEIC and the lowercase p008.jpg both count as taken, whatever their extension or
        // letter case, so the next free number is 009.
        Directory.CreateDirectory(Library);
        File.WriteAllText(InLibrary("P007.HEIC"), "");
        File.WriteAllText(InLibrary("p008.jpg"), "");

        Assert.Equal(InLibrary("P009.JPG"),
            Save(Received("IMG_0001.JPG"), Options(style: FileNameStyle.Sequential)).SavedPath);
    }

    [Theory]
    [InlineData(FileNameStyle.Filename)]
    [InlineData(FileNameStyle.Sequential)]
    public void SamePhotoAgainIsSkipped(FileNameStyle style)
    {
        var first = Save(Received("IMG_0001.JPG"), Options(style: style));
        var again = Received("IMG_0001.JPG");

        var outcome = Save(again, Options(style: style));

        // An identical photo is not copied again. The outcome is Skipped, with no error text and
        // the path of the copy already saved.
        Assert.Equal(new ItemSaver.Outcome(FileStatus.Skipped, null, first.SavedPath), outcome);
        Assert.Single(Directory.GetFiles(Library));
        // A skipped file is left where it was received.
        Assert.True(File.Exists(again));
    }

    [Fact]
    public void DifferentPhotoWithTheSameNameGetsAConflictName()
    {
        // Variant 1 gives the same name with different bytes. With an asset id the conflict name
        // gets "~id". A later copy with the same bytes is found at that name even though its id
        // differs. With no id the name falls back to " (2)".
        Save(Received("IMG_0001.JPG"));
        var other = Jpeg(variant: 1);

        var withId = Save(Received("IMG_0001.JPG", other), item: Item(id: "abcde"));
        var sameAgain = Save(Received("IMG_0001.JPG", other), item: Item(id: "fghij"));
        var withoutId = Save(Received("IMG_0001.JPG", Jpeg(variant: 2)));

        Assert.Equal(InLibrary("IMG_0001~abcde.JPG"), withId.SavedPath);
        Assert.Equal(new ItemSaver.Outcome(FileStatus.Skipped, null, withId.SavedPath), sameAgain);
        Assert.Equal(InLibrary("IMG_0001 (2).JPG"), withoutId.SavedPath);
    }

    /// <summary>
    /// The album path replaces the date folders only when structured is true. The last two cases
    /// show ".." parts being dropped or turned into a plain name, so the result stays under the
    /// library.
    /// </summary>
    [Theory]
    [InlineData(true, "Trips|Rome", "Trips/Rome")]
    [InlineData(false, "Trips|Rome", "2025/03")]
    [InlineData(true, "..|..|Away", "Away")]
    [InlineData(true, "../..|.", ".._")]
    public void AlbumPathIsUsedOnlyWhenStructuredAndStaysInside(bool structured, string album, string folder)
    {
        var outcome = Save(Received("IMG_0001.JPG"), Options(SubfolderFormat.YearMonth),
            Item(album: album.Split('|')), structured: structured);

        Assert.Equal(InLibrary([.. folder.Split('/'), "IMG_0001.JPG"]), outcome.SavedPath);
    }

    [Fact]
    public void LivePhotoPairKeepsOneBaseName()
    {
        // A different clip already holds IMG_0001.MOV. The JPG name is free, yet the whole set
        // moves to " (2)" so the clip and sidecar share the primary's base name. The existing clip
        // is left untouched.
        Directory.CreateDirectory(Library);
        File.WriteAllText(InLibrary("IMG_0001.MOV"), "another clip");
        var primary = Received("IMG_0001.JPG");
        var clip = Path.ChangeExtension(primary, ".MOV");
        File.WriteAllText(clip, "clip");
        var xmp = Path.ChangeExtension(primary, ".xmp");
        File.WriteAllText(xmp, "<xmp/>");

        var outcome = Save(primary, alternate: clip, xmp: xmp);

        Assert.Equal(InLibrary("IMG_0001 (2).JPG"), outcome.SavedPath);
        Assert.Equal("clip", File.ReadAllText(InLibrary("IMG_0001 (2).MOV")));
        Assert.Equal("<xmp/>", File.ReadAllText(InLibrary("IMG_0001 (2).xmp")));
        Assert.Equal("another clip", File.ReadAllText(InLibrary("IMG_0001.MOV")));
    }

    /// <summary>
    /// In the first case the name keeps the manifest's written wall clock, 23:30:00 on 31 December.
    /// It does not use the UTC instant, 04:30 on 1 January, and the EXIF date is ignored.
    /// </summary>
    [Theory]
    [InlineData("2024-12-31T23:30:00-05:00", "2025:03:09 14:05:07", "20241231 233000.JPG")]
    [InlineData(null, "2025:03:09 14:05:07", "20250309 140507.JPG")]
    [InlineData(null, null, null)]
    public void ManifestTimeWinsOverExifAndFileTimeComesLast(string? manifest, string? exif, string? expected)
    {
        var received = Received("IMG_0001.JPG", Jpeg(exif));
        // With neither date present, the name comes from the received file's creation time in UTC,
        // in the same format.
        expected ??= File.GetCreationTimeUtc(received).ToString("yyyyMMdd HHmmss", CultureInfo.InvariantCulture) + ".JPG";

        var outcome = Save(received, Options(style: FileNameStyle.DateTime), Item(creationDate: manifest));

        Assert.Equal(InLibrary(expected), outcome.SavedPath);
    }

    [Fact]
    public void NameACannotHoldIsMadeSafe()
        => Assert.Equal(InLibrary("Trip_ day _1_.JPG"), Save(Received("Trip: day *1?. .JPG")).SavedPath);

    [Fact]
    public void SaveThatThrowsFailsWithTheGivenText()
    {
        // A file sitting at the library path makes creating the folder throw. Save then reports
        // Failed with the given text and no saved path.
        File.WriteAllText(Library, "a file where the folder should be");

        Assert.Equal(new ItemSaver.Outcome(FileStatus.Failed, Failed, null), Save(Received("IMG_0001.JPG")));
    }
}
