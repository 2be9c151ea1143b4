using Windows.ApplicationModel;

namespace RalleTia.App.Services;

/// <summary>How this particular build got onto the computer.</summary>
internal static class Distribution
{
    /// <summary>True only for the MSIX build running under its real package identity.</summary>
    public static bool IsStore { get; } = NativeMethods.IsPackaged && IsStoreSigned();

    /// <summary>True for any build that was not installed from the Store.</summary>
    public static bool ChecksForUpdates => !IsStore;

    /// <summary>A short name for how this build was installed.</summary>
    public static string Description => IsStore ? "store" : NativeMethods.IsPackaged ? "package" : "unpackaged";

    // Only a Store-signed package counts as the Store build. Reading the current package throws when
    // the process has no package identity.
    private static bool IsStoreSigned()
    {
        try
        {
            // SignatureKind also separates sideloaded and developer-signed packages, which must
            // not count as the Store build.
            return Package.Current.SignatureKind == PackageSignatureKind.Store;
        }
        catch (InvalidOperationException)
        {
            // Any package that can't be read falls back to the non-Store path, so it checks for
            // updates.
            return false;
        }
    }
}
