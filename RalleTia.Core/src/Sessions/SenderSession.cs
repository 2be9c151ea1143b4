using System.Globalization;
using RalleTia.Core.Diagnostics;
using RalleTia.Core.Identity;
using RalleTia.Core.Media;
using RalleTia.Core.Net;
using RalleTia.Core.Protocol;
using RalleTia.Core.Send;

namespace RalleTia.Core.Sessions;

/// <summary>
/// Sender-side state machine, the mirror of <see cref="ReceiverSession"/>:
/// connect → announce → challenge (the receiver proves the advertised code) → proof →
/// accept or deny → sendRequest → sendResponse → for each item a header, its bytes and its
/// acknowledgement → done.
/// File bytes are read and written off the loop; their progress comes back as loop events.
/// </summary>
public sealed class SenderSession : TransferSession {
    private const string Log = "transfer.sender";

    private readonly LocalIdentity _identity;
    private readonly IReadOnlyList<SendItem> _items;
    private readonly bool _structured;
    private readonly DiscoveredDevice _device;
    private readonly ulong _totalBytes;
    private readonly CancellationTokenSource _connecting = new();
    private CancellationTokenSource? _pumping;
    private Step _step = Step.Connecting;
    private readonly byte[] _localNonce = Handshake.MakeNonce();
    private byte[] _receiverNonce = [];
    private byte[] _receiverKey = [];
    private bool _sendsXmp;
    private int _index;
    private ItemFailureKind? _itemFailure;
    private ulong _sentBytes;
    private readonly List<ItemFailure> _failures = [];

    public SenderSession(LocalIdentity identity, IReadOnlyList<SendItem> items, bool structured,
        DiscoveredDevice device, TimeProvider? time = null)
        : base(new SessionSnapshot {
            Role = SessionRole.Sending,
            RemoteName = device.Name,
            RemoteDeviceType = device.DeviceType,
            RemoteForm = DeviceForms.Known(device.Form),
            RemoteFingerprint = device.Fingerprint,
            TotalCount = items.Count,
        }, time ?? TimeProvider.System, Log) {
        _identity = identity;
        _items = items;
        _structured = structured;
        _device = device;
        _totalBytes = items.Aggregate(0UL, (sum, item) => sum + item.TotalBytes);
    }

    /// <summary>Starts the message loop and dials the device.</summary>
    public void Start() {
        TransferLog.Info(Log, $"sending {_items.Count} items ({_totalBytes} bytes) to {_device.Name}");
        StartLoop();
        _ = Task.Run(ConnectAsync);
    }

    private async Task ConnectAsync() {
        var token = _connecting.Token;
        try {
            var endpoints = await _device.ResolveEndpointsAsync(token).ConfigureAwait(false);
            var connection = await StreamTransferConnection.ConnectAsync(endpoints, TransferTimeouts.Connect, token)
                .ConfigureAwait(false);
            Post(new Connected(connection, null));
        } catch (Exception e) {
            Post(new Connected(null, e));
        }
    }

    protected override ValueTask OnControlAsync(ControlMessage message) {
        switch (_step, message) {
            case (Step.AwaitingChallenge, ChallengeMessage challenge): HandleChallenge(challenge); break;
            case (Step.AwaitingChallenge or Step.AwaitingDecision, DenyMessage deny): HandleDeny(deny); break;
            case (Step.AwaitingDecision, AcceptMessage accept): HandleAccept(accept); break;
            case (Step.AwaitingSendResponse, SendResponseMessage response): HandleSendResponse(response); break;
            // The acknowledgement can overtake the pump's own report that the last bytes went out.
            case (Step.SendingItem or Step.AwaitingAck, FileAckMessage ack): HandleAck(ack); break;
            default:
                Violation($"unexpected {message.Type} in {_step}");
                break;
        }
        return ValueTask.CompletedTask;
    }

    protected override ValueTask OnEventAsync(SessionEvent e) {
        switch (e) {
            case Connected { Connection: var connection, Error: var error }: HandleConnected(connection, error); break;
            case ChunkSent { Length: var length } when !IsOver:
                _sentBytes += (ulong)length;
                RefreshDeadline();
                UpdateProgress(_sentBytes / (double)Math.Max(_totalBytes, 1));
                break;
            case PiecesSent { Index: var index } when !IsOver && _step == Step.SendingItem && index == _index:
                Enter(Step.AwaitingAck);
                break;
            case PumpFailed { Failure: var failure, Detail: var detail } when !IsOver:
                TransferLog.Error(Log, $"item {_index}: {failure} {detail}");
                this.Send(new ErrorMessage { Message = detail });
                Finish(s => s with { Phase = SessionPhase.Failed, Failure = failure, FailureDetail = detail });
                break;
        }
        return ValueTask.CompletedTask;
    }

