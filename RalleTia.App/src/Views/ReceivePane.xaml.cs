/*
 * Code-behind for a pane sharing the app-wide main view model, keeping a save-location menu's
 * ask-each-time check mark in step with it.
 */
using Microsoft.UI.Xaml.Controls;

namespace RalleTia.App.Views;

public sealed partial class ReceivePane : UserControl
{
    public ReceivePane()
    {
        ViewModel = App.Main;
        InitializeComponent();
    }

    public RalleTia.App.ViewModels.MainViewModel ViewModel { get; }

    private void SaveLocationMenu_Opening(object sender, object e)
    {
        // Re-read on every opening, so the check mark shows the current setting.
        AskEachTimeItem.IsChecked = ViewModel.AskEachTime;
    }

    private void AskEachTimeItem_Click(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
    {
        ViewModel.SetAskEachTime(AskEachTimeItem.IsChecked);
    }
}
