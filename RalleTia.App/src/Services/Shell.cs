using System.Diagnostics;
using System.Runtime.InteropServices;
using RalleTia.Core.Diagnostics;

namespace RalleTia.App.Services;

/// <summary>Hands folders, files and links to Explorer and the default apps.</summary>
internal static partial class Shell
{
    public static void OpenFolder(string folder) => Open(folder);

    /// <summary>Opens a URI (https:, ms-settings:) or a path with whatever the user has set for it.</summary>
    public static void Open(string target) => Start(new ProcessStartInfo(target) { UseShellExecute = true });

    /// <summary>The firewall's "Allowed apps" page in Control Panel.</summary>
    public static void OpenFirewallAllowedApps() =>
        Start(new ProcessStartInfo("control.exe", "/name Microsoft.WindowsFirewall /page pageConfigureApps"));

    /// <summary>Opens the file's folder in Explorer with the file selected.</summary>
    public static void ShowInFolder(string filePath)
    {
        var item = ILCreateFromPathW(filePath);
        if (item == 0)
        {
            TransferLog.Error("ui", $"show in folder: no such item {filePath}");
            return;
        }

        try
        {
            // With no child items, the one full item is selected in its parent folder.
            var result = SHOpenFolderAndSelectItems(item, 0, 0, 0);
            if (result < 0)
            {
                TransferLog.Error("ui", $"show in folder: {Marshal.GetExceptionForHR(result)?.Message}");
            }
        }
        finally
        {
            ILFree(item);
        }
    }

    // A failed launch is logged; the button that asked for it just does nothing.
    private static void Start(ProcessStartInfo info)
    {
        try
        {
            Process.Start(info)?.Dispose();
        }
        catch (Exception ex)
        {
            TransferLog.Error("ui", $"opening {info.FileName} failed: {ex.Message}");
        }
    }

    [LibraryImport("shell32.dll", StringMarshalling = StringMarshalling.Utf16)]
    private static partial nint ILCreateFromPathW(string path);

    [LibraryImport("shell32.dll")]
    private static partial int SHOpenFolderAndSelectItems(nint folder, uint count, nint items, uint flags);

    [LibraryImport("shell32.dll")]
    private static partial void ILFree(nint item);
}
