using System.Net;
using System.Security.Cryptography;
using RalleTia.Core.Diagnostics;
using RalleTia.Core.Protocol;
using RalleTia.Core.Settings;
using Microsoft.Win32;

namespace RalleTia.Core.Identity;

// This device: its ECDSA signing key for the handshake and cold trust, which is what other
// devices remember when they trust a fingerprint.
public sealed class LocalIdentity : IDisposable
{
    // `isPersistent` is false when the key could not be stored and lasts for this launch only.
    public LocalIdentity(string deviceId, string name, string os, ECDsa signingKey, bool isPersistent = true)
    {
        DeviceId = deviceId;
        Name = name;
        Os = os;
        SigningKey = signingKey;
        // PublicKey and Fingerprint are computed once from the key passed in; the key is owned and
        // disposed by this instance.
        PublicKey = Handshake.RawPublicKey(signingKey);
        Fingerprint = Handshake.Fingerprint(PublicKey);
        IsPersistent = isPersistent;
    }

    public string DeviceId { get; }
    public string Name { get; }
    public DeviceType DeviceType { get; } = DeviceType.Win;
    public DeviceForm? Form { get; init; }
    public string Os { get; }

    public ECDsa SigningKey { get; }
    public byte[] PublicKey { get; }
    public string Fingerprint { get; }
    public bool IsPersistent { get; }

    public void Dispose() => SigningKey.Dispose();

    // The host name; falls back to MachineName.
    public static string ComputerName()
    {
        try
        {
            // Any failure, or a blank host name, falls back to the machine name, so this never
            // throws.
            var hostName = Dns.GetHostName();
            if (!string.IsNullOrWhiteSpace(hostName))
                return hostName;
        }
        catch (Exception)
        {
            // fall through to Environment.MachineName
        }

        return Environment.MachineName;
    }

    // The friendly build shown in the device info ("Windows 11 24H2", like winver): the
    // family comes from the build number, since Win11 keeps the 10.0 kernel version.
    public static string OsDescription()
    {
        // 22000 is the first Windows 11 build; older builds are reported as Windows 10.
        var family = Environment.OSVersion.Version.Build >= 22000 ? "Windows 11" : "Windows 10";
        try
        {
            // A missing key or value, or a read error, leaves the bare family name.
            using var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion");
            if (key?.GetValue("DisplayVersion") is string version && !string.IsNullOrWhiteSpace(version))
                return family + " " + version;
        }
        catch (Exception)
        {
            // fall through to the bare family name
        }

        return family;
    }
}

// The device's one secret: its P-256 signing key, stored as the 32-byte scalar and protected
// with DPAPI (CurrentUser scope).
public static class IdentityKeyStore
{
    private const string Log = "identity";

    // Additional entropy for the DPAPI blob.
    private static readonly byte[] Entropy = "NorroVan Transfer identity v5"u8.ToArray();

    public static (ECDsa Key, bool Persisted) LoadOrCreate(string path) =>
        LoadOrCreate(path, blob => ProtectedData.Unprotect(blob, Entropy, DataProtectionScope.CurrentUser), TimeSpan.FromMilliseconds(250));

