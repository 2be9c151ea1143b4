/*
 * Draws a device icon either as a font glyph or as one of two drawn shapes, sized by the control's
 * font size. Apply rebuilds the whole icon and runs on construction, when Device changes and when
 * FontSize changes.
 */
using RalleTia.App.ViewModels;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace RalleTia.App.Views;

public sealed partial class DeviceIcon : UserControl
{
    public static readonly DependencyProperty DeviceProperty =
        DependencyProperty.Register(nameof(Device), typeof(DeviceGlyph), typeof(DeviceIcon),
            new PropertyMetadata(null, (d, _) => ((DeviceIcon)d).Apply()));

    public DeviceIcon()
    {
        this.InitializeComponent();
        RegisterPropertyChangedCallback(FontSizeProperty, (_, _) => Apply());
        Apply();
    }

    public DeviceGlyph? Device
    {
        get => (DeviceGlyph?)GetValue(DeviceProperty);
        set => SetValue(DeviceProperty, value);
    }

    private void Apply()
    {
        // A null Device falls back to the phone-and-laptop glyph, rendered as a glyph.
        var info = Device ?? new DeviceGlyph(Glyphs.DevicePhoneLaptop, DeviceShape.Glyph);
        var showsGlyph = info.Shape == DeviceShape.Glyph;
        Glyph.Glyph = info.Glyph;
        Glyph.FontSize = FontSize;
        Glyph.Visibility = showsGlyph ? Visibility.Visible : Visibility.Collapsed;
        // The shape box is kept square at the font size, so shapes take the same space as a glyph.
        ShapeBox.Width = ShapeBox.Height = FontSize;
        ShapeBox.Visibility = showsGlyph ? Visibility.Collapsed : Visibility.Visible;

        // At most one shape is visible; for a glyph both collapse.
        MacStudio.Visibility = info.Shape == DeviceShape.MacStudio ? Visibility.Visible : Visibility.Collapsed;
        MacMini.Visibility = info.Shape == DeviceShape.MacMini ? Visibility.Visible : Visibility.Collapsed;
    }
}
