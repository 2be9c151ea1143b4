using Microsoft.UI.Composition.SystemBackdrops;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace RalleTia.App.Services;

/// <summary>Window backdrop handling.</summary>
internal static class Backdrops
{
    /// <summary>
    /// When Mica can't be used, gives the panel the theme's page background so it isn't left see-through.
    /// </summary>
    public static void FallBackWithoutMica(Panel root)
    {
        if (MicaController.IsSupported())
        {
            return;
        }

        // The brush is looked up by key at call time, so it follows whichever theme resources are
        // loaded; a missing key throws here.
        root.Background = (Brush)Application.Current.Resources["ApplicationPageBackgroundThemeBrush"];
    }
}