    /// <summary>
    /// The unprotect function and retry delay are parameters so the retry path can run without
    /// DPAPI.
    /// </summary>
    internal static (ECDsa Key, bool Persisted) LoadOrCreate(string path, Func<byte[], byte[]> unprotect, TimeSpan retryDelay)
    {
        if (File.Exists(path))
        {
            // A read can fail briefly (for example while the file is busy): try a few times.
            Exception? lastFailure = null;
            for (var attempt = 1; attempt <= 3; attempt++)
            {
                // Three attempts with a delay only between them: 250 ms delays give about half a
                // second in total.
                if (attempt > 1)
                    Thread.Sleep(retryDelay);

                try
                {
                    var scalar = unprotect(File.ReadAllBytes(path));
                    try
                    {
                        return (Handshake.ImportPrivateKey(scalar), true);
                    }
                    finally
                    {
                        // The plaintext scalar is wiped whether the import succeeds or throws.
                        CryptographicOperations.ZeroMemory(scalar);
                    }
                }
                catch (Exception error) when (error is CryptographicException or IOException or UnauthorizedAccessException)
                {
                    lastFailure = error;
                }
            }

            // The stored key is never overwritten: this launch gets a key of its own and the
            // file is kept for the next one.
            TransferLog.Error(Log, "identity key can't be read, using a key for this launch only (the file is kept): " + lastFailure?.Message);
            // The key is not written here on purpose, so a transient failure never replaces the
            // stored identity and changes this device's fingerprint.
            return (ECDsa.Create(ECCurve.NamedCurves.nistP256), false);
        }

        var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        try
        {
            var scalar = Handshake.RawPrivateKey(key);
            var blob = ProtectedData.Protect(scalar, Entropy, DataProtectionScope.CurrentUser);
            // The scalar is wiped before the write, so it never sits in memory during file I/O.
            CryptographicOperations.ZeroMemory(scalar);
            StoredFiles.WriteAtomically(path, blob);
            return (key, true);
        }
        catch (Exception error) when (error is CryptographicException or IOException or UnauthorizedAccessException)
        {
            // The key could not be stored: it lasts for this launch only.
            TransferLog.Error(Log, "identity key not stored: " + error.Message);
            // The generated key is still returned so this launch can work; Persisted false tells
            // the caller it won't survive a restart.
            return (key, false);
        }
    }
}

// A device this one has approved (cold trust), remembered by its public key.
// Fingerprint and PublicKey are set by Trust() from the public key it is given.
public sealed record TrustedDevice
{
    // `publicKey`: base64 of the raw P-256 key the trust decisions are made from; entries
    // without it are treated as unknown.
    [System.Text.Json.Serialization.JsonPropertyName("deviceId")] public required string DeviceId { get; init; }
    [System.Text.Json.Serialization.JsonPropertyName("name")] public string Name { get; init; } = "";
    [System.Text.Json.Serialization.JsonPropertyName("deviceType"), System.Text.Json.Serialization.JsonConverter(typeof(StoredEnumConverter<DeviceType>))] public DeviceType DeviceType { get; init; }
    [System.Text.Json.Serialization.JsonPropertyName("form")] public DeviceForm? Form { get; init; }
    [System.Text.Json.Serialization.JsonPropertyName("fingerprint")] public string Fingerprint { get; init; } = "";
    [System.Text.Json.Serialization.JsonPropertyName("publicKey")] public string PublicKey { get; init; } = "";
}

// Remembered devices: looked up by device id during the handshake. File corruption means
// "fewer remembered devices" - it never means "trust everything".
public sealed class TrustStore
{
    private const string Log = "trust";

    private readonly Lock _lock = new();
    private readonly string? _path;
    private List<TrustedDevice> _devices;

    public TrustStore(string path)
    {
        _path = path;
        _devices = path is null ? [] : Load(path);
    }

    public event EventHandler? Changed;

    public IReadOnlyList<TrustedDevice> Devices
    {
        // A snapshot copy is returned so callers can enumerate without holding the lock.
        get { using (_lock.EnterScope()) return [.. _devices]; }
    }

    // How a publicKey relates to the remembered one: unknown, same, or different -
    // the pin is on the public key, the fingerprint is only how it is shown.
    public (TrustState State, string? Fingerprint) Check(string deviceId, ReadOnlySpan<byte> publicKey)
    {
        // Keys are compared as base64 strings, the same encoding Trust stores.
        var encoded = Convert.ToBase64String(publicKey);
        using (_lock.EnterScope())
        {
            var known = _devices.FirstOrDefault(d => d.DeviceId == deviceId);
            // An entry with no stored public key counts as unknown, never as trusted.
            if (known is null || string.IsNullOrEmpty(known.PublicKey))
                return (TrustState.Unknown, null);
            return known.PublicKey == encoded
                ? (TrustState.Trusted, known.Fingerprint)
                : (TrustState.FingerprintChanged, known.Fingerprint);
        }
    }

