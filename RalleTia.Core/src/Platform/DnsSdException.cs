namespace RalleTia.Core.Platform;

/// <summary>A dnsapi DNS-SD function that failed, with the status it reported.</summary>
public sealed class DnsSdException(string function, uint status)
    : Exception($"{function} failed with status {status}");