    /// <summary>A connection that arrives after the loop has ended is closed here.</summary>
    protected override void OnDropped(SessionEvent e) {
        if (e is Connected { Connection: { } connection }) connection.Close();
    }

    private void Enter(Step step) {
        _step = step;
        ArmDeadline(step switch {
            Step.AwaitingChallenge => TransferTimeouts.Handshake,
            Step.AwaitingDecision => TransferTimeouts.AwaitingDecision,
            Step.SendingItem => TransferTimeouts.ReceiveGap,
            Step.AwaitingAck => TransferTimeouts.AwaitingAck,
            // Dialling keeps its own limit. The sendResponse waits as the receiver prepares the
            // import, where the App may ask for a folder, with no deadline; a closed connection or
            // a cancel still ends the wait.
            _ => null,
        });
    }

    protected override void OnDeadline() => TimedOut(_step.ToString());

    private void HandleConnected(StreamTransferConnection? connection, Exception? error) {
        // A dial that completes after a cancel has nothing left to serve.
        if (IsOver) {
            connection?.Close();
            return;
        }
        if (connection is null) {
            TransferLog.Error(Log, $"could not connect to {_device.Name}: {error?.Message}");
            Finish(s => s with { Phase = SessionPhase.Failed, Failure = FailureKind.CouldNotConnect, FailureDetail = error?.Message });
            return;
        }
        Attach(connection);
        this.Send(new AnnounceMessage {
            DeviceId = _identity.DeviceId,
            DeviceName = _identity.Name,
            DeviceType = _identity.DeviceType,
            Os = _identity.Os,
            Fingerprint = _identity.Fingerprint,
            Form = _identity.Form,
            PublicKey = Convert.ToBase64String(_identity.PublicKey),
            Nonce = Convert.ToBase64String(_localNonce),
        });
        Enter(Step.AwaitingChallenge);
    }

    private void HandleChallenge(ChallengeMessage challenge) {
        var receiverKey = Handshake.Decode(challenge.PublicKey, Handshake.PublicKeyLength);
        var receiverNonce = Handshake.Decode(challenge.Nonce, Handshake.NonceLength);
        var signature = Handshake.Decode(challenge.Signature, Handshake.SignatureLength);
        if (challenge.Alg != Handshake.Algorithm || receiverKey is null || receiverNonce is null || signature is null) {
            Violation("malformed challenge");
            return;
        }
        _receiverKey = receiverKey;
        _receiverNonce = receiverNonce;
        // The receiver signs the transcript of both nonces and both keys, so its signature proves
        // it holds the key of this exchange.
        if (!Handshake.Verify(signature, Transcript(Handshake.Role.Receiver), receiverKey)) {
            TransferLog.Error(Log, "challenge did not verify");
            Refuse(FailureKind.CouldNotProveIdentity, "authentication failed");
            return;
        }
        // The proved key must be the one whose code the device advertised and the user chose.
        var fingerprint = Handshake.Fingerprint(receiverKey);
        if (fingerprint != _device.Fingerprint) {
            TransferLog.Error(Log, $"receiver proved code {fingerprint}, advertised {_device.Fingerprint}");
            Refuse(FailureKind.IdentityMismatch, "identity mismatch");
            return;
        }
        this.Send(new ProofMessage {
            Signature = Convert.ToBase64String(Handshake.Sign(Transcript(Handshake.Role.Sender), _identity.SigningKey)),
        });
        Update(s => s with { Phase = SessionPhase.AwaitingApproval });
        Enter(Step.AwaitingDecision);
    }

    private byte[] Transcript(Handshake.Role signer) => Handshake.Transcript(
        signer, senderNonce: _localNonce, receiverNonce: _receiverNonce,
        senderKey: _identity.PublicKey, receiverKey: _receiverKey);

    /// <summary>Tells the receiver why this side stops, then fails.</summary>
    private void Refuse(FailureKind failure, string message) {
        this.Send(new ErrorMessage { Message = message });
        Finish(s => s with { Phase = SessionPhase.Failed, Failure = failure });
    }

