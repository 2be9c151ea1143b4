// Stands in for the XAML compiler's output for Views/SettingsCard.xaml (SettingsCard.g.i.cs),
// which is only produced on Windows: the page's named elements and InitializeComponent.
#nullable disable
#pragma warning disable CS0649 // nothing sets the fields here
namespace RalleTia.App.Views;

partial class SettingsCard
{
    private global::Microsoft.UI.Xaml.Controls.TextBlock DescriptionText;

    private void InitializeComponent() { }
}
