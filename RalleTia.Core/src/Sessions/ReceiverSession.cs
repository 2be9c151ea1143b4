/*
 * Drives the receiving end of one connection as a step machine. Control messages from the base
 * loop are dispatched by the current step, and each step arms its own deadline. The user prompt,
 * import preparation and saving of each item run on Task.Run and report back by posting a private
 * event record. Each event handler re-checks the step and phase before acting, so results that
 * arrive after a cancel or an end are dropped. The handshake checks the sender's key and signature
 * over a transcript of both nonces and keys, then consults the trust store. After acceptance, a
 * sendRequest is bounds-checked, an import root is prepared and checked for disk space, and items
 * are then received, saved and acknowledged one at a time.
 */
using System.Threading.Channels;
using RalleTia.Core.Diagnostics;
using RalleTia.Core.Identity;
using RalleTia.Core.Media;
using RalleTia.Core.Net;
using RalleTia.Core.Platform;
using RalleTia.Core.Protocol;
using RalleTia.Core.Receive;

namespace RalleTia.Core.Sessions;

/// <summary>
/// Receiver-side state machine on the established socket:
/// handshake → user prompt → sendRequest → import setup → items → done.
/// The unanswered prompt auto-declines at the authorization timeout.
/// </summary>
public sealed partial class ReceiverSession : TransferSession {
    /// <summary>
    /// Log category, used for every TransferLog call here and also passed to the base session.
    /// </summary>
    private const string Log = "transfer.receiver";

    /// <summary>Free space kept after the transfer.</summary>
    public const ulong DiskSpaceFloor = 150UL * 1024 * 1024;

    private readonly LocalIdentity _identity;
    private readonly TrustStore _trustStore;
    private readonly IReceiverHost _host;
    /// <summary>
    /// Returns the free bytes for a directory path, or null when that is unknown; HasRoom treats
    /// null as enough room. The constructor's freeSpace argument replaces the DiskSpace.FreeBytes
    /// default.
    /// </summary>
    private readonly Func<string, ulong?> _freeSpace;
    private readonly string _couldNotSaveText;
    /// <summary>
    /// Current step. OnControlAsync accepts only the message that pairs with it, and Enter changes
    /// it together with the deadline.
    /// </summary>
    private Step _step = Step.AwaitingAnnounce;
    /// <summary>
    /// Set in HandleAnnounce before the version check, so even an announce that is then refused
    /// counts as begun.
    /// </summary>
    private bool _began;
    private AnnounceMessage? _announce;
    /// <summary>
    /// Non-null only while a prompt task may still be outstanding; Respond cancels and clears it.
    /// </summary>
    private CancellationTokenSource? _promptCancellation;
    private ImportManager? _importManager;
    /// <summary>
    /// Cleared as soon as an ImportPrepared event arrives, whatever that event's outcome.
    /// </summary>
    private CancellationTokenSource? _prepareCancellation;
    private ManifestItem? _item;
    private string? _itemDirectory;
    private FileSink? _primary;
    private FileSink? _alternate;
    private FileSink? _xmp;
    /// <summary>
    /// Splits each frame's length across the primary, alternate and XMP ranges and reports
    /// IsComplete; ResetInFlight resets it to default between items.
    /// </summary>
    private ChunkRouter _router;
    private ulong _itemBytes;
    private ulong _itemReceived;
    private ulong _sessionBytes;
    private readonly ITransferConnection _connection;
    /// <summary>
    /// Fresh for each session. It is sent in the challenge and included in both transcripts, so a
    /// signature from another session cannot verify here.
    /// </summary>
    private readonly byte[] _localNonce = Handshake.MakeNonce();
    /// <summary>
    /// Empty until a well-formed announce is stored; Transcript and proof verification read these
    /// two fields.
    /// </summary>
    private byte[] _senderNonce = [];
    private byte[] _senderKey = [];
    /// <summary>
    /// Stays Flat until a sendRequest sets it; FinishItem turns it into the structured flag for
    /// ItemSaver.Save.
    /// </summary>
    private StructureMode _structureMode = StructureMode.Flat;

