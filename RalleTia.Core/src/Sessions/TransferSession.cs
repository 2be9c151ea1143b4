using System.Threading.Channels;
using RalleTia.Core.Diagnostics;
using RalleTia.Core.Net;
using RalleTia.Core.Protocol;

namespace RalleTia.Core.Sessions;

/// <summary>
/// The brain both transfer directions share. It owns the socket, a strictly
/// serial loop over incoming events, the single deadline, the single
/// completion decision, and closure. Phase handling lives in the two derived
/// sessions; everything here is the part that used to be duplicated per
/// direction and drifted until the two stopped behaving alike (the old
/// transmit session could end in a terminal phase with its watchdog still
/// armed).
///
/// Invariants: the transport (TCP) is
/// touched only by the read loop and closure; every state change and every
/// Changed signal happen on the loop; a session leaves the active phases
/// through Finish (apply an outcome) or a failure that is first told to the
/// peer (Violation, TimedOut), and every path ends in End, which is allowed
/// exactly once. Terminal phases are absorbing.
/// </summary>
public abstract class TransferSession
{
    /// <summary>
    /// Cap on received payload bytes read ahead of the loop: thirty-two
    /// maximum-size frames. It lives here because the value is the
    /// session's policy (the connection keeps only the frame-length bound it
    /// needs before a payload exists to measure). Progress messages are the
    /// only ones that may be lost under this cap.
    /// </summary>
    const long MaxBytesInFlight = 16 * 1024 * 1024;
    /// <summary>
    /// This caps how many frames can be read but not yet consumed, independently of their byte
    /// total.
    /// </summary>
    const int MaxFramesInFlight = 64;

    long _bytesInFlight;

    readonly Channel<SessionEvent> _events =
        Channel.CreateUnbounded<SessionEvent>(new UnboundedChannelOptions { SingleReader = true });
    readonly SemaphoreSlim _frameCredits = new(MaxFramesInFlight, MaxFramesInFlight);
    readonly SemaphoreSlim _bytesDrained = new(0);
    readonly CancellationTokenSource _lifetime = new();
    readonly TaskCompletionSource _completion =
        new(TaskCreationOptions.RunContinuationsAsynchronously);
    readonly string _logCategory;
    SessionSnapshot _snapshot;
    /// <summary>
    /// Starting at -1 means any clamped progress in [0, 1] differs by at least 0.005, so the first
    /// progress update is always published.
    /// </summary>
    double _publishedProgress = -1;
    long _publishedAt;
    ITimer? _deadline;
    int _deadlineGeneration;
    TimeSpan _deadlineLimit;
    bool _over;
    bool _ended;

    /// <summary>Opaque session identity in status output, never a key.</summary>
    public Guid Id { get; } = Guid.NewGuid();
    public SessionSnapshot Snapshot => Volatile.Read(ref _snapshot);
    public event EventHandler<SessionSnapshot>? Changed;

    /// <summary>
    /// Done when the session has closed its connection and nothing else will
    /// happen. The CLI and the tests wait on this; the app ignores it.
    /// </summary>
    public Task Completion => _completion.Task;

    protected string SessionId { get; set; } = "";
    protected TimeProvider Time { get; }
    protected ITransferConnection? Connection { get; private set; }
    protected bool IsOver => _over;

    protected TransferSession(SessionSnapshot initial, TimeProvider time, string logCategory)
    {
        _snapshot = initial;
        Time = time;
        _logCategory = logCategory;
    }

    /// <summary>
    /// External intent (the user's cancel): ask the loop to stop. Never closes the socket itself -
    /// the loop does, so the peer always sees an ordinary cancel path.
    /// </summary>
    public void Cancel() => Post(new CancelRequested());

    /// <summary>Derived sessions call this once their connection is attached.</summary>
    protected void StartLoop() => _ = Task.Run(LoopAsync);

