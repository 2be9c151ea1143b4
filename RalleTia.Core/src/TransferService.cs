/*
 * Coordinates the device's transfer roles: a listener plus advertisement for incoming connections,
 * peer browsing, an optional legacy-peer watcher, and at most one sender or receiver session at a
 * time. A single lock guards the listener state, the session slots and the browsing flag, while
 * disposal, cancellation and events run outside it. Each listening attempt carries its own
 * CancellationTokenSource and commits state only while that source is still the current one, so a
 * stop or a newer start overrides it. Sessions free their slot from a continuation on their
 * Completion task and then raise ActivityChanged.
 */
using System.Net.Sockets;
using RalleTia.Core.Diagnostics;
using RalleTia.Core.Identity;
using RalleTia.Core.Net;
using RalleTia.Core.Protocol;
using RalleTia.Core.Sessions;
using RalleTia.Core.Send;

namespace RalleTia.Core;

/// <summary>
/// Owns the local service role: the listener, the advertisement and browsing, and the
/// transfer sessions.
/// </summary>
public sealed class TransferService : IDisposable
{
    private const string Log = "transfer.service";

    private readonly LocalIdentity _identity;
    private readonly TrustStore _trustStore;
    private readonly IReceiverHost _host;
    private readonly Func<IServiceAdvertiser> _makeAdvertiser;

    /// <summary>
    /// Init-only factory so listener creation can be substituted; defaults to
    /// TransferListener.Start.
    /// </summary>
    internal Func<TransferListener> StartListener { get; init; } = TransferListener.Start;
    /// <summary>
    /// Guards _listening, _listener, _advertiser, IsListening, ListenerError, both session slots
    /// and _browsing.
    /// </summary>
    private readonly Lock _lock = new();
    /// <summary>
    /// Copied into each ReceiverSession when it is created, so a change affects only later
    /// receives.
    /// </summary>
    public string CouldNotSaveText { get; set; } =
        "Could not save the file.";
    private IServiceAdvertiser? _advertiser;
    private readonly IServiceBrowser _browser;
    private readonly ILegacyPeerWatcher? _legacyPeers;
    private readonly TimeProvider _time;

    private TransferListener? _listener;

    /// <summary>
    /// Marks the start attempt currently in charge; attempts compare their own source against this
    /// by reference, and null means stopped.
    /// </summary>
    private CancellationTokenSource? _listening;

    /// <summary>
    /// OnAccepted and Send each fill a slot only when both are null, so at most one of these two is
    /// set.
    /// </summary>
    private ReceiverSession? _activeReceive;
    private SenderSession? _activeSend;
    private bool _browsing;

    public TransferService(LocalIdentity identity, TrustStore trustStore, IReceiverHost host,
        Func<IServiceAdvertiser> makeAdvertiser, IServiceBrowser browser,
        ILegacyPeerWatcher? legacyPeers = null, TimeProvider? time = null)
    {
        _identity = identity;
        _trustStore = trustStore;
        _host = host;
        _makeAdvertiser = makeAdvertiser;
        _browser = browser;
        _legacyPeers = legacyPeers;
        _time = time ?? TimeProvider.System;
        // Devices is updated before the event is forwarded, so handlers reading Devices already
        // see the new list.
        _browser.DevicesChanged += (_, devices) =>
        {
            Devices = devices;
            DevicesChanged?.Invoke(this, devices);
        };
        // Without a watcher, LegacyPeerNames stays empty and LegacyPeersChanged never fires.
        if (_legacyPeers is not null)
        {
            _legacyPeers.PeersChanged += (_, names) =>
            {
                LegacyPeerNames = names;
                LegacyPeersChanged?.Invoke(this, names);
            };
        }
    }

    public LocalIdentity Identity => _identity;

    public TrustStore TrustStore => _trustStore;

    /// <summary>While true, incoming receives are denied so an outgoing transfer can't open the listener.</summary>
    public bool IsPreparingSend { get; set; }
    public bool IsListening { get; private set; }

    /// <summary>Why the last start attempt failed, or null.</summary>
    public string? ListenerError { get; private set; }

    public event EventHandler? ListeningChanged;