    public ReceiverSession(ITransferConnection connection, LocalIdentity identity,
        TrustStore trustStore, IReceiverHost host, TimeProvider? time = null,
        Func<string, ulong?>? freeSpace = null, string couldNotSaveText = "Could not save the file.")
        : base(new SessionSnapshot { Role = SessionRole.Receiving }, time ?? TimeProvider.System, Log) {
        _identity = identity;
        _trustStore = trustStore;
        _host = host;
        _freeSpace = freeSpace ?? DiskSpace.FreeBytes;
        _couldNotSaveText = couldNotSaveText;
        _connection = connection;
        RemoteDescription = connection.RemoteDescription;
    }

    public string RemoteDescription { get; }

    /// <summary>True once an announce has produced UI; startup screens must not
    /// take a connection that has no accompanying session.</summary>
    public bool HasBegun => _began;

    /// <summary>Starts the handshake clock and the message loop.</summary>
    public void Start() {
        // Attach comes before the deadline and the loop. Arming the handshake deadline before the
        // loop starts makes a peer that never announces time out in AwaitingAnnounce.
        TransferLog.Info(Log, "inbound connection from " + RemoteDescription);
        Attach(_connection);
        ArmDeadline(TransferTimeouts.Handshake);
        StartLoop();
    }

    protected override ValueTask OnControlAsync(ControlMessage message) {
        // Matches the step and message type together. Any other pair is a protocol violation, for
        // example a second announce, or a file header that arrives while an item is still being
        // received or saved.
        switch (_step, message) {
            case (Step.AwaitingAnnounce, AnnounceMessage announce): HandleAnnounce(announce); break;
            case (Step.AwaitingProof, ProofMessage proof): HandleProof(proof); break;
            case (Step.AwaitingSendRequest, SendRequestMessage request): HandleSendRequest(request); break;
            case (Step.AwaitingItem, FileHeaderMessage header): BeginItem(header); break;
            // Done is accepted only between items; HandleDone then checks the item count.
            case (Step.AwaitingItem, DoneMessage): HandleDone(); break;
            default:
                Violation($"unexpected {message.Type} in {_step}");
                break;
        }
        return ValueTask.CompletedTask;
    }

