namespace RalleTia.Core.Platform;

public static class DiskSpace
{
    /// <summary>
    /// Bytes this user may still write on the volume holding <paramref name="path"/>, an existing
    /// folder; null when the volume can't be asked.
    /// </summary>
    public static ulong? FreeBytes(string path)
    {
        try { return (ulong)new DriveInfo(path).AvailableFreeSpace; }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or ArgumentException) { return null; }
    }
}
