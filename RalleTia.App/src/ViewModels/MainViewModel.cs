using System.Collections.ObjectModel;
using System.Net.NetworkInformation;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using RalleTia.App.Services;
using RalleTia.Core;
using RalleTia.Core.Diagnostics;
using RalleTia.Core.Media;
using RalleTia.Core.Net;
using RalleTia.Core.Protocol;
using RalleTia.Core.Receive;
using RalleTia.Core.Send;
using RalleTia.Core.Sessions;
using RalleTia.Core.Settings;
using RalleTia.Core.Updates;
using Microsoft.UI.Dispatching;
using Windows.Networking.Connectivity;

namespace RalleTia.App.ViewModels;

/// <summary>The single page: a device list and staged files in send mode, a transfer in receive mode.</summary>
public sealed partial class MainViewModel : ObservableObject, IReceiverHost
{
    private readonly DispatcherQueue _dispatcher;
    private readonly SettingsStore _settings;
    private readonly TransferService _service;

    private readonly List<GatheredFile> _staged = [];
    private readonly List<string> _stagedCopyFolders = [];   // dropped items copied to app storage
    private string? _sendCopyFolder;                         // the staged copy in flight, if any
    private IReadOnlyList<DiscoveredDevice> _discovered = [];
    private IReadOnlyList<string> _legacyPeerNames = [];
    private bool _started;
    private bool _sendingStaged;                 // the current send came from the staged list and clears it when it finishes
    private CancellationTokenSource? _searchTimer;   // the "No devices yet" delay in send mode
    private bool _switchingForIncoming;         // an incoming transfer switches the mode without saving it
    private bool _keepingAwake;                       // whether sleep is currently held off
    private bool _firewallChecking;                    // a check is running and the next request waits
    private bool _firewallCheckAgain;
    private int _networkCheck;   // generations, so only the latest check changes anything
    private bool _networkLogged;                                // the log written once shows whether any network is public
    private CancellationTokenSource? _networkSettle;
    private static readonly TimeSpan PublicSettleTime = TimeSpan.FromSeconds(10);

    public MainViewModel(DispatcherQueue dispatcher, SettingsStore settings, TransferService service)
    {
        _dispatcher = dispatcher;
        _settings = settings;
        _service = service;

        var saved = settings.Current;
        Mode = saved.Mode;
        KeepFolderStructure = saved.SendKeepFolderStructure;
        LocalName = service.Identity.Name;
        LocalCode = service.Identity.Fingerprint.ToUpperInvariant();

        service.ListeningChanged += (_, _) => OnUi(() =>
        {
            IsListening = _service.IsListening;
            ListenerError = _service.ListenerError;
            // A listener change can change whether the inbound rule applies, so the firewall is
            // checked again.
            CheckFirewall();   // a peer behind a Public network is not a blocked firewall
        });
        service.DevicesChanged += (_, devices) => OnUi(() =>
        {
            _discovered = devices;
            SyncDevices();
        });
        service.LegacyPeersChanged += (_, names) => OnUi(() =>
        {
            _legacyPeerNames = names;
            LegacyPeersText = LegacyPeersHint(names);
            SyncDevices();
        });
        service.ActivityChanged += (_, _) => OnUi(() =>
        {
            RefreshSendAvailability();
            UpdateKeepAwake();
        });
        settings.Changed += (_, _) => OnUi(() =>
        {
            // The destination changed from settings or from choosing a folder for an incoming request.
            OnPropertyChanged(nameof(SaveLocationText));
            OnPropertyChanged(nameof(AskEachTime));
            OnPropertyChanged(nameof(CanRevealSaveFolder));
            KeepFolderStructure = _settings.Current.SendKeepFolderStructure;
        });

        NetworkChange.NetworkAddressChanged += (_, _) => OnUi(NetworkChanged);
        NetworkInformation.NetworkStatusChanged += _ => OnUi(NetworkChanged);
    }

    public IUserInteraction? Interaction { get; set; }

    // -- Mode -----------------------------------------------------------------------------