    /// <summary>
    /// Starts listening and advertising. Serialized so two overlapping starts cannot both open a
    /// listener, and cancellable so <see cref="StopListening"/> during the awaits below disposes
    /// the registration instead of orphaning it.
    /// </summary>
    public async Task StartListeningAsync()
    {
        // Tears down any previous listener and cancels any attempt still in progress before this
        // one takes over _listening.
        StopListening();
        var attempt = new CancellationTokenSource();
        lock (_lock)
        {
            _listening = attempt;
            ListenerError = null;
        }

        TransferListener? listener = null;
        IServiceAdvertiser? advertiser = null;
        try
        {
            // Both are built outside the lock; if a stop lands meanwhile, the reference check
            // below throws and the catch disposes them.
            listener = StartListener();
            advertiser = _makeAdvertiser();
            lock (_lock)
            {
                if (!ReferenceEquals(_listening, attempt))
                { // a stop or a newer start won while building: dispose and bow out
                    throw new OperationCanceledException(attempt.Token);
                }

                _listener = listener;
                _advertiser = advertiser;
            }

            var accepting = listener;
            // The accept loop is not awaited, so this method finishes once registration does.
            _ = Task.Run(() => accepting.AcceptLoopAsync(OnAccepted), CancellationToken.None);
            TransferLog.Info(Log, $"listening on port {listener.Port}");
            // attempt.Token lets StopListening abort a registration still in flight.
            await advertiser.RegisterAsync(_identity.Name, listener.Port,
                DiscoveryRecords.Txt(_identity), attempt.Token).ConfigureAwait(false);

            // Checked again after the await because a stop or newer start may have replaced this
            // attempt during registration.
            lock (_lock)
            {
                if (!ReferenceEquals(_listening, attempt))
                {
                    throw new OperationCanceledException(attempt.Token);
                }

                IsListening = true;
            }
        }
        catch (Exception ex)
        {
            // A cancellation passes a null error, so ListenerError keeps its value and a
            // deliberate stop is not recorded as a failure.
            var cancelled = ex is OperationCanceledException;
            if (StopListening(attempt, cancelled ? null : ex.Message))
            { // only the attempt still in charge records the failure, so a stop is not reported as one
                TransferLog.Error(Log, $"cannot receive: {ex.Message}");
            }
            else
            {
                TransferLog.Info(Log, $"start taken over by a newer one or a stop: {ex.Message}");
            }

            // Cleans up what this attempt built, including objects that never reached the fields.
            listener?.Dispose();
            DisposeAdvertiser(advertiser);
        }

        // Raised after success and after failure alike, outside the lock.
        ListeningChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>Stops listening, advertising and any open server receives.</summary>
    public void StopListening() => StopListening(null, null);

    /// <summary>
    /// With a null attempt, the stop is unconditional. Otherwise it returns false and changes
    /// nothing when _listening no longer holds that attempt. For example, start A is replaced by
    /// start B, then A fails: A gets false and B's listener stays up.
    /// </summary>
    private bool StopListening(CancellationTokenSource? attempt, string? error)
    {
        CancellationTokenSource? listening;
        TransferListener? listener;
        IServiceAdvertiser? advertiser;
        lock (_lock)
        {
            if (attempt is not null && !ReferenceEquals(_listening, attempt))
            {
                return false;
            }

            listening = _listening;
            listener = _listener;
            advertiser = _advertiser;

            _listening = null;
            _listener = null;
            _advertiser = null;
            IsListening = false;
            if (error is not null)
            {
                ListenerError = error;
            }
        }

        // Cancel and dispose run after the lock is released, so their callbacks never execute
        // while it is held.
        listening?.Cancel(); // its registration is disposed by whichever await observes the cancellation
        DisposeAdvertiser(advertiser);
        listener?.Dispose();
        return true;
    }

    /// <summary>
    /// Logs and swallows advertiser disposal errors so the teardown still reaches the listener.
    /// </summary>
    private static void DisposeAdvertiser(IServiceAdvertiser? advertiser)
    {
        try
        {
            advertiser?.Dispose();
        }
        catch (Exception ex)
        {
            TransferLog.Error(Log, $"unregister: {ex.Message}");
        }
    }

    public ReceiverSession? ActiveReceive
    {
        get
        {
            lock (_lock)
            {
                return _activeReceive;
            }
        }
    }

    /// <summary>Accept loop callback. At most one session, sending or receiving, at a time.</summary>
    private void OnAccepted(Socket socket)
    {
        StreamTransferConnection connection;
        try
        {
            // If the socket cannot be wrapped, it is dropped without a reply.
            connection = StreamTransferConnection.FromAccepted(socket);
        }
        catch (Exception ex) when (ex is SocketException or ObjectDisposedException or IOException)
        {
            socket.Dispose();
            return;
        }

        ReceiverSession? session = null;
        lock (_lock)
        {
            // Busy when any session exists or a send is being prepared.
            if (_activeReceive is null && _activeSend is null && !IsPreparingSend)
            {
                session = new ReceiverSession(connection, _identity, _trustStore, _host,
                    time: _time, couldNotSaveText: CouldNotSaveText);
                _activeReceive = session;
            }
        }

        if (session is null)
        {
            TransferLog.Info(Log, $"denying {connection.RemoteDescription}: busy");
            // The deny goes out at once, and the close follows on a background task after
            // TransferTimeouts.CloseGrace on the injected clock.
            connection.Send(new DenyMessage { Reason = DenyReason.Busy });
            _ = Task.Run(async () =>
            {
                await Task.Delay(TransferTimeouts.CloseGrace, _time).ConfigureAwait(false);
                connection.Close();
            }, CancellationToken.None);
            return;
        }

        // Covers every exit: the prompt's timeout, peer gone, or a completed transfer.
        session.Completion.ContinueWith(_ =>
        {
            lock (_lock)
            {
                // Clears the slot only if it still holds this session.
                if (ReferenceEquals(_activeReceive, session))
                {
                    _activeReceive = null;
                }
            }

            ActivityChanged?.Invoke(this, EventArgs.Empty);
        }, TaskScheduler.Default);
        // The continuation is attached before Start, so even a session that finishes immediately
        // frees its slot.
        session.Start();
        ActivityChanged?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler? ActivityChanged;

    public SenderSession? ActiveSend
    {
        get
        {
            lock (_lock)
            {
                return _activeSend;
            }
        }
    }

    public bool IsSending => ActiveSend is not null;
    /// <summary>
    /// Returns null for an empty item list or when either slot is taken. Unlike incoming receives,
    /// it does not check IsPreparingSend.
    /// </summary>
    public SenderSession? Send(IReadOnlyList<SendItem> items, bool structured, DiscoveredDevice device)
    {
        if (items.Count == 0)
        {
            return null;
        }

        SenderSession session;
        lock (_lock)
        {
            if (_activeSend is not null || _activeReceive is not null)
            {
                // Callers disable send actions during a session; reaching here means a race or a
                // caller bug, and reporting "sent" in both cases would misreport.
                return null;
            }

            session = new SenderSession(_identity, items, structured, device, time: _time);
            _activeSend = session;
        }

        session.Completion.ContinueWith(_ =>
        {
            lock (_lock)
            {
                if (ReferenceEquals(_activeSend, session))
                {
                    _activeSend = null;
                }
            }

            ActivityChanged?.Invoke(this, EventArgs.Empty);
        }, TaskScheduler.Default);
        session.Start();
        ActivityChanged?.Invoke(this, EventArgs.Empty);
        return session;
    }

    /// <summary>Raised with the latest browse result from the browser's callbacks.</summary>
    public event EventHandler<IReadOnlyList<DiscoveredDevice>>? DevicesChanged;

    /// <summary>The devices the browser last reported; empty until the first report.</summary>
    public IReadOnlyList<DiscoveredDevice> Devices { get; private set; } = [];

    /// <summary>
    /// The _browsing flag makes repeated calls no-ops.
    /// </summary>
    public void StartBrowsing()
    {
        lock (_lock)
        {
            if (_browsing)
            {
                return;
            }

            _browsing = true;
        }

        try
        {
            // On a missing native library, _browsing stays true, so later StartBrowsing calls skip
            // until StopBrowsing resets it.
            _browser.Start(_identity.DeviceId);
        }
        catch (Exception ex) when (ex is DllNotFoundException or EntryPointNotFoundException)
        {
            TransferLog.Error(Log, $"browsing unavailable: {ex.Message}");
        }
    }

    public void StopBrowsing()
    {
        lock (_lock)
        {
            if (!_browsing)
            {
                return;
            }

            _browsing = false;
        }

        // Called after the flag is cleared and outside the lock.
        _browser.Stop();
    }

    public event EventHandler<IReadOnlyList<string>>? LegacyPeersChanged;

    /// <summary>Names of legacy peers the watcher last reported.</summary>
    public IReadOnlyList<string> LegacyPeerNames { get; private set; } = [];

    public void StartWatchingLegacyPeers()
    {
        try
        {
            // No-op without a watcher; missing native libraries are logged rather than thrown.
            _legacyPeers?.Start();
        }
        catch (Exception ex) when (ex is DllNotFoundException or EntryPointNotFoundException)
        {
            TransferLog.Error(Log, $"legacy peer watching unavailable: {ex.Message}");
        }
    }

    /// <summary>
    /// Discovery and the listener are stopped before the active sessions are cancelled, then the
    /// browser and the watcher are disposed.
    /// </summary>
    public void Dispose()
    {
        StopBrowsing();
        StopListening();
        ActiveSend?.Cancel();
        ActiveReceive?.Cancel();
        _browser.Dispose();
        _legacyPeers?.Dispose();
    }
}
