/*
 * Checks the stores kept on disk: settings, the trust store, the identity key file and the daily
 * log sink. Each test writes through one instance and then reads with a new one on the same path,
 * which shows what persists. Damaged files keep what can still be read, and the tests check for a
 * copy set aside with the ".unreadable" extension.
 */
using System.Security.Cryptography;
using RalleTia.Core.Diagnostics;
using RalleTia.Core.Identity;
using RalleTia.Core.Protocol;
using RalleTia.Core.Settings;

namespace RalleTia.Core.Tests;

public sealed class StorageTests : IDisposable
{
    private readonly TestFolder _folder = new();

    public void Dispose() => _folder.Dispose();

    /// <summary>
    /// Counts the copies a store sets aside when it meets content it cannot fully read.
    /// </summary>
    private int UnreadableCopies() => Directory.GetFiles(_folder.Path, "*.unreadable").Length;

    [Fact]
    public void SettingsSurviveARestart()
    {
        var path = _folder.File("settings.json");
        var first = new SettingsStore(path);
        var changed = 0;
        first.Changed += (_, _) => changed++;
        first.Update(s => { s.FileNameStyle = FileNameStyle.Sequential; s.SaveLocation = "/photos"; s.MainWindowPlacement = new(1, 2, 301, 402); });

        var again = new SettingsStore(path).Current;
        // One Update call changing three fields raises Changed once.
        Assert.Equal(1, changed);
        Assert.Equal(first.Current.DeviceId, again.DeviceId);
        Assert.Equal(FileNameStyle.Sequential, again.FileNameStyle);
        Assert.Equal("/photos", again.SaveLocation);
        Assert.Equal(new WindowPlacement(1, 2, 301, 402), again.MainWindowPlacement);
        // Untouched by the update, AskEachTime is still true after the reload.
        Assert.True(again.AskEachTime);
    }

    [Fact]
    public void ADamagedSettingsFileKeepsWhatItCanAndIsCopiedAside()
    {
        var path = _folder.File("settings.json");
        // "many" is not a number, so SequentialStart falls back to 1 while the other fields are
        // kept.
        File.WriteAllText(path, """{ "DeviceId": "kept", "SequentialStart": "many", "FileNameTemplate": "{Date}" }""");

        var settings = new SettingsStore(path).Current;

        Assert.Equal("kept", settings.DeviceId);
        Assert.Equal("{Date}", settings.FileNameTemplate);
        Assert.Equal(1, settings.SequentialStart);
        Assert.Equal(1, UnreadableCopies());

        File.WriteAllText(path, "not json");
        // Content that is not JSON at all keeps nothing, so a different DeviceId results.
        Assert.NotEqual("kept", new SettingsStore(path).Current.DeviceId);
    }

    [Fact]
    public void TrustStoreRemembersChecksAndForgets()
    {
        var path = _folder.File("trusted.json");
        using var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        using var other = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        var publicKey = Handshake.RawPublicKey(key);
        var store = new TrustStore(path);
        // Before Trust, an id is Unknown; Check returns the state together with the key's
        // fingerprint.
        Assert.Equal(TrustState.Unknown, store.Check("phone", publicKey).State);

        store.Trust("phone", "Phone", DeviceType.Phone, DeviceForm.Gen2, publicKey);

        var reloaded = new TrustStore(path);
        Assert.Equal((TrustState.Trusted, Handshake.Fingerprint(publicKey)), reloaded.Check("phone", publicKey));
        // A known id with a different key gives FingerprintChanged, not Unknown.
        Assert.Equal(TrustState.FingerprintChanged, reloaded.Check("phone", Handshake.RawPublicKey(other)).State);
        Assert.Equal(DeviceForm.Gen2, reloaded.Devices.Single().Form);

        reloaded.Remove("phone");
        Assert.Empty(new TrustStore(path).Devices);
    }

    [Fact]
    public void ADamagedTrustFileKeepsItsReadableEntries()
    {
        var path = _folder.File("trusted.json");
        // The entry with no id and the bare number are dropped. The unknown device type "toaster"
        // reads as Unknown, and entry "b" is kept without a name.
        File.WriteAllText(path, """
            [ { "deviceId": "a", "name": "A", "deviceType": "pad", "publicKey": "AAAA" },
              { "name": "no id" },
              { "deviceId": "b", "deviceType": "toaster", "publicKey": "BBBB" },
              42 ]
            """);

        var devices = new TrustStore(path).Devices;

        Assert.Equal(["a", "b"], devices.Select(d => d.DeviceId));
        Assert.Equal([DeviceType.Pad, DeviceType.Unknown], devices.Select(d => d.DeviceType));
        Assert.Equal(1, UnreadableCopies());
    }

    [Fact]
    public void TheIdentityKeyIsTheSameOnTheNextLaunch()
    {
        var path = _folder.File("identity.key");
        var (first, stored) = IdentityKeyStore.LoadOrCreate(path);
        var (second, again) = IdentityKeyStore.LoadOrCreate(path);

        Assert.True(stored && again);
        Assert.Equal(Handshake.RawPublicKey(first), Handshake.RawPublicKey(second));
    }

    [Fact]
    public void AnUnreadableKeyFileGivesALaunchOnlyKeyAndStays()
    {
        var path = _folder.File("identity.key");
        File.WriteAllBytes(path, [1, 2, 3]);

        // When the loader throws, the result is a key for this launch only, and the bad file is
        // left byte for byte.
        var (_, persisted) = IdentityKeyStore.LoadOrCreate(path, _ => throw new CryptographicException(), TimeSpan.Zero);

        Assert.False(persisted);
        Assert.Equal([1, 2, 3], File.ReadAllBytes(path));
    }

    [Fact]
    public void TheLogSinkWritesTheDaysFileAndDropsWeekOldOnes()
    {
        var old = _folder.File("transfer-20200101.log");
        File.WriteAllText(old, "old");
        // The old file's last write is set eight days back. The recent file's name also carries an
        // old date, but it was just written and survives, so age follows the last write time.
        File.SetLastWriteTimeUtc(old, DateTime.UtcNow.AddDays(-8));
        var recent = _folder.File("transfer-20200102.log");
        File.WriteAllText(recent, "recent");

        TransferLog.SetSink(new FileLogSink(_folder.Path).Write);
        try { TransferLog.Warn("test", "hello"); }
        finally { TransferLog.SetSink(null); }

        Assert.False(File.Exists(old));
        Assert.True(File.Exists(recent));
        var today = _folder.File($"transfer-{DateTime.Now:yyyyMMdd}.log");
        // Today's file is named by the local date.
        Assert.Contains("WARN  [test] hello", File.ReadAllText(today));
    }
}
