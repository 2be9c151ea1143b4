using System.IO;
using System.Threading.Channels;

namespace RalleTia.Core.Receive;

/// <summary>A per-file background writer. Queued buffers are written on a background task and each one is returned to its owner once written.</summary>
public sealed class FileSink
{
    // Unbounded, read only by the background write loop.
    private readonly Channel<PendingWrite> _pending = Channel.CreateUnbounded<PendingWrite>(
        new UnboundedChannelOptions { SingleReader = true });

    private readonly FileStream _stream;
    private readonly Task _writer;
    private Exception? _firstError;   // seen outside the write loop too so we can skip calling Write after a failure

    public FileSink(string path)
    {
        FilePath = path;
        _stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read,
            bufferSize: 1, // no internal buffering
            options: FileOptions.SequentialScan | FileOptions.Asynchronous);
        _writer = Task.Run(WriteLoopAsync);
    }

    public string FilePath { get; }

    /// <summary>Queues data owned by <paramref name="owner"/>; the sink disposes the owner after writing it out. Empty data, or data that cannot be queued, has its owner disposed at once.</summary>
    public void Write(ReadOnlyMemory<byte> data, IDisposable? owner)
    {
        // Empty data is never queued, so the write loop only receives non-empty buffers; once the
        // channel is completed by FinishAsync or DiscardAsync, TryWrite fails and the owner is
        // disposed here instead of being leaked.
        if (data.IsEmpty || !_pending.Writer.TryWrite(new PendingWrite(data, owner)))
        {
            owner?.Dispose();
        }
    }

    private async Task WriteLoopAsync()
    {
        await foreach (var write in _pending.Reader.ReadAllAsync().ConfigureAwait(false))
        {
            try
            {
                // After the first failure, later buffers are skipped but still drained, so every
                // owner gets disposed in the finally block.
                if (_firstError is null)
                {
                    await _stream.WriteAsync(write.Data).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                // A failed write does not end the loop; the error is kept and reported by
                // FinishAsync.
                _firstError = ex;
            }
            finally
            {
                write.Owner?.Dispose();
            }
        }
    }

    /// <summary>Waits for queued writes to complete, flushes, closes, and returns the first error that occurred when writing. If null, the write was successful.</summary>
    public async Task<Exception?> FinishAsync()
    {
        _pending.Writer.TryComplete();
        // The loop only ends after every queued buffer is written or skipped and its owner
        // disposed, so no buffer is still in use once this returns.
        await _writer.ConfigureAwait(false);   // even on failure, wait for queued writes, then flush to close
        try
        {
            // Flush runs only when no write failed, so one error is reported, not a flush error on
            // top of it.
            if (_firstError is null) await _stream.FlushAsync().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _firstError = ex;
        }

        try
        {
            await _stream.DisposeAsync().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            // A dispose error is recorded only when nothing failed earlier, keeping the first
            // error as the one returned.
            _firstError ??= ex;
        }

        return _firstError;
    }

    /// <summary>Stops writing, closes the file and swallows errors; the caller decides what to do with the partial file.</summary>
    public Task DiscardAsync()
    {
        _pending.Writer.TryComplete();
        // Setting an error stops the loop from writing the buffers still queued; they are drained
        // and their owners disposed, and the stream is closed only after the loop ends.
        _firstError ??= new OperationCanceledException();
        return _writer.ContinueWith(_ =>
        {
            try { _stream.Dispose(); }
            catch (Exception) { }
        }, TaskScheduler.Default);
    }

    private readonly record struct PendingWrite(ReadOnlyMemory<byte> Data, IDisposable? Owner);
}