    private void HandleDeny(DenyMessage deny) {
        var reason = WireEnum.ToWire(deny.Reason);
        TransferLog.Info(Log, "denied: " + (reason ?? "unknown"));
        Finish(s => s with { Phase = SessionPhase.Denied, DenialReason = reason });
    }

    private void HandleAccept(AcceptMessage accept) {
        TransferLog.Info(Log, accept.Trusted ? "accepted (trusted)" : "accepted");
        _sendsXmp = accept.Supports(TransferFeatures.XmpSidecar);
        SessionId = Guid.NewGuid().ToString();
        Update(s => s with {
            Phase = SessionPhase.Preparing,
            RemoteName = accept.DeviceName,
            RemoteDeviceType = accept.DeviceType,
            RemoteForm = DeviceForms.Known(accept.Form),
        });
        this.Send(new SendRequestMessage {
            SessionId = SessionId,
            StructureMode = _structured ? StructureMode.Structured : StructureMode.Flat,
            TotalCount = _items.Count,
            TotalBytes = _totalBytes,
        });
        Enter(Step.AwaitingSendResponse);
    }

    private void HandleSendResponse(SendResponseMessage response) {
        if (!response.Accepted) {
            var reason = response.Reason is { } r ? WireEnum.ToWire(r) : null;
            TransferLog.Info(Log, "request refused: " + (reason ?? "no reason"));
            Finish(s => s with { Phase = SessionPhase.Denied, DenialReason = reason });
            return;
        }
        Update(s => s with { Phase = SessionPhase.Transferring });
        SendNextItem();
    }

    /// <summary>
    /// Opens the next item's pieces and sends its header; the bytes follow from the pump. An item
    /// whose pieces can't be opened goes out as unavailable, and its acknowledgement fails it.
    /// </summary>
    private void SendNextItem() {
        if (_index == _items.Count) {
            TransferLog.Info(Log, "all items acknowledged");
            this.Send(new DoneMessage { SessionId = SessionId });
            Finish(s => s with { Phase = SessionPhase.Completed, Progress = 1.0, Failures = [.. _failures] });
            return;
        }
        var item = _items[_index];
        var xmp = _sendsXmp ? item.Xmp : null;
        var (pieces, failure) = Open([item.Primary, item.Alternate, xmp]);
        _itemFailure = failure;
        if (failure is not null) {
            TransferLog.Error(Log, $"item {_index} ({item.Primary}): {failure}");
            this.Send(new FileHeaderMessage {
                Item = Manifest(item, null), PrimaryBytes = 0, AlternateBytes = 0, Unavailable = "unreadable",
            });
            Enter(Step.AwaitingAck);
            return;
        }
        var lengths = pieces.Select(piece => (ulong)(piece?.Length ?? 0)).ToArray();
        this.Send(new FileHeaderMessage {
            Item = Manifest(item, xmp),
            PrimaryBytes = lengths[0],
            AlternateBytes = lengths[1],
            XmpBytes = xmp is null ? null : lengths[2],
        });
        Enter(Step.SendingItem);
        _pumping = new CancellationTokenSource();
        var token = _pumping.Token;
        var index = _index;
        var connection = Connection!;
        _ = Task.Run(() => PumpAsync(index, pieces, lengths, connection, token));
    }

