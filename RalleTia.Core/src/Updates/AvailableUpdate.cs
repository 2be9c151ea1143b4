namespace RalleTia.Core.Updates;

/// <summary>A newer release offered by the feed, ready to download.</summary>
public sealed record AvailableUpdate(
    string Version,
    bool IsRequired,
    Uri DownloadUrl,
    string? Notice);
