using System;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using VirtualKey = Windows.System.VirtualKey;
using RalleTia.App.Services;
using RalleTia.App.ViewModels;
using RalleTia.Core;

namespace RalleTia.App.Views;

/// <summary>The preferences window: a left-hand category list, each category one
/// page of setting rows.</summary>
public sealed partial class SettingsWindow : Window
{
    /// <summary>
    /// Starts true and is updated by the Activated handler below, so it reads false only after a
    /// deactivation.
    /// </summary>
    public bool IsInForeground { get; private set; } = true;

    public SettingsWindow()
    {
        // The view model is created and given its folder chooser before InitializeComponent, so it
        // already exists when the markup is loaded.
        ViewModel = App.CreateSettingsViewModel();
        // The folder picker is owned by this window and starts at whatever suggested folder the
        // view model passes in.
        ViewModel.ChooseFolder = suggested =>
            FolderPicking.ChooseAsync(this, null,
                Strings.Get("ChooseButton"), suggested);

        InitializeComponent();

        Title = Strings.Get("SettingsWindowTitle");
        ExtendsContentIntoTitleBar = true;
        SetTitleBar(SettingsTitleBar);
        SystemBackdrop = new MicaBackdrop();
        Backdrops.FallBackWithoutMica(Root);

        AppWindow.SetIcon(Path.Combine(AppContext.BaseDirectory, "Assets", "AppIcon.ico"));
        // The size is given in device pixels, so it is scaled by hand.
        ApplySize(NativeMethods.SystemScale());
        Root.Loaded += (_, _) =>
        {
            // First open on the window's own display, which can scale differently.
            if (Root.XamlRoot is { } xamlRoot && Math.Abs(xamlRoot.RasterizationScale -
                    NativeMethods.SystemScale()) > 0.01)
                ApplySize(xamlRoot.RasterizationScale);
        };

        // Text boxes commit when they lose focus; switching to another window does
        // not take their focus, so deactivation commits as well.
        Activated += (_, e) =>
        {
            // Every activation state other than Deactivated counts as being in the foreground.
            IsInForeground = e.WindowActivationState != WindowActivationState.Deactivated;
            if (!IsInForeground)
                ViewModel.CommitText();
        };
        // CommitText runs before Detach so edits still in a focused text box are committed before
        // the view model is detached.
        Closed += (_, _) =>
        {
            ViewModel.CommitText();
            ViewModel.Detach();
        };

        FolderTokenButton.Flyout = TokenMenu(SettingsViewModel.FolderTokens, ViewModel.InsertFolderToken);
        NameTokenButton.Flyout = TokenMenu(SettingsViewModel.FileNameTokens, ViewModel.InsertFileNameToken);
        // Selecting the General item up front makes the window open on the General page.
        Navigation.SelectedItem = GeneralItem;
    }

    public SettingsViewModel ViewModel { get; }

    /// <summary>
    /// The base sizes are multiplied by the scale and truncated: at 1.5 the window becomes 1170×960
    /// with a minimum of 840×630. The limits and the disabled minimize and maximize buttons apply
    /// only when the presenter is an OverlappedPresenter.
    /// </summary>
    private void ApplySize(double scale)
    {
        AppWindow.Resize(new Windows.Graphics.SizeInt32(
            (int)(780 * scale), (int)(640 * scale)));
        if (AppWindow.Presenter is OverlappedPresenter p)
        {
            p.PreferredMinimumWidth = (int)(560 * scale);
            p.PreferredMinimumHeight = (int)(420 * scale);
            p.IsMinimizable = false;
            p.IsMaximizable = false;
        }
    }

    /// <summary>
    /// A null entry in the list becomes a separator. Every other entry shows its token, three
    /// spaces, then its title, and clicking it passes only the token string to insert.
    /// </summary>
    private static MenuFlyout TokenMenu(
        IReadOnlyList<TokenChoice> tokens, Action<string> insert)
    {
        MenuFlyout menu = new() { Placement = FlyoutPlacementMode.BottomEdgeAlignedLeft };
        foreach (TokenChoice token in tokens)
        {
            if (token is null)
            {
                menu.Items.Add(new MenuFlyoutSeparator());
                continue;
            }
            MenuFlyoutItem item = new()
            {
                Text = $"{token.Token}   {token.Title}"
            };
            item.Click += (_, _) => insert(token.Token);
            menu.Items.Add(item);
        }
        return menu;
    }

    private void Navigation_SelectionChanged(NavigationView sender,
        NavigationViewSelectionChangedEventArgs args)
    {
        // A selection that is not a NavigationViewItem, or has no string Tag, falls back to
        // General. An unknown tag leaves every panel collapsed.
        string tag = (args.SelectedItem as NavigationViewItem)?.Tag as string ?? "General";
        GeneralPanel.Visibility = tag == "General" ? Visibility.Visible : Visibility.Collapsed;
        ReceivingPanel.Visibility = tag == "Receiving" ? Visibility.Visible : Visibility.Collapsed;
        SendingPanel.Visibility = tag == "Sending" ? Visibility.Visible : Visibility.Collapsed;
        DevicesPanel.Visibility = tag == "Devices" ? Visibility.Visible : Visibility.Collapsed;
        AboutPanel.Visibility = tag == "About" ? Visibility.Visible : Visibility.Collapsed;
        // Each page opens scrolled to the top, without animation.
        Scroller.ChangeView(null, 0, null, disableAnimation: true);
    }

    /// <summary>
    /// Every keystroke forwards the full text to the view model; committing happens on Enter, focus
    /// loss, deactivation or close.
    /// </summary>
    private void FolderFormatBox_TextChanged(object sender, TextChangedEventArgs e)
        => ViewModel.EditSubfolderTemplate(((TextBox)sender).Text);

    private void NameFormatBox_TextChanged(object sender, TextChangedEventArgs e)
        => ViewModel.EditFileNameTemplate(((TextBox)sender).Text);
    private void PrefixBox_TextChanged(object sender, TextChangedEventArgs e)
        => ViewModel.EditSequentialPrefix(((TextBox)sender).Text);

    private void TextSetting_KeyDown(object sender, KeyRoutedEventArgs e)
    {
        // Enter commits right away.
        if (e.Key != VirtualKey.Enter)
            return;

        ViewModel.CommitText();
        // Marking Enter handled stops it from being processed further after the commit.
        e.Handled = true;
    }

    private void RemoveTrusted_Click(object sender, RoutedEventArgs e)
    {
        // The Tag is checked before the DataContext; if neither is a TrustedDeviceViewModel, the
        // click does nothing.
        if (sender is FrameworkElement element
            && (element.Tag ?? element.DataContext) is TrustedDeviceViewModel device)
            ViewModel.RemoveTrustedCommand.Execute(device);
    }
}
