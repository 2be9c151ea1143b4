using System.Buffers.Binary;

namespace RalleTia.Core.Protocol;

/// <summary>Writes the five-byte frame header (see <see cref="Frame"/>).</summary>
public static class Framer
{
    internal const int HeaderSize = 5;

    /// <summary>The largest payload a frame may carry: one file chunk.</summary>
    internal const int MaxPayloadLength = TransferProtocol.ChunkSize;

    /// <summary>A new buffer holding the header and then <paramref name="payload"/>.</summary>
    public static byte[] Encode(FrameType type, ReadOnlySpan<byte> payload)
    {
        var frame = new byte[HeaderSize + payload.Length];
        WriteHeader(frame, type, payload.Length);
        payload.CopyTo(frame.AsSpan(HeaderSize));
        return frame;
    }

    /// <summary>Writes the header into the first five bytes of <paramref name="frame"/>.</summary>
    public static void WriteHeader(Span<byte> frame, FrameType type, int payloadLength)
    {
        frame[0] = (byte)type;
        BinaryPrimitives.WriteInt32BigEndian(frame[1..HeaderSize], payloadLength);
    }
}

/// <summary>The byte stream does not hold well-formed frames; the connection cannot go on.</summary>
public sealed class FramingException(string message) : Exception(message);
