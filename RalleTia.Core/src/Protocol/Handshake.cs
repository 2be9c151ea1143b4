using System.Buffers;
using System.Security.Cryptography;
using System.Text;

namespace RalleTia.Core.Protocol;

/// <summary>
/// The wire-format-v5 pairing handshake — P-256 ECDSA (`ES256`) mutual
/// authentication over a transcript bound to both ends' roles and nonces.
///
/// These static helpers are pure computation: they produce or verify
/// signatures given keys the caller holds, with no opinion about where
/// those keys live.
/// </summary>
public static class Handshake
{
    /// <summary>Which end of the connection we are.</summary>
    public enum Role { Sender, Receiver }

    /// <summary>The only curve/hash this wire version accepts.</summary>
    public const string Algorithm = "ES256";
    public const int NonceLength = 32;

    /// <summary>
    /// A raw P-256 public key is the X and Y coordinates, 32 bytes
    /// each, concatenated. An ECDSA signature is r and s, 32 bytes each.
    /// </summary>
    public const int PublicKeyLength = 64;
    public const int SignatureLength = 64;

    private const string CodeAlphabet = "abcdefghijklmnopqrstuvwxyz234567";

    /// <summary>A fresh per-session 32-byte nonce.</summary>
    public static byte[] MakeNonce() => RandomNumberGenerator.GetBytes(NonceLength);

    /// <summary>
    /// A 5-character short code: the first five bytes of the SHA-256 of
    /// <paramref name="data"/>, each mapped to one of 32 lowercase
    /// letters and digits.
    /// </summary>
    public static string Code(ReadOnlySpan<byte> data)
    {
        Span<byte> hash = stackalloc byte[SHA256.HashSizeInBytes];
        SHA256.HashData(data, hash);
        // The five bytes are copied to an array because a stackalloc span can't be captured by the
        // string.Create callback.
        return string.Create(5, hash[..5].ToArray(), (chars, bytes) =>
        {
            for (var c = 0; c < chars.Length; c++)
            {
                // With 32 symbols, a byte modulo 32 keeps its low five bits, so each character
                // carries five bits and a code holds 25 bits of the hash.
                chars[c] = CodeAlphabet[bytes[c] % CodeAlphabet.Length];
            }
        });
    }

    /// <summary>The short code for a raw P-256 public key.</summary>
    public static string Fingerprint(ReadOnlySpan<byte> rawPublicKey) => Code(rawPublicKey);

    /// <summary>
    /// The exact bytes both ends sign: a UTF-8 prefix naming the protocol
    /// version and the signing role, a 0x00 separator, then both nonces
    /// and both P-256 public keys (sender first).
    /// </summary>
    public static byte[] Transcript(
        Role role, ReadOnlySpan<byte> senderNonce, ReadOnlySpan<byte> receiverNonce,
        ReadOnlySpan<byte> senderKey, ReadOnlySpan<byte> receiverKey) => role switch
        {
            Role.Sender => Build(senderNonce, receiverNonce, senderKey, receiverKey, "sender"),
            _ => Build(senderNonce, receiverNonce, senderKey, receiverKey, "receiver")
        };

    /// <summary>
    /// `ECDSA(privateKey).sign(transcript)` — P-256, SHA-256, raw 64-byte
    /// r‖s. Callers handle their own key storage and lookup.
    /// </summary>
    public static byte[] Sign(byte[] transcript, ECDsa key) =>
        key.SignData(transcript, HashAlgorithmName.SHA256, DSASignatureFormat.IeeeP1363FixedFieldConcatenation);

    /// <summary>
    /// Whether <paramref name="signature"/> is a valid signature by
    /// <paramref name="rawPublicKey"/> over <paramref name="transcript"/>.
    /// </summary>
    public static bool Verify(ReadOnlySpan<byte> signature, ReadOnlySpan<byte> transcript, ReadOnlySpan<byte> rawPublicKey)
    {
        // Wrong lengths are rejected up front, so a malformed peer message gives false rather than
        // an exception.
        if (signature.Length != SignatureLength || rawPublicKey.Length != PublicKeyLength)
        {
            return false;
        }
        try
        {
            using var key = ImportPublicKey(rawPublicKey);
            return key.VerifyData(transcript, signature, HashAlgorithmName.SHA256, DSASignatureFormat.IeeeP1363FixedFieldConcatenation);
        }
        catch (Exception e) when (e is CryptographicException or PlatformNotSupportedException or ArgumentException)
        {
            return false;
        }
    }