    async Task LoopAsync()
    {
        try
        {
            await foreach (var e in _events.Reader.ReadAllAsync().ConfigureAwait(false))
            {
                try { await HandleAsync(e).ConfigureAwait(false); }
                catch (Exception ex)
                {
                    // A bug here must end the session rather than the
                    // process: the old receive pump could die silently and
                    // leave its listener unreachable.
                    TransferLog.Error(_logCategory, $"handling {e.GetType().Name} failed: {ex}");
                    Fail(FailureKind.Other, ex.Message);
                    EnterOver();
                    CloseNow();
                }
                // After End nothing more may be handled. Events still queued are drained in the
                // finally block below.
                if (_ended) break;
            }
        }
        finally
        {
            // Completing the writer first makes every later Post fail, so late events go to
            // OnDropped instead of sitting in a dead queue.
            _events.Writer.TryComplete();
            // Queued chunks still own pooled buffers and are released here. Other leftover events
            // hold nothing.
            while (_events.Reader.TryRead(out var leftover))
                if (leftover is ChunkReceived c) c.Frame.Dispose();
            // Completion must fire regardless of how the stream ended: a
            // dropped session is still a finished one.
            _completion.TrySetResult();
        }
    }

    /// <summary>
    /// Producers are the read loop and, rarely, other threads. An unbounded
    /// append only fails once the loop has finished; a refused chunk still
    /// returns its buffer, anything else goes to OnDropped.
    /// </summary>
    protected void Post(SessionEvent e)
    {
        if (_events.Writer.TryWrite(e)) return;
        // A refused chunk would otherwise keep its buffer forever. OnDropped is meant for events
        // that hold nothing to release.
        if (e is ChunkReceived c)
        {
            c.Frame.Dispose();
            return;
        }
        OnDropped(e);
    }

    protected virtual void OnDropped(SessionEvent e) { }

    async ValueTask HandleAsync(SessionEvent e)
    {
        switch (e)
        {
            case ControlReceived cr:
            {
                var message = cr.Message;
                // After the session is over, incoming control messages are ignored, so a late peer
                // message cannot change the outcome.
                if (_over) return;
                switch (message)
                {
                    case CancelMessage:
                        TransferLog.Info(_logCategory, "peer cancelled");
                        if (Snapshot.IsActive)
                            Update(s => s with { Phase = SessionPhase.Cancelled });
                        EnterOver();
                        CloseNow();
                        return;
                    case ErrorMessage err:
                        TransferLog.Error(_logCategory, $"peer error: {err.Message}");
                        // The terminal phase is written only while the session is still active. A
                        // peer error after an outcome leaves that outcome alone.
                        if (Snapshot.IsActive)
                            Update(s => s with { Phase = SessionPhase.Failed,
                                Failure = FailureKind.PeerError, FailureDetail = err.Message });
                        EnterOver();
                        CloseNow();
                        return;
                    case UnknownControlMessage u:
                        // Forward compatibility.
                        TransferLog.Debug(_logCategory, $"ignoring unknown control type: {u.Type}");
                        return;
                    default:
                        await OnControlAsync(message).ConfigureAwait(false);
                        return;
                }
            }
            case ChunkReceived cr:
                // A chunk arriving after the end must still give back its buffer, or the byte
                // accounting never drains.
                if (_over) { cr.Frame.Dispose(); return; }
                OnChunk(cr.Frame);
                return;
            case ProtocolErrorDetected p:
                if (!_over) Violation(p.Reason);
                return;
            case DeadlineExpired d:
                // Only the current arming counts. A timer that fired just before it was disposed
                // still posts, and here it carries an old generation.
                if (_over || d.Generation != _deadlineGeneration) return;
                OnDeadline();
                return;
            case CancelRequested:
                OnCancelRequested();
                return;
            case CloseRequested:
                CloseNow();
                return;
            case ConnectionEnded ce:
                if (ce.Error is not null)
                    TransferLog.Info(_logCategory, $"connection ended: {ce.Error.Message}");
                OnConnectionEnded(ce.Error);
                End();
                return;
            default:
                await OnEventAsync(e).ConfigureAwait(false);
                return;
        }
    }

    /// <summary>
    /// Control messages of the active phases. The base handles the protocol
    /// housekeeping (cancel, error, unknown kinds); everything
    /// direction-specific is the derived class's.
    /// </summary>
    protected abstract ValueTask OnControlAsync(ControlMessage message);

