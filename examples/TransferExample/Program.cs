// The engine started the way App.OnLaunched starts it, with the console in the App's part:
//   receive              listen, ask on the console for each sender, save by the settings
//   send NAME PATH...    find the device called NAME, plan the paths as the App does, send them
//   devices              list what browsing finds for a few seconds
using RalleTia.Core;
using RalleTia.Core.Diagnostics;
using RalleTia.Core.Identity;
using RalleTia.Core.Net;
using RalleTia.Core.Platform;
using RalleTia.Core.Receive;
using RalleTia.Core.Send;
using RalleTia.Core.Sessions;
using RalleTia.Core.Settings;

// The sink is set before anything else runs, so whatever the later steps log already goes to files
// under the log directory.
TransferLog.SetSink(new FileLogSink(AppPaths.LogDirectory).Write);
TempFolders.CleanUpStale();
var settings = new SettingsStore(AppPaths.SettingsFile);
var trust = new TrustStore(AppPaths.TrustedDevicesFile);
var (key, persisted) = IdentityKeyStore.LoadOrCreate(AppPaths.IdentityKeyFile);
// Top-level using declarations dispose in reverse order, so the service declared below is disposed
// before the identity it was built with.
using var identity = new LocalIdentity(settings.Current.DeviceId, LocalIdentity.ComputerName(), LocalIdentity.OsDescription(), key, persisted);
var host = new ConsoleHost(settings, Follow);
using var service = new TransferService(identity, trust, host,
    () => new DnsSdAdvertiser(), new DnsSdBrowser(), new DnsSdLegacyPeerWatcher());
Console.WriteLine($"{identity.Name}, code {identity.Fingerprint}");

switch (args.FirstOrDefault())
{
    case "receive":
        await service.StartListeningAsync();
        // The outcome of starting is read back from IsListening after the await, and ListenerError
        // supplies the text of the exit message.
        if (!service.IsListening)
            return Fail("cannot receive: " + service.ListenerError);
        Console.WriteLine($"receiving into {AppPaths.SaveRoot(settings.Current)}; Ctrl+C ends");
        // An infinite delay keeps the process alive, so the listener and the console prompts keep
        // running until Ctrl+C ends it.
        await Task.Delay(Timeout.Infinite);
        return 0;

    case "send" when args.Length >= 3:
        var device = await FindAsync(service, args[1], TimeSpan.FromSeconds(30));
        if (device is null)
            return Fail($"no device called {args[1]} found");
        var files = FolderGatherer.Gather(args[2..].Select(Path.GetFullPath));
        // The plan is made for this receiver: its Os string gives the iOS major version that Plan
        // takes.
        var items = SendPlanner.Plan(files, SendPlanner.IOSMajorVersion(device.Os));
        if (items.Count == 0)
            return Fail("nothing to send");
        // Structured mode needs both the setting and at least one gathered file with an album
        // path, so loose files are sent unstructured even with the setting on.
        var structured = settings.Current.SendKeepFolderStructure && files.Any(f => f.AlbumPath is not null);
        var session = service.Send(items, structured, device);
        if (session is null)
            return Fail("busy");
        Console.WriteLine($"sending {items.Count} items to {device.Name} ({device.Fingerprint})");
        await Follow(session);
        // Exit codes: 0 when the session ends Completed, 1 for any other final phase, and 2 from
        // Fail for problems before sending.
        return session.Snapshot.Phase == SessionPhase.Completed ? 0 : 1;

    case "devices":
        service.DevicesChanged += (_, devices) =>
        {
            foreach (var found in devices)
                Console.WriteLine($"{found.Name}  code {found.Fingerprint}  {found.DeviceType} {found.Form}  {(found.IsCompatible ? "" : "(needs an update)")}");
        };
        service.LegacyPeersChanged += (_, names) => Console.WriteLine("older build: " + string.Join(", ", names));
        service.StartWatchingLegacyPeers();
        service.StartBrowsing();
        await Task.Delay(TimeSpan.FromSeconds(5));
        return 0;

    default:
        return Fail("usage: TransferExample receive | send NAME PATH... | devices");
}

