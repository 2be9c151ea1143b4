using System.Net;
using System.Net.Sockets;
using System.Threading.Channels;
using RalleTia.Core.Diagnostics;
using RalleTia.Core.Protocol;

namespace RalleTia.Core.Net;

/// <summary>
/// Puts a <see cref="ITransferConnection"/> on any <see cref="Stream"/>. The receiver and sender
/// are written once and serve a TCP socket and, in tests, both ends of an in-memory pipe — only
/// what they are given differs.
/// </summary>
public sealed class StreamTransferConnection : ITransferConnection
{
    /// <summary>How long <see cref="Close"/> waits for queued bytes to leave.</summary>
    internal static TimeSpan FlushLimit = TimeSpan.FromSeconds(5);

    private readonly Stream _stream;
    private readonly Socket? _socket;
    private readonly FrameReader _reader;
    private readonly Channel<Outgoing> _outgoing = Channel.CreateUnbounded<Outgoing>(
        new UnboundedChannelOptions { SingleReader = true });

    /// <summary>
    /// The loop that puts queued bytes on the stream; started with the connection and ended by <see cref="Close"/>.
    /// It is what <see cref="Close"/> waits on before it lets the socket go.
    /// </summary>
    private readonly Task _writing;

    private int _closed;

    /// <summary>
    /// A connection over <paramref name="stream"/>.
    /// When it is a socket's stream, the socket is kept apart from it so it can be shut down gracefully.
    /// </summary>
    public StreamTransferConnection(Stream stream, string remoteDescription, Socket? socket = null)
    {
        _stream = stream;
        _socket = socket;
        _reader = new FrameReader(stream);
        RemoteDescription = remoteDescription;
        _writing = Task.Run(WriteLoopAsync);
    }

    public string RemoteDescription { get; }

    public ValueTask<Frame?> ReadFrameAsync(CancellationToken cancellationToken, Action? onFrameDisposed = null) =>
        _reader.ReadAsync(cancellationToken, onFrameDisposed);

    /// <summary>Queues a control message; sending never waits on the network.</summary>
    public void Send(ControlMessage message)
    {
        var payload = ControlCodec.Encode(message);
        var frame = Framer.Encode(FrameType.Control, payload);
        // The length is the five-byte frame header plus the payload; a closed writer drops the
        // message without error, since nothing awaits a control send.
        _outgoing.Writer.TryWrite(new Outgoing(frame, Framer.HeaderSize + payload.Length, null));
    }

    /// <inheritdoc />
    /// <remarks>
    /// Sent inline rather than queued. Queued, the writer would hold every chunk of the batch at
    /// once: the sender reads and hashes the whole queue before it sends, and the
    /// receiver has to stage a good part of it in admission before it writes a byte. Sent inline,
    /// the sender keeps two buffers per file and the receiver keeps one frame in memory and streams
    /// the rest straight into the staging file.
    /// </remarks>
    public Task SendChunkAsync(byte[] frame, int payloadLength)
    {
        // The header goes into the first five bytes of the caller's buffer, so the caller must
        // leave that room before the payload.
        Framer.WriteHeader(frame, FrameType.FileChunk, payloadLength);
        // Continuations run asynchronously so the caller's follow-up code never runs on the write
        // loop and stalls the next write.
        var written = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        // Once Close has completed the writer, TryWrite fails and the chunk is failed at once
        // rather than left waiting forever.
        if (!_outgoing.Writer.TryWrite(new Outgoing(frame, Framer.HeaderSize + payloadLength, written)))
        {
            written.TrySetException(new IOException("The connection is closed."));
        }

        return written.Task;
    }

    private async Task WriteLoopAsync()
    {
        try
        {
            await foreach (var outgoing in _outgoing.Reader.ReadAllAsync().ConfigureAwait(false))
            {
                try
                {
                    await _stream.WriteAsync(outgoing.Buffer.AsMemory(0, outgoing.Length)).ConfigureAwait(false);
                    outgoing.Written?.TrySetResult();
                }
                catch (Exception error)
                {
                    outgoing.Written?.TrySetException(error);
                    // Rethrowing ends the loop: after one failed write the stream is in an unknown
                    // state, so nothing later may be written to it.
                    throw;
                }
            }
        }
        catch (Exception error)
        {
            // Whatever ended the loop — a dropped connection, a wedged stream whose flush was
            // abandoned by a close — fails what is still queued instead of leaving it unobserved.
            _outgoing.Writer.TryComplete();
            while (_outgoing.Reader.TryRead(out var outgoing))
            {
                outgoing.Written?.TrySetException(error);
            }
        }
    }

    public void Close()
    {
        // Only the first call proceeds; later calls and Dispose after Close do nothing.
        if (Interlocked.Exchange(ref _closed, 1) != 0) return;

        // Nothing more to send: this is the end of stream. The socket is shut down gracefully only
        // once the queue has gone out (FinishAsync); disposing the stream abandons anything still
        // queued, which is what must happen when the other side has stopped reading.
        _outgoing.Writer.TryComplete();
        // Not awaited, so Close returns at once; FinishAsync owns the socket and stream from here.
        _ = FinishAsync();
    }

    private async Task FinishAsync()
    {
        var flushed = true;
        try
        {
            // WaitAsync stops waiting after FlushLimit but does not stop the write; disposing the
            // stream below is what ends a wedged write.
            await _writing.WaitAsync(FlushLimit).ConfigureAwait(false);
        }
        catch (TimeoutException)
        {
            flushed = false;
        }

        var socket = _socket;
        if (socket is not null)
        {
            try
            {
                if (flushed)
                {
                    // The peer reads to the end; it does not have to answer, it closes too.
                    socket.Shutdown(SocketShutdown.Send);
                    socket.Close();
                }
                else
                {
                    // Close(0) resets the connection instead of lingering, since the queue did not
                    // drain and the peer may not be reading.
                    socket.Close(0);
                }
            }
            catch (Exception error) when (error is SocketException or ObjectDisposedException)
            {
                // The socket may already be shut down or disposed by the peer's close; a hard
                // close here still releases it.
                socket.Close(0);
            }
        }

        // Also releases the socket, since the stream was created owning it.
        _stream.Dispose();
    }

