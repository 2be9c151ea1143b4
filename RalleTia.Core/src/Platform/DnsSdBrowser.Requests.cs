using System.Runtime.InteropServices;
using RalleTia.Core.Diagnostics;

namespace RalleTia.Core.Platform;

public sealed partial class DnsSdBrowser
{
    /// <summary>
    /// Starts the pointer browse and the refresh timer. A browser that is already browsing keeps
    /// its browse. A browse dnsapi refuses is logged and leaves the browser stopped.
    /// </summary>
    public unsafe void Start(string ownDeviceId)
    {
        using (_lock.EnterScope())
        {
            if (_request is not null)
                return;
            _ownDeviceId = ownDeviceId;
            _refreshTicks = 0;
            _queryName = (char*)Marshal.StringToHGlobalUni(DnsApi.QueryName(_serviceType));
            _request = NewBrowseRequest();
            _cancel = (DnsApi.ServiceCancel*)NativeMemory.AllocZeroed((nuint)sizeof(DnsApi.ServiceCancel));
            // The fields are set before the call, because the first callback can arrive on another
            // thread before DnsServiceBrowse returns, and HandlePointers drops it while _request is
            // null.
            uint status;
            try
            {
                status = DnsApi.DnsServiceBrowse(_request, _cancel);
            }
            catch
            {
                // A missing dnsapi throws here; it was handed nothing, so the buffers go at once.
                FreeBrowse();
                throw;
            }
            if (status != DnsApi.RequestPending)
            {
                TransferLog.Error(_log, $"DnsServiceBrowse failed: {status}");
                FreeBrowse();
                return;
            }
            _refresh = new Timer(_ => Refresh(), null, RefreshInterval, RefreshInterval);
        }
        TransferLog.Info(_log, "browsing " + _serviceType);
    }

    private unsafe DnsApi.BrowseRequest* NewBrowseRequest()
    {
        var request = (DnsApi.BrowseRequest*)NativeMemory.AllocZeroed((nuint)sizeof(DnsApi.BrowseRequest));
        request->Version = DnsApi.RequestVersion1;
        request->QueryName = _queryName;
        request->Callback = &OnBrowse;
        request->QueryContext = (void*)GCHandle.ToIntPtr(_self);
        return request;
    }

    /// <summary>
    /// Replaces the running browse with a new one, which answers again for every instance that is
    /// still there, then cancels the old one. The query name stays, since both browse for it.
    /// </summary>
    private unsafe void Rebrowse()
    {
        DnsApi.BrowseRequest* old;
        DnsApi.ServiceCancel* oldCancel;
        using (_lock.EnterScope())
        {
            if (_request is null)
                return;
            var request = NewBrowseRequest();
            var cancel = (DnsApi.ServiceCancel*)NativeMemory.AllocZeroed((nuint)sizeof(DnsApi.ServiceCancel));
            // The new browse is sent under the lock, so a Stop in between cannot miss cancelling it.
            var status = DnsApi.DnsServiceBrowse(request, cancel);
            if (status != DnsApi.RequestPending)
            {
                TransferLog.Debug(_log, $"re-browse failed: {status}");
                NativeMemory.Free(request);
                NativeMemory.Free(cancel);
                return;
            }
            old = _request;
            oldCancel = _cancel;
            _request = request;
            _cancel = cancel;
        }
        DnsApi.DnsServiceBrowseCancel(oldCancel);
        // As in Stop, the old buffers outlive the cancel by ReleaseDelay.
        _ = Task.Delay(ReleaseDelay).ContinueWith(_ =>
        {
            NativeMemory.Free(old);
            NativeMemory.Free(oldCancel);
        }, TaskScheduler.Default);
    }

    /// <summary>
    /// Starts an SRV/TXT resolve of a listed instance; the outcome reaches
    /// <see cref="ResolveFinished"/> through <see cref="OnResolve"/>, or through the cancel path
    /// when no answer comes within <see cref="ResolveTimeout"/>.
    /// </summary>
    private unsafe void Resolve(string instanceName)
    {
        int generation;
        using (_lock.EnterScope())
        {
            if (!_entries.TryGetValue(instanceName, out var entry))
                return;
            entry.Resolving = true;
            entry.LastResolveStarted = DateTime.UtcNow;
            generation = _generation;
        }
        var operation = new ResolveOperation
        {
            Id = Interlocked.Increment(ref _nextOperationId),
            Browser = this,
            InstanceName = instanceName,
            Generation = generation,
        };
        operation.QueryName = (char*)Marshal.StringToHGlobalUni(instanceName);
        operation.Request = (DnsApi.ResolveRequest*)NativeMemory.AllocZeroed((nuint)sizeof(DnsApi.ResolveRequest));
        operation.Cancel = (DnsApi.ServiceCancel*)NativeMemory.AllocZeroed((nuint)sizeof(DnsApi.ServiceCancel));
        operation.Request->Version = DnsApi.RequestVersion1;
        operation.Request->QueryName = operation.QueryName;
        operation.Request->Callback = &OnResolve;
        operation.Request->QueryContext = (void*)operation.Id;
        // The operation is in the table before the send, because the callback can run on another
        // thread before DnsServiceResolve returns.
        Operations[operation.Id] = operation;

        var status = DnsApi.DnsServiceResolve(operation.Request, operation.Cancel);
        if (status != DnsApi.RequestPending)
        {
            // No callback will come, so the buffers go at once and the entry counts a miss.
            Operations.TryRemove(operation.Id, out _);
            FreeNative(operation);
            TransferLog.Debug(_log, $"resolve {instanceName}: DnsServiceResolve failed: {status}");
            Report(operation, null, false);
            return;
        }
        operation.Timeout = new Timer(_ => CancelIfPending(operation), null, ResolveTimeout, Timeout.InfiniteTimeSpan);
    }
}
