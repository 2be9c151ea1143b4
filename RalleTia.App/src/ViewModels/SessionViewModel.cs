/*
 * Wraps a TransferSession for the UI: it keeps the session's latest SessionSnapshot in the
 * observable Snapshot property and derives its display values (status text, icons, progress,
 * summaries, failure and denial text) from that one snapshot. The session's Changed event can fire
 * off the UI thread, so OnChanged stores the newest snapshot and posts a single dispatcher
 * callback that assigns Snapshot. That assignment raises change notices for the dependent
 * properties listed on it. FailedItemRow carries one failed item for the result list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using RalleTia.App.Services;
using RalleTia.Core.Protocol;
using RalleTia.Core.Sessions;
using Microsoft.UI.Dispatching;

namespace RalleTia.App.ViewModels;

public sealed partial class SessionViewModel : ObservableObject
{
    /// <summary>
    /// UI-thread queue through which OnChanged applies every snapshot after construction.
    /// </summary>
    private readonly DispatcherQueue _dispatcher;
    /// <summary>
    /// Newest snapshot not yet shown; written on any thread and read on the UI thread through
    /// Volatile calls.
    /// </summary>
    private SessionSnapshot _pending;
    /// <summary>
    /// 1 while a dispatcher callback is posted and has not yet run, 0 otherwise; Interlocked keeps
    /// at most one callback queued.
    /// </summary>
    private int _updateQueued;

    public SessionViewModel(TransferSession session, DispatcherQueue dispatcher)
    {
        Session = session;
        _dispatcher = dispatcher;
        _pending = session.Snapshot;
        // Subscribed after the fields are set, so a change raised straight away finds a dispatcher
        // and a pending snapshot, and before Snapshot is read, so a change in between is not lost.
        session.Changed += OnChanged;
        Snapshot = session.Snapshot;
    }

    public TransferSession Session { get; }

    /// <summary>
    /// The generated setter raises PropertyChanged for Snapshot and then for each name listed here,
    /// so a derived property refreshes on assignment only if its name is in this list.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(DeviceGlyph), nameof(DeviceName), nameof(StatusText), nameof(StatusGlyph), nameof(HasStatusGlyph), nameof(StatusKind), nameof(IsTransferring), nameof(ProgressPercent), nameof(SummaryText), nameof(HasSummary), nameof(DetailText), nameof(HasDetail), nameof(IsActive), nameof(IsWaitingOnPeer), nameof(CanShowFolder), nameof(IsCompleted), nameof(CanGoBackAfterFailure), nameof(RemoteCode), nameof(HasRemoteCode), nameof(HasFailedItems))]
    public partial SessionSnapshot Snapshot { get; private set; }

    /// Snapshots can arrive off the UI thread, but Snapshot's setter raises PropertyChanged, so it
    /// must run on the UI thread. The latest snapshot wins: a burst of updates coalesces into one
    /// pending UI-thread update instead of queuing one per change.
    private void OnChanged(object? sender, SessionSnapshot snapshot)
    {
        // Stored before the flag is checked, so whichever callback runs next reads this snapshot
        // or a later one.
        Volatile.Write(ref _pending, snapshot);
        // Only the caller that turns the flag from 0 to 1 posts a callback; the rest just leave
        // their snapshot in _pending. Example: three changes in quick succession post one
        // callback, which shows the third snapshot.
        if (Interlocked.Exchange(ref _updateQueued, 1) == 1)
            return;
        _dispatcher.TryEnqueue(() =>
        {
            // Cleared before _pending is read, so a change arriving after this point posts a new
            // callback instead of being lost; at worst the next callback assigns the same snapshot
            // again.
            Interlocked.Exchange(ref _updateQueued, 0);
            Snapshot = Volatile.Read(ref _pending);
        });
    }

    public bool IsSending => Snapshot.Role == SessionRole.Sending;

    public bool IsActive => Snapshot.IsActive;

    public bool IsWaitingOnPeer => Snapshot.IsWaitingOnPeer;

    public bool IsCompleted => Snapshot.Phase == SessionPhase.Completed;

    public bool IsTransferring => Snapshot.Phase == SessionPhase.Transferring;

    /// <summary>
    /// Progress is scaled by 100, so a Progress of 0.25 gives 25.
    /// </summary>
    public double ProgressPercent => Snapshot.Progress * 100;

    /// <summary>
    /// False for a completed session that saved nothing, such as one with SavedCount 0, or that has
    /// no folder path.
    /// </summary>
    public bool CanShowFolder
        => IsCompleted && Snapshot.SavedCount > 0 && !string.IsNullOrEmpty(Snapshot.SaveFolder);

    public bool CanGoBackAfterFailure => !IsActive && !IsCompleted;

    public DeviceGlyph DeviceGlyph => Glyphs.ForDevice(Snapshot.RemoteDeviceType, Snapshot.RemoteForm);

    public string DeviceName => string.IsNullOrEmpty(Snapshot.RemoteName)
        ? Strings.Get("UnknownDevice")
        : Snapshot.RemoteName;

    /// <summary>
    /// HasRemoteCode tells the view whether there is a fingerprint to show.
    /// </summary>
    public string RemoteCode => Snapshot.RemoteFingerprint.ToUpperInvariant();

    public bool HasRemoteCode => !string.IsNullOrEmpty(Snapshot.RemoteFingerprint);

    /// <summary>
    /// Failed items are listed only on the sending side, and only after completion.
    /// </summary>
    public bool HasFailedItems => IsSending && IsCompleted && Snapshot.Failures.Count > 0;

    /// Failed items as view rows, each reason resolved to display text, together with whether the
    /// item's file still exists.
    public IReadOnlyList<FailedItemRow> FailedItems() => Snapshot.Failures
        .Select(f => new FailedItemRow(f.FileName, ItemFailureText(f), f.Path, File.Exists(f.Path)))
        .ToList();

    /// <summary>
    /// Known kinds map to resource strings, with TooLarge reusing the session-level FailureTooLarge
    /// text; any other kind shows the item's own Detail, or an empty string, which
    /// FailedItemRow.HasReason reads as no reason.
    /// </summary>
    private static string ItemFailureText(ItemFailure failure) => failure.Kind switch
    {
        ItemFailureKind.Unreadable => Strings.Get("ItemFailureUnreadable"),
        ItemFailureKind.BeingWritten => Strings.Get("ItemFailureBeingWritten"),
        ItemFailureKind.CompanionUnreadable => Strings.Get("ItemFailureCompanionUnreadable"),
        ItemFailureKind.TooLarge => Strings.Get("FailureTooLarge"),
        _ => failure.Detail ?? "",
    };

    /// <summary>
    /// Approval and transfer are worded by role: a sender waits for the peer's approval, a receiver
    /// for the user's. Any phase not listed, Failed included, shows the failed text.
    /// </summary>
    public string StatusText => Snapshot.Phase switch
    {
        SessionPhase.Connecting => Strings.Get("StatusConnecting"),
        SessionPhase.AwaitingApproval => Strings.Get(IsSending ? "StatusWaitingForApproval" : "StatusWaitingForYourApproval"),
        SessionPhase.Preparing => Strings.Get("StatusPreparing"),
        SessionPhase.Transferring => Strings.Get(IsSending ? "StatusSending" : "StatusReceiving"),
        SessionPhase.Completed => Strings.Get("StatusCompleted"),
        SessionPhase.Cancelled => Strings.Get("StatusCancelled"),
        SessionPhase.Denied => Strings.Get("StatusDeclined"),
        _ => Strings.Get("StatusFailed"),
    };

    /// <summary>
    /// Only the four end phases have an icon; every other phase gives an empty string.
    /// </summary>
    public string StatusGlyph => Snapshot.Phase switch
    {
        SessionPhase.Completed => Glyphs.Completed,
        SessionPhase.Cancelled => Glyphs.Cancelled,
        SessionPhase.Denied => Glyphs.Denied,
        SessionPhase.Failed => Glyphs.Failed,
        _ => ""
    };

    public bool HasStatusGlyph => !IsActive;

    /// <summary>
    /// Cancelled maps to Neutral, the same as the active phases.
    /// </summary>
    public StatusKind StatusKind => Snapshot.Phase switch
    {
        SessionPhase.Completed => StatusKind.Success,
        SessionPhase.Denied => StatusKind.Caution,
        SessionPhase.Failed => StatusKind.Critical,
        _ => StatusKind.Neutral
    };

    /// The position while transferring (after the kinds when sending); the kinds once completed.
    public string? SummaryText
    {
        get
        {
            // Read into a local so every part of the text comes from the same snapshot.
            var snapshot = Snapshot;
            var kinds = KindsText(snapshot.ImageCount, snapshot.VideoCount);
            // The position is CompletedCount + 1 capped at TotalCount: with 3 of 10 done it shows
            // 4 of 10, and with 10 of 10 done it stays at 10 of 10 instead of 11. A sender puts
            // the kinds before the position when there are any. Transferring with TotalCount 0,
            // completing with no images or videos, and every other phase all give null.
            return snapshot.Phase switch
            {
                SessionPhase.Transferring when snapshot.TotalCount > 0 =>
                    IsSending && kinds.Length > 0
                        ? kinds + " · " + Strings.Format("PositionFormat",
                            Math.Min(snapshot.CompletedCount + 1, snapshot.TotalCount), snapshot.TotalCount)
                        : Strings.Format("PositionFormat",
                            Math.Min(snapshot.CompletedCount + 1, snapshot.TotalCount), snapshot.TotalCount),
                SessionPhase.Completed when kinds.Length > 0 => IsSending
                    ? kinds
                    : Strings.Format("SavedFormat", kinds),
                _ => null
            };
        }
    }

    public bool HasSummary => SummaryText is not null;

    public string? DetailText
    {
        get
        {
            var snapshot = Snapshot;
            // Denial text depends on role: a sender explains the peer's refusal, the other side
            // explains its own; Completed shows the skipped and failed counts.
            return snapshot.Phase switch
            {
                SessionPhase.Failed => FailureText(snapshot),
                SessionPhase.Denied => IsSending ? PeerDenialText(snapshot.DenialReason) : OwnDenialText(snapshot.DenialReason),
                SessionPhase.Completed => IssuesText(snapshot),
                _ => null
            };
        }
    }

    /// <summary>
    /// Treats an empty string like null, because FailureText can pass FailureDetail through
    /// unchanged.
    /// </summary>
    public bool HasDetail => !string.IsNullOrEmpty(DetailText);

    /// <summary>
    /// Joins only non-zero counts: 3 images and 0 videos give just the photo count, and 0 and 0
    /// give an empty string, which SummaryText tests by Length.
    /// </summary>
    public static string KindsText(int images, int videos)
    {
        var parts = new List<string>(2);
        if (images > 0)
            parts.Add(Strings.Count("Photo", images));
        if (videos > 0)
            parts.Add(Strings.Count("Video", videos));
        return string.Join(", ", parts);
    }

    /// <summary>
    /// A receiver's skipped items are worded as already in the folder. Returns null, not an empty
    /// string, when both counts are zero.
    /// </summary>
    private string? IssuesText(SessionSnapshot s)
    {
        var parts = new List<string>(2);
        if (s.SkippedCount > 0)
            parts.Add(IsSending
                ? Strings.Format("SkippedFormat", s.SkippedCount)
                : Strings.Format("AlreadyInFolderFormat", s.SkippedCount));
        if (s.FailedCount > 0)
            parts.Add(Strings.Format("FailedFormat", s.FailedCount));
        return parts.Count == 0 ? null : string.Join(" · ", parts);
    }

    /// <summary>
    /// Unlisted kinds fall back to the raw FailureDetail.
    /// </summary>
    private static string? FailureText(SessionSnapshot s) => s.Failure switch
    {
        FailureKind.ProtocolViolation => Strings.Get("FailureUnexpected"),
        FailureKind.StoppedResponding => Strings.Get("FailureStoppedResponding"),
        FailureKind.CouldNotProveIdentity => Strings.Get("FailureIdentity"),
        FailureKind.IdentityMismatch => Strings.Get("FailureIdentityMismatch"),
        FailureKind.ConnectionLost => Strings.Get("FailureConnectionLost"),
        FailureKind.CouldNotConnect => Strings.Get("FailureCouldNotConnect"),
        FailureKind.NotEnoughSpace => Strings.Get("FailureNoSpace"),
        FailureKind.FileUnreadable => Strings.Get("FailureFileUnreadable"),
        FailureKind.FileChanged => Strings.Get("FailureFileChanged"),
        _ => s.FailureDetail
    };

    /// <summary>
    /// Every reason, null or unknown ones included, gets text, so a sender always has something to
    /// show for a refusal.
    /// </summary>
    private static string PeerDenialText(string? reason) => reason switch
    {
        DenialReasons.UserDeclined => Strings.Get("DeniedDeclined"),
        DenialReasons.Busy => Strings.Get("DeniedBusy"),
        DenialReasons.ProtocolMismatch => Strings.Get("DeniedProtocol"),
        DenialReasons.NotEligible => Strings.Get("DeniedNotEligible"),
        DenialReasons.LowDiskSpace => Strings.Get("DeniedLowDisk"),
        _ => Strings.Get("DeniedGeneric")
    };

    /// <summary>
    /// Only a protocol mismatch or low disk space explains this side's own refusal; anything else
    /// gives null, so HasDetail is false.
    /// </summary>
    private static string? OwnDenialText(string? reason) => reason switch
    {
        DenialReasons.ProtocolMismatch => Strings.Get("DeniedProtocol"),
        DenialReasons.LowDiskSpace => Strings.Get("OwnDeniedLowDisk"),
        _ => null
    };
}

/// One failed item in the result screen's list: the file's name, why it failed (already in the
/// app's language), its path, whether the file still exists, and whether there is a reason to show.
public sealed record FailedItemRow(string FileName, string Reason, string Path, bool Exists)
{
    /// <summary>
    /// False for the empty string that ItemFailureText returns when an unknown kind has no Detail.
    /// </summary>
    public bool HasReason => Reason.Length > 0;
}
