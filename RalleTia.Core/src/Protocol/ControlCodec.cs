using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace RalleTia.Core.Protocol;

/// <summary>
/// Turns a <see cref="ControlMessage"/> into a control frame's payload and back: UTF-8 JSON through
/// <see cref="ProtocolJsonContext"/>, the <c>"type"</c> property picking the class.
/// </summary>
public static class ControlCodec
{
    public static byte[] Encode(ControlMessage message) =>
        JsonSerializer.SerializeToUtf8Bytes(message, message.GetType(), ProtocolJsonContext.Default);

    /// <summary>
    /// A <c>"type"</c> this version does not know reads as <see cref="UnknownControlMessage"/>.
    /// </summary>
    /// <exception cref="ProtocolViolationException">
    /// The payload is not a JSON object with a string <c>"type"</c>, or a known message lacks a
    /// required member or holds a value of the wrong kind.
    /// </exception>
    public static ControlMessage Decode(ReadOnlyMemory<byte> payload)
    {
        try
        {
            using var document = JsonDocument.Parse(payload);
            var root = document.RootElement;
            if (root.ValueKind != JsonValueKind.Object ||
                !root.TryGetProperty("type", out var typeElement) ||
                typeElement.ValueKind != JsonValueKind.String)
            {
                throw new ProtocolViolationException("control message without a type");
            }

            var type = typeElement.GetString()!;
            if (TypeInfo(type) is not { } info) return new UnknownControlMessage(type);
            return (ControlMessage)root.Deserialize(info)!;
        }
        catch (JsonException error)
        {
            throw new ProtocolViolationException($"unreadable control message: {error.Message}", error);
        }
    }

    private static JsonTypeInfo? TypeInfo(string type)
    {
        var context = ProtocolJsonContext.Default;
        return type switch
        {
            "announce" => context.AnnounceMessage,
            "challenge" => context.ChallengeMessage,
            "proof" => context.ProofMessage,
            "accept" => context.AcceptMessage,
            "deny" => context.DenyMessage,
            "sendRequest" => context.SendRequestMessage,
            "sendResponse" => context.SendResponseMessage,
            "fileHeader" => context.FileHeaderMessage,
            "fileAck" => context.FileAckMessage,
            "done" => context.DoneMessage,
            "cancel" => context.CancelMessage,
            "error" => context.ErrorMessage,
            _ => null,
        };
    }
}

/// <summary>A control frame whose payload is not a message this protocol can read.</summary>
public sealed class ProtocolViolationException(string message, Exception? inner = null) : Exception(message, inner);