    public void Trust(string deviceId, string name, DeviceType deviceType, DeviceForm? form, ReadOnlySpan<byte> publicKey)
    {
        var device = new TrustedDevice
        {
            DeviceId = deviceId,
            Name = name,
            DeviceType = deviceType,
            Form = DeviceForms.Known(form),
            Fingerprint = Handshake.Fingerprint(publicKey),
            PublicKey = Convert.ToBase64String(publicKey)
        };

        using (_lock.EnterScope())
        {
            var index = _devices.FindIndex(d => d.DeviceId == deviceId);
            if (index >= 0)
            {
                // Record equality compares every field, so re-trusting with identical data skips
                // the save and the Changed event.
                if (_devices[index] == device)
                    return;

                _devices[index] = device;
            }
            else
            {
                _devices.Add(device);
            }

            // Saving inside the lock keeps concurrent updates from writing files out of order.
            Save();
        }

        // Changed is raised outside the lock so handlers can read Devices without deadlocking.
        Changed?.Invoke(this, EventArgs.Empty);
    }

    public void Remove(string deviceId)
    {
        using (_lock.EnterScope())
        {
            // Removing an unknown id does nothing: no save, no event.
            if (_devices.RemoveAll(d => d.DeviceId == deviceId) == 0)
                return;

            Save();
        }

        Changed?.Invoke(this, EventArgs.Empty);
    }

    // Damaged file -> the readable entries, plus a copy so the remembered trust is not overwritten.
    private static List<TrustedDevice> Load(string path)
    {
        if (!File.Exists(path))
            return [];

        string text;
        try { text = StoredFiles.ReadAllText(path); }
        catch (Exception error) when (error is IOException or UnauthorizedAccessException)
        {
            TransferLog.Error(Log, "could not read the trusted devices: " + error.Message);
            // The unreadable file is copied aside before a later Save can overwrite it with an
            // empty list.
            StoredFiles.KeepUnreadableCopy(path);
            return [];
        }

        var devices = new List<TrustedDevice>();
        var damaged = false;
        try
        {
            if (System.Text.Json.Nodes.JsonNode.Parse(text) is not System.Text.Json.Nodes.JsonArray array)
            {
                damaged = true;
            }
            else
            {
                foreach (var node in array)
                {
                    var warnings = new List<string>();
                    if (node is System.Text.Json.Nodes.JsonObject entry
                        && StoredFiles.ReadObject(entry, StorageJsonContext.Default.TrustedDevice, warnings) is { } device
                        && !string.IsNullOrEmpty(device.DeviceId))
                    {
                        devices.Add(device);
                        // An entry that loaded with warnings is kept, but the file is still marked
                        // damaged so it gets copied.
                        damaged |= warnings.Count > 0;
                    }
                    else
                    {
                        damaged = true;
                    }
                }
            }
        }
        catch (Exception error) when (error is System.Text.Json.JsonException or ArgumentException)
        {
            // Entries parsed before the exception are kept.
            damaged = true;
        }

        if (damaged)
        {
            // Entries survive the rest of the list's damage, and a copy kept before anything
            // writes it again.
            StoredFiles.KeepUnreadableCopy(path);
            TransferLog.Error(Log, $"the trusted devices file was partly unreadable; kept {devices.Count}");
        }
        return devices;
    }

    private void Save()
    {
        // With a null path the store lives in memory only.
        if (_path is null)
            return;

        try
        {
            StoredFiles.WriteAtomically(_path, System.Text.Json.JsonSerializer.SerializeToUtf8Bytes(_devices, StorageJsonContext.Default.ListTrustedDevice));
        }
        catch (Exception error) when (error is IOException or UnauthorizedAccessException)
        {
            TransferLog.Error(Log, "could not save the trusted devices: " + error.Message);
        }
    }
}
