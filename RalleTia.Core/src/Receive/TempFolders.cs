using RalleTia.Core.Settings;

namespace RalleTia.Core.Receive;

/// <summary>Per-run scratch space; a leftover from a crash is removed on start.</summary>
public static class TempFolders
{
    /// <summary>The temporary-items folder under the application's write location.</summary>
    public static string Root { get; set; } = AppPaths.TempDirectory;

    public static string Create()
    {
        // A new GUID per run keeps concurrent runs from sharing a folder.
        var path = Path.Combine(Root, Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(path);
        return path;
    }

    public static void Delete(string? directory)
    {
        if (directory == null) return;
        // A folder still in use is left for the next clean-up to remove.
        try { Directory.Delete(directory, recursive: true); }
        catch (Exception e) when (e is (IOException or UnauthorizedAccessException)) { }
    }

    /// <summary>Anything older than a day is left over from a previous run.</summary>
    public static void CleanUpStale()
    {
        try
        {
            if (!Directory.Exists(Root)) return;
            foreach (var d in new DirectoryInfo(Root).EnumerateDirectories())
                if (d.CreationTimeUtc < DateTime.UtcNow.AddDays(-1))
                    Delete(d.FullName);
        }
        catch (Exception e) when (e is (IOException or UnauthorizedAccessException)) { }
    }
}
