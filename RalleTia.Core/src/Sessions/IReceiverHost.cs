/*
 * Callbacks through which a receiver session announces itself, asks for approval and obtains a
 * possibly null import manager.
 */
using RalleTia.Core.Receive;

namespace RalleTia.Core.Sessions;

public interface IReceiverHost
{
    void SessionBegan(ReceiverSession session);

    Task<IncomingDecision> AskAsync(IncomingRequest request, CancellationToken cancellationToken);

    Task<ImportManager?> PrepareImportAsync(ReceiverSession session, CancellationToken cancellationToken);
}
