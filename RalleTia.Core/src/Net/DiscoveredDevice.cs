using System.Net;
using RalleTia.Core.Identity;
using RalleTia.Core.Protocol;

namespace RalleTia.Core.Net;

/// <summary>
/// One device found while browsing the local network. Identity lives in the TXT record;
/// host name, port and addresses come from resolving the service.
/// </summary>
public sealed record DiscoveredDevice
{
    /// <summary>
    /// Required and never empty when built by DiscoveryRecords.Parse, which rejects records without
    /// an id.
    /// </summary>
    public required string DeviceId { get; init; }

    /// <summary>
    /// Falls back to the device id when the TXT record has no name or an empty one.
    /// </summary>
    public required string Name { get; init; }

    public DeviceType DeviceType { get; init; }

    public string Os { get; init; } = "";

    public string Fingerprint { get; init; } = "";

    /// <summary>The advertised wire version; the device is compatible only when it equals <see cref="TransferProtocol.Version"/>.</summary>
    public int ProtocolVersion { get; init; } = TransferProtocol.Version;

    /// <summary>Device class from the optional <c>fm</c> TXT key; <c>null</c> when the peer predates it.</summary>
    public DeviceForm? Form { get; init; }

    /// <summary>
    /// Any other version, including 0 from a missing or unreadable "v" key, marks the peer
    /// incompatible.
    /// </summary>
    public bool IsCompatible => ProtocolVersion == TransferProtocol.Version;

    /// <summary>Full DNS-SD instance name of the advertised service.</summary>
    public string InstanceName { get; init; } = "";

    public string HostName { get; init; } = "";

    public int Port { get; init; }

    public IReadOnlyList<IPAddress> Addresses { get; init; } = [];

    /// <summary>Interface the service was seen on; when non-zero it scopes unscoped IPv6 link-local addresses.</summary>
    public uint InterfaceIndex { get; init; }

    /// <summary>Resolves every usable IP endpoint for the peer, from its known addresses and its host name.</summary>
    public async Task<IReadOnlyList<IPEndPoint>> ResolveEndpointsAsync(CancellationToken cancellationToken)
    {
        // Starts from the known addresses so a failed host lookup still returns them; lookup
        // results are appended, and duplicates are dropped below.
        var addresses = new List<IPAddress>(Addresses);
        if (!string.IsNullOrEmpty(HostName))
        {
            try
            {
                // Wait briefly when addresses are already known, longer when the host name is all there is.
                using var lookup = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
                // Two seconds when addresses are already known, eight when the host name is the
                // only source.
                lookup.CancelAfter(addresses.Count > 0 ? TimeSpan.FromSeconds(2) : TimeSpan.FromSeconds(8));

                addresses.AddRange(await Dns.GetHostAddressesAsync(HostName, lookup.Token)
                    .ConfigureAwait(false));
            }
            catch (Exception error) when (error is System.Net.Sockets.SocketException
                                               || error is OperationCanceledException
                                               && !cancellationToken.IsCancellationRequested)
            {
                // A failed or timed-out lookup leaves the already known addresses.
            }
        }

        // An unscoped IPv6 link-local address can't be dialed, so it takes the interface index
        // when one is known; an index of zero leaves it as is.
        return addresses
            .Select(address => address.IsIPv6LinkLocal && address.ScopeId == 0 && InterfaceIndex != 0
                ? new IPAddress(address.GetAddressBytes(), InterfaceIndex)
                : address)
            .Distinct()
            // Try IPv4 first: Apple nodes commonly bind :: with IPV6_V6ONLY, where the
            // mapped-IPv4 fallback accepts the TCP SYN but strands the handshake.
            .OrderBy(address => address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork ? 0
                : address.IsIPv6LinkLocal ? 2 : 1)
            .Select(address => new IPEndPoint(address, Port)).ToList();
    }

    /// <summary>Equality for browser updates; ignores how and where the peer was resolved.</summary>
    public bool SameListing(DiscoveredDevice other) =>
        DeviceId == other.DeviceId && Name == other.Name && Fingerprint == other.Fingerprint
        && DeviceType == other.DeviceType && ProtocolVersion == other.ProtocolVersion
        && Form == other.Form;
}
