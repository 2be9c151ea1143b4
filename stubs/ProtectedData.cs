// Stand-in for Windows DPAPI (System.Security.Cryptography.ProtectedData), which exists only on
// Windows. Compiled into RalleTia.Core on other systems, with the members LocalIdentity.cs calls.
// It does not protect anything: the blob is the data behind a digest of the entropy, so the data
// round-trips, and unprotecting with other entropy throws CryptographicException as DPAPI does.
namespace System.Security.Cryptography;

internal enum DataProtectionScope { CurrentUser, LocalMachine }

internal static class ProtectedData
{
    public static byte[] Protect(byte[] userData, byte[]? optionalEntropy, DataProtectionScope scope) =>
        [.. Tag(optionalEntropy), .. userData];

    public static byte[] Unprotect(byte[] encryptedData, byte[]? optionalEntropy, DataProtectionScope scope)
    {
        var tag = Tag(optionalEntropy);
        if (encryptedData.Length < tag.Length || !encryptedData.AsSpan(0, tag.Length).SequenceEqual(tag))
            throw new CryptographicException("The data was not protected with this entropy.");
        return encryptedData[tag.Length..];
    }

    private static byte[] Tag(byte[]? entropy) => SHA256.HashData(entropy ?? []);
}
