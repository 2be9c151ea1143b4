/*
 * Lists the given failed-item rows and lets the user reveal each item's file in its folder.
 */
using System.Collections.Generic;

using RalleTia.App.ViewModels;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace RalleTia.App.Views;

public sealed partial class FailedItemsView : UserControl
{
    public FailedItemsView(IReadOnlyList<FailedItemRow> items)
    {
        this.InitializeComponent();
        List.ItemsSource = items;
    }

    private void ShowInExplorer_Click(object sender, RoutedEventArgs e)
    {
        // The clicked element's Tag carries the path; a click on an element without a string Tag
        // does nothing.
        if (sender is FrameworkElement { Tag: string path })
        {
            Services.Shell.ShowInFolder(path);
        }
    }
}
