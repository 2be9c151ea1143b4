/*
 * Runs whole transfers between two TransferService instances on loopback. Each Service call makes
 * a new identity and its own trust file and registers both in _owned. The receiver's Advertiser
 * turns its advertised TXT record into the DiscoveredDevice that the sender targets. Host scripts
 * the receiving user's answer and folder pick. Tests await each side's Completion within Limit and
 * compare the snapshots of both sides. The last theory checks SendPlanner's pairing by name, with
 * no network.
 */
using System.Net;
using System.Security.Cryptography;
using Microsoft.Extensions.Time.Testing;
using RalleTia.Core.Identity;
using RalleTia.Core.Net;
using RalleTia.Core.Protocol;
using RalleTia.Core.Receive;
using RalleTia.Core.Send;
using RalleTia.Core.Sessions;
using RalleTia.Core.Settings;

namespace RalleTia.Core.Tests;

/// <summary>Sending and receiving through two services on loopback, each with its own identity and trust store.</summary>
public sealed class SessionTests : IDisposable
{
    /// <summary>
    /// Bounds every wait, so a transfer that hangs fails the test instead of blocking the run.
    /// </summary>
    private static readonly TimeSpan Limit = TimeSpan.FromSeconds(20);
    private readonly TestFolder _folder = new();
    private readonly List<IDisposable> _owned = [];

    /// <summary>
    /// TempFolders.Root is set through the type, so it applies process-wide. It points into this
    /// test's folder, which Dispose removes.
    /// </summary>
    public SessionTests() => TempFolders.Root = _folder.File("temp");

    public void Dispose()
    {
        // Reverse order disposes each service before the identity it was built with, since
        // Identity is added to the list first.
        foreach (var owned in Enumerable.Reverse(_owned)) owned.Dispose();
        _folder.Dispose();
    }

    /// <summary>
    /// The receiving user, scripted: answers with <see cref="Answer"/>, picks the folder when
    /// <see cref="Picking"/> ends, saves flat into <see cref="SaveFolder"/>.
    /// </summary>
    private sealed class Host(string saveFolder) : IReceiverHost
    {
        /// <summary>
        /// The default answer allows once; tests swap in a trust, deny, or wait-until-cancelled
        /// answer.
        /// </summary>
        public Func<CancellationToken, Task<IncomingDecision>> Answer { get; set; } = _ => Task.FromResult(IncomingDecision.AllowOnce);
        public Func<Task> Picking { get; set; } = () => Task.CompletedTask;
        public string SaveFolder => saveFolder;
        /// <summary>
        /// AskAsync can run on a session thread while the test polls, hence the Interlocked
        /// increment.
        /// </summary>
        public int Asked;
        public ReceiverSession? Session;

        public void SessionBegan(ReceiverSession session) => Session = session;

        public Task<IncomingDecision> AskAsync(IncomingRequest request, CancellationToken cancellationToken)
        {
            Interlocked.Increment(ref Asked);
            return Answer(cancellationToken);
        }

        public async Task<ImportManager?> PrepareImportAsync(ReceiverSession session, CancellationToken cancellationToken)
        {
            await Picking();
            // No subfolders, so received files are saved flat into the save folder.
            return new ImportManager(new ImportOptions { RootPath = saveFolder, SubfolderFormat = SubfolderFormat.None });
        }
    }

    /// <summary>Keeps what would be advertised, so the test can build the device a browser would find.</summary>
    private sealed class Advertiser : IServiceAdvertiser
    {
        public TaskCompletionSource<DiscoveredDevice> Device { get; } = new();

        public Task RegisterAsync(string instanceName, int port, IReadOnlyDictionary<string, string> txt, CancellationToken cancellationToken)
        {
            // The TXT record is parsed the way a browser would, then given the listener's port and
            // loopback, since no real discovery runs. TrySetResult keeps the first registration.
            Device.TrySetResult(DiscoveryRecords.Parse(txt, null)! with { Port = port, Addresses = [IPAddress.Loopback] });
            return Task.CompletedTask;
        }

        public void Unregister() { }
        public void Dispose() { }
    }

    private sealed class NoBrowser : IServiceBrowser
    {
        /// <summary>
        /// The empty accessors mean no device is ever reported; senders are handed the device
        /// directly.
        /// </summary>
        public event EventHandler<IReadOnlyList<DiscoveredDevice>>? DevicesChanged { add { } remove { } }
        public void Start(string ownDeviceId) { }
        public void Stop() { }
        public void Dispose() { }
    }

