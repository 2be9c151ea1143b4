namespace RalleTia.Core.Protocol
{
    // Source-generated serializer context for the protocol messages; any new message type must be
    // added as a JsonSerializable attribute here or it cannot be serialized through this context.
    // Null properties are omitted when writing, and non-nullable properties reject null or missing
    // values on read. Numbers quoted as strings are rejected, property names must match case
    // exactly, and nesting deeper than 16 levels fails.
    [global::System.Text.Json.Serialization.JsonSourceGenerationOptionsAttribute(DefaultIgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull, RespectNullableAnnotations = true, NumberHandling = global::System.Text.Json.Serialization.JsonNumberHandling.Strict, PropertyNameCaseInsensitive = false, MaxDepth = 16)]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::RalleTia.Core.Protocol.AnnounceMessage))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::RalleTia.Core.Protocol.ChallengeMessage))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::RalleTia.Core.Protocol.ProofMessage))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::RalleTia.Core.Protocol.AcceptMessage))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::RalleTia.Core.Protocol.DenyMessage))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::RalleTia.Core.Protocol.SendRequestMessage))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::RalleTia.Core.Protocol.SendResponseMessage))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::RalleTia.Core.Protocol.FileHeaderMessage))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::RalleTia.Core.Protocol.FileAckMessage))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::RalleTia.Core.Protocol.DoneMessage))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::RalleTia.Core.Protocol.CancelMessage))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::RalleTia.Core.Protocol.ErrorMessage))]
    internal sealed partial class ProtocolJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext
    {
    }
}
