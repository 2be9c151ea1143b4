// Stand-in for the XAML compiler's output (.g.cs, .g.i.cs) for MainWindow.xaml:
// the x:Name fields with their element types, and InitializeComponent, which loads the page on
// Windows and does nothing here. Only the App's C#-only check on other systems compiles it.
#nullable disable
#pragma warning disable CS0169, CS0649 // the loaded page sets the fields on Windows

namespace RalleTia.App;

partial class MainWindow : global::Microsoft.UI.Xaml.Window
{
    private global::Microsoft.UI.Xaml.Controls.Grid Root;
    private global::Microsoft.UI.Xaml.Controls.Grid AppTitleBar;
    private global::Microsoft.UI.Xaml.Controls.ColumnDefinition LeftInsetColumn;
    private global::Microsoft.UI.Xaml.Controls.ColumnDefinition CaptionButtonsColumn;
    private global::Microsoft.UI.Xaml.Controls.Border ModeSwitch;
    private global::Microsoft.UI.Xaml.Controls.SelectorBar ModeSelector;
    private global::Microsoft.UI.Xaml.Controls.SelectorBarItem SendItem;
    private global::Microsoft.UI.Xaml.Controls.SelectorBarItem ReceiveItem;
    private global::Microsoft.UI.Xaml.Controls.Button SettingsButton;

    void InitializeComponent() { }
}
