using System.Buffers;
using System.Buffers.Binary;

namespace RalleTia.Core.Protocol;

/// <summary>
/// Reads <see cref="Frame"/>s off a stream, one at a time: a single reader per stream.
/// </summary>
public sealed class FrameReader(Stream stream)
{
    private readonly byte[] _header = new byte[Framer.HeaderSize];

    /// <summary>
    /// The next frame, or <c>null</c> when the stream ends cleanly between two frames.
    /// <paramref name="onDisposed"/> runs once, when the frame is disposed.
    /// </summary>
    /// <exception cref="FramingException">
    /// An unknown frame type, a length over the bound, or a stream that ends inside a frame.
    /// </exception>
    public async ValueTask<Frame?> ReadAsync(CancellationToken cancellationToken, Action? onDisposed = null)
    {
        var read = await stream.ReadAtLeastAsync(_header, _header.Length, throwOnEndOfStream: false, cancellationToken)
            .ConfigureAwait(false);
        if (read == 0) return null;
        if (read < _header.Length) throw new FramingException("the stream ended inside a frame header");

        var type = (FrameType)_header[0];
        if (!Enum.IsDefined(type)) throw new FramingException($"unknown frame type {_header[0]}");
        // Read unsigned, so a length with the top bit set is oversized rather than negative.
        var length = BinaryPrimitives.ReadUInt32BigEndian(_header.AsSpan(1));
        // No frame of either type is larger than a file chunk; the bound is checked before any
        // buffer is taken for the payload.
        if (length > Framer.MaxPayloadLength) throw new FramingException($"frame length {length} is over the limit");

        var buffer = ArrayPool<byte>.Shared.Rent((int)length);
        try
        {
            read = await stream.ReadAtLeastAsync(buffer.AsMemory(0, (int)length), (int)length, throwOnEndOfStream: false, cancellationToken)
                .ConfigureAwait(false);
        }
        catch
        {
            ArrayPool<byte>.Shared.Return(buffer);
            throw;
        }

        if (read < length)
        {
            ArrayPool<byte>.Shared.Return(buffer);
            throw new FramingException($"the stream ended after {read} of {length} payload bytes");
        }

        return new Frame(type, buffer, (int)length, onDisposed);
    }
}
