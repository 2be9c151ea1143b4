using Microsoft.Windows.AppNotifications;
using Microsoft.Windows.AppNotifications.Builder;

namespace RalleTia.App.Services;

/// <summary>Windows notifications (toasts) through the Windows App SDK.</summary>
internal static class Notifications
{
    /// <summary>Raised, on a background thread, when the user clicks one of the app's notifications.</summary>
    public static event EventHandler? Invoked;

    public static void Register()
    {
        // The handler goes on before Register, so a click that started this process is not missed.
        AppNotificationManager.Default.NotificationInvoked += (_, _) => Invoked?.Invoke(null, EventArgs.Empty);
        AppNotificationManager.Default.Register();
    }

    public static void Unregister() => AppNotificationManager.Default.Unregister();

    public static void Show(string title, string body) =>
        AppNotificationManager.Default.Show(new AppNotificationBuilder().AddText(title).AddText(body).BuildNotification());
}
