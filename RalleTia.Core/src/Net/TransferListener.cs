using System.Net;
using System.Net.Sockets;
using RalleTia.Core.Diagnostics;

namespace RalleTia.Core.Net;

/// <summary>
/// Accepts incoming transfer sockets. Useful transfer and control sockets dial one port, so an
/// application owns exactly one listener.
/// </summary>
public sealed class TransferListener : IDisposable
{
    /// <summary>Where listener notices — bound, accept backoff, stopping — are sent.</summary>
    private const string Log = "transfer.listener";

    private readonly Socket _socket;
    private readonly CancellationTokenSource _stop = new();

    private TransferListener(Socket socket)
    {
        _socket = socket;
        // Binding to port 0 lets the system choose, so the actual port is only known from the
        // bound endpoint.
        Port = ((IPEndPoint)socket.LocalEndPoint!).Port;
    }

    public int Port { get; }

    /// <summary>IPv6 with IPv4 mapped into it, falling back to IPv4 where IPv6 is unavailable.</summary>
    public static TransferListener Start()
    {
        Socket socket;
        try
        {
            // A dual-mode IPv6 socket also accepts IPv4 peers on the same port; the IPv4 fallback
            // runs only if IPv6 cannot be bound.
            socket = Listen(AddressFamily.InterNetworkV6, IPAddress.IPv6Any, dualMode: true);
        }
        catch (SocketException)
        {
            socket = Listen(AddressFamily.InterNetwork, IPAddress.Any, dualMode: false);
        }

        return new TransferListener(socket);
    }

    /// <summary>
    /// Binds to one specific address, so the endpoints handed to peers are exactly the networks
    /// this machine asks to be reached on — not every interface the host happens to have, such as
    /// a virtual one the connection was never meant to use. Port <c>0</c> draws a fresh one.
    /// </summary>
    internal static TransferListener Start(IPAddress address) =>
        new(Listen(address.AddressFamily, address, dualMode: false));

    private static Socket Listen(AddressFamily family, IPAddress address, bool dualMode)
    {
        var socket = new Socket(family, SocketType.Stream, ProtocolType.Tcp);
        try
        {
            if (dualMode) socket.DualMode = true;
            socket.Bind(new IPEndPoint(address, 0));
            // Only eight pending connections are queued; further ones may be refused until the
            // loop accepts.
            socket.Listen(backlog: 8);
            return socket;
        }
        catch
        {
            // A socket that failed to bind or listen is disposed here so the fallback in Start
            // does not leak it.
            socket.Dispose();
            throw;
        }
    }

    /// <summary>Accepts forever, handing each connected socket to <paramref name="onAccepted"/>.</summary>
    public async Task AcceptLoopAsync(Action<Socket> onAccepted)
    {
        TransferLog.Info(Log, $"bound to port {Port}");
        while (!_stop.IsCancellationRequested)
        {
            Socket accepted;
            try
            {
                accepted = await _socket.AcceptAsync(_stop.Token).ConfigureAwait(false);
            }
            catch (OperationCanceledException) when (_stop.IsCancellationRequested)
            {
                break;
            }
            catch (SocketException error) when (error.SocketErrorCode is SocketError.OperationAborted or SocketError.NotSocket)
            {
                // The socket itself is gone — there is no listener left to retry on. Any other
                // socket error, such as an aborted pending connection, is retried below.
                TransferLog.Warn(Log, $"port {Port} closed, no longer accepting: {error.Message}");
                break;
            }
            catch (ObjectDisposedException)
            {
                break;
            }
            catch (Exception error)
            {
                // A single aborted connection must not kill accepting.
                TransferLog.Warn(Log, $"accept failed on port {Port}: {error.Message}, retrying");
                // The one-second pause keeps a repeating failure from spinning; a stop during the
                // pause ends the loop.
                if (!await PauseAsync(TimeSpan.FromSeconds(1)).ConfigureAwait(false)) break;
                continue;
            }

            // Runs inline on the accept loop, so a slow handler delays the next accept.
            onAccepted(accepted);
        }

        TransferLog.Info(Log, $"stopped listening on port {Port}");
    }

    /// <summary>Waits out a beat before retrying; <c>false</c> once the listener is shut down.</summary>
    private async Task<bool> PauseAsync(TimeSpan delay)
    {
        try
        {
            await Task.Delay(delay, _stop.Token).ConfigureAwait(false);
            return true;
        }
        catch (OperationCanceledException)
        {
            return false;
        }
    }

    public void Dispose()
    {
        // Cancel first so a failure from the disposed socket is taken as a stop, not an error to
        // retry.
        _stop.Cancel();
        _socket.Dispose();
    }
}
