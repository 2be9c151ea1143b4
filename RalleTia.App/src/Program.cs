using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.Windows.AppLifecycle;
using RalleTia.App.Services;

namespace RalleTia.App;

/// <summary>
/// The entry point in place of the XAML compiler's (DISABLE_XAML_GENERATED_MAIN): the first launch
/// registers as the one instance; a later launch hands its activation to that one, whose window
/// comes to the front, and exits.
/// </summary>
public static class Program
{
    [STAThread]
    private static void Main()
    {
        WinRT.ComWrappersSupport.InitializeComWrappers();
        var running = AppInstance.FindOrRegisterForKey("main");
        if (!running.IsCurrent)
        {
            var activation = AppInstance.GetCurrent().GetActivatedEventArgs();
            NativeMethods.WaitPumping(Task.Run(() => running.RedirectActivationToAsync(activation).AsTask()));
            return;
        }

        Application.Start(_ =>
        {
            SynchronizationContext.SetSynchronizationContext(
                new DispatcherQueueSynchronizationContext(DispatcherQueue.GetForCurrentThread()));
            new App();
        });
    }
}
