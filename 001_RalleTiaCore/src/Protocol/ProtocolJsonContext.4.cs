using System.Text.Json.Serialization;

namespace RalleTia.Core.Protocol;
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
internal sealed partial class ProtocolJsonContext : JsonSerializerContext;
