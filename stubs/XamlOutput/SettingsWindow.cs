// Stand-in for the XAML compiler's output (.g.cs, .g.i.cs) for Views/SettingsWindow.xaml:
// the x:Name fields with their element types, and InitializeComponent, which loads the page on
// Windows and does nothing here. Only the App's C#-only check on other systems compiles it.
#nullable disable
#pragma warning disable CS0169, CS0649 // the loaded page sets the fields on Windows

namespace RalleTia.App.Views;

partial class SettingsWindow : global::Microsoft.UI.Xaml.Window
{
    private global::Microsoft.UI.Xaml.Controls.Grid Root;
    private global::Microsoft.UI.Xaml.Controls.TitleBar SettingsTitleBar;
    private global::Microsoft.UI.Xaml.Controls.NavigationView Navigation;
    private global::Microsoft.UI.Xaml.Controls.NavigationViewItem GeneralItem;
    private global::Microsoft.UI.Xaml.Controls.ScrollViewer Scroller;
    private global::Microsoft.UI.Xaml.Controls.StackPanel GeneralPanel;
    private global::Microsoft.UI.Xaml.Controls.StackPanel ReceivingPanel;
    private global::Microsoft.UI.Xaml.Controls.DropDownButton FolderTokenButton;
    private global::Microsoft.UI.Xaml.Controls.DropDownButton NameTokenButton;
    private global::Microsoft.UI.Xaml.Controls.StackPanel SendingPanel;
    private global::Microsoft.UI.Xaml.Controls.StackPanel DevicesPanel;
    private global::Microsoft.UI.Xaml.Controls.StackPanel AboutPanel;

    void InitializeComponent() { }
}