    /// <summary>
    /// The primary, alternate and XMP streams (null where the item has none), or why not all of
    /// them open: a primary gone since planning, an unreadable primary, or an unreadable
    /// companion.
    /// </summary>
    private static (FileStream?[] Pieces, ItemFailureKind? Failure) Open(string?[] paths) {
        var pieces = new FileStream?[paths.Length];
        for (var i = 0; i < paths.Length; i++) {
            if (paths[i] is not { } path) continue;
            try {
                pieces[i] = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read,
                    bufferSize: 1, FileOptions.Asynchronous | FileOptions.SequentialScan);
            } catch (Exception e) when (e is IOException or UnauthorizedAccessException) {
                foreach (var opened in pieces) opened?.Dispose();
                return ([], i > 0 ? ItemFailureKind.CompanionUnreadable
                    : e is FileNotFoundException or DirectoryNotFoundException ? ItemFailureKind.BeingWritten
                    : ItemFailureKind.Unreadable);
            }
        }
        return (pieces, null);
    }

    private ManifestItem Manifest(SendItem item, string? xmp) => new() {
        Index = _index,
        Kind = item.Kind,
        Filename = Path.GetFileName(item.Primary),
        OriginalFilename = Path.GetFileName(item.Primary),
        AssetIdentifier = SendPlanner.ShortIdentifier(item.Primary),
        CreationDate = CreationDate(item),
        IsLivePhoto = item.AlternateRole == AlternateRole.PairedVideo,
        Alternate = item.Alternate is { } alternate && item.AlternateRole is { } role
            ? new ManifestAlternate { Role = role, Filename = Path.GetFileName(alternate) }
            : null,
        XmpFilename = xmp is null ? null : Path.GetFileName(xmp),
        AlbumPaths = _structured && item.AlbumPath is { } album ? [[.. album]] : null,
    };

    /// <summary>
    /// A file that records its capture time hands it to the receiver in its own bytes, so none is
    /// reported; otherwise the file's dates stand in, the earlier of created and last written (a
    /// copy keeps its last write time), as the sender's local clock with its UTC offset, so the
    /// receiver files by the day the sender's user saw.
    /// </summary>
    private static string? CreationDate(SendItem item) {
        if (MediaMetadataReader.Read(item.Primary, isVideo: item.Kind == MediaKind.Video).Recorded is not null) return null;
        var created = File.GetCreationTimeUtc(item.Primary);
        var written = File.GetLastWriteTimeUtc(item.Primary);
        return new DateTimeOffset(created < written ? created : written).ToLocalTime()
            .ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Sends the pieces in order, each in chunks of at most ChunkSize, and reports each chunk to
    /// the loop. One buffer serves the whole item: a chunk is written before the next is read.
    /// </summary>
    private async Task PumpAsync(int index, FileStream?[] pieces, ulong[] lengths,
        ITransferConnection connection, CancellationToken token) {
        // The first five bytes are the frame header's room.
        var buffer = new byte[Framer.HeaderSize + TransferProtocol.ChunkSize];
        try {
            for (var p = 0; p < pieces.Length; p++) {
                if (pieces[p] is not { } piece) continue;
                for (var left = lengths[p]; left > 0;) {
                    int read;
                    try {
                        read = await piece.ReadAsync(
                            buffer.AsMemory(Framer.HeaderSize, (int)Math.Min(left, (ulong)TransferProtocol.ChunkSize)), token).ConfigureAwait(false);
                    } catch (Exception e) when (e is IOException or UnauthorizedAccessException) {
                        Post(new PumpFailed(FailureKind.FileUnreadable, e.Message));
                        return;
                    }
                    // A file that shrank since its header can no longer fill the size announced.
                    if (read == 0) {
                        Post(new PumpFailed(FailureKind.FileChanged, Path.GetFileName(piece.Name) + " changed while sending"));
                        return;
                    }
                    await connection.SendChunkAsync(buffer, read).ConfigureAwait(false);
                    left -= (ulong)read;
                    Post(new ChunkSent(read));
                }
            }
            Post(new PiecesSent(index));
        } catch (OperationCanceledException) {
        } catch (Exception e) {
            Post(new PumpFailed(FailureKind.ConnectionLost, e.Message));
        } finally {
            foreach (var piece in pieces) piece?.Dispose();
        }
    }

    private void HandleAck(FileAckMessage ack) {
        if (ack.Index != _index) {
            Violation($"fileAck for item {ack.Index} while sending {_index}");
            return;
        }
        var item = _items[_index];
        if (ack.Status == FileStatus.Failed) {
            TransferLog.Error(Log, $"item {_index} failed: {ack.Error}");
            _failures.Add(new ItemFailure(_index, Path.GetFileName(item.Primary), item.Primary,
                _itemFailure ?? ItemFailureKind.Receiver, ack.Error));
        }
        Update(s => Counted(s, item.Kind, ack.Status));
        _index++;
        SendNextItem();
    }

    /// <summary>A user cancel also stops a dial in progress and the bytes going out.</summary>
    protected override void OnCancelRequested() {
        _connecting.Cancel();
        _pumping?.Cancel();
        base.OnCancelRequested();
    }

    protected override void OnEnded() {
        _connecting.Cancel();
        _pumping?.Cancel();
    }

    private sealed record Connected(StreamTransferConnection? Connection, Exception? Error) : SessionEvent;

    private sealed record ChunkSent(int Length) : SessionEvent;

    private sealed record PiecesSent(int Index) : SessionEvent;

    private sealed record PumpFailed(FailureKind Failure, string Detail) : SessionEvent;

    private enum Step {
        Connecting,
        AwaitingChallenge,
        AwaitingDecision,
        AwaitingSendResponse,
        SendingItem,
        AwaitingAck,
    }
}
