// Stand-in for the XAML compiler's output (.g.cs, .g.i.cs) for Views/ReceivePane.xaml:
// the x:Name fields with their element types, and InitializeComponent, which loads the page on
// Windows and does nothing here. Only the App's C#-only check on other systems compiles it.
#nullable disable
#pragma warning disable CS0169, CS0649 // the loaded page sets the fields on Windows

namespace RalleTia.App.Views;

partial class ReceivePane : global::Microsoft.UI.Xaml.Controls.UserControl
{
    private global::Microsoft.UI.Xaml.Controls.ToggleMenuFlyoutItem AskEachTimeItem;

    void InitializeComponent() { }
}
