using Microsoft.UI.Xaml;
using Microsoft.Windows.Storage.Pickers;
using RalleTia.Core.Diagnostics;

namespace RalleTia.App.Services;

/// <summary>Choosing one folder with the Windows App SDK folder picker.</summary>
internal static class FolderPicking
{
    /// <summary>
    /// Shows the picker over the owner window and returns the chosen folder, or null when the user
    /// declined, the picker failed or the token cancelled it. A null title leaves the picker's own
    /// title; the suggested folder is where the picker opens when it exists.
    /// </summary>
    public static async Task<string?> ChooseAsync(Window owner, string? title, string commitText,
        string? suggestedFolder, CancellationToken cancellationToken = default)
    {
        try
        {
            var picker = new FolderPicker(owner.AppWindow.Id) { CommitButtonText = commitText };
            if (title is not null)
                picker.Title = title;
            if (!string.IsNullOrEmpty(suggestedFolder))
                picker.SuggestedFolder = suggestedFolder;
            // A picker that does not honour the cancel completes normally; the caller checks the
            // token again.
            var result = await picker.PickSingleFolderAsync().AsTask(cancellationToken);
            return string.IsNullOrEmpty(result?.Path) ? null : result.Path;
        }
        catch (OperationCanceledException)
        {
            return null;
        }
        catch (Exception ex)
        {
            TransferLog.Error("ui", $"folder picker: {ex.Message}");
            return null;
        }
    }
}
