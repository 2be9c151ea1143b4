using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace RalleTia.App.Views;

/// <summary>Inline drawn wi‑fi glyph: the full mark at rest, an animated single arc while searching.</summary>
public sealed partial class WifiSearchGlyph : UserControl
{
    public WifiSearchGlyph()
    {
        InitializeComponent();
        // The default IsSearching of true never runs the change callback, and Begin is skipped
        // before load, so the animation first starts here.
        Loaded += (_, _) => Update();
        // Reloading raises Loaded again, which restarts the storyboard if still searching.
        Unloaded += (_, _) => ScanStoryboard.Stop();
        // Brushes are copied from application resources rather than bound, so a theme switch must
        // repaint them.
        ActualThemeChanged += (_, _) => Update();
    }

    public bool IsSearching
    {
        get => (bool)GetValue(IsSearchingProperty);
        set => SetValue(IsSearchingProperty, value);
    }

    public static readonly DependencyProperty IsSearchingProperty =
        DependencyProperty.Register(nameof(IsSearching), typeof(bool), typeof(WifiSearchGlyph),
            new PropertyMetadata(true, (d, _) => ((WifiSearchGlyph)d).Update()));

    private void Update()
    {
        Brush brush = (Brush)Application.Current.Resources[IsSearching ? "AccentTextFillColorPrimaryBrush" : "TextFillColorTertiaryBrush"];
        Dot.Fill = brush;
        foreach (var arc in new[] { Arc1, Arc2, Arc3 })
            arc.Stroke = brush;

        // Update can run from a property change before the control is in the tree; the Loaded
        // handler covers that case.
        if (IsSearching && IsLoaded)
        {
            ScanStoryboard.Begin();
        }
        else
        {
            // Drop the animation (which would otherwise hold its own opacity values) and paint
            // the full mark in the current theme color.
            ScanStoryboard.Stop();
            Arc2.Opacity = Arc3.Opacity = Arc1.Opacity = 1;
        }
    }
}
