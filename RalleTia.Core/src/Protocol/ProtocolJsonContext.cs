using System.Text.Json.Serialization;

namespace RalleTia.Core.Protocol;

/// <summary>
/// Source-generated System.Text.Json context for the wire protocol.
/// </summary>
// Source-generated JSON context for the protocol messages. The enums they carry
// (de)serialise through the LenientEnumConverter<T> declared on each enum type.
// Source-generated serializer context for the protocol messages; any new message type must be
// added as a JsonSerializable attribute here or it cannot be serialized through this context.
// Null properties are omitted when writing, and non-nullable properties reject null or missing
// values on read. Numbers quoted as strings are rejected, property names must match case
// exactly, and nesting deeper than 16 levels fails.
[JsonSourceGenerationOptions(
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    RespectNullableAnnotations = true,
    NumberHandling = JsonNumberHandling.Strict,
    PropertyNameCaseInsensitive = false,
    MaxDepth = 16)]
[JsonSerializable(typeof(AnnounceMessage))]
[JsonSerializable(typeof(ChallengeMessage))]
[JsonSerializable(typeof(ProofMessage))]
[JsonSerializable(typeof(AcceptMessage))]
[JsonSerializable(typeof(DenyMessage))]
[JsonSerializable(typeof(SendRequestMessage))]
[JsonSerializable(typeof(SendResponseMessage))]
[JsonSerializable(typeof(FileHeaderMessage))]
[JsonSerializable(typeof(FileAckMessage))]
[JsonSerializable(typeof(DoneMessage))]
[JsonSerializable(typeof(CancelMessage))]
[JsonSerializable(typeof(ErrorMessage))]
internal sealed partial class ProtocolJsonContext : JsonSerializerContext
{
}