    protected override ValueTask OnEventAsync(SessionEvent e) {
        switch (e) {
            // Decisions arrive from PromptAsync. Respond is also called directly for trusted
            // devices and on timeout, and its guard drops whichever decision comes second.
            case DecisionMade { Decision: var decision, Request: var request }: Respond(decision, request); break;
            case ImportPrepared { Manager: var manager, Request: var request }: HandleImportPrepared(manager, request); break;
            case ItemSaved saved: HandleItemSaved(saved); break;
        }
        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Switches the step and rearms the deadline. PreparingImport and SavingItem map to null, which
    /// is passed to ArmDeadline as it is.
    /// </summary>
    private void Enter(Step step) {
        _step = step;
        ArmDeadline(step switch {
            Step.AwaitingAnnounce or Step.AwaitingProof => TransferTimeouts.Handshake,
            Step.AwaitingDecision => TransferTimeouts.AuthorizationPrompt,
            Step.AwaitingSendRequest or Step.ReceivingItem => TransferTimeouts.ReceiveGap,
            Step.AwaitingItem => TransferTimeouts.AwaitingNextItem,
            _ => null,
        });
    }

    protected override void OnDeadline() {
        // A timeout while the prompt is open becomes a Deny through Respond, which also cancels
        // the prompt. In every other step the deadline ends the session as timed out, named by the
        // step.
        if (_step == Step.AwaitingDecision) {
            TransferLog.Info(Log, "prompt unanswered; declining");
            Respond(IncomingDecision.Deny, null);
            return;
        }
        TimedOut(_step.ToString());
    }

    private void HandleAnnounce(AnnounceMessage announce) {
        TransferLog.Info(Log,
            $"announce from {announce.DeviceName} ({WireEnum.ToWire(announce.DeviceType) ?? "unknown"}, {announce.Os}) v{announce.V}");
        // The snapshot is filled before validation, so the UI can show the announcing device even
        // when the announce is refused below.
        Update(s => s with {
            RemoteName = announce.DeviceName,
            RemoteDeviceType = announce.DeviceType,
            RemoteForm = DeviceForms.Known(announce.Form),
            RemoteFingerprint = announce.Fingerprint,
        });
        _began = true;
        _host.SessionBegan(this);
        // A version or algorithm mismatch is answered with the local protocol version, and the
        // session finishes as Denied rather than Failed.
        if (announce.V != TransferProtocol.Version || announce.Alg != Handshake.Algorithm) {
            this.Send(new DenyMessage { Reason = DenyReason.ProtocolMismatch, ServerVersion = TransferProtocol.Version });
            Finish(s => s with { Phase = SessionPhase.Denied, DenialReason = DenialReasons.ProtocolMismatch });
            return;
        }
        var senderKey = Handshake.Decode(announce.PublicKey, Handshake.PublicKeyLength);
        var senderNonce = Handshake.Decode(announce.Nonce, Handshake.NonceLength);
        // Decode yields null when the input does not decode to the expected length. Comparing the
        // fingerprint with the key binds the announced fingerprint to the key that must later sign
        // the proof.
        if (senderKey is null || senderNonce is null || Handshake.Fingerprint(senderKey) != announce.Fingerprint) {
            Violation("malformed announce");
            return;
        }
        _senderKey = senderKey;
        _senderNonce = senderNonce;
        _announce = announce;
        // The receiver signs the transcript for the Receiver role. The sender's proof must sign
        // the same nonces and keys for the Sender role, so neither signature can be replayed as
        // the other.
        var signature = Handshake.Sign(Transcript(Handshake.Role.Receiver), _identity.SigningKey);
        this.Send(new ChallengeMessage {
            PublicKey = Convert.ToBase64String(_identity.PublicKey),
            Nonce = Convert.ToBase64String(_localNonce),
            Signature = Convert.ToBase64String(signature),
        });
        Enter(Step.AwaitingProof);
    }

    private void HandleProof(ProofMessage proof) {
        var signature = Handshake.Decode(proof.Signature, Handshake.SignatureLength);
        // A proof with no stored announce or an undecodable signature is handled the same way as a
        // signature that fails to verify.
        if (_announce is not { } announce || signature is null
            || !Handshake.Verify(signature, Transcript(Handshake.Role.Sender), _senderKey)) {
            TransferLog.Error(Log, "proof did not verify");
            this.Send(new DenyMessage { Reason = DenyReason.Error, Message = "authentication failed" });
            Finish(s => s with { Phase = SessionPhase.Failed, Failure = FailureKind.CouldNotProveIdentity });
            return;
        }
        // The phase and step are set before the trust check because Respond returns early unless
        // both are AwaitingApproval and AwaitingDecision. Without this, a trusted device would
        // never be accepted.
        Update(s => s with { Phase = SessionPhase.AwaitingApproval });
        Enter(Step.AwaitingDecision);
        var (state, previousFingerprint) = _trustStore.Check(announce.DeviceId, _senderKey);
        if (state == TrustState.Trusted) {
            Respond(IncomingDecision.Trust, null);
            return;
        }
        if (state == TrustState.FingerprintChanged) {
            TransferLog.Error(Log, "trusted device " + announce.DeviceId + " proved a different key — re-prompting");
        }
        // The previous fingerprint is shown only when the key changed; a device that is new or not
        // yet trusted gets null.
        var request = new IncomingRequest(announce.DeviceId, announce.DeviceName, announce.DeviceType,
            DeviceForms.Known(announce.Form), announce.Fingerprint,
            state == TrustState.FingerprintChanged ? previousFingerprint : null, _senderKey);
        // The prompt runs off the session loop. Its token lets a Respond that comes first, a
        // cancel or the end of the session dismiss it.
        _promptCancellation = new CancellationTokenSource();
        var token = _promptCancellation.Token;
        _ = Task.Run(() => PromptAsync(request, token));
    }

    private byte[] Transcript(Handshake.Role signer) => Handshake.Transcript(
        signer, senderNonce: _senderNonce, receiverNonce: _localNonce,
        senderKey: _senderKey, receiverKey: _identity.PublicKey);

    /// <summary>
    /// Any decision other than Deny or Trust accepts for this session only, without touching the
    /// trust store.
    /// </summary>
    private void Respond(IncomingDecision decision, IncomingRequest? request) {
        // Drops decisions that arrive late or twice. For example, after a timeout Deny finishes
        // the session, the cancelled prompt still posts its own Deny, which IsOver discards.
        if (IsOver || _step != Step.AwaitingDecision || Snapshot.Phase != SessionPhase.AwaitingApproval
            || _announce is not { } announce) {
            return;
        }
        _promptCancellation?.Cancel();
        _promptCancellation = null;
        if (decision == IncomingDecision.Deny) {
            TransferLog.Info(Log, "declined");
            this.Send(new DenyMessage { Reason = DenyReason.UserDeclined });
            Finish(s => s with { Phase = SessionPhase.Denied, DenialReason = null });
            return;
        }
        var trust = decision == IncomingDecision.Trust;
        if (trust) {
            _trustStore.Trust(announce.DeviceId, announce.DeviceName, announce.DeviceType,
                DeviceForms.Known(announce.Form), _senderKey);
        }
        TransferLog.Info(Log, trust ? "accepted (trusted)" : "accepted once");
        // The accept message advertises the XMP sidecar feature, so the sender may include sidecar
        // bytes in items.
        this.Send(new AcceptMessage {
            V = TransferProtocol.Version,
            DeviceId = _identity.DeviceId,
            DeviceName = _identity.Name,
            DeviceType = _identity.DeviceType,
            Fingerprint = _identity.Fingerprint,
            Trusted = trust,
            Form = _identity.Form,
            Features = [TransferFeatures.XmpSidecar],
        });
        Update(s => s with { Phase = SessionPhase.Preparing });
        Enter(Step.AwaitingSendRequest);
    }

    /// <summary>
    /// Every exception becomes a Deny, and cancellation is not logged as an error. The decision is
    /// always posted, and Respond's guard discards it if a decision was already made.
    /// </summary>
    private async Task PromptAsync(IncomingRequest request, CancellationToken token) {
        IncomingDecision decision;
        try {
            decision = await _host.AskAsync(request, token).ConfigureAwait(false);
        } catch (Exception e) {
            if (e is not OperationCanceledException) TransferLog.Error(Log, "prompt failed: " + e.Message);
            decision = IncomingDecision.Deny;
        }
        Post(new DecisionMade(decision, request));
    }

    private void HandleSendRequest(SendRequestMessage request) {
        // Allows 0 to 100,000 items and at most 2^40 bytes (1,099,511,627,776). The refusal is
        // sent before Violation ends the session.
        if (request.TotalCount is < 0 or > 100_000 || request.TotalBytes > 1UL << 40) {
            this.Send(new SendResponseMessage {
                Accepted = false, Reason = SendResponseReason.Error, Message = "request exceeds limits",
            });
            Violation("sendRequest exceeds limits");
            return;
        }
        SessionId = request.SessionId;
        _structureMode = request.StructureMode;
        TransferLog.Info(Log,
            $"sendRequest: {request.TotalCount} items, {request.TotalBytes} bytes, {WireEnum.ToWire(request.StructureMode) ?? "unknown"}");
        Update(s => s with { TotalCount = request.TotalCount });
        Enter(Step.PreparingImport);
        _prepareCancellation = new CancellationTokenSource();
        var token = _prepareCancellation.Token;
        _ = Task.Run(() => PrepareImportAsync(request, token));
    }

    /// <summary>
    /// A null manager stands for a declined, cancelled or failed preparation; the three cases are
    /// not told apart afterwards.
    /// </summary>
    private async Task PrepareImportAsync(SendRequestMessage request, CancellationToken token) {
        ImportManager? manager;
        try {
            manager = await _host.PrepareImportAsync(this, token).ConfigureAwait(false);
        } catch (Exception e) {
            if (e is not OperationCanceledException) TransferLog.Error(Log, "prepare import failed: " + e.Message);
            manager = null;
        }
        Post(new ImportPrepared(manager, request));
    }

    private void HandleImportPrepared(ImportManager? manager, SendRequestMessage request) {
        _prepareCancellation = null;
        // Late results are ignored, for example those that arrive after a cancel has ended the
        // session.
        if (IsOver || _step != Step.PreparingImport || Snapshot.Phase != SessionPhase.Preparing) return;
        // A null manager is answered as UserDeclined and ends as Cancelled, even when the cause
        // was an exception.
        if (manager is null) {
            this.Send(new SendResponseMessage { Accepted = false, Reason = SendResponseReason.UserDeclined });
            Finish(s => s with { Phase = SessionPhase.Cancelled });
            return;
        }
        if (!HasRoom(request.TotalBytes, manager.RootPath)) {
            this.Send(new SendResponseMessage { Accepted = false, Reason = SendResponseReason.LowDiskSpace });
            Finish(s => s with { Phase = SessionPhase.Denied, DenialReason = DenialReasons.LowDiskSpace });
            return;
        }
        _importManager = manager;
        this.Send(new SendResponseMessage { Accepted = true });
        Update(s => s with { Phase = SessionPhase.Transferring, SaveFolder = manager.RootPath });
        Enter(Step.AwaitingItem);
    }

    private void HandleDone() {
        // Done outside Transferring is ignored. With TotalCount 3 and CompletedCount 2, it is a
        // violation.
        if (Snapshot.Phase != SessionPhase.Transferring) return;
        if (Snapshot.CompletedCount != Snapshot.TotalCount) {
            Violation($"done after {Snapshot.CompletedCount} of {Snapshot.TotalCount} items");
            return;
        }
        Update(s => s with { Phase = SessionPhase.Completed, Progress = 1.0 });
        EnterOver();
        CloseSoon(null);
    }

    protected override void OnChunk(Frame frame) {
        // The frame is disposed here because no sink will take ownership of it.
        if (_step != Step.ReceivingItem || _item is null || _primary is null) {
            frame.Dispose();
            Violation("file bytes outside an item");
            return;
        }
        RefreshDeadline();
        var length = frame.Length;

        // Route the frame's bytes to the sinks by the advertised ranges:
        // one frame can span both pieces at the boundary.
        var (primaryBytes, alternateBytes, xmpBytes) = _router.Route(length);
        var payload = frame.Payload;
        // Offsets add up in order. For a 1,000-byte frame routed as 400 primary and 600 alternate,
        // the slices are (primary, 0, 400) and (alternate, 400, 600).
        var slices = new List<(FileSink? Sink, int Offset, int Length)>(capacity: 3);
        if (primaryBytes > 0) slices.Add((_primary, 0, primaryBytes));
        if (alternateBytes > 0) slices.Add((_alternate, primaryBytes, alternateBytes));
        if (xmpBytes > 0) slices.Add((_xmp, primaryBytes + alternateBytes, xmpBytes));
        if (slices.Count == 0) {
            frame.Dispose();
        } else {
            // Every slice except the last is copied with no owner, because the frame itself is
            // handed as owner to the last sink. If that last sink is null, the frame is disposed.
            // Earlier slices with a null sink are dropped.
            for (var i = 0; i < slices.Count; i++) {
                var (sink, offset, count) = slices[i];
                var bytes = payload.Slice(offset, count);
                if (i < slices.Count - 1)
                    sink?.Write(bytes.ToArray(), owner: null);
                else if (sink is not null)
                    sink.Write(bytes, owner: frame);
                else
                    frame.Dispose();
            }
        }
        // The whole frame length is counted, including sidecar bytes.
        _itemReceived += (ulong)length;
        // With 2 of 4 items done and the current item half received, progress is (2 + 0.5) / 4 =
        // 0.625. Both maxima guard against division by zero.
        var itemFraction = _itemBytes > 0 ? Math.Min(1.0, _itemReceived / (double)_itemBytes) : 0.0;
        UpdateProgress((Snapshot.CompletedCount + itemFraction) / Math.Max(Snapshot.TotalCount, 1));

        // Both advertised ranges consumed: hand the item to the save pipeline and
        // read the next header while the files are finalised.
        if (_router.IsComplete) FinishItem();
    }

    /// <summary>
    /// The sinks, directory, mode and remote name are copied into locals before ResetInFlight
    /// clears the fields, because the background save runs while the loop moves on.
    /// </summary>
    private void FinishItem() {
        if (_item is not { } item || _primary is not { } primary || _importManager is not { } manager) return;
        var alternate = _alternate;
        var xmp = _xmp;
        var directory = _itemDirectory;
        var structured = _structureMode == StructureMode.Structured;
        var sourceDevice = Snapshot.RemoteName;
        ResetInFlight();
        Enter(Step.SavingItem);
        _ = Task.Run(async () => {
            ItemSaver.Outcome outcome;
            try {
                // Sinks finish one after another. The first error in primary, alternate, XMP order
                // decides the failure, and ItemSaver.Save runs only when all of them finished
                // cleanly.
                var primaryError = await primary.FinishAsync().ConfigureAwait(false);
                var alternateError = alternate is null ? null : await alternate.FinishAsync().ConfigureAwait(false);
                var xmpError = xmp is null ? null : await xmp.FinishAsync().ConfigureAwait(false);
                var error = primaryError ?? alternateError ?? xmpError;
                if (error is not null) {
                    outcome = new(FileStatus.Failed, error.Message, null);
                } else {
                    outcome = ItemSaver.Save(
                        item, primary.FilePath, alternate?.FilePath, manager,
                        structured: structured,
                        sourceDevice: sourceDevice, couldNotSaveText: _couldNotSaveText,
                        xmpPath: xmp?.FilePath);
                }
            } catch (Exception e) {
                outcome = new(FileStatus.Failed, e.Message, null);
            } finally {
                // The item's temporary directory is deleted whether the save succeeded, failed or
                // threw.
                TempFolders.Delete(directory);
            }
            Post(new ItemSaved(item, outcome));
        });
    }

    private void HandleItemSaved(ItemSaved saved) {
        // Results that come after the session ended or left Transferring are dropped without an
        // acknowledgement.
        if (IsOver || _step != Step.SavingItem || Snapshot.Phase != SessionPhase.Transferring) return;
        var (item, outcome) = saved;
        if (outcome.Status == FileStatus.Failed)
            TransferLog.Error(Log, $"item {item.Index} failed: {outcome.Error}");
        // The item is counted first, then acknowledged with the same status, and only then is the
        // next header accepted.
        Count(item, outcome.Status);
        this.Send(new FileAckMessage { Index = item.Index, Status = outcome.Status, Error = outcome.Error });
        Enter(Step.AwaitingItem);
    }

    /// <summary>
    /// Counted updates the per-kind and per-status tallies. Progress is then recomputed as
    /// completed over total, capped at 1.
    /// </summary>
    private void Count(ManifestItem item, FileStatus status) {
        Update(s => {
            var counted = Counted(s, item.Kind, status);
            return counted with {
                Progress = Math.Min(1.0, (double)counted.CompletedCount / Math.Max(counted.TotalCount, 1)),
            };
        });
    }

    /// <summary>
    /// Only drops references and does not close the sinks; FinishItem finishes them and
    /// DiscardInFlight discards them.
    /// </summary>
    private void ResetInFlight() {
        _primary = null;
        _alternate = null;
        _xmp = null;
        _itemDirectory = null;
        _item = null;
        _router = default;
        _itemBytes = 0;
        _itemReceived = 0;
    }

    /// <summary>
    /// Discards the sinks on a background task and deletes the directory only after all of them are
    /// discarded. With no sinks, the directory is deleted at once.
    /// </summary>
    private void DiscardInFlight() {
        var primary = _primary;
        var alternate = _alternate;
        var xmp = _xmp;
        var directory = _itemDirectory;
        ResetInFlight();
        if (primary is null && alternate is null && xmp is null) {
            TempFolders.Delete(directory);
            return;
        }
        _ = Task.Run(async () => {
            if (primary is not null) await primary.DiscardAsync().ConfigureAwait(false);
            if (alternate is not null) await alternate.DiscardAsync().ConfigureAwait(false);
            if (xmp is not null) await xmp.DiscardAsync().ConfigureAwait(false);
            TempFolders.Delete(directory);
        });
    }

    /// <summary>A user cancel cancels the in-flight prompt and import preparation.</summary>
    protected override void OnCancelRequested() {
        _promptCancellation?.Cancel();
        _prepareCancellation?.Cancel();
        base.OnCancelRequested();
    }

    /// <summary>
    /// Runs on every ending, so outstanding prompts and preparations are cancelled and a partial
    /// item is removed.
    /// </summary>
    protected override void OnEnded() {
        _promptCancellation?.Cancel();
        _prepareCancellation?.Cancel();
        DiscardInFlight();
    }

    /// <summary>
    /// Whether the target volume can take the announced bytes plus the receive
    /// floor. Checks the nearest existing anchor of the import root.
    /// </summary>
    private bool HasRoom(ulong bytes, string rootPath) {
        // Walks up to the nearest existing ancestor. For a root /a/b/c where only /a exists, /a is
        // checked. An invalid path counts as having room, and reaching the top stops the walk.
        var anchor = rootPath;
        while (!Directory.Exists(anchor)) {
            string? parent;
            try { parent = Path.GetDirectoryName(anchor); }
            catch (Exception e) when (e is IOException or ArgumentException) { return true; }
            if (parent is null) break;
            anchor = parent;
        }
        // An unknown free-space figure counts as enough room.
        if (_freeSpace(anchor) is not { } free) return true;
        // The announced size is capped at 2^40. A 10 GiB transfer needs 10 GiB plus 150 MiB free.
        return free >= Math.Min(bytes, 1UL << 40) + DiskSpaceFloor;
    }

    /// <summary>
    /// Posted by PromptAsync. Its Request is the one shown to the user, while Respond itself is
    /// called with null.
    /// </summary>
    private sealed record DecisionMade(IncomingDecision Decision, IncomingRequest? Request) : SessionEvent;

    /// <summary>
    /// Carries the original sendRequest so that HandleImportPrepared can check its TotalBytes
    /// against the chosen root.
    /// </summary>
    private sealed record ImportPrepared(ImportManager? Manager, SendRequestMessage Request) : SessionEvent;

    /// <summary>
    /// Posted once per item by FinishItem's background task, whether the save succeeded or failed.
    /// </summary>
    private sealed record ItemSaved(ManifestItem Item, ItemSaver.Outcome Outcome) : SessionEvent;

    /// <summary>
    /// ReceivingItem covers the bytes of one item, and SavingItem covers the time from FinishItem
    /// until HandleItemSaved.
    /// </summary>
    private enum Step {
        AwaitingAnnounce,
        AwaitingProof,
        AwaitingDecision,
        AwaitingSendRequest,
        PreparingImport,
        AwaitingItem,
        ReceivingItem,
        SavingItem,
    }
}
