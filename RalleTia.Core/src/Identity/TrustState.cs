namespace RalleTia.Core.Identity;

// How a peer's public key compares with the remembered one: none remembered, the same key,
// or a different key.
public enum TrustState { Unknown, Trusted, FingerprintChanged }
