using Windows.Storage;

namespace RalleTia.App.Services;

/// <summary>
/// Where a folder really is on disk. A packaged app that creates folders under AppData\Local sees
/// them there, but Windows keeps them in the package's LocalCache\Local, which is where Explorer
/// and the log path shown to the user must point.
/// </summary>
internal static class PackageFolders
{
    public static string Physical(string path)
    {
        if (!NativeMethods.IsPackaged)
        {
            return path;
        }

        var local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify);
        var relative = Path.GetRelativePath(local, path);
        if (relative.StartsWith("..", StringComparison.Ordinal) || Path.IsPathRooted(relative))
        {
            return path;
        }

        // A folder that existed before the package was installed is not redirected.
        var redirected = Path.Combine(ApplicationData.Current.LocalCacheFolder.Path, "Local", relative);
        return Directory.Exists(redirected) ? redirected : path;
    }
}
