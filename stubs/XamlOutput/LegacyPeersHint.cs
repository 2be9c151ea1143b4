// Stand-in for the XAML compiler's output (.g.cs, .g.i.cs) for Views/LegacyPeersHint.xaml:
// the x:Name fields with their element types, and InitializeComponent, which loads the page on
// Windows and does nothing here. Only the App's C#-only check on other systems compiles it.
#nullable disable

namespace RalleTia.App.Views;

partial class LegacyPeersHint : global::Microsoft.UI.Xaml.Controls.UserControl
{
    void InitializeComponent() { }
}
