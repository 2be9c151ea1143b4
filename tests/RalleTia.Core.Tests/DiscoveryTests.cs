/*
 * Exercises advertising, browsing and legacy-peer watching through the DNS-SD classes, with the
 * native service reading and writing one folder made for the run. The class fixture builds
 * StubFolder once, setting DNSAPI_STUB_DIR before the first test, and disposes it after the last,
 * so every test shares that folder. Each test registers instances, subscribes to a change event
 * that stores the latest list, and polls it through Until, because the events arrive
 * asynchronously. The tests register on distinct ports, and three of them on service types of
 * their own.
 */
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using RalleTia.Core.Identity;
using RalleTia.Core.Net;
using RalleTia.Core.Platform;
using RalleTia.Core.Protocol;
using RalleTia.Core.Receive;
using RalleTia.Core.Sessions;

namespace RalleTia.Core.Tests;

/// <summary>
/// Advertising and browsing through the real classes over dnsapi: here the stand-in of
/// stubs/dnsapi, over a folder of this test run only.
/// </summary>
public sealed class DiscoveryTests(DiscoveryTests.StubFolder stub) : IClassFixture<DiscoveryTests.StubFolder>
{
    public sealed class StubFolder : IDisposable
    {
        private readonly TestFolder _folder = new();

        /// <summary>
        /// On Windows nothing is set; elsewhere the last argument 1 replaces any value already in
        /// the environment.
        /// </summary>
        public StubFolder()
        {
            // The stand-in reads the native environment, which Environment.SetEnvironmentVariable
            // leaves alone.
            if (!OperatingSystem.IsWindows())
                setenv("DNSAPI_STUB_DIR", _folder.Path, 1);
        }

        public string Path => _folder.Path;

        public void Dispose() => _folder.Dispose();

        [DllImport("libc")]
        private static extern int setenv(string name, string value, int overwrite);
    }

    [Fact]
    public async Task AdvertisedDeviceIsListedByOtherDevicesUntilUnregistered()
    {
        using var other = Identity("other-id", "Other PC", DeviceForm.Laptop);
        using var self = Identity("self-id", "This PC", DeviceForm.Tower);
        using var otherAdvertiser = new DnsSdAdvertiser();
        using var selfAdvertiser = new DnsSdAdvertiser();
        await otherAdvertiser.RegisterAsync(other.Name, 5001, DiscoveryRecords.Txt(other), default);
        await selfAdvertiser.RegisterAsync(self.Name, 5002, DiscoveryRecords.Txt(self), default);

        using var browser = new DnsSdBrowser();
        IReadOnlyList<DiscoveredDevice> listed = [];
        browser.DevicesChanged += (_, devices) => listed = devices;
        browser.Start(self.DeviceId);

        // Both instances advertise on the default type, yet exactly one device must appear: the
        // one whose id differs from the id passed to Start.
        var device = Assert.Single(await Until(() => listed, devices => devices.Count > 0));
        // The tuple checks in one step that id, name, fingerprint, form, port and compatibility
        // survive the TXT records and registration.
        Assert.Equal(("other-id", "Other PC", other.Fingerprint, DeviceForm.Laptop, 5001, true),
            (device.DeviceId, device.Name, device.Fingerprint, device.Form, device.Port, device.IsCompatible));
        Assert.Contains(IPAddress.Loopback, device.Addresses);

        // The browser's own device is never listed, so the list empties once the other one goes.
        otherAdvertiser.Unregister();
        await Until(() => listed, devices => devices.Count == 0);
    }

    [Fact]
    public async Task TakenNameIsRegisteredWithANumber()
    {
        using var first = new DnsSdAdvertiser("_taken._tcp");
        using var second = new DnsSdAdvertiser("_taken._tcp");
        var txt = new Dictionary<string, string> { ["id"] = "x" };

        await first.RegisterAsync("Name", 5003, txt, default);
        await second.RegisterAsync("Name", 5004, txt, default);

        // The later registration of a taken name gets " (2)" appended; the first keeps the name as
        // asked.
        Assert.Equal(("Name", "Name (2)"), (first.RegisteredName, second.RegisteredName));
    }

