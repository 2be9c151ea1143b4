namespace RalleTia.Core.Settings;

// Where this install keeps its files: under the user's local application data folder.
public static class AppPaths
{
    private static readonly string DataDirectory = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify),
        "NorroVan Transfer");

    public static string LogDirectory => Path.Combine(DataDirectory, "Logs");
    public static string SettingsFile => Path.Combine(DataDirectory, "settings.json");
    public static string TrustedDevicesFile => Path.Combine(DataDirectory, "trusted-devices.json");
    public static string IdentityKeyFile => Path.Combine(DataDirectory, "identity.key");
    public static string TempDirectory => Path.Combine(DataDirectory, "Temp");

    // The folder received items go to: the chosen one, else one under the user's Pictures.
    public static string SaveRoot(TransferSettings settings) =>
        !string.IsNullOrWhiteSpace(settings.SaveLocation)
            ? settings.SaveLocation
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures, Environment.SpecialFolderOption.DoNotVerify), "NorroVan Transfer");
}