    /// <summary>Imports a raw 64-byte (X‖Y) P-256 public key.</summary>
    public static ECDsa ImportPublicKey(ReadOnlySpan<byte> rawPublicKey)
    {
        if (rawPublicKey.Length != PublicKeyLength)
        {
            throw new CryptographicException("A P-256 public key is 64 bytes.");
        }
        return ECDsa.Create(new ECParameters
        {
            Curve = ECCurve.NamedCurves.nistP256,
            Q = new ECPoint
            {
                X = rawPublicKey[..NonceLength].ToArray(),
                Y = rawPublicKey[NonceLength..].ToArray()
            }
        });
    }

    /// <summary>Imports a 32-byte P-256 private scalar.</summary>
    public static ECDsa ImportPrivateKey(ReadOnlySpan<byte> d)
    {
        if (d.Length != NonceLength)
        {
            throw new CryptographicException("A P-256 private key is 32 bytes.");
        }
        return ECDsa.Create(new ECParameters
        {
            Curve = ECCurve.NamedCurves.nistP256,
            D = d.ToArray()
        });
    }

    /// <summary>This key's raw 64-byte (X‖Y) public key, each coordinate left-padded.</summary>
    public static byte[] RawPublicKey(ECDsa key)
    {
        var parameters = key.ExportParameters(includePrivateParameters: false);
        var raw = new byte[PublicKeyLength];
        // ExportParameters may return a coordinate shorter than 32 bytes; copying it at an offset
        // left-pads with the array's zeros. X fills bytes 0..31 and Y fills 32..63.
        parameters.Q.X!.CopyTo(raw, NonceLength - parameters.Q.X.Length);
        parameters.Q.Y!.CopyTo(raw, PublicKeyLength - parameters.Q.Y.Length);
        return raw;
    }

    /// <summary>This key's raw 32-byte private scalar.</summary>
    public static byte[] RawPrivateKey(ECDsa key)
    {
        var parameters = key.ExportParameters(includePrivateParameters: true);
        var raw = new byte[NonceLength];
        parameters.D!.CopyTo(raw, NonceLength - parameters.D.Length);
        // The exported scalar copy is wiped once copied, so only the returned array still holds
        // the private key.
        CryptographicOperations.ZeroMemory(parameters.D!);
        return raw;
    }

    /// <summary>Decodes strict base64 of a known length, or null.</summary>
    public static byte[]? Decode(string? base64, int length)
    {
        if (base64 is null)
        {
            return null;
        }
        // This is the largest decoded size the input could give, e.g. 88 characters allow 66
        // bytes, so TryFromBase64String never fails for lack of room.
        var buffer = new byte[(base64.Length * 3 + 3) / 4];
        // Any length other than the expected one counts as invalid, so a 64-byte key can't pass
        // where a 32-byte nonce is wanted.
        if (!Convert.TryFromBase64String(base64, buffer, out var written) || written != length)
        {
            return null;
        }
        return buffer.Length == written ? buffer : buffer[..written];
    }

    private static byte[] Build(ReadOnlySpan<byte> senderNonce, ReadOnlySpan<byte> receiverNonce,
        ReadOnlySpan<byte> senderKey, ReadOnlySpan<byte> receiverKey, string role)
    {
        // The role in the prefix makes each side's signature cover different bytes, so one end's
        // signature can't be replayed as the other's.
        var prefix = Encoding.UTF8.GetBytes("norrovan-transfer-v5/" + role);
        var transcript = new byte[prefix.Length + 1 + senderNonce.Length + receiverNonce.Length + senderKey.Length + receiverKey.Length];
        var at = transcript.AsSpan();
        prefix.CopyTo(at);
        at = at[prefix.Length..];
        // The zero byte ends the text prefix before the binary fields begin, so no prefix can run
        // into the nonce bytes.
        at[0] = 0;
        at = at[1..];
        // The order is fixed: sender nonce, receiver nonce, sender key, receiver key, the same for
        // both roles, so both ends rebuild identical bytes from the four values.
        senderNonce.CopyTo(at);
        at = at[senderNonce.Length..];
        receiverNonce.CopyTo(at);
        at = at[receiverNonce.Length..];
        senderKey.CopyTo(at);
        at = at[senderKey.Length..];
        receiverKey.CopyTo(at);
        return transcript;
    }
}