    private LocalIdentity Identity(string name)
    {
        // A new P-256 key each call, so every identity in a test has its own fingerprint. It is
        // not persisted.
        var identity = new LocalIdentity(Guid.NewGuid().ToString(), name, "Linux", ECDsa.Create(ECCurve.NamedCurves.nistP256), isPersistent: false);
        _owned.Add(identity);
        return identity;
    }

    private TransferService Service(string name, Host? host = null, Advertiser? advertiser = null, TimeProvider? time = null)
    {
        var service = new TransferService(Identity(name), new TrustStore(_folder.File(name + "-trust.json")),
            host ?? new Host(_folder.File(name)), () => advertiser ?? new Advertiser(), new NoBrowser(), time: time)
        {
            // Listening on loopback keeps both sides on this machine.
            StartListener = () => TransferListener.Start(IPAddress.Loopback),
        };
        _owned.Add(service);
        return service;
    }

    /// <summary>A listening receiver and the device a sender finds for it.</summary>
    private async Task<(TransferService Service, Host Host, DiscoveredDevice Device)> ReceiverAsync()
    {
        var host = new Host(_folder.File("saved"));
        var advertiser = new Advertiser();
        var service = Service("receiver", host, advertiser);
        // Starting to listen registers the service, which completes advertiser.Device, awaited
        // below.
        await service.StartListeningAsync().WaitAsync(Limit);
        Assert.True(service.IsListening);
        return (service, host, await advertiser.Device.Task.WaitAsync(Limit));
    }

    private string Write(string relative, int length)
    {
        var path = _folder.File(relative);
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllBytes(path, RandomNumberGenerator.GetBytes(length));
        return path;
    }

    /// <summary>
    /// The aspect-ratio check is stubbed to always match, so grouping rests on file names here.
    /// </summary>
    private static IReadOnlyList<SendItem> Plan(params string[] paths) =>
        SendPlanner.Plan(FolderGatherer.Gather(paths), 0, aspectRatiosMatch: (_, _) => true);

    private static async Task<SessionSnapshot> EndAsync(TransferSession? session)
    {
        Assert.NotNull(session);
        await session.Completion.WaitAsync(Limit);
        return session.Snapshot;
    }

