namespace RalleTia.Core.Net;

/// <summary>
/// Observes receivers advertising on the local network. Raises
/// <see cref="DevicesChanged"/> with a device list when it changes.
/// </summary>
public interface IServiceBrowser : IDisposable
{
    event EventHandler<IReadOnlyList<DiscoveredDevice>>? DevicesChanged;
    /// <summary>
    /// Takes this device's own id, which can let the browser tell its own advertisement apart from
    /// other devices.
    /// </summary>
    void Start(string ownDeviceId);
    void Stop();
}
