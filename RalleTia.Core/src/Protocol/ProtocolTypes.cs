/*
 * Defines the shared wire vocabulary for peers: protocol constants, TXT record key names for
 * discovery, the frame type byte, and enums sent as short strings. Each enum binds a JSON
 * converter through its attribute, and each member except Unknown names its wire string with
 * WireValue.
 */
using System.Text.Json.Serialization;

namespace RalleTia.Core.Protocol;

public static class TransferProtocol
{
    public const int Version = 5;
    /// <summary>
    /// ServiceType and Domain follow the DNS-SD form: an underscore-prefixed name with a transport
    /// label, under the multicast DNS domain local.
    /// </summary>
    public const string ServiceType = "_norrovan5._tcp";
    public const string Domain = "local";
    /// <summary>
    /// The earlier service type.
    /// </summary>
    public const string LegacyServiceType = "_com_brirerel_NorroVan._tcp";
    /// <summary>
    /// Chunk size in bytes is 512 * 1024 = 524288, so a 2,000,000-byte file needs four chunks, with
    /// the last carrying 427,136 bytes.
    /// </summary>
    public const int ChunkSize = 512 * 1024;
}

/// <summary>
/// Optional capabilities a peer advertises.
/// "xmpSidecar" means paired stills can carry an .xmp sidecar.
/// </summary>
public static class TransferFeatures
{
    public const string XmpSidecar = "xmpSidecar";
}

/// <summary>
/// The key names are one or two letters, which keeps TXT record entries short.
/// </summary>
public static class TxtKeys
{
    public const string Version = "v";
    public const string DeviceId = "id";
    public const string Name = "name";
    public const string DeviceType = "dt";
    public const string Os = "os";
    public const string Fingerprint = "fp";
    /// <summary>
    /// The specific kind of device (see <see cref="DeviceForm"/>).
    /// </summary>
    public const string Form = "fm";
}

/// <summary>
/// The enum is backed by byte so the type fits in one byte; zero is not a defined value, so a
/// zeroed byte matches no member.
/// </summary>
public enum FrameType : byte
{
    Control = 1,
    FileChunk = 2,
}

[JsonConverter(typeof(LenientEnumConverter<DeviceType>))]
public enum DeviceType
{
    /// <summary>
    /// Unknown is first and therefore 0, has no wire string, and is the default value of any field
    /// of this type.
    /// </summary>
    Unknown,
    [WireValue("phone")] Phone,
    [WireValue("pad")] Pad,
    [WireValue("mac")] Mac,
    [WireValue("win")] Win,
}

/// <summary>
/// The specific form behind <see cref="DeviceType"/>.
/// </summary>
[JsonConverter(typeof(LenientEnumConverter<DeviceForm>))]
public enum DeviceForm
{
    Unknown,
    [WireValue("laptop")] Laptop,
    [WireValue("desktop")] Desktop,
    [WireValue("studio")] Studio,
    [WireValue("mini")] Mini,
    [WireValue("tower")] Tower,
    [WireValue("gen1")] Gen1,
    [WireValue("gen2")] Gen2,
    [WireValue("gen3")] Gen3,
    [WireValue("foldable")] Foldable,
}

[JsonConverter(typeof(LenientEnumConverter<StructureMode>))]
public enum StructureMode
{
    Unknown,
    [WireValue("flat")] Flat,
    [WireValue("structured")] Structured,
}

[JsonConverter(typeof(LenientEnumConverter<MediaKind>))]
public enum MediaKind
{
    Unknown,
    [WireValue("image")] Image,
    [WireValue("video")] Video,
}

[JsonConverter(typeof(LenientEnumConverter<AlternateRole>))]
public enum AlternateRole
{
    Unknown,
    [WireValue("pairedVideo")] PairedVideo,
    [WireValue("rawPhoto")] RawPhoto,
    [WireValue("xmp")] Xmp,
}

[JsonConverter(typeof(LenientEnumConverter<FileStatus>))]
public enum FileStatus
{
    Unknown,
    [WireValue("saved")] Saved,
    [WireValue("skipped")] Skipped,
    [WireValue("failed")] Failed,
}

/// <summary>
/// Why a peer declined.
/// </summary>
[JsonConverter(typeof(LenientEnumConverter<DenyReason>))]
public enum DenyReason
{
    Unknown,
    [WireValue("userDeclined")] UserDeclined,
    [WireValue("busy")] Busy,
    /// <summary>
    /// ProtocolMismatch travels as "protocol", not as its member name; these wire strings match the
    /// DenialReasons constants.
    /// </summary>
    [WireValue("protocol")] ProtocolMismatch,
    [WireValue("error")] Error,
}

/// <summary>
/// Why the receiver rejected a started send.
/// </summary>
[JsonConverter(typeof(LenientEnumConverter<SendResponseReason>))]
public enum SendResponseReason
{
    Unknown,
    /// <summary>
    /// These wire strings also match the DenialReasons constants, including LowDiskSpace and
    /// NotEligible.
    /// </summary>
    [WireValue("lowDiskSpace")] LowDiskSpace,
    [WireValue("notEligible")] NotEligible,
    [WireValue("userDeclined")] UserDeclined,
    [WireValue("error")] Error,
}
