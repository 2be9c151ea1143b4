namespace RalleTia.Core.Receive;

/// <summary>
/// What a successful media import did on disk.
/// </summary>
public enum ImportOutcome
{
    /// <summary>
    /// Both outcomes count as success; a duplicate leaves nothing new on disk.
    /// </summary>
    Saved,
    Duplicate,
}