    protected virtual void OnChunk(Frame frame)
    {
        frame.Dispose();
        Violation("file bytes outside an item");
    }

    /// <summary>
    /// Loop events the base does not interpret itself (for example the
    /// receiver's finalize verdict). Defaults to nothing.
    /// </summary>
    protected virtual ValueTask OnEventAsync(SessionEvent e) => ValueTask.CompletedTask;

    protected virtual void OnCancelRequested()
    {
        // Repeated or late cancel requests do nothing once the session is inactive or over.
        if (!Snapshot.IsActive || _over) return;
        TransferLog.Info(_logCategory, "cancelled by the user");
        Send(new CancelMessage { SessionId = SessionId });
        Update(s => s with { Phase = SessionPhase.Cancelled });
        EnterOver();
        // Give the cancel message a moment to go out before the socket drops.
        CloseSoon();
    }

    protected virtual void OnConnectionEnded(Exception? error)
    {
        if (Snapshot.IsActive)
            Update(s => s with { Phase = SessionPhase.Failed, Failure = FailureKind.ConnectionLost });
    }

    protected virtual void OnEnded() { }

    protected void Attach(ITransferConnection connection)
    {
        Connection = connection;
        _ = Task.Run(() => ReadLoopAsync(connection));
    }

    /// <summary>
    /// Reads frames and turns them into events. Control frames must decode
    /// here (unknown kinds still reach the loop, which ignores them);
    /// undecodable ones are protocol violations either way.
    /// </summary>
    async Task ReadLoopAsync(ITransferConnection connection)
    {
        var token = _lifetime.Token;
        try
        {
            for (;;)
            {
                await _frameCredits.WaitAsync(token).ConfigureAwait(false);
                // Back-pressure is on bytes, not frame count: if
                // the loop has not caught up, stop reading and let TCP hold
                // the peer. The intake reopens when the accounting drops
                // back under the cap.
                while (Interlocked.Read(ref _bytesInFlight) > MaxBytesInFlight)
                    await _bytesDrained.WaitAsync(token).ConfigureAwait(false);
                // The callback captures this local by reference and runs only when the loop has
                // finished with the frame, after the assignment below has set the real length. The frame
                // credit taken above is handed back there, in Consumed, not here.
                var length = 0;
                Frame? frame;
                try
                {
                    frame = await connection.ReadFrameAsync(
                        token, () => Consumed(length)).ConfigureAwait(false);
                }
                catch
                {
                    // No frame exists, so Consumed will never run for this credit. It has to be
                    // returned here, or the reader would lose one of its 64 slots each time.
                    _frameCredits.Release();
                    throw;
                }
                if (frame is null)
                {
                    // This is a clean end of stream with no frame to consume, so the credit goes
                    // back before the loop is told the connection ended.
                    _frameCredits.Release();
                    Post(new ConnectionEnded(null));
                    return;
                }
                length = frame.Length;
                // Bytes are counted only after a frame has arrived, so the check above can be
                // passed just under the cap and then overshoot it by one frame. The 16 MiB cap is
                // a threshold for pausing, not a hard ceiling.
                Interlocked.Add(ref _bytesInFlight, length);
                if (frame.Type != FrameType.Control)
                {
                    Post(new ChunkReceived(frame));
                    continue;
                }
                ControlMessage message;
                try { message = ControlCodec.Decode(frame.Payload); }
                catch (ProtocolViolationException ex)
                {
                    Post(new ProtocolErrorDetected(ex.Message));
                    continue;
                }
                finally { frame.Dispose(); }
                Post(new ControlReceived(message));
            }
        }
        catch (FramingException ex)
        {
            Post(new ProtocolErrorDetected(ex.Message));
        }
        catch (Exception ex)
        {
            // Cancellation comes from _lifetime in End, so it counts as an ordinary close and
            // carries no error. Any other exception is reported as the cause.
            Post(new ConnectionEnded(ex is OperationCanceledException ? null : ex));
        }
    }

    /// <summary>Runs when the loop finishes with a chunk: its bytes are spent.</summary>
    void Consumed(int length)
    {
        _frameCredits.Release();
        var total = Interlocked.Add(ref _bytesInFlight, -length);
        // Reopen the intake only on the crossing back down, exactly once.
        if (total <= MaxBytesInFlight && total + length > MaxBytesInFlight)
            _bytesDrained.Release();
    }