static int Fail(string message)
{
    Console.Error.WriteLine(message);
    return 2;
}

static async Task<DiscoveredDevice?> FindAsync(TransferService service, string name, TimeSpan wait)
{
    // RunContinuationsAsynchronously keeps the code awaiting the result from running inline inside
    // the DevicesChanged handler that calls TrySetResult.
    var found = new TaskCompletionSource<DiscoveredDevice>(TaskCreationOptions.RunContinuationsAsynchronously);
    service.DevicesChanged += (_, devices) =>
    {
        if (devices.FirstOrDefault(d => d.Name == name) is { } device)
            found.TrySetResult(device);
    };
    service.StartBrowsing();
    var done = await Task.WhenAny(found.Task, Task.Delay(wait));
    // When found.Task is the task WhenAny returned, it has already completed, so Result does not
    // block; once the wait runs out the answer is null.
    return done == found.Task ? found.Task.Result : null;
}

// Progress while it runs, then the outcome, failed items included.
static async Task Follow(TransferSession session)
{
    // shown starts at -1, and -1 / 10 is 0 in C#, so nothing prints below 10%; after that a line
    // prints on entering each new tens band, e.g. 37% after 28% prints, but 39% after 37% does
    // not.
    var shown = -1;
    session.Changed += (_, s) =>
    {
        var percent = (int)(s.Progress * 100);
        if (percent / 10 != shown / 10 && s.IsActive)
            Console.WriteLine($"{s.Phase} {percent}%");
        shown = percent;
    };
    await session.Completion;
    var end = session.Snapshot;
    Console.WriteLine($"{end.Phase}{(end.Failure == FailureKind.None ? "" : $" ({end.Failure})")}{(end.DenialReason is null ? "" : $" ({end.DenialReason})")}"
        + $": saved {end.SavedCount}, skipped {end.SkippedCount}, failed {end.FailedCount} ({end.ImageCount} photos, {end.VideoCount} videos)"
        + (end.SaveFolder is null ? "" : $" in {end.SaveFolder}"));
    foreach (var failure in end.Failures)
        Console.WriteLine($"  failed: {failure.FileName} {failure.Kind} {failure.Detail}");
}

// The App's part on the receiving side: the question on the console, the save folder from the
// settings.
sealed class ConsoleHost(SettingsStore settings, Func<TransferSession, Task> follow) : IReceiverHost
{
    /// <summary>
    /// The lock keeps a second request's question from printing while an earlier one is still
    /// waiting for its answer.
    /// </summary>
    private readonly Lock _console = new();

    public void SessionBegan(ReceiverSession session)
    {
        Console.WriteLine($"incoming from {session.RemoteDescription}");
        _ = follow(session);
    }

    /// <summary>
    /// ReadLine blocks, so it runs on a pool thread; the token only stops the task if it is
    /// cancelled before the task starts, not while it waits for input.
    /// </summary>
    public Task<IncomingDecision> AskAsync(IncomingRequest request, CancellationToken cancellationToken) =>
        Task.Run(() =>
        {
            using (_console.EnterScope())
            {
                Console.WriteLine($"{request.DeviceName} wants to send, code {request.Fingerprint}"
                    + (request.PreviousFingerprint is { } old ? $" (was {old})" : ""));
                Console.Write("once, trust or decline? ");
                // Input is trimmed and lowercased, so " T" reads as Trust; end of input gives null
                // and, like any other answer, Deny.
                return Console.ReadLine()?.Trim().ToLowerInvariant() switch
                {
                    "once" or "o" => IncomingDecision.AllowOnce,
                    "trust" or "t" => IncomingDecision.Trust,
                    _ => IncomingDecision.Deny,
                };
            }
        }, cancellationToken);

    public Task<ImportManager?> PrepareImportAsync(ReceiverSession session, CancellationToken cancellationToken)
    {
        var current = settings.Current;
        return Task.FromResult<ImportManager?>(new ImportManager(ImportOptions.From(current, AppPaths.SaveRoot(current))));
    }
}
