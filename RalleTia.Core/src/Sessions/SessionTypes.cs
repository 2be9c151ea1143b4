using RalleTia.Core.Protocol;
using RalleTia.Core.Receive;
using RalleTia.Core.Settings;

namespace RalleTia.Core.Sessions;

/// <summary>
/// The lifecycle of one transfer session. Terminal phases are
/// Completed, Cancelled, Denied and Failed.
/// </summary>
public enum SessionPhase
{
    /// <summary>
    /// Order places the four terminal phases last, after all active ones.
    /// </summary>
    Connecting,
    AwaitingApproval,
    Preparing,
    Transferring,
    Completed,
    Cancelled,
    Denied,
    Failed,
}

/// <summary>
/// Why a failed session failed, as a stable category.
/// </summary>
public enum FailureKind
{
    /// <summary>
    /// None is 0, the default for sessions that have not failed.
    /// </summary>
    None,
    ProtocolViolation,
    StoppedResponding,
    CouldNotProveIdentity,
    IdentityMismatch,
    ConnectionLost,
    CouldNotConnect,
    NotEnoughSpace,
    FileUnreadable,
    FileChanged,
    PeerError,
    Other,
}

/// <summary>Which side of a session this device is on.</summary>
public enum SessionRole
{ Sending, Receiving }

/// <summary>
/// The receiver host's answer to an incoming send proposal.
/// </summary>
public enum IncomingDecision
{
    Deny,
    AllowOnce,
    Trust,
}

/// <summary>
/// Why one file failed on the receive side, as a stable category.
/// </summary>
public enum ItemFailureKind
{
    Receiver,
    Unreadable,
    BeingWritten,
    CompanionUnreadable,
    TooLarge,
}

/// <summary>Stable reason tokens.</summary>
public static class DenialReasons
{
    public const string UserDeclined = "userDeclined";
    public const string Busy = "busy";
    public const string ProtocolMismatch = "protocol";
    public const string LowDiskSpace = "lowDiskSpace";
    public const string NotEligible = "notEligible";
    public const string Error = "error";
}