    /// <summary>
    /// Send from the loop only (the socket's one-sender rule). A dead socket
    /// is observed by the read loop as its own ended connection.
    /// </summary>
    protected void Send(ControlMessage message)
    {
        // Before a connection is attached, sending is a no-op.
        if (Connection is null) return;
        try { Connection.Send(message); }
        catch (Exception ex) when (ex is IOException or ObjectDisposedException or InvalidOperationException)
        {
            TransferLog.Error(_logCategory, $"send {message.Type} failed: {ex.Message}");
        }
    }

    protected void CloseSoon(TimeSpan? delay = null)
    {
        var grace = delay ?? TransferTimeouts.CloseGrace;
        _ = Task.Run(async () =>
        {
            // The close request is posted even if the delay is cancelled or throws, so a scheduled
            // close always reaches the loop.
            try { await Task.Delay(grace, Time).ConfigureAwait(false); }
            finally { Post(new CloseRequested()); }
        });
    }

    protected void CloseNow()
    {
        var connection = Connection;
        if (connection is not null)
        {
            connection.Close();
            // Closing only schedules the ending. End then runs on the loop in event order, and a
            // second ConnectionEnded from the read loop is absorbed by the once-only guard in End.
            Post(new ConnectionEnded(null));
            return;
        }
        // With no connection there is no read loop to report an end, so the session ends directly.
        End();
    }

    void End()
    {
        // End may be reached more than once, through CloseNow and through the read loop's own
        // ConnectionEnded. Only the first call does anything.
        if (_ended) return;
        _ended = true;
        _over = true;
        DisarmDeadline();
        // This wakes the read loop out of its credit, byte and frame waits, so the reader stops
        // with the session.
        _lifetime.Cancel();
        try { OnEnded(); }
        catch (Exception ex) { TransferLog.Error(_logCategory, $"cleanup failed: {ex.Message}"); }
        Connection?.Close();
        var snapshot = Snapshot;
        TransferLog.Info(_logCategory,
            $"session ended: {snapshot.Phase} {snapshot.Failure} {snapshot.DenialReason} " +
            $"saved={snapshot.SavedCount} skipped={snapshot.SkippedCount} failed={snapshot.FailedCount}");
        Changed?.Invoke(this, snapshot);
    }

    /// <summary>
    /// Arms (or, with null, disarms) a monotonic watchdog that posts
    /// DeadlineExpired carrying its generation. Arming stales every earlier
    /// watchdog: a DeadlineExpired from a previous arming carries an old
    /// generation and is ignored, so only the latest armed deadline can
    /// affect the session.
    /// </summary>
    protected void ArmDeadline(TimeSpan? limit)
    {
        DisarmDeadline();
        // Once the session is over, arming does nothing. A deadline can then never fire into a
        // finished session.
        if (limit is not { } span || _over) return;
        // DisarmDeadline has already bumped the generation, so this captured value belongs to this
        // arming alone. A later arm or disarm makes it stale.
        var generation = _deadlineGeneration;
        _deadlineLimit = span;
        _deadline = Time.CreateTimer(_ => Post(new DeadlineExpired(generation)),
            null, span, Timeout.InfiniteTimeSpan);
    }

    /// <summary>
    /// Restarts the armed deadline from now without bumping its generation:
    /// the hold-alive refresh, which must neither stale the watchdog nor have
    /// to know the limit - the session keeps it.
    /// </summary>
    protected void RefreshDeadline() => _deadline?.Change(_deadlineLimit, Timeout.InfiniteTimeSpan);

    void DisarmDeadline()
    {
        _deadlineGeneration++;
        _deadline?.Dispose();
        _deadline = null;
    }

    /// <summary>Write-side backstop: the loop owns the change.</summary>
    protected void Update(Func<SessionSnapshot, SessionSnapshot> change)
    {
        var next = change(Snapshot);
        Volatile.Write(ref _snapshot, next);
        // A full update also resets the progress coalescing baseline, so the next progress call
        // measures from this publish.
        _publishedProgress = next.Progress;
        _publishedAt = Time.GetTimestamp();
        Changed?.Invoke(this, next);
    }

