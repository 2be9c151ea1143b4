using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace RalleTia.App.Views;

/// <summary>
/// A device's verification code in a small card, in a fixed-width font so the codes on both
/// screens compare character by character.
/// </summary>
public sealed partial class CodeBadge : UserControl
{
    public static readonly DependencyProperty CodeProperty =
        DependencyProperty.Register(nameof(Code), typeof(string), typeof(CodeBadge),
            new PropertyMetadata(string.Empty));

    public CodeBadge()
    {
        InitializeComponent();
    }

    public string Code
    {
        get => (string)GetValue(CodeProperty);
        set => SetValue(CodeProperty, value);
    }
}
