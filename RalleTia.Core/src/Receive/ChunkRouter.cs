namespace RalleTia.Core.Receive;

/// <summary>
/// Pure byte-routing logic used when reading framed payload streams. It neither reads nor writes;
/// it only decides where each incoming slice goes: the primary bytes, the alternate bytes, or
/// discarded overhead.
/// </summary>
public struct ChunkRouter
{
    public ChunkRouter(ulong primaryBytes, ulong alternateBytes, ulong xmpBytes = 0)
    {
        PrimaryRemaining = primaryBytes;
        AlternateRemaining = alternateBytes;
        XmpRemaining = xmpBytes;
    }

    public ulong PrimaryRemaining { get; private set; }
    public ulong AlternateRemaining { get; private set; }
    /// <summary>
    /// Length of the XMP block appended at the end of the payload. The block is drained only after PrimaryRemaining and AlternateRemaining reach 0.
    /// </summary>
    public ulong XmpRemaining { get; private set; }
    public readonly bool IsComplete => PrimaryRemaining == 0 && AlternateRemaining == 0 && XmpRemaining == 0;

    /// <summary>Routes a block of <paramref name="length"/> bytes and reports how many go where (the rest is overhead). This is only the arithmetic; actual writes, reads, and discards are the caller's job.</summary>
    public (int ToPrimary, int ToAlternate, int ToXmp) Route(int length)
    {
        // Primary bytes are taken first; with 10 primary left and a 16-byte block, 10 go to
        // primary and 6 remain.
        var toPrimary = (int)Math.Min((ulong)length, PrimaryRemaining);
        PrimaryRemaining -= (ulong)toPrimary;

        var rest = length - toPrimary;
        // Alternate bytes only start once primary is exhausted, so one block can span the
        // primary-alternate boundary.
        var toAlternate = PrimaryRemaining == 0 ? (int)Math.Min((ulong)rest, AlternateRemaining) : 0;
        AlternateRemaining -= (ulong)toAlternate;

        rest -= toAlternate;
        // XMP only starts after both earlier sections are done; anything left over after XMP is
        // overhead the caller discards.
        var toXmp = (PrimaryRemaining == 0 && AlternateRemaining == 0) ? (int)Math.Min((ulong)rest, XmpRemaining) : 0;
        XmpRemaining -= (ulong)toXmp;

        return (toPrimary, toAlternate, toXmp);
    }
}
