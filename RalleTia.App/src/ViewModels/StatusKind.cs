namespace RalleTia.App.ViewModels;

/// <summary>The tone of a session's status line; the view picks the brush.</summary>
public enum StatusKind
{
    Neutral,
    Success,
    Caution,
    Critical
}