    [Fact]
    public async Task ANameWithdrawnWhileAnotherRegistersItIsTakenDown()
    {
        using var first = new DnsSdAdvertiser("_withdrawn._tcp");
        using var second = new DnsSdAdvertiser("_withdrawn._tcp");
        var txt = new Dictionary<string, string> { ["id"] = "x" };
        await first.RegisterAsync("Name", 5007, txt, default);

        // The second registration is started but not awaited, so the first name is withdrawn while
        // the second is still being registered.
        var registering = second.RegisterAsync("Name", 5008, txt, default);
        first.Unregister();
        await registering;

        // The stand-in keeps one file per advertised instance; only the second one's stays.
        await Until(() => Directory.GetFiles(stub.Path, "*._withdrawn._tcp.local"), files => files.Count == 1);
    }

    [Fact]
    public async Task LegacyWatcherReportsLegacyNames()
    {
        using var phone = new DnsSdAdvertiser(TransferProtocol.LegacyServiceType);
        using var pc = new DnsSdAdvertiser(TransferProtocol.LegacyServiceType);
        await phone.RegisterAsync("john's iphone", 5005, new Dictionary<string, string>(), default);
        await pc.RegisterAsync("wpc_abc", 5006, new Dictionary<string, string>(), default);

        using var watcher = new DnsSdLegacyPeerWatcher();
        IReadOnlyList<string> names = [];
        watcher.PeersChanged += (_, peers) => names = peers;
        watcher.Start();

        // The raw registered names come back reformatted and in this order: "john's iphone" as
        // "John's iPhone" and "wpc_abc" as "ABC".
        Assert.Equal(new[] { "ABC", "John's iPhone" }, await Until(() => names, peers => peers.Count == 2));
    }

    [Fact]
    public async Task AListeningServiceIsFoundByAnotherOnesBrowsingUntilItStops()
    {
        using var folder = new TestFolder();
        using var receiver = Service(Identity("receiver-id", "Receiver", DeviceForm.Desktop), folder);
        using var sender = Service(Identity("sender-id", "Sender", DeviceForm.Laptop), folder);
        IReadOnlyList<DiscoveredDevice> listed = [];
        sender.DevicesChanged += (_, devices) => listed = devices;
        sender.StartBrowsing();

        // Browsing starts before listening, so the receiver has to show up as a change rather than
        // in an initial list.
        await receiver.StartListeningAsync();
        var device = Assert.Single(await Until(() => listed, devices => devices.Count > 0));
        Assert.Equal(("receiver-id", receiver.Identity.Fingerprint), (device.DeviceId, device.Fingerprint));

        // Stopping the listener must also withdraw the advertisement for the sender's list to
        // empty.
        receiver.StopListening();
        await Until(() => listed, devices => devices.Count == 0);
    }

    /// <summary>
    /// Each service's trust file is named after its device id, so two services in one folder keep
    /// separate files.
    /// </summary>
    private static TransferService Service(LocalIdentity identity, TestFolder folder) =>
        new(identity, new TrustStore(folder.File(identity.DeviceId + ".json")), new NoHost(),
            () => new DnsSdAdvertiser(), new DnsSdBrowser());

    private sealed class NoHost : IReceiverHost
    {
        public void SessionBegan(ReceiverSession session) { }
        /// <summary>
        /// Every request is denied and no import is prepared; these tests only need discovery.
        /// </summary>
        public Task<IncomingDecision> AskAsync(IncomingRequest request, CancellationToken cancellationToken) => Task.FromResult(IncomingDecision.Deny);
        public Task<ImportManager?> PrepareImportAsync(ReceiverSession session, CancellationToken cancellationToken) => Task.FromResult<ImportManager?>(null);
    }

    /// <summary>
    /// Each call makes a fresh P-256 key, so each identity has its own key and fingerprint; Form is
    /// set through the initializer.
    /// </summary>
    private static LocalIdentity Identity(string id, string name, DeviceForm form) =>
        new(id, name, "Windows 11", ECDsa.Create(ECCurve.NamedCurves.nistP256)) { Form = form };

    /// <summary>The latest list once it satisfies <paramref name="done"/>; fails after ten seconds.</summary>
    private static async Task<IReadOnlyList<T>> Until<T>(Func<IReadOnlyList<T>> latest, Func<IReadOnlyList<T>, bool> done)
    {
        // Polling every 20 ms allows about 500 checks before the ten-second deadline fails the
        // assertion; the list returned is read again and may be newer than the one that passed.
        var deadline = DateTime.UtcNow + TimeSpan.FromSeconds(10);
        while (!done(latest()))
        {
            Assert.True(DateTime.UtcNow < deadline, "timed out");
            await Task.Delay(20);
        }
        return latest();
    }
}
