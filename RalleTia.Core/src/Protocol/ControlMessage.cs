using System.Text.Json.Serialization;

namespace RalleTia.Core.Protocol;

/// <summary>
/// One control frame's payload: the in-protocol messages (announce,
/// challenge, proof, accept, deny, sendRequest, sendResponse, fileHeader,
/// fileAck, done, cancel, error), each naming itself through the
/// <c>"type"</c> property.
/// </summary>
public abstract class ControlMessage(string type)
{
    /// <summary>
    /// Order -1 puts "type" first in the serialized JSON, before each subclass's own properties.
    /// </summary>
    [JsonPropertyName("type")]
    [JsonPropertyOrder(-1)]
    public string Type { get; } = type;

    /// <summary>
    /// ToString gives only the type name, so logging a message shows no keys, nonces, signatures or
    /// device details.
    /// </summary>
    public override string ToString() => Type;
}

/// <summary>
/// Any <c>"type"</c> this version doesn't recognise.
/// </summary>
public sealed class UnknownControlMessage(string type) : ControlMessage(type);

/// <summary>Who I am, plus this pairing's public key and nonce.</summary>
public sealed class AnnounceMessage : ControlMessage
{
    public AnnounceMessage() : base("announce") { }

    /// <summary>
    /// Defaults to wire version 5 when sending; JsonRequired makes deserialization fail if a peer
    /// leaves "v" out.
    /// </summary>
    [JsonPropertyName("v")]
    [JsonRequired]
    public int V { get; init; } = TransferProtocol.Version;

    /// <summary>
    /// Required on the wire even though it defaults to ES256, so an announce without "alg" is
    /// rejected rather than given the default.
    /// </summary>
    [JsonPropertyName("alg")]
    [JsonRequired]
    public string Alg { get; init; } = Handshake.Algorithm;

    [JsonPropertyName("deviceId")]
    public required string DeviceId { get; init; }

    [JsonPropertyName("deviceName")]
    public required string DeviceName { get; init; }

    [JsonPropertyName("deviceType")]
    public required DeviceType DeviceType { get; init; }

    [JsonPropertyName("os")]
    public required string Os { get; init; }

    [JsonPropertyName("fingerprint")]
    public required string Fingerprint { get; init; }

    [JsonPropertyName("form")]
    public DeviceForm? Form { get; init; }

    /// <summary>Raw P-256 public key, base64 (64 bytes).</summary>
    [JsonPropertyName("publicKey")]
    public required string PublicKey { get; init; }

    /// <summary>Nonce, base64 (32 bytes).</summary>
    [JsonPropertyName("nonce")]
    public required string Nonce { get; init; }
}

/// <summary>The other end's public key, nonce and signature.</summary>
public sealed class ChallengeMessage : ControlMessage
{
    public ChallengeMessage() : base("challenge") { }

    /// <summary>
    /// As in announce, a missing "alg" fails deserialization instead of silently meaning ES256.
    /// </summary>
    [JsonPropertyName("alg")]
    [JsonRequired]
    public string Alg { get; init; } = Handshake.Algorithm;

    /// <summary>Raw P-256 public key, base64 (64 bytes).</summary>
    [JsonPropertyName("publicKey")]
    public required string PublicKey { get; init; }

    /// <summary>Nonce, base64 (32 bytes).</summary>
    [JsonPropertyName("nonce")]
    public required string Nonce { get; init; }

    /// <summary>ECDSA signature, base64 (64 bytes).</summary>
    [JsonPropertyName("signature")]
    public required string Signature { get; init; }
}

/// <summary>A signature closing the exchange.</summary>
public sealed class ProofMessage : ControlMessage
{
    public ProofMessage() : base("proof") { }

    /// <summary>Base64 (64 bytes).</summary>
    [JsonPropertyName("signature")]
    public required string Signature { get; init; }
}

/// <summary>Accepted, go ahead.</summary>
public sealed class AcceptMessage : ControlMessage
{
    public AcceptMessage() : base("accept") { }

    /// <summary>
    /// Nullable, so an accept without "v" still deserializes.
    /// </summary>
    [JsonPropertyName("v")]
    public int? V { get; init; }

    [JsonPropertyName("deviceId")]
    public required string DeviceId { get; init; }

    [JsonPropertyName("deviceName")]
    public required string DeviceName { get; init; }

    [JsonPropertyName("deviceType")]
    public required DeviceType DeviceType { get; init; }

    [JsonPropertyName("fingerprint")]
    public required string Fingerprint { get; init; }

    /// <summary>Whether this device is already trusted.</summary>
    [JsonPropertyName("trusted")]
    public required bool Trusted { get; init; }

    [JsonPropertyName("form")]
    public DeviceForm? Form { get; init; }

    /// <summary>
    /// Null and an empty list both make Supports false for every feature; the match is exact and
    /// case-sensitive.
    /// </summary>
    [JsonPropertyName("features")]
    public string[]? Features { get; init; }

    /// <summary>Whether this peer declared the named feature.</summary>
    public bool Supports(string feature) => Features is { } f && Array.IndexOf(f, feature) >= 0;
}

/// <summary>Refused.</summary>
public sealed class DenyMessage : ControlMessage
{
    public DenyMessage() : base("deny") { }

    [JsonPropertyName("reason")]
    public required DenyReason Reason { get; init; }

