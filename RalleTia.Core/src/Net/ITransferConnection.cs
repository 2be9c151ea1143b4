using System.Net.Sockets;
using RalleTia.Core.Protocol;

namespace RalleTia.Core.Net;

/// <summary>
/// A connected session with one peer. Framing: see
/// <see cref="Protocol.Frame"/>.
/// </summary>
public interface ITransferConnection : IDisposable
{
    string RemoteDescription { get; }

    /// <summary>
    /// The optional callback is passed along with the frame; when it runs is up to the
    /// implementation.
    /// </summary>
    ValueTask<Frame?> ReadFrameAsync(CancellationToken cancellationToken, Action? onFrameDisposed = null);

    void Send(ControlMessage message);

    /// <summary>
    /// Takes a whole frame buffer plus the count of payload bytes it holds, which can be less than
    /// the buffer length.
    /// </summary>
    Task SendChunkAsync(
        byte[] frame,
        int payloadLength);

    void Close();
}
