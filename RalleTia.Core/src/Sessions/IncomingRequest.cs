using RalleTia.Core.Protocol;

namespace RalleTia.Core.Sessions;

/// <summary>
/// What the receiver's prompt shows about a device that asks to send: who it says it is and the
/// code of the key it proved. <paramref name="PreviousFingerprint"/> is set when the device was
/// trusted under another key.
/// </summary>
public sealed record IncomingRequest(string DeviceId, string DeviceName, DeviceType DeviceType,
    DeviceForm? Form, string Fingerprint, string? PreviousFingerprint, byte[] PublicKey);