    public void Dispose() => Close();

    /// <summary>Tunes a fresh TCP socket. Safe to call more than once.</summary>
    public static void Configure(Socket socket)
    {
        socket.NoDelay = true;
        // The local network is not guaranteed to keep forwarding state between two unrelated
        // connections, so every hop is probed explicitly: a silent drop surfaces as a lost
        // connection instead of a wedge. Linux-only socket options are skipped elsewhere.
        socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
        // Probing starts after 10 s idle, every 5 s, and gives up after 3 misses, so a silent drop
        // surfaces in about 25 s.
        TrySet(() => socket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.TcpKeepAliveTime, 10));
        TrySet(() => socket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.TcpKeepAliveInterval, 5));
        TrySet(() => socket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.TcpKeepAliveRetryCount, 3));
        // Unacknowledged sent data fails the connection after 30000 ms; the value is milliseconds
        // as a 4-byte integer. The option number is Linux's, so it is set on Linux only.
        if (OperatingSystem.IsLinux())
            TrySet(() => socket.SetRawSocketOption(6 /*IPPROTO_TCP*/, 18 /*TCP_USER_TIMEOUT*/, BitConverter.GetBytes(30000)));

        static void TrySet(Action set)
        {
            try { set(); }
            catch (SocketException) { } // unsupported on this platform — other hops keep their probes
        }
    }

    /// <summary>Wraps a socket the listener accepted.</summary>
    public static StreamTransferConnection FromAccepted(Socket socket)
    {
        Configure(socket);
        return new StreamTransferConnection(new NetworkStream(socket, ownsSocket: true), Describe(socket.RemoteEndPoint), socket);
    }

    /// <summary>A quarter of a second between the starts of two connection attempts.</summary>
    private static readonly TimeSpan AttemptStagger = TimeSpan.FromMilliseconds(250);

    /// <summary>
    /// Connects to the best reachable of <paramref name="endpoints"/>.
    /// Every address is tried: a machine can hold several, and the first one it reports is not
    /// necessarily one the other machine can route to. Attempts are staggered Happy-Eyeballs-style
    /// and the first to connect wins.
    /// </summary>
    public static async Task<StreamTransferConnection> ConnectAsync(
        IReadOnlyList<IPEndPoint> endpoints, TimeSpan timeout, CancellationToken cancellationToken)
    {
        // With no attempts, WhenAny below would have nothing to wait on, so an empty list fails at
        // once.
        if (endpoints.Count == 0) throw new TimeoutException("No address to connect to.");

        using var overall = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        overall.CancelAfter(timeout);

        var attempts = endpoints.Select((endpoint, index) =>
            AttemptAsync(endpoint, AttemptStagger * index, overall.Token)).ToList();
        var pending = new List<Task<Socket>>(attempts);
        Exception? last = null;

        while (pending.Count > 0)
        {
            var finished = await Task.WhenAny(pending).ConfigureAwait(false);
            pending.Remove(finished);

            if (finished.IsCompletedSuccessfully)
            {
                // Cancels the delays and dials still pending so they stop, not just lose.
                overall.Cancel();
                foreach (var late in pending)
                {
                    // Whoever connects a moment later is dropped, not leaked.
                    _ = late.ContinueWith(
                        t => t.Result.Dispose(),
                        CancellationToken.None,
                        TaskContinuationOptions.OnlyOnRanToCompletion,
                        TaskScheduler.Default);
                }

                var socket = finished.Result;
                Configure(socket);
                var description = Describe(socket.RemoteEndPoint);
                TransferLog.Info("transfer.connection", $"connected to {description}");
                return new StreamTransferConnection(new NetworkStream(socket, ownsSocket: true), description, socket);
            }

            // Keeps the most recent real error for when no attempt succeeds; a cancelled attempt
            // carries no exception and leaves it as it was.
            last = finished.Exception?.InnerException ?? last;
        }

        // The caller's own cancellation is reported as cancellation; only the timeout turns into a
        // TimeoutException.
        cancellationToken.ThrowIfCancellationRequested();
        if (overall.IsCancellationRequested) throw new TimeoutException("Connecting timed out.");
        throw last ?? new TimeoutException("No address answered.");
    }

    private static async Task<Socket> AttemptAsync(IPEndPoint endpoint, TimeSpan delay, CancellationToken cancellationToken)
    {
        if (delay > TimeSpan.Zero)
        {
            await Task.Delay(delay, cancellationToken).ConfigureAwait(false);
        }

        var socket = new Socket(endpoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
        try
        {
            await socket.ConnectAsync(endpoint, cancellationToken).ConfigureAwait(false);
            return socket;
        }
        catch (Exception error)
        {
            // A failed or cancelled dial frees its socket here, so only a connected socket ever
            // leaves this method.
            socket.Dispose();
            if (error is not OperationCanceledException)
            {
                // The per-attempt detail belongs in the log — when the dial fails, this is all
                // anyone has to go on about one address out of several.
                TransferLog.Info("transfer.connection", $"{endpoint}: {error.Message}");
            }

            throw;
        }
    }

    private static string Describe(EndPoint? endpoint) => endpoint?.ToString() ?? "?";

    private readonly record struct Outgoing(byte[] Buffer, int Length, TaskCompletionSource? Written);
}
