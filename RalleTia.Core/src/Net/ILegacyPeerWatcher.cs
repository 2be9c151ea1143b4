using System.Collections.Generic;

namespace RalleTia.Core.Net;

// Watches for machines running the previous build and reports their names.
public interface ILegacyPeerWatcher : IDisposable
{
    /// <summary>
    /// The list passed holds the names of the machines running the previous build.
    /// </summary>
    event EventHandler<IReadOnlyList<string>>? PeersChanged;
    void Start();
    void Stop();
}