    /// <summary>
    /// Polls every 10 ms until the condition holds or Limit passes. The final assert turns a
    /// timeout into a failure.
    /// </summary>
    private static async Task WaitUntil(Func<bool> condition)
    {
        using var limit = new CancellationTokenSource(Limit);
        while (!condition() && !limit.IsCancellationRequested) await Task.Delay(10);
        Assert.True(condition());
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task AFolderOfPairsSidecarAndVideoArrivesWhole(bool structured)
    {
        // Six files plan into three items: HEIC with MOV, JPG with DNG and xmp, and the MP4 alone.
        // The MP4 is two full chunks plus 100 bytes, so it is sent in three chunks, the last one
        // partial.
        string[] files = ["Trip/IMG_1.HEIC", "Trip/IMG_1.MOV", "Trip/DSC_2.JPG", "Trip/DSC_2.DNG", "Trip/DSC_2.xmp", "Trip/Day2/clip.MP4"];
        foreach (var file in files) Write(file, file.EndsWith(".MP4") ? TransferProtocol.ChunkSize * 2 + 100 : 3000);
        var items = Plan(_folder.File("Trip"));
        Assert.Equal(3, items.Count);
        var (_, host, device) = await ReceiverAsync();

        var sent = await EndAsync(Service("sender").Send(items, structured, device));
        var received = await EndAsync(host.Session);

        foreach (var snapshot in new[] { sent, received })
        {
            Assert.Equal(SessionPhase.Completed, snapshot.Phase);
            // Three items saved: two images, one video, no failures.
            Assert.Equal((3, 2, 1, 0), (snapshot.SavedCount, snapshot.ImageCount, snapshot.VideoCount, snapshot.FailedCount));
        }
        foreach (var file in files)
        {
            // Files beside a subfolder get an album of their folder's name, one level down.
            var relative = !structured ? Path.GetFileName(file) : file.Contains("Day2") ? file : "Trip/" + file;
            Assert.Equal(File.ReadAllBytes(_folder.File(file)), File.ReadAllBytes(Path.Combine(host.SaveFolder, relative)));
        }
        // The file count shows nothing beyond the six sent files was left in the save folder.
        Assert.Equal(files.Length, Directory.GetFiles(host.SaveFolder, "*", SearchOption.AllDirectories).Length);
    }

    [Fact]
    public async Task ATrustedSenderIsNotAskedAgain()
    {
        var (receiver, host, device) = await ReceiverAsync();
        // Trust adds the sender to the receiver's store, so the second send should not reach
        // AskAsync.
        host.Answer = _ => Task.FromResult(IncomingDecision.Trust);
        var sender = Service("sender");
        var items = Plan(Write("a.jpg", 100));

        Assert.Equal(SessionPhase.Completed, (await EndAsync(sender.Send(items, false, device))).Phase);
        // Waits until both sides have cleared their active sessions. Otherwise the second send
        // could meet the first still running, which the busy test shows is denied.
        await WaitUntil(() => receiver.ActiveReceive is null && sender.ActiveSend is null);
        Assert.Equal(SessionPhase.Completed, (await EndAsync(sender.Send(items, false, device))).Phase);

        Assert.Equal(1, host.Asked);
        Assert.Equal(sender.Identity.DeviceId, Assert.Single(receiver.TrustStore.Devices).DeviceId);
    }

    [Fact]
    public async Task ADeclineDeniesTheSenderAsUserDeclined()
    {
        var (_, host, device) = await ReceiverAsync();
        host.Answer = _ => Task.FromResult(IncomingDecision.Deny);

        var sent = await EndAsync(Service("sender").Send(Plan(Write("a.jpg", 100)), false, device));

        Assert.Equal((SessionPhase.Denied, "userDeclined"), (sent.Phase, sent.DenialReason));
        Assert.Equal(SessionPhase.Denied, (await EndAsync(host.Session)).Phase);
        // On a denial the import is never prepared, so the save folder does not exist.
        Assert.False(Directory.Exists(host.SaveFolder));
    }

    [Fact]
    public async Task ASecondSenderWhileOneRunsIsDeniedAsBusy()
    {
        var (_, host, device) = await ReceiverAsync();
        // This answer waits until its token is cancelled, holding the first session at
        // AwaitingApproval.
        host.Answer = token => Task.Delay(Timeout.Infinite, token).ContinueWith(_ => IncomingDecision.Deny);
        var items = Plan(Write("a.jpg", 100));
        var first = Service("first").Send(items, false, device);
        await WaitUntil(() => host.Asked == 1);

        var second = await EndAsync(Service("second").Send(items, false, device));

        Assert.Equal((SessionPhase.Denied, "busy"), (second.Phase, second.DenialReason));
        // The busy denial of the second sender leaves the first waiting; cancelling it ends the
        // test cleanly.
        Assert.Equal(SessionPhase.AwaitingApproval, first!.Snapshot.Phase);
        first.Cancel();
        await EndAsync(first);
    }

    [Fact]
    public async Task TheSenderWaitsWhileTheReceiverPicksAFolder()
    {
        var (_, host, device) = await ReceiverAsync();
        var picking = new TaskCompletionSource();
        var picked = new TaskCompletionSource();
        host.Picking = () => { picking.SetResult(); return picked.Task; };
        var time = new FakeTimeProvider();
        // Only the sender uses the fake clock. Advancing it past twice the decision timeout while
        // the pick is pending shows the sender does not give up during the folder pick.
        var sender = Service("sender", time: time).Send(Plan(Write("a.jpg", 100)), false, device);
        await picking.Task.WaitAsync(Limit);

        time.Advance(TransferTimeouts.AwaitingDecision * 2);
        picked.SetResult();

        Assert.Equal((SessionPhase.Completed, 1), ((await EndAsync(sender)).Phase, sender!.Snapshot.SavedCount));
        Assert.Equal(SessionPhase.Completed, (await EndAsync(host.Session)).Phase);
    }

    [Fact]
    public async Task AReceiverWhoseCodeDiffersFromTheAdvertisedOneFailsTheSender()
    {
        var (_, host, device) = await ReceiverAsync();

        // A made-up fingerprint makes the receiver's real key mismatch the advertised one. The
        // sender fails before the receiver's user is asked.
        var sent = await EndAsync(Service("sender").Send(Plan(Write("a.jpg", 100)), false, device with { Fingerprint = "aaaaa" }));

        Assert.Equal((SessionPhase.Failed, FailureKind.IdentityMismatch), (sent.Phase, sent.Failure));
        Assert.Equal(0, host.Asked);
    }

    [Fact]
    public async Task TooLittleFreeSpaceIsDeniedAsLowDiskSpace()
    {
        // The service asks the real volume, so this receiver is built on its own with the free
        // space it reports.
        var identity = Identity("receiver");
        var host = new Host(_folder.File("saved"));
        using var listener = TransferListener.Start(IPAddress.Loopback);
        // Each accepted socket gets a ReceiverSession built by hand, bypassing TransferService, so
        // the free-space function can be set.
        _ = listener.AcceptLoopAsync(socket =>
        {
            var session = new ReceiverSession(StreamTransferConnection.FromAccepted(socket), identity,
                new TrustStore(_folder.File("trust.json")), host, freeSpace: _ => ReceiverSession.DiskSpaceFloor);
            session.Start();
        });
        var device = new DiscoveredDevice
        {
            DeviceId = identity.DeviceId, Name = identity.Name, Fingerprint = identity.Fingerprint,
            Port = listener.Port, Addresses = [IPAddress.Loopback],
        };

        var sent = await EndAsync(Service("sender").Send(Plan(Write("a.jpg", 100)), false, device));
        var received = await EndAsync(host.Session);

        Assert.Equal((SessionPhase.Denied, "lowDiskSpace"), (sent.Phase, sent.DenialReason));
        Assert.Equal((SessionPhase.Denied, "lowDiskSpace"), (received.Phase, received.DenialReason));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task ACancelOnEitherSideEndsBothCancelled(bool onReceiver)
    {
        var (_, host, device) = await ReceiverAsync();
        host.Answer = token => Task.Delay(Timeout.Infinite, token).ContinueWith(_ => IncomingDecision.Deny);
        var sender = Service("sender").Send(Plan(Write("a.jpg", 100)), false, device);
        await WaitUntil(() => host.Asked == 1);

        ((TransferSession)(onReceiver ? host.Session! : sender!)).Cancel();

        Assert.Equal(SessionPhase.Cancelled, (await EndAsync(sender)).Phase);
        Assert.Equal(SessionPhase.Cancelled, (await EndAsync(host.Session)).Phase);
    }

    [Fact]
    public async Task AFileThatVanishedBeforeSendingFailsWhileTheOthersArrive()
    {
        // Planning sees both files; deleting one afterwards makes it fail only at send time.
        var gone = Write("pick/a.jpg", 100);
        var kept = Write("pick/b.jpg", 100);
        var items = Plan(gone, kept);
        File.Delete(gone);
        var (_, host, device) = await ReceiverAsync();

        var sent = await EndAsync(Service("sender").Send(items, false, device));
        var received = await EndAsync(host.Session);

        Assert.Equal((SessionPhase.Completed, 1, 1), (sent.Phase, sent.SavedCount, sent.FailedCount));
        Assert.Equal((SessionPhase.Completed, 1, 1), (received.Phase, received.SavedCount, received.FailedCount));
        var failure = Assert.Single(sent.Failures);
        Assert.Equal((gone, ItemFailureKind.BeingWritten), (failure.Path, failure.Kind));
        // The remaining file still arrives intact, and both sides count one saved and one failed.
        Assert.Equal(File.ReadAllBytes(kept), File.ReadAllBytes(Path.Combine(host.SaveFolder, "b.jpg")));
    }

    [Theory]
    // A Live Photo is a still and the clip of its name.
    [InlineData("IMG_1.HEIC IMG_1.MOV", "IMG_1.HEIC+IMG_1.MOV")]
    // One clip pairs with one still only; a clip alone is a video of its own.
    [InlineData("C.HEIC C.JPG C.MOV D.MOV", "C.HEIC+C.MOV C.JPG D.MOV")]
    // A DNG outranks another RAW of the same name, which then travels alone.
    [InlineData("A.DNG A.JPG A.NEF", "A.JPG+A.DNG A.NEF")]
    // The sidecar named after the whole filename wins over the one named after the base name.
    [InlineData("B.JPG B.JPG.xmp B.xmp", "B.JPG~B.JPG.xmp")]
    // A sidecar rides with a RAW pair's companion.
    [InlineData("E.CR2 E.JPG E.xmp", "E.JPG+E.CR2~E.xmp")]
    public void SendPlannerPairsByName(string names, string expected)
    {
        // Each name is written as a 10-byte file under "plan" before the list is planned.
        var items = Plan([.. names.Split(' ').Select(name => Write("plan/" + name, 10))]);

        // Each item renders as its primary, then "+alternate" and "~sidecar" when present, joined
        // by spaces in plan order.
        Assert.Equal(expected, string.Join(' ', items.Select(item => Path.GetFileName(item.Primary)
            + (item.Alternate is { } alternate ? "+" + Path.GetFileName(alternate) : "")
            + (item.Xmp is { } xmp ? "~" + Path.GetFileName(xmp) : ""))));
    }
}
