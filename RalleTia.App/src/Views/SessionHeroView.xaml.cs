using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using RalleTia.App.ViewModels;
using RalleTia.Core.Diagnostics;

namespace RalleTia.App.Views;

/// <summary>
/// Session hero: the peer device, the verification code shown on both screens, the transfer's
/// progress and its status. While the session waits on the peer, the device glyph pulses
/// (<c>PulseStoryboard</c>).
/// </summary>
public sealed partial class SessionHeroView : UserControl
{
    public static readonly DependencyProperty SessionProperty =
        DependencyProperty.Register(nameof(Session), typeof(SessionViewModel), typeof(SessionHeroView),
            new PropertyMetadata(null, (d, e) => ((SessionHeroView)d).OnSessionChanged(e)));

    public static readonly DependencyProperty ActionsProperty =
        DependencyProperty.Register(nameof(Actions), typeof(object), typeof(SessionHeroView), new PropertyMetadata(null));

    public SessionViewModel? Session
    {
        get => (SessionViewModel?)GetValue(SessionProperty);
        set => SetValue(SessionProperty, value);
    }

    /// <summary>Host-supplied controls shown in the hero.</summary>
    public object? Actions
    {
        get => GetValue(ActionsProperty);
        set => SetValue(ActionsProperty, value);
    }

    private bool _pulsing;

    public SessionHeroView()
    {
        InitializeComponent();
        // The applied state is reset with the stop, so Loaded begins the pulse again if still wanted.
        Unloaded += (_, _) => { PulseStoryboard.Stop(); _pulsing = false; };
        Loaded += (_, _) => UpdatePulse();
    }

    private void OnSessionChanged(DependencyPropertyChangedEventArgs e)
    {
        // Unhooking the old session keeps it from driving this view's pulse once replaced.
        if (e.OldValue is SessionViewModel old) old.PropertyChanged -= OnSessionPropertyChanged;
        if (e.NewValue is SessionViewModel session) session.PropertyChanged += OnSessionPropertyChanged;
        UpdatePulse();
    }

    private void OnSessionPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName is nameof(SessionViewModel.Snapshot) or nameof(SessionViewModel.IsWaitingOnPeer)) UpdatePulse();
    }

    private async void ShowFailedItems_Click(object sender, RoutedEventArgs e)
    {
        // Session is read once so a swap during the await cannot change which session's failed
        // items are shown.
        var session = Session;
        if (session is null) return;
        try { await App.Main.ShowFailedItemsAsync(session.FailedItems()); }
        catch (Exception ex) { TransferLog.Error("ui", $"failed items: {ex}"); }
    }

    private void UpdatePulse()
    {
        // The pulse runs only while loaded; Loaded re-evaluates it, so a session already waiting
        // before the view appears still pulses.
        var shouldPulse = (Session?.IsWaitingOnPeer ?? false) && IsLoaded;
        // Begin and Stop run only when the wanted state differs from the last one applied, so
        // repeated Snapshot or IsWaitingOnPeer notifications never restart the pulse mid-cycle.
        if (shouldPulse == _pulsing) return;
        _pulsing = shouldPulse;
        if (shouldPulse) PulseStoryboard.Begin();
        else { PulseStoryboard.Stop(); DeviceGlyph.Opacity = 1; }
    }
}
