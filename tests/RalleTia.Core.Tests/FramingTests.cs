/*
 * Checks the framed connection over real loopback TCP: control messages round-trip through
 * ControlCodec, file chunks arrive intact, bad frames and bad payloads raise their own exceptions,
 * messages queued before Close still arrive, and on Linux the socket options that Configure sets
 * are checked. ConnectAsync pairs a dialled connection with the one the listener accepted.
 * ReadRawAsync writes exact bytes from a plain socket, so malformed input can be fed in. Every
 * wait takes a fresh ten-second token from Quick, so a stuck read fails the test instead of
 * hanging.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using RalleTia.Core.Net;
using RalleTia.Core.Protocol;
using ProtocolViolationException = RalleTia.Core.Protocol.ProtocolViolationException;

namespace RalleTia.Core.Tests;

public sealed class FramingTests
{
    /// <summary>
    /// A property, not a field, so each use starts its own ten-second countdown.
    /// </summary>
    private static CancellationToken Quick => new CancellationTokenSource(TimeSpan.FromSeconds(10)).Token;

    /// <summary>A dialled connection and the one the listener accepted for it.</summary>
    private static async Task<(StreamTransferConnection Dialled, StreamTransferConnection Accepted, TransferListener Listener)> ConnectAsync()
    {
        var listener = TransferListener.Start();
        var accepted = new TaskCompletionSource<StreamTransferConnection>();
        _ = listener.AcceptLoopAsync(socket => accepted.TrySetResult(StreamTransferConnection.FromAccepted(socket)));
        var dialled = await StreamTransferConnection.ConnectAsync(
            [new IPEndPoint(IPAddress.Loopback, listener.Port)], TimeSpan.FromSeconds(5), Quick);
        return (dialled, await accepted.Task.WaitAsync(Quick), listener);
    }

    /// <summary>Writes <paramref name="bytes"/> raw to the listener, ends the stream, and reads one frame.</summary>
    private static async Task<Frame?> ReadRawAsync(byte[] bytes)
    {
        using var listener = TransferListener.Start();
        var accepted = new TaskCompletionSource<StreamTransferConnection>();
        _ = listener.AcceptLoopAsync(socket => accepted.TrySetResult(StreamTransferConnection.FromAccepted(socket)));
        using var raw = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        await raw.ConnectAsync(new IPEndPoint(IPAddress.Loopback, listener.Port), Quick);
        await raw.SendAsync(bytes, Quick);
        // Shutting down the send side ends the stream, so a frame cut short is seen as ending
        // early instead of waiting for more bytes.
        raw.Shutdown(SocketShutdown.Send);
        using var connection = await accepted.Task.WaitAsync(Quick);
        return await connection.ReadFrameAsync(Quick);
    }

    private static ControlMessage ReadControl(Frame? frame)
    {
        Assert.NotNull(frame);
        Assert.Equal(FrameType.Control, frame.Type);
        // The type is asserted before decoding, and the frame is disposed once its payload has
        // been decoded.
        using (frame) return ControlCodec.Decode(frame.Payload);
    }

    /// <summary>
    /// One message of each kind with its optional fields filled; TotalBytes of 5,000,000,000 is
    /// past the int range, so the codec has to carry it as a wider number.
    /// </summary>
    public static TheoryData<ControlMessage> Messages() => new()
    {
        new AnnounceMessage { DeviceId = "d1", DeviceName = "Desk", DeviceType = DeviceType.Win, Os = "10", Fingerprint = "fp", Form = DeviceForm.Tower, PublicKey = "pk", Nonce = "n" },
        new ChallengeMessage { PublicKey = "pk", Nonce = "n", Signature = "s" },
        new ProofMessage { Signature = "s" },
        new AcceptMessage { V = 5, DeviceId = "d2", DeviceName = "Phone", DeviceType = DeviceType.Phone, Fingerprint = "fp", Trusted = true, Features = [TransferFeatures.XmpSidecar] },
        new DenyMessage { Reason = DenyReason.ProtocolMismatch, ServerVersion = 4, Message = "old" },
        new SendRequestMessage { SessionId = "s1", StructureMode = StructureMode.Structured, TotalCount = 2, TotalBytes = 5_000_000_000 },
        new SendResponseMessage { Accepted = false, Reason = SendResponseReason.LowDiskSpace, Message = "full" },
        new FileHeaderMessage
        {
            Item = new ManifestItem
            {
                Index = 1, Kind = MediaKind.Image, Filename = "IMG_1.HEIC", CreationDate = "2024-05-01T10:00:00Z", IsLivePhoto = true,
                Alternate = new ManifestAlternate { Role = AlternateRole.PairedVideo, Filename = "IMG_1.MOV" },
                XmpFilename = "IMG_1.xmp", AlbumPaths = [["Trips", "Rome"]],
            },
            PrimaryBytes = 10, AlternateBytes = 20, XmpBytes = 3,
        },
        new FileAckMessage { Index = 1, Status = FileStatus.Failed, Error = "disk" },
        new DoneMessage { SessionId = "s1" },
        new CancelMessage { SessionId = "s1", Message = "stop" },
        new ErrorMessage { Message = "boom" },
    };

    [Theory]
    [MemberData(nameof(Messages))]
    public async Task ControlMessageCrossesAndReadsBackEqual(ControlMessage sent)
    {
        var (dialled, accepted, listener) = await ConnectAsync();
        using (listener) using (dialled) using (accepted)
        {
            dialled.Send(sent);
            var received = ReadControl(await accepted.ReadFrameAsync(Quick));
            Assert.IsType(sent.GetType(), received);
            // Comparison is on the re-encoded UTF-8 text rather than on the objects, so every
            // field the codec writes must survive the trip.
            Assert.Equal(Encoding.UTF8.GetString(ControlCodec.Encode(sent)), Encoding.UTF8.GetString(ControlCodec.Encode(received)));
        }
    }

    [Fact]
    public async Task FileChunkArrivesWithItsBytesAndDisposeRunsTheCallbackOnce()
    {
        var (dialled, accepted, listener) = await ConnectAsync();
        using (listener) using (dialled) using (accepted)
        {
            var bytes = new byte[TransferProtocol.ChunkSize];
            new Random(3).NextBytes(bytes);
            // SendChunkAsync gets a buffer with HeaderSize bytes of room in front of the data,
            // plus the data length, here a full ChunkSize payload.
            var buffer = new byte[Framer.HeaderSize + bytes.Length];
            bytes.CopyTo(buffer, Framer.HeaderSize);
            await dialled.SendChunkAsync(buffer, bytes.Length);

            var disposed = 0;
            // The callback passed with the read runs when the frame is disposed; the second
            // Dispose must not run it again.
            var frame = await accepted.ReadFrameAsync(Quick, () => disposed++);
            Assert.NotNull(frame);
            Assert.Equal(FrameType.FileChunk, frame.Type);
            Assert.Equal(bytes, frame.Payload.ToArray());
            frame.Dispose();
            frame.Dispose();
            Assert.Equal(1, disposed);
        }
    }

    [Fact]
    public async Task UnknownTypeReadsAsUnknownControlMessage()
    {
        // A well-formed frame with an unrecognised "type" decodes to UnknownControlMessage keeping
        // that type, not to a protocol violation.
        var message = ReadControl(await ReadRawAsync(Framer.Encode(FrameType.Control, """{"type":"hello","x":1}"""u8)));
        Assert.Equal("hello", Assert.IsType<UnknownControlMessage>(message).Type);
    }

    /// <summary>
    /// These frames are framed correctly, so reading succeeds and only decoding the JSON throws.
    /// </summary>
    [Theory]
    [InlineData("""{"type":"proof","signature":""")] // unreadable JSON
    [InlineData("""{"type":"done"}""")] // sessionId is required
    [InlineData("""{"type":"announce","deviceId":"d","deviceName":"n","deviceType":"win","os":"o","fingerprint":"f","publicKey":"k","nonce":"n","alg":"ES256"}""")] // no "v"
    [InlineData("""{"sessionId":"s1"}""")] // no type
    public async Task UnreadableControlPayloadIsProtocolViolation(string json)
    {
        var frame = await ReadRawAsync(Framer.Encode(FrameType.Control, Encoding.UTF8.GetBytes(json)));
        Assert.Throws<ProtocolViolationException>(() => ReadControl(frame));
    }

    /// <summary>
    /// The cases imply a header of one type byte and a big-endian four-byte length: 0, 8, 0, 1 is
    /// 524,289, one over the chunk limit, and all 0xFF is -1 as a signed length.
    /// </summary>
    [Theory]
    [InlineData(new byte[] { 2, 0, 8, 0, 1 })] // one byte over a chunk
    [InlineData(new byte[] { 2, 0xFF, 0xFF, 0xFF, 0xFF })] // negative as a signed length
    [InlineData(new byte[] { 9, 0, 0, 0, 0 })] // unknown frame type
    [InlineData(new byte[] { 1, 0, 0 })] // cut inside the header
    [InlineData(new byte[] { 2, 0, 0, 0, 4, 1, 2 })] // cut inside the payload
    public async Task MalformedFrameIsFramingException(byte[] bytes) =>
        await Assert.ThrowsAsync<FramingException>(() => ReadRawAsync(bytes));

    [Fact]
    public void ASocketOnLinuxKeepsItsProbeIntervalAndFailsUnacknowledgedDataAfterThirtySeconds()
    {
        if (!OperatingSystem.IsLinux()) return;
        using var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        StreamTransferConnection.Configure(socket);

        var userTimeout = new byte[4];
        // The raw option value is read into four bytes and turned into an int with BitConverter in
        // the machine's byte order.
        socket.GetRawSocketOption(6 /*IPPROTO_TCP*/, 18 /*TCP_USER_TIMEOUT*/, userTimeout);
        // Expected: keep-alive probes every 5 seconds, and unacknowledged data failing after 30000
        // ms, the thirty seconds of the test's name.
        Assert.Equal((5, 30000), ((int)socket.GetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.TcpKeepAliveInterval)!,
            BitConverter.ToInt32(userTimeout)));
    }

    [Fact]
    public async Task CloseLetsQueuedMessagesOutThenReadsAsNull()
    {
        var (dialled, accepted, listener) = await ConnectAsync();
        using (listener) using (accepted)
        {
            // The 200 sends are queued without awaiting and Close follows immediately, so the test
            // only passes if Close lets the queue drain first.
            for (var i = 0; i < 200; i++) dialled.Send(new FileAckMessage { Index = i, Status = FileStatus.Saved });
            dialled.Close();

            for (var i = 0; i < 200; i++)
                Assert.Equal(i, Assert.IsType<FileAckMessage>(ReadControl(await accepted.ReadFrameAsync(Quick))).Index);
            // After the last message, a further read returns null for the closed stream rather
            // than throwing.
            Assert.Null(await accepted.ReadFrameAsync(Quick));
        }
    }
}
