using RalleTia.Core.Net;
using RalleTia.Core.Protocol;

namespace RalleTia.Core.Platform;

/// <summary>
/// Watches the old NorroVan service type and reports the names of the peers
/// found there. Their TXT data is not parsed because legacy records have no
/// room for our device model.
/// </summary>
public sealed class DnsSdLegacyPeerWatcher : ILegacyPeerWatcher
{
    private readonly DnsSdBrowser _browser = new(TransferProtocol.LegacyServiceType, true);

    public DnsSdLegacyPeerWatcher()
    {
        // Names are de-duplicated because the same peer may show up under several instances; empty
        // names are dropped.
        _browser.DevicesChanged += (_, devices) => PeersChanged?.Invoke(this,
            [.. devices.Select(device => device.Name)
                .Where(name => name.Length > 0)
                .Distinct(StringComparer.CurrentCulture)
                .Order(StringComparer.CurrentCultureIgnoreCase)]);
    }

    public event EventHandler<IReadOnlyList<string>>? PeersChanged;
    /// <summary>
    /// Legacy browsing passes an empty own-device id, since legacy records are never parsed for
    /// one.
    /// </summary>
    public void Start() => _browser.Start("");
    public void Stop() => _browser.Stop();
    public void Dispose() => _browser.Dispose();
}
