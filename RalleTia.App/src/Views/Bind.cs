using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using RalleTia.App.ViewModels;

namespace RalleTia.App.Views;

/// <summary>Functions for x:Bind function bindings; they stand in for value converters.</summary>
public static class Bind
{
    /// <summary>
    /// The reverse of x:Bind's own bool-to-Visibility conversion: collapsed when true.
    /// </summary>
    public static Visibility Collapsed(bool value) => value ? Visibility.Collapsed : Visibility.Visible;

    /// <summary>An optional update is news; a required one is a warning.</summary>
    public static InfoBarSeverity UpdateSeverity(bool isOptional)
        => isOptional ? InfoBarSeverity.Informational : InfoBarSeverity.Warning;

    /// <summary>
    /// The theme's status fill colors; a neutral status keeps the ordinary text color. Brushes are
    /// looked up at call time, so they follow the theme resources loaded then.
    /// </summary>
    public static Brush StatusBrush(StatusKind kind)
        => (Brush)Application.Current.Resources[kind switch
        {
            StatusKind.Success => "SystemFillColorSuccessBrush",
            StatusKind.Caution => "SystemFillColorCautionBrush",
            StatusKind.Critical => "SystemFillColorCriticalBrush",
            _ => "TextFillColorPrimaryBrush"
        }];
}
