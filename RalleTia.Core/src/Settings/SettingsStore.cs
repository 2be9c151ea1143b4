using System.Text.Json;
using System.Text.Json.Nodes;
using RalleTia.Core.Diagnostics;
using RalleTia.Core.Protocol;

namespace RalleTia.Core.Settings;

// The settings file: read once, written on every change. A damaged file keeps what it can
// and is copied aside before it is written again.
public sealed class SettingsStore
{
    private const string Log = "settings";

    private readonly Lock _lock = new();
    private readonly string _path;
    private TransferSettings _current;

    public SettingsStore(string path)
    {
        _path = path;
        var (loaded, complete) = Load(path);
        _current = loaded;
        // A new or mended file is written at once, so the device id stays the same from now on.
        if (!complete)
            Save(_current);
    }

    public event EventHandler? Changed;

    // A copy: changes go through Update.
    public TransferSettings Current
    {
        get { using (_lock.EnterScope()) return _current.Clone(); }
    }

    public void Update(Action<TransferSettings> change)
    {
        using (_lock.EnterScope())
        {
            var next = _current.Clone();
            change(next);
            _current = next;
            Save(next);
        }

        Changed?.Invoke(this, EventArgs.Empty);
    }

    private static (TransferSettings Settings, bool Complete) Load(string path)
    {
        if (!File.Exists(path))
            return (new TransferSettings(), false);

        var warnings = new List<string>();
        TransferSettings? settings = null;
        try
        {
            if (JsonNode.Parse(StoredFiles.ReadAllText(path)) is JsonObject root)
                settings = StoredFiles.ReadObject(root, StorageJsonContext.Default.TransferSettings, warnings);
        }
        catch (Exception error) when (error is JsonException or IOException or UnauthorizedAccessException)
        {
            warnings.Add(error.Message);
        }

        if (settings is not null && warnings.Count == 0)
            return (settings, true);

        StoredFiles.KeepUnreadableCopy(path);
        TransferLog.Error(Log, "the settings file was partly unreadable: " + string.Join("; ", warnings));
        return (settings ?? new TransferSettings(), false);
    }

    private void Save(TransferSettings settings)
    {
        try
        {
            StoredFiles.WriteAtomically(_path, JsonSerializer.SerializeToUtf8Bytes(settings, StorageJsonContext.Default.TransferSettings));
        }
        catch (Exception error) when (error is IOException or UnauthorizedAccessException)
        {
            TransferLog.Error(Log, "could not save the settings: " + error.Message);
        }
    }
}
