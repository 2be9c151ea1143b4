/*
 * Shows a hint only while its text is non-empty, keeps the accessible name equal to the text, and
 * announces new text to screen readers.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;

namespace RalleTia.App.Views;

public sealed partial class LegacyPeersHint : UserControl
{
    /// <summary>
    /// The change callback passes the previous value, so OnTextChanged can tell new text from
    /// repeated text.
    /// </summary>
    public static readonly DependencyProperty TextProperty =
        DependencyProperty.Register(nameof(Text), typeof(string), typeof(LegacyPeersHint),
            new PropertyMetadata(string.Empty,
                (d, e) => ((LegacyPeersHint)d).OnTextChanged((string)e.OldValue)));

    public LegacyPeersHint()
    {
        InitializeComponent();
        // Starts hidden, because the empty default value never runs the change callback.
        Visibility = Visibility.Collapsed;
    }

    public string Text
    {
        get => (string)GetValue(TextProperty);
        // Null is stored as "", so the emptiness checks never see null.
        set => SetValue(TextProperty, value ?? "");
    }

    void OnTextChanged(string old)
    {
        Visibility = string.IsNullOrEmpty(Text) ? Visibility.Collapsed : Visibility.Visible;
        AutomationProperties.SetName(this, Text);
        // Only new, non-empty text is announced; without an automation peer, ?. skips the call.
        if (!string.IsNullOrEmpty(Text) && Text != old)
            FrameworkElementAutomationPeer.FromElement(this)?.RaiseNotificationEvent(
                AutomationNotificationKind.ActionCompleted,
                AutomationNotificationProcessing.MostRecent,
                Text, nameof(LegacyPeersHint));
    }
}
