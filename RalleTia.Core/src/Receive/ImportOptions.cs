using System.Diagnostics.CodeAnalysis;
using RalleTia.Core.Settings;

namespace RalleTia.Core.Receive;

/// <summary>The inputs that decide how a photo is stored.</summary>
public sealed record ImportOptions
{
    public required string RootPath { get; init; }

    /// <summary>The folder part: which preset is selected.</summary>
    public SubfolderFormat SubfolderFormat { get; init; } = SubfolderFormat.YearMonth;

    /// <summary>
    /// The folder template in effect.
    /// </summary>
    public string SubfolderTemplate { get; init; } = "{Year}/{Month}";

    /// <summary>The filename part.</summary>
    public FileNameStyle FileNameStyle { get; init; }

    /// <summary>
    /// Keeps the incoming file name unless another style or template is set.
    /// </summary>
    public string FileNameTemplate { get; init; } = "{FileName}";

    /// <summary>
    /// The sequence settings paired with <see cref="FileNameStyle"/>. Used by <see cref="FileNameStyle.Sequential"/>, and by a custom template that contains a sequence token.
    /// </summary>
    public string SequentialPrefix { get; init; } = "";

    public int SequentialStart { get; init; } = 1;

    public int SequentialDigits { get; init; }

    /// <summary>
    /// Whether <see cref="FileNameTemplate"/> applies to photos that arrive as part of an album. Does not influence the folder.
    /// </summary>
    public bool ApplyStyleToAlbumItems { get; init; } = true;

    /// <summary>
    /// What an empty token becomes.
    /// </summary>
    public string UnknownValue { get; init; } = "Unknown";

    /// <summary>
    /// The unknown-value text comes from the caller, not the settings, and every other field is
    /// copied from the settings.
    /// </summary>
    public static ImportOptions From(TransferSettings settings, string rootPath, string unknownValue = "Unknown") => new()
    {
        RootPath = rootPath,
        SubfolderFormat = settings.SubfolderFormat,
        SubfolderTemplate = settings.SubfolderTemplate,
        FileNameStyle = settings.FileNameStyle,
        FileNameTemplate = settings.FileNameTemplate,
        SequentialPrefix = settings.SequentialPrefix,
        SequentialStart = settings.SequentialStart,
        SequentialDigits = settings.SequentialDigits,
        ApplyStyleToAlbumItems = settings.ApplyStyleToAlbumItems,
        UnknownValue = unknownValue,
    };

    /// <summary>
    /// A custom template counts as sequential only when it contains a sequence token, so the
    /// prefix, start and digit settings matter in exactly these two cases.
    /// </summary>
    public bool UsesSequence =>
        FileNameStyle == FileNameStyle.Sequential
        || (FileNameStyle == FileNameStyle.Custom && NameTokens.UsesSequence(FileNameTemplate));
}

/// <summary>
/// What a completed import produced, for notifications and the list.
/// </summary>
public readonly record struct ImportResult(ImportOutcome Outcome, string Path, DateTime CaptureInstantUtc);
