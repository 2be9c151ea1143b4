// Stands in for the XAML compiler's output for Views/CodeBadge.xaml (CodeBadge.g.i.cs), which
// is only produced on Windows: the page's named elements and InitializeComponent.
namespace RalleTia.App.Views;

partial class CodeBadge
{
    private void InitializeComponent() { }
}
