namespace RalleTia.Core.Sessions;

/// <summary>
/// The deadlines of both transfer directions. Each step arms one of these when it is entered;
/// receiving a frame restarts the one armed while bytes flow.
/// </summary>
public static class TransferTimeouts
{
    /// <summary>Announce, challenge and proof: machine steps with no person involved.</summary>
    public static readonly TimeSpan Handshake = TimeSpan.FromSeconds(15);

    /// <summary>The receiver's prompt; unanswered, it declines.</summary>
    public static readonly TimeSpan AuthorizationPrompt = TimeSpan.FromSeconds(60);

    /// <summary>
    /// The sender's wait for the prompt's answer: longer than the prompt, so the receiver's own
    /// decline arrives before the sender gives up.
    /// </summary>
    public static readonly TimeSpan AwaitingDecision = AuthorizationPrompt + Handshake;

    /// <summary>Silence allowed while a request or an item's bytes are expected.</summary>
    public static readonly TimeSpan ReceiveGap = TimeSpan.FromSeconds(30);

    /// <summary>Between an item's acknowledgement and the next header or done.</summary>
    public static readonly TimeSpan AwaitingNextItem = TimeSpan.FromSeconds(60);

    /// <summary>
    /// The sender's wait for an item's acknowledgement once its bytes are out; the receiver saves
    /// the item meanwhile, which for a large video on a slow disk takes a while.
    /// </summary>
    public static readonly TimeSpan AwaitingAck = TimeSpan.FromMinutes(5);

    /// <summary>Dialling the receiver's addresses.</summary>
    public static readonly TimeSpan Connect = TimeSpan.FromSeconds(10);

    /// <summary>How long a last message (deny, cancel, done) gets to go out before the socket closes.</summary>
    public static readonly TimeSpan CloseGrace = TimeSpan.FromMilliseconds(250);
}
