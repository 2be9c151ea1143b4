using System.Buffers;

namespace RalleTia.Core.Protocol;

/// <summary>
/// One frame read off a connection. On the wire a frame is the five-byte frame header — one
/// <see cref="FrameType"/> byte and the payload length as a 4-byte big-endian integer — followed by
/// the payload: a control message's UTF-8 JSON or up to <see cref="TransferProtocol.ChunkSize"/>
/// file bytes.
/// </summary>
/// <remarks>
/// The payload lives in a pooled buffer that the frame owns until it is disposed. Dispose gives the
/// buffer back and runs the reader's callback, both only once however often it is called.
/// </remarks>
public sealed class Frame : IDisposable
{
    private byte[]? _buffer;
    private Action? _onDisposed;

    internal Frame(FrameType type, byte[] buffer, int length, Action? onDisposed)
    {
        Type = type;
        _buffer = buffer;
        Length = length;
        _onDisposed = onDisposed;
    }

    public FrameType Type { get; }

    /// <summary>Payload bytes, without the header.</summary>
    public int Length { get; }

    /// <summary>Valid only until the frame is disposed.</summary>
    public ReadOnlyMemory<byte> Payload => _buffer.AsMemory(0, Length);

    public void Dispose()
    {
        // Whoever takes the buffer first returns it; a second Dispose finds nothing left.
        var buffer = Interlocked.Exchange(ref _buffer, null);
        if (buffer is null) return;
        ArrayPool<byte>.Shared.Return(buffer);
        Interlocked.Exchange(ref _onDisposed, null)?.Invoke();
    }
}
