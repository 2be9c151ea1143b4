using System.Collections.Generic;
using RalleTia.Core.Protocol;

namespace RalleTia.Core.Sessions;

/// <summary>
/// An immutable picture of one transfer session, good for a single render.
///
/// Each time the session's state changes it builds a fresh snapshot and hands it over, so the page
/// can lay out against a value that cannot change behind its back. The type is a <c>record</c> for
/// exactly that reason: value equality lets a page skip re-rendering when nothing it shows has
/// changed, and <c>init</c>-only members mean the snapshot is genuinely frozen once built.
/// </summary>
public sealed record SessionSnapshot
{
    /// <summary>Which side of the handshake this device played.</summary>
    public required SessionRole Role { get; init; }

    /// <summary>
    /// Drives IsActive and IsWaitingOnPeer. Completed, Cancelled, Failed and Denied all count as
    /// ended, and Connecting and AwaitingApproval count as waiting on the other device.
    /// </summary>
    public SessionPhase Phase { get; init; }

    /// <summary>The other device's name, from its announce or accept. Empty before it has arrived.</summary>
    public string RemoteName { get; init; } = "";

    /// <summary>
    /// Not nullable, so before the other device's announce or accept arrives this holds the enum's default value
    /// rather than a marker for "not known yet".
    /// </summary>
    public DeviceType RemoteDeviceType { get; init; }

    /// <summary>
    /// Nullable, unlike RemoteDeviceType, so null can stand for "no form known" instead of falling
    /// back to the enum's default.
    /// </summary>
    public DeviceForm? RemoteForm { get; init; }

    /// <summary>
    /// Empty by default, like RemoteName, so a page can test for empty instead of null.
    /// </summary>
    public string RemoteFingerprint { get; init; } = "";

    /// <summary>0.0 to 1.0 through the open batch's declared byte total. Zero outside a batch.</summary>
    public double Progress { get; init; }

    // --- Counts (per transfer, not per batch) ---

    public int TotalCount { get; init; }

    /// <summary>
    /// Counts from here down are per transfer, so they keep growing across batches while Progress
    /// resets to zero between them.
    /// </summary>
    public int CompletedCount { get; init; }

    public int SavedCount { get; init; }

    public int SkippedCount { get; init; }

    /// <summary>
    /// Failures is filled only when a batch closes, so this count and Failures.Count may disagree
    /// while a batch is open.
    /// </summary>
    public int FailedCount { get; init; }

    public int ImageCount { get; init; }

    public int VideoCount { get; init; }

    /// <summary>Where this device is saving to. Receiver only.</summary>
    public string? SaveFolder { get; init; }

    /// <summary>
    /// Every item that failed, in order. The sender fills this when it sends done, so it arrives
    /// only once a batch closes - while a batch is open this is still the previous one, or empty.
    /// </summary>
    public IReadOnlyList<ItemFailure> Failures { get; init; } = [];

    /// <summary>Why the handshake failed outright. FailureKind.None unless Phase is Failed.</summary>
    public FailureKind Failure { get; init; }

    /// <summary>
    /// The protocol's error text when the other end closed without saying why, or Failure requires a
    /// parameter - e.g. the catch-up storage need and space available.
    /// </summary>
    public string? FailureDetail { get; init; }

    /// <summary>Why the other device turned the session down, when it did.</summary>
    public string? DenialReason { get; init; }

    /// <summary>True until the whole session has ended, however it ended.</summary>
    public bool IsActive => Phase is not (SessionPhase.Completed or SessionPhase.Cancelled
        or SessionPhase.Failed or SessionPhase.Denied);

    /// <summary>True while the ball is in the other device's court, so "waiting for the other
    /// device" is the one sensible thing to show.</summary>
    public bool IsWaitingOnPeer => Phase is SessionPhase.Connecting or SessionPhase.AwaitingApproval;
}

/// <param name="Index">The item's position in the batch it was decided in.</param>
/// <param name="FileName">As the sender offered it in its manifest.</param>
/// <param name="Path">The sender's own path of the item's file, so its list can show the file.</param>
/// <param name="Detail">Optional diagnostic detail about the failure.</param>
public sealed record ItemFailure(int Index, string FileName, string Path, ItemFailureKind Kind,
    string? Detail = null);