    // The view switches on these, so the toggle and its panel agree from the first frame.
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsSendMode), nameof(IsReceiveMode))]
    public partial TransferMode Mode { get; set; }

    partial void OnModeChanged(TransferMode value)
    {
        // A mode set by an incoming transfer changes the screen only; a mode set by the user is
        // saved as the next launch's mode.
        if (!_switchingForIncoming) { _settings.Update(s => s.Mode = value); }
        ApplyMode();
    }

    public bool IsSendMode => Mode is TransferMode.Send;
    public bool IsReceiveMode => Mode is TransferMode.Receive;

    public string LocalName { get; }
    public string LocalCode { get; }

    public DeviceGlyph LocalGlyph => Glyphs.ForDevice(DeviceType.Win, _service.Identity.Form);

    [ObservableProperty]
    public partial bool IsListening { get; set; }

    [ObservableProperty, NotifyPropertyChangedFor(nameof(CannotReceive))]
    public partial string? ListenerError { get; set; }

    public bool CannotReceive => ListenerError is not null;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowsPublicNetworkHint), nameof(ShowsFirewallBlocked))]
    public partial bool IsPublicNetwork { get; set; }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowsPublicNetworkHint), nameof(ShowsFirewallBlocked))]
    public partial bool IsFirewallBlocked { get; set; }

    /// <summary>"Windows refused this app" looks exactly like a Public network,
    /// so when both are present it is the network and the allow dialog would change nothing.</summary>
    public bool ShowsPublicNetworkHint => IsPublicNetwork && IsFirewallBlocked
        && !_settings.Current.PublicNetworkHintDismissed;

    [RelayCommand]
    private void DismissPublicNetworkHint()
    {
        _settings.Update(s => s.PublicNetworkHintDismissed = true);
        OnPropertyChanged(nameof(ShowsPublicNetworkHint));
    }

    /// <summary>
    /// A packaged app has no firewall prompt of its own to explain, and on a Public network the
    /// public hint covers the block instead.
    /// </summary>
    public bool ShowsFirewallBlocked => IsFirewallBlocked && !IsPublicNetwork && !NativeMethods.IsPackaged;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(HasReceiveSession))]
    public partial SessionViewModel? ReceiveSession { get; set; }

    public bool HasReceiveSession => ReceiveSession is not null;

    // -- Receiving ------------------------------------------------------------------------

    public bool AskEachTime => _settings.Current.AskEachTime;

    public string SaveLocationText => AskEachTime ? Strings.Get("AskEachTimeLocation") : AppPaths.SaveRoot(_settings.Current);

    /// <summary>Ask-each-time has no fixed folder to reveal, so the link is hidden rather than disabled.</summary>
    public bool CanRevealSaveFolder => !AskEachTime;

    // -- Sending --------------------------------------------------------------------------

    public ObservableCollection<DeviceViewModel> Devices { get; } = [];

    [ObservableProperty, NotifyPropertyChangedFor(nameof(HasDevices), nameof(ShowSearching), nameof(ShowNoDevices))]
    public partial int DeviceCount { get; set; }

    public bool HasDevices => DeviceCount > 0;

    /// <summary>True once the search has run long enough that an empty list means
    /// something; until then an empty list is just the start of the search.</summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(ShowSearching), nameof(ShowNoDevices))]
    public partial bool SearchedAwhile { get; set; }

    /// <summary>Searching: no devices and the delay has not run out yet.</summary>
    public bool ShowSearching => !HasDevices && !SearchedAwhile;

    /// <summary>No devices after the search, so the notes below explain what else to try.</summary>
    public bool ShowNoDevices => !HasDevices && SearchedAwhile;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(HasSendSession))]
    public partial SessionViewModel? SendSession { get; set; }

    public bool HasSendSession => SendSession is not null;

    // -- Staged files ---------------------------------------------------------------------

    [ObservableProperty, NotifyPropertyChangedFor(nameof(HasStaged), nameof(HasNothingStaged),
        nameof(StagedKindsText), nameof(StagedContainsFolder), nameof(ShowSelectDeviceHint))]
    public partial int StagedCount { get; set; }

    public bool HasStaged => StagedCount > 0;

    /// <summary>True with no files at all.</summary>
    public bool HasNothingStaged => StagedCount == 0;

    public bool StagedContainsFolder => _staged.Any(f => f.AlbumPath is not null);

    public string StagedKindsText
    {
        get
        {
            var mediaFiles = _staged.Where(f => !MediaTypes.IsXmp(f.Path)).ToList();
            var videos = mediaFiles.Count(f => MediaTypes.IsVideo(f.Path));
            return SessionViewModel.KindsText(mediaFiles.Count - videos, videos);
        }
    }

    [ObservableProperty]
    public partial bool KeepFolderStructure { get; set; }

    partial void OnKeepFolderStructureChanged(bool value)
    {
        // Settings.Changed sets this property back, so writing an unchanged value would go round again.
        if (_settings.Current.SendKeepFolderStructure == value) { return; }
        _settings.Update(s => s.SendKeepFolderStructure = value);
    }

    /// <summary>True while dropped items are resolved or a send is planned off the UI thread.</summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(CanSend), nameof(ShowSendingPaused), nameof(ShowSelectDeviceHint))]
    public partial bool IsPreparingSend { get; set; }

    /// <summary>One send at a time: while another is in flight this one waits.</summary>
    public bool CanSend => ReceiveSession?.IsActive != true && SendSession?.IsActive != true && !IsPreparingSend;

    /// <summary>Held back rather than offering the devices as if a click would do something.
    /// Not while a selection is being prepared, which has its own notice.</summary>
    public bool ShowSendingPaused => !CanSend && !IsPreparingSend;

    public bool ShowSelectDeviceHint => CanSend && HasStaged;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(HasLegacyPeers))]
    public partial string LegacyPeersText { get; set; } = "";

    public bool HasLegacyPeers => LegacyPeersText.Length > 0;

    private static string LegacyPeersHint(IReadOnlyList<string> names)
    {
        if (names.Count == 0) { return ""; }

        var listed = Strings.List(names.Select(name => Strings.Format("QuotedFormat", name)).ToList());
        return Strings.Format(names.Count is 1 ? "LegacyPeersFormat" : "LegacyPeersManyFormat", listed);
    }

    // -- Lifecycle ------------------------------------------------------------------------

    /// <summary>Starts listening and browsing once; safe to call when the page appears.</summary>
    public void Start()
    {
        if (_started) { return; }
        _started = true;

        _ = StartListeningAsync();
        ApplyMode();
        CheckNetworkProfile();
        _service.StartWatchingLegacyPeers();
        if (Distribution.ChecksForUpdates) { _ = CheckForUpdatesAsync(); }
    }

    private void ApplyMode()
    {
        // Setting the mode from the constructor runs this before Start.
        if (!_started) { return; }

        if (Mode is TransferMode.Send)
        {
            _service.StartBrowsing();
            RestartSearchTimer();
        }
        else if (_service.IsSending is false)
        {
            // Receiving keeps the listener but does not browse for devices.
            _service.StopBrowsing();
        }
    }

    /// <summary>Holds the empty-list notes back for a few seconds after entering send mode, because discovery takes a moment.</summary>
    private void RestartSearchTimer()
    {
        // Cancelling the previous token makes an earlier delay end as cancelled, so only the
        // newest timer can set SearchedAwhile.
        _searchTimer?.Cancel();
        var cts = _searchTimer = new CancellationTokenSource();
        SearchedAwhile = false;
        _ = Task.Delay(TimeSpan.FromSeconds(6), cts.Token).ContinueWith(task =>
        {
            // A delay cancelled by a later restart returns here without touching the UI.
            if (task.IsCanceled) { return; }
            OnUi(() => SearchedAwhile = true);
        }, TaskScheduler.Default);
    }

    private void UpdateKeepAwake()
    {
        var active = _service.ActiveSend is not null || _service.ActiveReceive is not null;
        // The power request is only changed on a transition between idle and active, so repeated
        // activity events do not call the native method again.
        if (active == _keepingAwake) { return; }

        _keepingAwake = active;
        NativeMethods.KeepSystemAwake(active);
        TransferLog.Info("app", active ? "keeping the PC awake during the transfer" : "the PC may sleep again");
    }

    /// <summary>Rechecks whether the inbound rule blocks this app, so an allow made in Settings is reflected without restarting the app.</summary>
    public void CheckFirewall()
    {
        // Without a listener or a process path there is nothing to check, so the state is reset to
        // not blocked.
        if (!_service.IsListening || Environment.ProcessPath is not { } program)
        {
            IsFirewallBlocked = false;
            return;
        }

        // Every listener change and every settings round trip asks again, and a run at that time
        // can report the state from before the one it was asked about. One check at a time, and
        // one more after it if asks arrived while it ran.
        if (_firewallChecking) { _firewallCheckAgain = true; return; }
        _firewallChecking = true;

        _ = Task.Run(() => FirewallStatus.IsInboundBlocked(program)).ContinueWith(task => OnUi(() =>
        {
            // The flag is cleared on the UI thread before the rerun below, so the recursive call
            // starts a new check instead of setting the flag again.
            _firewallChecking = false;
            // A faulted or cancelled check leaves the previous blocked state as it was.
            if (task.IsCompletedSuccessfully)
            {
                if (task.Result != IsFirewallBlocked)
                {
                    TransferLog.Info("firewall", task.Result ? "inbound blocked" : "inbound allowed");
                }
                IsFirewallBlocked = task.Result;
            }
            if (_firewallCheckAgain)
            {
                _firewallCheckAgain = false;
                CheckFirewall();
            }
        }), TaskScheduler.Default);
    }

    [RelayCommand]
    private static void OpenFirewallSettings() => Shell.OpenFirewallAllowedApps();

    /// <summary>Rechecked after the address has had a moment to arrive, since it lands after the notification.</summary>
    private void NetworkChanged()
    {
        // Address and status notifications come in bursts. Each one restarts the one second delay,
        // so the burst ends in a single profile check.
        _networkSettle?.Cancel();
        var cts = _networkSettle = new CancellationTokenSource();
        _ = Task.Delay(TimeSpan.FromSeconds(1), cts.Token).ContinueWith(task =>
        {
            if (!task.IsCanceled) { OnUi(CheckNetworkProfile); }
        }, TaskScheduler.Default);
    }

    public void CheckNetworkProfile()
    {
        // Each call takes a new generation number; a result is applied only if no later check
        // started while it ran, so a slow stale reading never overwrites a newer one.
        var check = ++_networkCheck;
        // The shown value decides whether a Public reading must be confirmed: only a change from
        // not Public to Public waits the settle time, while a Public reading that is already shown
        // is applied at once.
        var shown = IsPublicNetwork;   // captured on the UI thread before the check runs elsewhere
        _ = Task.Run(async () =>
        {
            var isPublic = NetworkProfile.IsAnyConnectedNetworkPublic();
            // Public is what turns the inbound rule off, so a reading only says so after it holds.
            if (isPublic && !shown)
            {
                await Task.Delay(PublicSettleTime);
                isPublic = NetworkProfile.IsAnyConnectedNetworkPublic();
            }
            OnUi(() =>
            {
                if (check != _networkCheck) { return; }
                // The first result is always logged and applied even when it matches the default
                // false, so the log records the network state once per run.
                if (isPublic != IsPublicNetwork || !_networkLogged)
                {
                    _networkLogged = true;
                    TransferLog.Info("network", isPublic
                        ? "a connected network is Public" : "no connected network is Public");
                    IsPublicNetwork = isPublic;
                }
                // The firewall is rechecked after every network check, even when the reading did
                // not change, because the Public flag changes which hint the firewall result
                // shows.
                CheckFirewall();   // whether this network's inbound rule applies depends on it
            });
        });
    }

    [RelayCommand]
    private async Task StartListeningAsync()
    {
        ListenerError = null;
        await _service.StartListeningAsync();
    }

    [RelayCommand]
    private void CancelReceive() => ReceiveSession?.Session.Cancel();

    [RelayCommand]
    private void ClearReceiveOutcome()
    {
        // A transfer still running keeps the panel it is shown in.
        if (ReceiveSession?.IsActive is true) { return; }
        ReceiveSession = null;
        RefreshSendAvailability();
    }

    [RelayCommand]
    private void ShowReceivedFolder()
    {
        if (ReceiveSession?.Snapshot.SaveFolder is { } folder) { Shell.OpenFolder(folder); }
    }

    [RelayCommand]
    private void RevealSaveFolder() => Shell.OpenFolder(AppPaths.SaveRoot(_settings.Current));

    [RelayCommand]
    private async Task ChangeSaveFolderAsync()
    {
        if (Interaction is null) { return; }
        var folder = await Interaction.ChooseFolderAsync(
            null, Strings.Get("ChooseButton"), AppPaths.SaveRoot(_settings.Current), CancellationToken.None);
        if (folder is null) { return; }  // the user declined; nothing changes

        _settings.Update(s =>
        {
            s.SaveLocation = folder;
            s.AskEachTime = false;
        });
    }

    public void SetAskEachTime(bool value) => _settings.Update(s => s.AskEachTime = value);

    [RelayCommand]
    private void OpenNetworkSettings() => Shell.Open("ms-settings:network-status");

    /// <summary>The guides say what each side needs for a transfer over Wi-Fi.</summary>
    [RelayCommand]
    private static void OpenSendGuide() => Shell.Open("https://guides.example/guides/#export_via_wifi");

    [RelayCommand]
    private static void OpenReceiveGuide() => Shell.Open("https://guides.example/guides/#import_via_wifi");

    // -- IReceiverHost --------------------------------------------------------------------

    public void SessionBegan(ReceiverSession session)
    {
        OnUi(() =>
        {
            var viewModel = new SessionViewModel(session, _dispatcher);
            viewModel.PropertyChanged += (_, _) => RefreshSendAvailability();
            ReceiveSession = viewModel;

            // An incoming transfer moves the screen without changing the saved choice.
            _switchingForIncoming = true;
            Mode = TransferMode.Receive;
            _switchingForIncoming = false;
            RefreshSendAvailability();

            _ = session.Completion.ContinueWith(_ => OnUi(() => ReceiveEnded(viewModel)),
                TaskScheduler.Default);
        });
    }

    public Task<IncomingDecision> AskAsync(IncomingRequest request, CancellationToken cancellationToken) =>
        OnUiAsync(async () =>
        {
            // With no UI to ask, incoming requests are declined rather than left waiting.
            if (Interaction is null) { return IncomingDecision.Deny; }
            Interaction.BringToFront(true);
            return await Interaction.AskIncomingAsync(request, cancellationToken);
        });

    public Task<ImportManager?> PrepareImportAsync(
        ReceiverSession session, CancellationToken cancellationToken) =>
        // The destination is chosen here, on the UI thread; everything else about the import is Core's.
        OnUiAsync(async Task<ImportManager?> () =>
        {
            var settings = _settings.Current;
            var destination = AppPaths.SaveRoot(settings);

            if (settings.AskEachTime)
            {
                if (Interaction is null) { return null; }
                Interaction.BringToFront(true);

                var start = string.IsNullOrEmpty(settings.LastAskedLocation)
                    ? destination
                    : settings.LastAskedLocation;
                var chosen = await Interaction.ChooseFolderAsync(
                    Strings.Format("AskFolderTitle", session.Snapshot.RemoteName),
                    Strings.Get("SaveHere"), start, cancellationToken);

                // A folder chosen after the request was cancelled is ignored and not remembered as
                // the last location.
                if (chosen is null || cancellationToken.IsCancellationRequested) { return null; }

                // Only the folder chosen for this request is remembered; the saved destination and
                // AskEachTime stay as they were.
                _settings.Update(s => s.LastAskedLocation = chosen);
                destination = chosen;
            }

            var options = ImportOptions.From(settings, destination, Strings.Get("UnknownValue"));
            return new ImportManager(options);
        });

    public WindowPlacement? SavedWindowPlacement => _settings.Current.MainWindowPlacement;

    public void SaveWindowPlacement(WindowPlacement placement) =>
        _settings.Update(s => s.MainWindowPlacement = placement);

    public bool IsTransferActive =>
        _service.ActiveSend?.Snapshot.IsActive is true
        || _service.ActiveReceive?.Snapshot.Phase is SessionPhase.Preparing or SessionPhase.Transferring;

    /// <summary>Cancels a running transfer. Called when quitting mid transfer so neither device keeps writing to the other.</summary>
    public async Task CancelTransfersAsync(TimeSpan timeout)
    {
        var active = CancelTransfers();
        // Waiting stops at the timeout even if some session has not finished, so quitting never
        // hangs on a stuck transfer.
        await Task.WhenAny(Task.WhenAll(active.Select(s => s.Completion)), Task.Delay(timeout));
    }

    /// <summary>Cancels the running transfers and blocks the calling thread until they end or the timeout passes.</summary>
    public void CancelTransfers(TimeSpan timeout)
    {
        Task.WaitAll([.. CancelTransfers().Select(s => s.Completion)], timeout);
    }

    private List<TransferSession> CancelTransfers()
    {
        // Only the sessions that exist are cancelled and waited on; none gives an empty list and
        // an immediate return.
        var active = new TransferSession?[] { _service.ActiveSend, _service.ActiveReceive }.OfType<TransferSession>().ToList();
        foreach (var session in active)
        {
            session.Cancel();
        }
        return active;
    }

    /// <summary>Shows what went wrong with an unreadable or undecodable file.</summary>
    public Task ShowFailedItemsAsync(IReadOnlyList<FailedItemRow> items) =>
        Interaction?.ShowFailedItemsAsync(items) ?? Task.CompletedTask;

    private void ReceiveEnded(SessionViewModel viewModel)
    {
        // Done keeps the panel, since the session stays until a new one replaces it; a failure keeps
        // it too so the reason can be read.
        var snapshot = viewModel.Session.Snapshot;
        RefreshSendAvailability();

        // A decline without a reason has nothing to read, so its panel goes.
        if (snapshot.Phase is SessionPhase.Denied && snapshot.DenialReason is null
            && ReferenceEquals(ReceiveSession, viewModel))
        {
            ReceiveSession = null;
            return;
        }

        if (snapshot.Phase is not SessionPhase.Completed) { return; }

        var kinds = SessionViewModel.KindsText(snapshot.ImageCount, snapshot.VideoCount);
        // The body falls back in order: the saved kinds, then a count of failures, then a note
        // that everything was already in the folder. For example, 0 images, 0 videos and 2
        // failures gives the failed format with 2.
        NotifyIfInBackground(
            Strings.Format("ReceivedFromFormat", snapshot.RemoteName),
            kinds.Length > 0 ? Strings.Format("SavedFormat", kinds)
                : snapshot.FailedCount > 0 ? Strings.Format("FailedFormat", snapshot.FailedCount)
                : Strings.Get("EverythingAlreadyInFolder"));

        // The folder is only opened when something was saved, so a transfer that skipped every
        // file does not open it.
        if (_settings.Current.OpenFolderWhenFinished && snapshot.SavedCount > 0
            && snapshot.SaveFolder is { } folder)
        {
            Shell.OpenFolder(folder);
        }
    }

    // -- Staging --------------------------------------------------------------------------

    /// <summary>Adds a selection of files and folders to the staged list, skipping files already there.</summary>
    public async Task StageAsync(IReadOnlyList<string> paths, bool dropped)
    {
        if (paths.Count == 0) { return; }

        var files = await Task.Run(() => FolderGatherer.Gather(paths));

        // Paths already staged are compared case-insensitively, as Windows paths are, so the same
        // file added twice with different casing is staged once.
        var known = new HashSet<string>(_staged.Select(f => f.Path), StringComparer.OrdinalIgnoreCase);
        _staged.AddRange(files.Where(f => !known.Contains(f.Path)));
        StagedCount = _staged.Count;
        OnPropertyChanged(nameof(StagedKindsText));
        OnPropertyChanged(nameof(StagedContainsFolder));

        // The notice depends on whether this selection gathered anything, not on whether anything
        // new was added. A selection that is all duplicates shows no notice.
        if (files.Count == 0)
        {
            await NoticeAsync(Strings.Get(dropped ? "NothingSendableDropped" : "NothingSendableAdded"));
        }
    }

    [RelayCommand]
    private async Task AddFilesAsync()
    {
        if (Interaction is null) { return; }
        var picked = await Interaction.ChooseFilesAsync();
        await StageAsync(picked, false);
    }

    [RelayCommand]
    private async Task AddFoldersAsync()
    {
        if (Interaction is null) { return; }
        var picked = await Interaction.ChooseFoldersAsync();
        await StageAsync(picked, false);
    }

    [RelayCommand]
    private void ClearStaged()
    {
        _staged.Clear();
        StagedCount = 0;

        // Copies made for earlier drops are deleted along with the list, since nothing refers to
        // them any more.
        foreach (var folder in _stagedCopyFolders) { TempFolders.Delete(folder); }
        _stagedCopyFolders.Clear();
    }

    /// <summary>Stages what was dropped on the area.</summary>
    public async Task StageDroppedAsync(IReadOnlyList<Windows.Storage.IStorageItem> items)
    {
        var resolved = await ResolveDropAsync(items);
        if (resolved is null) { return; }

        if (resolved.CopyFolder is not null) { _stagedCopyFolders.Add(resolved.CopyFolder); }
        await StageAsync(resolved.Paths, dropped: true);
    }

    /// <summary>
    /// Turns dropped items into plain paths off the UI thread, then tells the user whatever had to
    /// be left out. Null means there is nothing to send and the notice is the whole outcome.
    /// </summary>
    private async Task<DroppedItems.Result?> ResolveDropAsync(IReadOnlyList<Windows.Storage.IStorageItem> items)
    {
        if (items.Count == 0) { return null; }

        // Resolving can copy files, so sending is held back meanwhile. A flag that was already set
        // belongs to whoever set it, such as a planning send, which clears it itself.
        var wasPreparing = IsPreparingSend;
        IsPreparingSend = true;
        DroppedItems.Result resolved;
        try { resolved = await DroppedItems.ResolveAsync(items); }
        finally { if (!wasPreparing) { IsPreparingSend = false; } }

        // When the drop could not be copied for lack of space, nothing is staged even if some
        // paths resolved.
        if (resolved.NotEnoughSpace)
        {
            await NoticeAsync(Strings.Get("DroppedNoSpace"));
            return null;
        }
        if (resolved.Paths.Count == 0)
        {
            // Every input was something other than files or storage folders.
            if (resolved.FailedCount > 0) { await NotFilesDroppedAsync(); }
            return null;
        }

        if (resolved.FailedCount > 0)
        {
            // What was readable is still used; the notice says how much was left out.
            await NoticeAsync(Strings.Format("DroppedSomeNotReadFormat", resolved.FailedCount));
        }
        return resolved;
    }

    [RelayCommand]
    private async Task SendToDeviceAsync(DeviceViewModel device)
    {
        if (device is null) { return; }
        if (!device.Device.IsCompatible)
        {
            // A click on such a device is logged and explained rather than ignored.
            TransferLog.Info("ui", $"send to {device.Name} not possible: it speaks protocol v{device.Device.ProtocolVersion}");
            if (Interaction is not null)
            {
                await Interaction.ShowNoticeAsync(device.Name, Strings.Get("UpdateDeviceMessage"));
            }
            return;
        }
        if (!CanSend)
        {
            TransferLog.Info("ui", $"send to {device.Name} ignored: another transfer is running or being prepared");
            return;
        }
        if (_staged.Count == 0)
        {
            await NoticeAsync(Strings.Get("NothingToSendBody"));
            return;
        }

        // Structure is only kept when the setting is on and at least one staged file came from a
        // folder. Loose files are always sent flat.
        await SendAsync(_staged.ToArray(), KeepFolderStructure && StagedContainsFolder, device.Device, fromStaged: true);
    }

    /// <summary>
    /// Sends files dropped onto a device row, without going through the staged list. Clicking a
    /// device still sends what is staged there; dropping sends this.
    /// </summary>
    public async Task SendDroppedAsync(IReadOnlyList<Windows.Storage.IStorageItem> items, DeviceViewModel device)
    {
        // Here a device that cannot take the send, or a busy state, drops the items silently,
        // unlike a click, which explains why.
        if (!CanSend || items.Count == 0 || !device.Device.IsCompatible) { return; }

        var resolved = await ResolveDropAsync(items);
        if (resolved is null) { return; }

        var gathered = await Task.Run(() => FolderGatherer.Gather(resolved.Paths));
        if (gathered.Count == 0)
        {
            // What could be read contained nothing sendable; the copy made for it is not needed either.
            TempFolders.Delete(resolved.CopyFolder);
            await NoticeAsync(Strings.Get("NothingSendableDropped"));
            return;
        }

        // A dropped folder keeps its shape when the setting would do so on a click.
        var structured = _settings.Current.SendKeepFolderStructure && gathered.Any(f => f.AlbumPath is not null);
        await SendAsync(gathered, structured, device.Device, fromStaged: false, copyFolder: resolved.CopyFolder);
    }

    private async Task SendAsync(
        IReadOnlyList<GatheredFile> files, bool structured, DiscoveredDevice device, bool fromStaged,
        string? copyFolder = null)
    {
        var started = false;
        try { started = await StartSendAsync(files, structured, device, fromStaged); }
        finally
        {
            // The copy folder changes hands only when a session began; SendEnded deletes it then.
            // Otherwise, including when planning throws, it is deleted here so it is not left
            // behind.
            if (started) { _sendCopyFolder = copyFolder; }  // deleted when this send ends
            else { TempFolders.Delete(copyFolder); }
        }
    }

    /// <summary>Plans and starts one send; true when a session began.</summary>
    private async Task<bool> StartSendAsync(
        IReadOnlyList<GatheredFile> files, bool structured, DiscoveredDevice device, bool fromStaged)
    {
        // CanSend is checked again because the drop path awaited resolving and gathering after its
        // first check.
        if (!CanSend) { return false; }

        // Planning a large folder takes a moment, so it runs off the UI thread behind a busy flag.
        IsPreparingSend = true;
        // The service also holds the preparing flag, so a receive decision during planning can see
        // that a send is being prepared.
        _service.IsPreparingSend = true;
        IReadOnlyList<SendItem> items;
        try
        {
            items = await Task.Run(() =>
                SendPlanner.Plan(files, SendPlanner.IOSMajorVersion(device.Os)));
        }
        finally
        {
            IsPreparingSend = false;
            _service.IsPreparingSend = false;
        }
        TransferLog.Info("ui", $"planned {items.Count} items from {files.Count} files for {device.Name}");

        if (items.Count == 0)
        {
            await NoticeAsync(Strings.Get("NoneSendableToDevice"));
            return false;
        }

        // Planning awaited off the UI thread, so a receive may have started since CanSend was last
        // true.
        if (ReceiveSession?.IsActive is true)
        {
            // A receive can begin while the send is being planned.
            TransferLog.Info("ui", "send not started: a transfer is being received");
            return false;
        }
        // The service can still refuse with null when another session is already running.
        var session = _service.Send(items, structured: structured, device);
        if (session is null)
        {
            TransferLog.Info("ui", "send not started: another transfer is running");
            return false;
        }

        // This is set only after a session exists, so a refused send never clears the staged list
        // when some other send ends.
        _sendingStaged = fromStaged;

        var viewModel = new SessionViewModel(session, _dispatcher);
        viewModel.PropertyChanged += (_, _) => RefreshSendAvailability();
        SendSession = viewModel;
        RefreshSendAvailability();

        // The session is passed by its own view model, so SendEnded reads this send's snapshot
        // even if the panel has since been cleared.
        _ = session.Completion.ContinueWith(_ => OnUi(() => SendEnded(viewModel)),
            TaskScheduler.Default);
        return true;
    }

    [RelayCommand]
    private void CancelSend() => SendSession?.Session.Cancel();

    [RelayCommand]
    private void ClearSendOutcome()
    {
        // A send still running keeps the panel it is shown in.
        if (SendSession?.IsActive is true) { return; }
        SendSession = null;
        RefreshSendAvailability();

        // The device list shows again, so the search delay starts over.
        if (Mode is TransferMode.Send) { RestartSearchTimer(); }
    }

    private void SendEnded(SessionViewModel viewModel)
    {
        // Done keeps the panel until it is cleared, like the receive side; a failure keeps it
        // so the reason can be read.
        var snapshot = viewModel.Session.Snapshot;
        if (snapshot.Phase is SessionPhase.Completed)
        {
            // Only a finished send from the staged list clears it. A failed or cancelled one keeps
            // the files so they can be sent again.
            if (_sendingStaged) { ClearStaged(); }   // the list had already been given to a device

            NotifyIfInBackground(
                Strings.Format("SentToFormat", snapshot.RemoteName),
                SessionViewModel.KindsText(snapshot.ImageCount, snapshot.VideoCount));
        }
        _sendingStaged = false;
        // Runs for every outcome, so the drop copy is removed whether the send finished, failed or
        // was cancelled.
        TempFolders.Delete(_sendCopyFolder);
        _sendCopyFolder = null;
        RefreshSendAvailability();

        // Outside send mode, browsing only continued for this send.
        if (Mode is not TransferMode.Send) { _service.StopBrowsing(); }
    }

    // -- Discovered devices ---------------------------------------------------------------

    private void SyncDevices()
    {
        // Legacy peers are listed after discovered devices, and duplicate names are dropped so
        // each name gets one row.
        var all = _discovered.Concat(_legacyPeerNames.Distinct().Select(DeviceViewModel.LegacyPeer)).ToList();

        // Removal walks backwards so that RemoveAt does not shift the rows still to be checked.
        for (var i = Devices.Count - 1; i >= 0; i--)
        {
            if (all.All(d => d.DeviceId != Devices[i].DeviceId)) { Devices.RemoveAt(i); }
        }

        for (var i = 0; i < all.Count; i++)
        {
            var device = all[i];
            var existing = Devices.FirstOrDefault(d => d.DeviceId == device.DeviceId);
            if (existing is null)
            {
                // The index is clamped because rows further down the list may not exist yet; later
                // passes move each row into place.
                Devices.Insert(Math.Min(i, Devices.Count), new DeviceViewModel(device) { IsEnabled = CanSend });
            }
            else
            {
                existing.Device = device; // re-resolution changes the endpoint
                var current = Devices.IndexOf(existing);
                // Existing rows are moved rather than replaced, so the list view keeps its items
                // and their enabled state.
                if (current != i && i < Devices.Count) { Devices.Move(current, i); }
            }
        }

        DeviceCount = Devices.Count;
    }

    private void RefreshSendAvailability()
    {
        OnPropertyChanged(nameof(CanSend));
        OnPropertyChanged(nameof(ShowSendingPaused));
        OnPropertyChanged(nameof(ShowSelectDeviceHint));
        // The enabled state is copied into every row because each row binds its own flag, not
        // CanSend.
        foreach (var device in Devices) { device.IsEnabled = CanSend; }
    }

    // -- Updates --------------------------------------------------------------------------

    private static readonly System.Net.Http.HttpClient UpdateHttp = new() { Timeout = TimeSpan.FromSeconds(15) };

    [ObservableProperty, NotifyPropertyChangedFor(nameof(HasUpdate), nameof(UpdateTitle), nameof(UpdateMessage),
        nameof(UpdateIsOptional))]
    public partial AvailableUpdate? AvailableUpdate { get; set; }

    public bool HasUpdate => AvailableUpdate is not null;
    public bool UpdateIsOptional => AvailableUpdate?.IsRequired == false;
    public string UpdateTitle => AvailableUpdate is { } u ? Strings.Format("UpdateAvailableFormat", u.Version) : "";
    public string UpdateMessage => AvailableUpdate?.IsRequired == true
        ? Strings.Get("UpdateRequired") : AvailableUpdate?.Notice ?? "";

    private async Task CheckForUpdatesAsync()
    {
        // A missing assembly version is reported as 0.0.0.0.
        var version = typeof(MainViewModel).Assembly.GetName().Version ?? new Version(0, 0, 0, 0);
        var current = $"{version.Major}.{version.Minor}.{Math.Max(version.Build, 0)}.{Math.Max(version.Revision, 0)}";
        var languages = Strings.PreferredLanguages();

        while (true)
        {
            try
            {
                var update = await UpdateCheck.CheckAsync(
                    UpdateHttp, current, _settings.Current.SkippedUpdateVersion, languages);
                if (update is not null)
                {
                    TransferLog.Info("update", $"{update.Version} available{(update.IsRequired ? " (required)" : "")}");
                }
                // A null result is also applied, so a banner goes away once a later check finds no
                // update.
                OnUi(() => AvailableUpdate = update);
            }
            catch (Exception ex) { TransferLog.Error("update", $"check failed: {ex.Message}"); }

            await Task.Delay(TimeSpan.FromHours(24));
        }
    }

    [RelayCommand]
    private void DownloadUpdate()
    {
        if (AvailableUpdate is { } update) { Shell.Open(update.DownloadUrl.AbsoluteUri); }
    }

    /// <summary>The optional banner goes away and the next launch does not offer it. A required update never comes away.</summary>
    public void SkipUpdate()
    {
        // Only an optional update can be skipped; a required one, or no update at all, leaves
        // everything as it is.
        if (AvailableUpdate is not { IsRequired: false } update) { return; }

        _settings.Update(s => s.SkippedUpdateVersion = update.Version);
        AvailableUpdate = null;
    }

    private Task NoticeAsync(string message) =>
        Interaction?.ShowNoticeAsync(Strings.Get("NothingToSendTitle"), message) ?? Task.CompletedTask;

    public Task NotFilesDroppedAsync() =>
        NoticeAsync(Strings.Get("DroppedNotFiles"));

    // -- Main thread plumbing -------------------------------------------------------------

    private void NotifyIfInBackground(string title, string body)
    {
        if (Interaction?.IsInForeground is true || !_settings.Current.NotifyWhenFinished) { return; }
        Notifications.Show(title, body);
    }

    private void OnUi(Action action)
    {
        // On the UI thread the action runs at once, so callers that are already on it see the
        // change before returning.
        if (_dispatcher.HasThreadAccess) { action(); return; }
        // A false result from TryEnqueue, such as when the dispatcher has shut down, drops the
        // action silently.
        _dispatcher.TryEnqueue(() => action());
    }

    private Task<T> OnUiAsync<T>(Func<Task<T>> action)
    {
        // Continuations run asynchronously so that awaiting code in Core does not continue inline
        // on the UI thread.
        var completion = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);

        if (!_dispatcher.TryEnqueue(async () =>
        {
            try { completion.TrySetResult(await action()); }
            catch (Exception ex) { TransferLog.Error("ui", $"UI request failed: {ex.Message}"); completion.TrySetException(ex); }
        }))
        {
            // If the dispatcher will not take the work, the caller gets a cancelled task instead
            // of one that never completes.
            completion.TrySetCanceled();
        }

        return completion.Task;
    }
}
