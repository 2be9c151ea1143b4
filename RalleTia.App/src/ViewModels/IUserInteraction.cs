using RalleTia.Core.Sessions;

namespace RalleTia.App.ViewModels;

/// <summary>
/// What the view model asks of the window: dialogs, pickers and bringing the app forward. The
/// main window implements it and hands itself to <see cref="MainViewModel.Interaction"/>.
/// </summary>
public interface IUserInteraction
{
    /// <summary>True while the app has the foreground; a finished transfer then needs no notification.</summary>
    bool IsInForeground { get; }

    /// <summary>Restores and activates the window; with flash, a window that cannot take the
    /// foreground flashes instead.</summary>
    void BringToFront(bool flash);

    /// <summary>Asks whether to accept an incoming request; a cancelled request counts as a refusal.</summary>
    Task<IncomingDecision> AskIncomingAsync(IncomingRequest request, CancellationToken cancellationToken);

    /// <summary>Null when the user declined. A null title leaves the picker's own title.</summary>
    Task<string?> ChooseFolderAsync(string? title, string commitText, string? suggestedFolder,
        CancellationToken cancellationToken);

    Task ShowNoticeAsync(string title, string message);

    /// <summary>The files picked to send; empty when the user declined.</summary>
    Task<IReadOnlyList<string>> ChooseFilesAsync();

    /// <summary>The folders picked to send; empty when the user declined.</summary>
    Task<IReadOnlyList<string>> ChooseFoldersAsync();

    Task ShowFailedItemsAsync(IReadOnlyList<FailedItemRow> items);
}
