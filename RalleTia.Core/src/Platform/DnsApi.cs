using System.Runtime.InteropServices;

namespace RalleTia.Core.Platform;

/// <summary>
/// The DNS-SD functions of dnsapi (Windows 10 and later) and the windns.h structures they take.
/// Strings are UTF-16 and the structures are laid out as windns.h lays them out, so they are used
/// through pointers to native memory. On Linux the library name finds libdnsapi.so, the stand-in
/// built from stubs/dnsapi.
/// </summary>
internal static unsafe class DnsApi
{
    private const string Library = "dnsapi";

    /// <summary>DNS_QUERY_REQUEST_VERSION1, the version every request here carries.</summary>
    public const uint RequestVersion1 = 1;

    /// <summary>DNS_REQUEST_PENDING: the request was queued and its callback will follow.</summary>
    public const uint RequestPending = 9506;

    /// <summary>DNS_TYPE_PTR.</summary>
    public const ushort TypePtr = 12;

    /// <summary>The name browsed for a service type: "_norrovan5._tcp" gives "_norrovan5._tcp.local".</summary>
    public static string QueryName(string serviceType) => serviceType + ".local";

    /// <summary>DNS_SERVICE_INSTANCE.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ServiceInstance
    {
        /// <summary>The full name, "label._service._tcp.local".</summary>
        public char* InstanceName;
        public char* HostName;
        /// <summary>IP4_ADDRESS, in network byte order.</summary>
        public uint* Ip4Address;
        /// <summary>IP6_ADDRESS, 16 bytes.</summary>
        public byte* Ip6Address;
        public ushort Port;
        public ushort Priority;
        public ushort Weight;
        public uint PropertyCount;
        /// <summary>The TXT keys and, at the same index, their values.</summary>
        public char** Keys;
        public char** Values;
        public uint InterfaceIndex;
    }

    /// <summary>DNS_SERVICE_REGISTER_REQUEST, for DnsServiceRegister and DnsServiceDeRegister.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RegisterRequest
    {
        public uint Version;
        public uint InterfaceIndex;
        public ServiceInstance* ServiceInstance;
        public delegate* unmanaged[Stdcall]<uint, void*, ServiceInstance*, void> Callback;
        public void* QueryContext;
        public nint Credentials;
        /// <summary>BOOL: false advertises over mDNS.</summary>
        public int UnicastEnabled;
    }

    /// <summary>DNS_SERVICE_BROWSE_REQUEST with the version 1 callback.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BrowseRequest
    {
        public uint Version;
        public uint InterfaceIndex;
        public char* QueryName;
        public delegate* unmanaged[Stdcall]<uint, void*, DnsRecord*, void> Callback;
        public void* QueryContext;
    }

    /// <summary>DNS_SERVICE_RESOLVE_REQUEST.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ResolveRequest
    {
        public uint Version;
        public uint InterfaceIndex;
        public char* QueryName;
        public delegate* unmanaged[Stdcall]<uint, void*, ServiceInstance*, void> Callback;
        public void* QueryContext;
    }

    /// <summary>DNS_SERVICE_CANCEL: filled in by the call it is handed to, and handed back to cancel it.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ServiceCancel
    {
        public void* Reserved;
    }

    /// <summary>
    /// DNS_RECORDW up to the first member of its Data union, which for a PTR record is
    /// DNS_PTR_DATAW's pNameHost. Records only come from dnsapi, so the rest of the union is
    /// never needed.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DnsRecord
    {
        public DnsRecord* Next;
        public char* Name;
        public ushort Type;
        public ushort DataLength;
        public uint Flags;
        public uint Ttl;
        public uint Reserved;
        public char* PtrNameHost;
    }

    [DllImport(Library, ExactSpelling = true)]
    public static extern ServiceInstance* DnsServiceConstructInstance(char* serviceName, char* hostName,
        uint* ip4, byte* ip6, ushort port, ushort priority, ushort weight, uint propertiesCount,
        char** keys, char** values);

    [DllImport(Library, ExactSpelling = true)]
    public static extern void DnsServiceFreeInstance(ServiceInstance* instance);

    [DllImport(Library, ExactSpelling = true)]
    public static extern uint DnsServiceRegister(RegisterRequest* request, ServiceCancel* cancel);

    [DllImport(Library, ExactSpelling = true)]
    public static extern uint DnsServiceDeRegister(RegisterRequest* request, ServiceCancel* cancel);

    [DllImport(Library, ExactSpelling = true)]
    public static extern uint DnsServiceBrowse(BrowseRequest* request, ServiceCancel* cancel);

    [DllImport(Library, ExactSpelling = true)]
    public static extern uint DnsServiceBrowseCancel(ServiceCancel* cancel);

    [DllImport(Library, ExactSpelling = true)]
    public static extern uint DnsServiceResolve(ResolveRequest* request, ServiceCancel* cancel);

    [DllImport(Library, ExactSpelling = true)]
    public static extern uint DnsServiceResolveCancel(ServiceCancel* cancel);

    /// <summary><paramref name="freeType"/> 1 is DnsFreeRecordList, which frees the whole list.</summary>
    [DllImport(Library, ExactSpelling = true)]
    public static extern void DnsRecordListFree(DnsRecord* records, int freeType);
}
