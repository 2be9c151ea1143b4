namespace RalleTia.Core.Net;

/// <summary>
/// Publishes this device's identity for discovery. Registered by an
/// instance name, port and TXT record, so senders on the local network
/// can identify the device before any transfer begins.
/// </summary>
public interface IServiceAdvertiser : IDisposable
{
    /// <summary>
    /// Publishes the instance name and port with TXT entries keyed by the constants in TxtKeys.
    /// </summary>
    Task RegisterAsync(
        string instanceName,
        int port,
        IReadOnlyDictionary<string, string> txt,
        CancellationToken cancellationToken);

    void Unregister();
}