    /// <summary>
    /// Progress mutation coalesced to at most one Changed per half a percent
    /// or 50 ms. The snapshot is still updated every call so observers that
    /// read it themselves never miss a value.
    /// </summary>
    protected void UpdateProgress(double progress)
    {
        // Out-of-range input is pinned. For example, 1.2 becomes 1.0 and -0.1 becomes 0.0.
        var next = Snapshot with { Progress = Math.Clamp(progress, 0.0, 1.0) };
        Volatile.Write(ref _snapshot, next);
        // For example, if 0.400 was last published, 0.404 is only stored until 50 ms pass, while
        // 0.405 is published at once.
        if (Math.Abs(next.Progress - _publishedProgress) >= 0.005 ||
            Time.GetElapsedTime(_publishedAt) >= TimeSpan.FromMilliseconds(50))
        {
            _publishedProgress = next.Progress;
            _publishedAt = Time.GetTimestamp();
            Changed?.Invoke(this, next);
        }
    }

    /// <summary>
    /// A failing way out of the active phases (Finish is the other kind):
    /// this side must say why before closing.
    /// </summary>
    protected void Violation(string reason)
    {
        TransferLog.Error(_logCategory, $"protocol violation: {reason}");
        Send(new ErrorMessage { Message = reason });
        Fail(FailureKind.ProtocolViolation);
        EnterOver();
        CloseSoon();
    }

    protected void TimedOut(string step)
    {
        TransferLog.Error(_logCategory, $"timed out in step {step}");
        Send(new ErrorMessage { Message = "timed out" });
        Fail(FailureKind.StoppedResponding);
        EnterOver();
        CloseSoon();
    }

    protected void Fail(FailureKind kind, string? detail = null)
    {
        if (Snapshot.IsActive)
            Update(s => s with { Phase = SessionPhase.Failed, Failure = kind, FailureDetail = detail });
    }

    /// <summary>
    /// Terminal outcome of an active phase, applied only while still active:
    /// a queued event that arrives after cancellation or failure must not
    /// erase it. The socket is still not touched here.
    /// </summary>
    protected void Finish(Func<SessionSnapshot, SessionSnapshot> outcome)
    {
        // Even when an earlier outcome already stands, the session is still marked over and
        // closed.
        if (Snapshot.IsActive) Update(outcome);
        EnterOver();
        CloseSoon();
    }

    protected void EnterOver()
    {
        _over = true;
        DisarmDeadline();
    }

    protected abstract void OnDeadline();

    /// <summary>One more item done, counted by its outcome; both sides count alike.</summary>
    protected static SessionSnapshot Counted(SessionSnapshot s, MediaKind kind, FileStatus status)
    {
        var counted = s with { CompletedCount = s.CompletedCount + 1 };
        // A status that is neither Saved nor Failed is counted as skipped.
        return status switch {
            FileStatus.Saved when kind == MediaKind.Video =>
                counted with { SavedCount = s.SavedCount + 1, VideoCount = s.VideoCount + 1 },
            FileStatus.Saved =>
                counted with { SavedCount = s.SavedCount + 1, ImageCount = s.ImageCount + 1 },
            FileStatus.Failed => counted with { FailedCount = s.FailedCount + 1 },
            _ => counted with { SkippedCount = s.SkippedCount + 1 },
        };
    }

    protected abstract record SessionEvent;

    /// <summary>
    /// The loop's own vocabulary, private to this class. Derived sessions
    /// add their events by deriving from SessionEvent and handle them in
    /// OnEventAsync.
    /// </summary>
    sealed record ControlReceived(ControlMessage Message) : SessionEvent;
    sealed record ChunkReceived(Frame Frame) : SessionEvent;
    sealed record ProtocolErrorDetected(string Reason) : SessionEvent;
    sealed record DeadlineExpired(int Generation) : SessionEvent;
    sealed record CancelRequested : SessionEvent;
    sealed record CloseRequested : SessionEvent;
    sealed record ConnectionEnded(Exception? Error) : SessionEvent;
}
