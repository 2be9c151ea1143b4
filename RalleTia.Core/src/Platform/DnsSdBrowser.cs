/*
 * Discovers devices that advertise a DNS-SD service type by sending native browse and resolve
 * requests through the Windows DNS API and folding their callbacks into a table of entries keyed
 * by instance name. OnBrowse turns pointer records into new or removed entries and starts
 * resolves; OnResolve parses each answer into a DiscoveredDevice and hands it to ResolveFinished.
 * Refresh runs periodically to re-resolve idle entries and to re-browse. Publish reduces the
 * entries to one device per device id, sorts them by name and raises DevicesChanged only when the
 * list differs. Native buffers are freed after ReleaseDelay, not at cancel time, so late callbacks
 * still find them.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using RalleTia.Core.Diagnostics;
using RalleTia.Core.Net;
using RalleTia.Core.Protocol;

namespace RalleTia.Core.Platform;

/// <summary>
/// Browses for DNS-SD services on the local network through the Windows
/// DNS API.
///
/// Discovery is a pointer browse, an SRV/TXT resolve per instance, and a
/// periodic re-browse to catch devices whose goodbye packet was lost. A GC
/// handle keeps this instance alive for the native callbacks, because native
/// memory holds no reference the collector can see.
/// </summary>
public sealed partial class DnsSdBrowser : IServiceBrowser
{
    /// <summary>
    /// Freed by Dispose once the callbacks' buffers are released; until then callbacks can always
    /// recover the instance from the context pointer.
    /// </summary>
    private GCHandle _self;
    /// <summary>
    /// These are owned by this instance and handed to a delayed free in Stop; a non-null _request
    /// also means browsing is active, and HandlePointers and Refresh return early without it.
    /// </summary>
    private unsafe DnsApi.BrowseRequest* _request;
    private unsafe DnsApi.ServiceCancel* _cancel;
    private unsafe char* _queryName;

    private readonly Lock _lock = new();
    /// <summary>
    /// Keys compare case-insensitively, so two pointer records that differ only in casing share one
    /// entry.
    /// </summary>
    private readonly Dictionary<string, Entry> _entries = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// This is the last list raised through DevicesChanged; Publish compares against it to skip
    /// repeats, and Refresh re-browses on every tick while it is empty.
    /// </summary>
    private IReadOnlyList<DiscoveredDevice> _published = [];
    private Timer? _refresh;
    /// <summary>
    /// Stop increments this; resolves carry the value they started under, and ResolveFinished drops
    /// results whose value no longer matches.
    /// </summary>
    private int _generation;
    /// <summary>
    /// With RebrowseEveryTicks at 2 and a 15 second interval, a browser that has published devices
    /// re-browses every 30 seconds.
    /// </summary>
    private int _refreshTicks;
    private string _ownDeviceId = "";

    // internal so tests can shorten them
    internal static TimeSpan RefreshInterval = TimeSpan.FromSeconds(15);
    internal static TimeSpan ResolveTimeout = TimeSpan.FromSeconds(8);
    /// <summary>
    /// The native resolve context is this id cast to a pointer rather than a GC handle, so
    /// OnResolve finds its operation by looking the id up here.
    /// </summary>
    private static readonly ConcurrentDictionary<long, ResolveOperation> Operations = new();
    private static long _nextOperationId;
    internal static TimeSpan ReleaseDelay = TimeSpan.FromSeconds(30);
    private static readonly TimeSpan CancelGrace = TimeSpan.FromSeconds(10);
    private const uint ErrorCancelled = 1223;
    /// <summary>
    /// An entry that holds a device is removed after two failed resolves in a row; a successful or
    /// ignored resolve resets the count.
    /// </summary>
    private const int MissesBeforeRemoval = 2;
    private const int RebrowseEveryTicks = 2;
    private readonly string _serviceType;
    private readonly bool _legacy;
    private readonly string _log;

    public DnsSdBrowser() : this(TransferProtocol.ServiceType, false) { }

    internal DnsSdBrowser(string serviceType, bool legacy)
    {
        _serviceType = serviceType;
        _legacy = legacy;
        _log = legacy ? "transfer.legacy" : "transfer.browser";
        // The handle is the browse callback's context and stays allocated until the delayed free
        // queued by Dispose.
        _self = GCHandle.Alloc(this);
    }

    public event EventHandler<IReadOnlyList<DiscoveredDevice>>? DevicesChanged;

    /// <summary>
    /// The native pointers are swapped out and the generation bumped under the lock, so callbacks
    /// and resolves already in flight see the browser as stopped; the cancel and the delayed free
    /// run outside the lock.
    /// </summary>
    public unsafe void Stop()
    {
        DnsApi.BrowseRequest* request;
        DnsApi.ServiceCancel* cancel;
        char* query;
        using (_lock.EnterScope())
        {
            _refresh?.Dispose();
            _refresh = null;
            _generation++;
            request = _request;
            cancel = _cancel;
            query = _queryName;
            _request = null;
            _cancel = null;
            _queryName = null;
            _entries.Clear();
        }
        if (request is not null)
        {
            DnsApi.DnsServiceBrowseCancel(cancel);
            _ = Task.Delay(ReleaseDelay).ContinueWith(_ =>
            {
                NativeMemory.Free(request);
                NativeMemory.Free(cancel);
                Marshal.FreeHGlobal((nint)query);
            }, TaskScheduler.Default);
            TransferLog.Info(_log, "stopped browsing");
        }
        // With the entries cleared, this raises an empty list if anything had been published.
        Publish();
    }

    public void Dispose()
    {
        Stop();
        // The handle is the callbacks' context, so it is freed only once their buffers are.
        _ = Task.Delay(ReleaseDelay).ContinueWith(_ => _self.Free(), TaskScheduler.Default);
    }

    /// <summary>
    /// Unlike Stop, this frees immediately, and nulling the fields makes a second call do nothing.
    /// </summary>
    private unsafe void FreeBrowse()
    {
        if (_request is not null)
            NativeMemory.Free(_request);
        if (_cancel is not null)
            NativeMemory.Free(_cancel);
        if (_queryName is not null)
            Marshal.FreeHGlobal((nint)_queryName);
        _request = null;
        _cancel = null;
        _queryName = null;
    }

    // -- top level callback --------------------------------------------------

    [UnmanagedCallersOnly(CallConvs = [typeof(System.Runtime.CompilerServices.CallConvStdcall)])]
    private static unsafe void OnBrowse(uint status, void* context, DnsApi.DnsRecord* records)
    {
        // Pointer names are copied into managed strings before the finally block frees the record
        // list, which it does on every path, including a cancel status and exceptions.
        try
        {
            if (GCHandle.FromIntPtr((nint)context).Target is not DnsSdBrowser browser)
                return;
            var pointers = new List<(string Name, uint Ttl)>();
            for (var r = records; r is not null; r = r->Next)
            {
                if (r->Type == DnsApi.TypePtr && r->PtrNameHost is not null)
                    pointers.Add((new string(r->PtrNameHost), r->Ttl));
            }
            if (status == ErrorCancelled)
            {
                return;
            }
            // A nonzero status other than a cancel is only logged, and any pointer records that
            // came with it are still handled.
            if (status != 0)
            {
                TransferLog.Debug(browser._log, $"browse callback status {status}");
            }
            browser.HandlePointers(pointers);
        }
        catch (Exception e)
        {
            // Exceptions are caught here because an UnmanagedCallersOnly method must not let one
            // escape into the native caller.
            TransferLog.Error("transfer.browser", "browse callback: " + e.Message);
        }
        finally
        {
            if (records is not null)
                DnsApi.DnsRecordListFree(records, 1);
        }
    }

    /// <summary>
    /// A TTL of 0 is a goodbye and removes the entry; any other name gets an entry if it lacks one
    /// and is queued for a resolve. The resolves start after the lock is released.
    /// </summary>
    private unsafe void HandlePointers(List<(string Name, uint Ttl)> pointers)
    {
        var resolve = new List<string>();
        var changed = false;
        using (_lock.EnterScope())
        {
            if (_request is null)
                return;
            foreach (var (instanceName, ttl) in pointers)
            {
                if (ttl == 0)
                {
                    if (_entries.Remove(instanceName))
                    {
                        changed = true;
                        TransferLog.Info(_log, instanceName + " said goodbye");
                    }
                    continue;
                }
                if (!_entries.TryGetValue(instanceName, out var entry))
                {
                    _entries[instanceName] = entry = new Entry(instanceName);
                    TransferLog.Info(_log, $"found {instanceName} (ttl {ttl})");
                }
                // An entry whose resolve started 2 seconds ago is skipped; one that started 4
                // seconds ago is resolved again.
                if (!entry.Resolving && DateTime.UtcNow - entry.LastResolveStarted > TimeSpan.FromSeconds(3))
                    resolve.Add(instanceName);
            }
        }
        if (changed)
            Publish();
        foreach (var instanceName in resolve)
            Resolve(instanceName);
    }

    /// <summary>
    /// Names are snapshotted under the lock and resolved outside it, and entries already resolving
    /// are left alone.
    /// </summary>
    private unsafe void Refresh()
    {
        List<string> names;
        bool browse;
        using (_lock.EnterScope())
        {
            if (_request is null)
                return;
            names = [.. _entries.Values.Where(e => !e.Resolving).Select(e => e.InstanceName)];
            _refreshTicks++;
            // With devices published, ticks 1 to 4 re-browse on ticks 2 and 4; with nothing
            // published, every tick re-browses.
            browse = _published.Count == 0 || _refreshTicks % RebrowseEveryTicks == 0;
        }
        if (browse)
            Rebrowse();
        foreach (var name in names)
            Resolve(name);
    }

    /// <summary>Drives a resolve without a pointer record, for tests.</summary>
    internal void ResolveForTest(string instanceName)
    {
        using (_lock.EnterScope())
        {
            if (!_entries.ContainsKey(instanceName))
                _entries[instanceName] = new Entry(instanceName);
        }
        Resolve(instanceName);
    }

    // -- resolving ------------------------------------------------------------

    private sealed class Entry(string instanceName)
    {
        /// <summary>
        /// Device stays null until a resolve succeeds and is cleared when a result is ignored;
        /// Misses counts consecutive failures.
        /// </summary>
        public string InstanceName { get; } = instanceName;
        public DiscoveredDevice? Device { get; set; }
        public bool Resolving { get; set; }
        public DateTime LastResolveStarted { get; set; }
        public int Misses { get; set; }
        public bool Ignored { get; set; }
    }
    /// <summary>
    /// Completed, Reported and CancelRequested are 0 or 1 flags flipped with Interlocked, so
    /// completion, reporting and cancel each take effect once, whichever thread gets there first.
    /// </summary>
    private sealed unsafe class ResolveOperation
    {
        public required long Id { get; init; }
        public required DnsSdBrowser Browser { get; init; }
        public required string InstanceName { get; init; }
        public required int Generation { get; init; }
        public DnsApi.ResolveRequest* Request;
        public DnsApi.ServiceCancel* Cancel;
        public char* QueryName;
        public int Completed;
        public int Reported;
        public int CancelRequested;
        public Timer? Timeout;
    }

    /// <summary>
    /// The cancel is sent only if no completion has arrived and no cancel was sent before. If no
    /// completion follows within CancelGrace, a failure is reported so the entry stops being marked
    /// as resolving.
    /// </summary>
    private static unsafe void CancelIfPending(ResolveOperation operation)
    {
        if (Volatile.Read(ref operation.Completed) != 0 ||
            Interlocked.Exchange(ref operation.CancelRequested, 1) != 0)
        {
            return;
        }

        _ = DnsApi.DnsServiceResolveCancel(operation.Cancel);
        _ = Task.Delay(CancelGrace).ContinueWith(_ =>
        {
            if (Volatile.Read(ref operation.Completed) != 0)
                return;

            TransferLog.Debug(operation.Browser._log,
                "resolve " + operation.InstanceName + ": no completion after cancel");
            Report(operation, null, false);
        }, TaskScheduler.Default);
    }

    [UnmanagedCallersOnly(CallConvs = [typeof(System.Runtime.CompilerServices.CallConvStdcall)])]
    private static unsafe void OnResolve(uint status, void* context, DnsApi.ServiceInstance* instance)
    {
        try
        {
            var operationId = (long)context;
            // Only the first callback for an operation gets past the Completed exchange; later
            // ones, or ones for an unknown id, return at once.
            if (!Operations.TryGetValue(operationId, out var operation) ||
                Interlocked.Exchange(ref operation.Completed, 1) != 0)
            {
                return;
            }

            DiscoveredDevice? device = null;
            if (status == 0 && instance is not null)
            {
                device = Parse(instance, operation.InstanceName,
                    operation.Browser._ownDeviceId, operation.Browser._legacy);
            }
            else
            {
                TransferLog.Debug(operation.Browser._log,
                    $"resolve {operation.InstanceName}: status {status}");
            }

            // The map entry, the timeout timer and the request buffers are released after
            // ReleaseDelay rather than inside this callback.
            _ = Task.Delay(ReleaseDelay).ContinueWith(_ =>
            {
                Operations.TryRemove(operation.Id, out var _);
                operation.Timeout?.Dispose();
                FreeNative(operation);
            }, TaskScheduler.Default);

            // A success that Parse rejects (this device or an unreadable TXT record) counts as
            // ignored rather than as a miss.
            var ignored = status == 0 && device is null;
            // Reporting runs on the thread pool, so ResolveFinished's lock and the DevicesChanged
            // handlers run outside the native callback.
            _ = Task.Run(() => Report(operation, device, ignored));
        }
        catch (Exception e)
        {
            TransferLog.Error("transfer.browser", "resolve callback: " + e.Message);
        }
        finally
        {
            if (instance is not null)
                DnsApi.DnsServiceFreeInstance(instance);
        }
    }

    private static unsafe void FreeNative(ResolveOperation operation)
    {
        if (operation.Request is not null)
            NativeMemory.Free(operation.Request);
        if (operation.Cancel is not null)
            NativeMemory.Free(operation.Cancel);
        if (operation.QueryName is not null)
            Marshal.FreeHGlobal((nint)operation.QueryName);
        operation.Request = null;
        operation.Cancel = null;
        operation.QueryName = null;
    }

    /// <summary>
    /// Both the resolve callback and the cancel-grace task can reach this, and the Reported flag
    /// lets only the first one through.
    /// </summary>
    private static void Report(ResolveOperation operation, DiscoveredDevice? device, bool ignored)
    {
        if (Interlocked.Exchange(ref operation.Reported, 1) != 0)
            return;
        operation.Browser.ResolveFinished(operation.InstanceName, operation.Generation, device, ignored);
    }

    /// <summary>
    /// There are three outcomes. A device replaces the entry's device and resets Misses; an ignored
    /// result clears the device; a failure counts a miss only when a device is present. For
    /// example, two failures in a row take Misses to 1 and then 2, and the entry is removed.
    /// </summary>
    private void ResolveFinished(string instanceName, int generation, DiscoveredDevice? device, bool ignored = false)
    {
        using (_lock.EnterScope())
        {
            if (generation != _generation || !_entries.TryGetValue(instanceName, out var entry))
                return;
            entry.Resolving = false;
            if (device is not null)
            {
                entry.Ignored = false;
                if (entry.Device is null || !Same(entry.Device, device))
                {
                    TransferLog.Info(_log,
                        $"resolved {instanceName}: {string.Join(", ", device.Addresses)}" +
                        $" port {device.Port} if {device.InterfaceIndex} v{device.ProtocolVersion}");
                }
                entry.Device = device;
                entry.Misses = 0;
            }
            else if (ignored)
            {
                if (!entry.Ignored)
                    TransferLog.Debug(_log, "ignored " + instanceName + ": this PC or an unreadable TXT record");
                entry.Ignored = true;
                entry.Device = null;
                entry.Misses = 0;
            }
            else if (entry.Device is not null && ++entry.Misses >= MissesBeforeRemoval)
            {
                TransferLog.Info(_log, instanceName + " stopped answering");
                _entries.Remove(instanceName);
            }
        }
        Publish();
    }

    /// <summary>
    /// Legacy records skip TXT parsing and use the lowercased instance name as the device id.
    /// Otherwise the TXT keys and values become a dictionary, where null keys are skipped, null
    /// values become empty strings and a repeated key keeps its last value.
    /// </summary>
    private static unsafe DiscoveredDevice? Parse(DnsApi.ServiceInstance* instance, string queriedName,
        string ownDeviceId, bool legacy)
    {
        var instanceName = instance->InstanceName is not null ? new string(instance->InstanceName) : queriedName;
        DiscoveredDevice device;
        if (legacy)
        {
            device = new DiscoveredDevice
            {
                DeviceId = instanceName.ToLowerInvariant(),
                // Legacy records carry no metadata; the display name comes
                // from the first label of the instance name.
                Name = DnsSdNames.LegacyDisplayName(DnsSdNames.InstanceLabel(instanceName)),
                ProtocolVersion = 0
            };
        }
        else
        {
            var txt = new Dictionary<string, string>(StringComparer.Ordinal);
            for (var i = 0; i < instance->PropertyCount; i++)
            {
                if (instance->Keys[i] is not null)
                    txt[new string(instance->Keys[i])] = instance->Values[i] is null ? "" : new string(instance->Values[i]);
            }
            var parsed = DiscoveryRecords.Parse(txt, ownDeviceId);
            if (parsed is null)
                return null;
            device = parsed;
        }
        var addresses = new List<IPAddress>();
        if (instance->Ip4Address is not null)
            addresses.Add(new IPAddress(*instance->Ip4Address));
        if (instance->Ip6Address is not null)
        {
            // The IPv6 address is read as exactly 16 bytes from the native buffer.
            var bytes = new ReadOnlySpan<byte>(instance->Ip6Address, 16);
            var address = new IPAddress(bytes);
            // A link-local address needs the interface it was seen on as
            // its scope id.
            if (address.IsIPv6LinkLocal)
                address = new IPAddress(bytes, instance->InterfaceIndex);
            addresses.Add(address);
        }
        // The parsed identity is kept, and the network fields come from this resolve.
        return device with
        {
            InstanceName = instanceName,
            HostName = instance->HostName is not null ? new string(instance->HostName) : "",
            Port = instance->Port,
            Addresses = addresses,
            InterfaceIndex = instance->InterfaceIndex
        };
    }

    // -- publishing and ordering ---------------------------------------------

    private void Publish()
    {
        // Devices without a port are dropped. For each device id, the copy on the best-ranked
        // interface wins, with ties broken by instance name. Indexes missing from the rank map get
        // rank 1, so they fall between physical interfaces (0) and virtual ones (2).
        IReadOnlyList<DiscoveredDevice> list;
        using (_lock.EnterScope())
        {
            var ranks = InterfaceRanks();
            list =
            [
                .. _entries.Values.Select(e => e.Device)
                    .OfType<DiscoveredDevice>()
                    .Where(d => d.Port > 0)
                    .GroupBy(d => d.DeviceId)
                    .Select(g => g.OrderBy(d => ranks.GetValueOrDefault(d.InterfaceIndex, 1))
                                  .ThenBy(d => d.InstanceName, StringComparer.Ordinal).First())
                    .OrderBy(d => d.Name, StringComparer.CurrentCultureIgnoreCase)
            ];
            // If the new list matches the published one item by item, nothing is raised.
            if (list.Count == _published.Count && list.Zip(_published).All(p => Same(p.First, p.Second)))
                return;
            _published = list;
        }
        TransferLog.Info(_log, $"listing {list.Count} device(s)");
        // The event is raised outside the lock, so handlers can call back into the browser.
        DevicesChanged?.Invoke(this, list);
    }

    /// <summary>
    /// Two devices count as the same only if their listing, OS, port, host name, interface and
    /// address sequence all match.
    /// </summary>
    private static bool Same(DiscoveredDevice a, DiscoveredDevice b) =>
        a.SameListing(b) && a.Os == b.Os && a.Port == b.Port && a.HostName == b.HostName &&
        a.InterfaceIndex == b.InterfaceIndex && a.Addresses.SequenceEqual(b.Addresses);

    /// <summary>
    /// Ranks wired and Wi-Fi interfaces before virtual ones. Interface names
    /// are not used, because the loopback name is localized and the Wi-Fi
    /// name is whatever the user or vendor chose.
    /// </summary>
    private static Dictionary<uint, int> InterfaceRanks()
    {
        // Both the IPv4 and the IPv6 index of an adapter map to its rank. If enumeration throws,
        // whatever ranks were collected so far are returned.
        var ranks = new Dictionary<uint, int>();
        try
        {
            foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                int rank = nic.NetworkInterfaceType switch
                {
                    NetworkInterfaceType.Ethernet or NetworkInterfaceType.Ethernet3Megabit or
                    NetworkInterfaceType.FastEthernetT or NetworkInterfaceType.FastEthernetFx or
                    NetworkInterfaceType.Wireless80211 or NetworkInterfaceType.GigabitEthernet => 0,
                    _ => 2
                };
                var properties = nic.GetIPProperties();
                if (nic.Supports(NetworkInterfaceComponent.IPv4) && properties.GetIPv4Properties() is { } v4)
                    ranks[(uint)v4.Index] = rank;
                if (nic.Supports(NetworkInterfaceComponent.IPv6) && properties.GetIPv6Properties() is { } v6)
                    ranks[(uint)v6.Index] = rank;
            }
        }
        catch (NetworkInformationException)
        {
        }
        return ranks;
    }
}