    [JsonPropertyName("serverVersion")]
    public int? ServerVersion { get; init; }

    [JsonPropertyName("message")]
    public string? Message { get; init; }
}

/// <summary>What's coming.</summary>
public sealed class SendRequestMessage : ControlMessage
{
    public SendRequestMessage() : base("sendRequest") { }

    [JsonPropertyName("sessionId")]
    public required string SessionId { get; init; }

    [JsonPropertyName("structureMode")]
    public required StructureMode StructureMode { get; init; }

    [JsonPropertyName("totalCount")]
    public required int TotalCount { get; init; }

    /// <summary>
    /// Unsigned 64-bit, so byte totals beyond 4 GiB fit.
    /// </summary>
    [JsonPropertyName("totalBytes")]
    public required ulong TotalBytes { get; init; }
}

/// <summary>The answer to a <see cref="SendRequestMessage"/>; <see cref="Accepted"/> false may carry a <see cref="SendResponseReason"/>.</summary>
public sealed class SendResponseMessage : ControlMessage
{
    public SendResponseMessage() : base("sendResponse") { }

    [JsonPropertyName("accepted")]
    public required bool Accepted { get; init; }

    /// <summary>
    /// Meant to be read only when Accepted is false, and may be absent even then.
    /// </summary>
    [JsonPropertyName("reason")]
    public SendResponseReason? Reason { get; init; }

    [JsonPropertyName("message")]
    public string? Message { get; init; }
}

/// <summary>The next file's metadata and payload sizes.</summary>
public sealed class FileHeaderMessage : ControlMessage
{
    public FileHeaderMessage() : base("fileHeader") { }

    [JsonPropertyName("item")]
    public required ManifestItem Item { get; init; }

    [JsonPropertyName("primaryBytes")]
    public required ulong PrimaryBytes { get; init; }

    /// <summary>
    /// Required even for items without an alternate; callers can send zero.
    /// </summary>
    [JsonPropertyName("alternateBytes")]
    public required ulong AlternateBytes { get; init; }

    /// <summary>Absent means this item has no XMP sidecar.</summary>
    [JsonPropertyName("xmpBytes")]
    public ulong? XmpBytes { get; init; }

    /// <summary>Set when the source media couldn't be read.</summary>
    [JsonPropertyName("unavailable")]
    public string? Unavailable { get; init; }

    /// <summary>
    /// A shortcut to the item's index, left out of the JSON so the index is sent only once, inside
    /// "item".
    /// </summary>
    [JsonIgnore]
    public int Index => Item.Index;

    [JsonIgnore]
    public ulong SidecarBytes => XmpBytes ?? 0;
}

public sealed class ManifestItem
{
    /// <summary>
    /// A per-file acknowledgement points back to its header through this same index.
    /// </summary>
    [JsonPropertyName("index")]
    public required int Index { get; init; }

    [JsonPropertyName("kind")]
    public required MediaKind Kind { get; init; }

    [JsonPropertyName("filename")]
    public required string Filename { get; init; }

    [JsonPropertyName("originalFilename")]
    public string? OriginalFilename { get; init; }

    [JsonPropertyName("assetIdentifier")]
    public string? AssetIdentifier { get; init; }

    /// <summary>The asset's creation time.</summary>
    [JsonPropertyName("creationDate")]
    public string? CreationDate { get; init; }

    [JsonPropertyName("isLivePhoto")]
    public required bool IsLivePhoto { get; init; }

    [JsonPropertyName("alternate")]
    public ManifestAlternate? Alternate { get; init; }

    /// <summary>The XMP sidecar's filename, when this item has one.</summary>
    [JsonPropertyName("xmpFilename")]
    public string? XmpFilename { get; init; }

    /// <summary>The asset's album memberships, each a list of titles.</summary>
    [JsonPropertyName("albumPaths")]
    public string[][]? AlbumPaths { get; init; }
}

public sealed class ManifestAlternate
{
    [JsonPropertyName("role")]
    public required AlternateRole Role { get; init; }

    [JsonPropertyName("filename")]
    public required string Filename { get; init; }
}

/// <summary>One item's outcome.</summary>
public sealed class FileAckMessage : ControlMessage
{
    public FileAckMessage() : base("fileAck") { }

    [JsonPropertyName("index")]
    public required int Index { get; init; }

    [JsonPropertyName("status")]
    public required FileStatus Status { get; init; }

    /// <summary>
    /// Optional text alongside the status; absent when the status needs no explanation.
    /// </summary>
    [JsonPropertyName("error")]
    public string? Error { get; init; }
}

public sealed class DoneMessage : ControlMessage
{
    public DoneMessage() : base("done") { }

    /// <summary>
    /// Names the session from the send request that this message ends.
    /// </summary>
    [JsonPropertyName("sessionId")]
    public required string SessionId { get; init; }
}

public sealed class CancelMessage : ControlMessage
{
    public CancelMessage() : base("cancel") { }

    /// <summary>
    /// Names the session being cancelled, matching the send request's session ID.
    /// </summary>
    [JsonPropertyName("sessionId")]
    public required string SessionId { get; init; }

    [JsonPropertyName("message")]
    public string? Message { get; init; }
}

public sealed class ErrorMessage : ControlMessage
{
    public ErrorMessage() : base("error") { }

    [JsonPropertyName("message")]
    public required string Message { get; init; }
}
