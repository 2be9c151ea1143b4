using System.Text.Json.Serialization;

namespace RalleTia.Core.Settings;

// What the user chose, stored as JSON in AppPaths.SettingsFile through SettingsStore.
public sealed class TransferSettings
{
    // Made once on first start and then kept: it names this device to others.
    public string DeviceId { get; set; } = Guid.NewGuid().ToString("N");
    public TransferMode Mode { get; set; }
    public bool SendKeepFolderStructure { get; set; }
    public bool PublicNetworkHintDismissed { get; set; }
    // Unset means ask each time.
    public bool AskEachTime { get; set; } = true;
    public string? SaveLocation { get; set; }
    public string? LastAskedLocation { get; set; }
    public bool OpenFolderWhenFinished { get; set; }
    public bool NotifyWhenFinished { get; set; } = true;
    public WindowPlacement? MainWindowPlacement { get; set; }
    public string? SkippedUpdateVersion { get; set; }
    public SubfolderFormat SubfolderFormat { get; set; } = SubfolderFormat.YearMonth;
    public string SubfolderTemplate { get; set; } = "{Year}/{Month}";
    public FileNameStyle FileNameStyle { get; set; }
    public string FileNameTemplate { get; set; } = "{FileName}";
    public string SequentialPrefix { get; set; } = "";
    public int SequentialStart { get; set; } = 1;
    public int SequentialDigits { get; set; }
    public bool ApplyStyleToAlbumItems { get; set; } = true;

    internal TransferSettings Clone() => (TransferSettings)MemberwiseClone();
}

// The main window's rectangle in screen pixels.
public sealed record WindowPlacement(int Left, int Top, int Right, int Bottom)
{
    [JsonIgnore] public int Width => Right - Left;
    [JsonIgnore] public int Height => Bottom - Top;
}
