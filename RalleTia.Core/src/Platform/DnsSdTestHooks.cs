/*
 * Forwards test calls to a browser's internal resolve and to DnsSdAdvertiser.Outstanding for a
 * label.
 */
namespace RalleTia.Core.Platform;

internal static class DnsSdTestHooks
{
    internal static void Resolve(DnsSdBrowser browser, string instanceName) =>
        browser.ResolveForTest(instanceName);

    internal static int OutstandingRegistrations(string label) => DnsSdAdvertiser.Outstanding(label);
}
