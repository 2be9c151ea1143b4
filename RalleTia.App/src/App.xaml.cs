/*
 * Starts the desktop app. The constructor hooks three global exception events into the log, and
 * OnLaunched builds settings, trust, identity and the transfer service, then the main view model,
 * then the window. The receiver host given to the service is a relay whose target is set only once
 * the view model exists. Shared state sits in static fields that Main and CreateSettingsViewModel
 * read, and both throw until OnLaunched has filled them. Closing the window disposes the service,
 * unregisters notifications and exits.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RalleTia.App.Services;
using RalleTia.App.ViewModels;
using RalleTia.Core;
using RalleTia.Core.Diagnostics;
using RalleTia.Core.Identity;
using RalleTia.Core.Net;
using RalleTia.Core.Platform;
using RalleTia.Core.Protocol;
using RalleTia.Core.Receive;
using RalleTia.Core.Sessions;
using RalleTia.Core.Settings;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.Windows.AppLifecycle;

namespace RalleTia.App;

public partial class App : Application
{
    static MainViewModel? _main;
    static Context? _context;

    /// <summary>
    /// The view model the shell's commands and status apply to.
    /// </summary>
    public static MainViewModel Main => _main ?? throw new InvalidOperationException("The app has not started.");

    /// <summary>
    /// Each call builds a new settings view model from the stored context, so it only works after
    /// OnLaunched.
    /// </summary>
    public static SettingsViewModel CreateSettingsViewModel()
    {
        var c = _context ?? throw new InvalidOperationException("The app has not started.");
        return new SettingsViewModel(c.Settings, c.Trust, c.Identity, c.Dispatcher);
    }

    public App()
    {
        InitializeComponent();
        UnhandledException += (_, e) =>
            TransferLog.Error("app", $"unhandled: {e.Message}{Environment.NewLine}{e.Exception}");
        AppDomain.CurrentDomain.UnhandledException += (_, e) =>
            TransferLog.Error("app", e.IsTerminating ? $"unhandled (terminating): {e.ExceptionObject}" : $"unhandled: {e.ExceptionObject}");
        TaskScheduler.UnobservedTaskException += (_, e) =>
        {
            TransferLog.Error("app", $"unobserved task exception: {e.Exception.Flatten()}");
            // After logging, the exception is marked observed so the runtime does not escalate it.
            e.SetObserved();
        };
    }

    protected override void OnLaunched(LaunchActivatedEventArgs args)
    {
        // The sink is set first so that every later log line from this launch reaches the log
        // directory.
        TransferLog.SetSink(new FileLogSink(AppPaths.LogDirectory).Write);
        var version = typeof(App).Assembly.GetName().Version;
        TransferLog.Info("app", $"NorroVan Transfer {version} ({Distribution.Description}) starting on {LocalIdentity.OsDescription()}");
        TransferLog.Info("app", $"logs in {PackageFolders.Physical(AppPaths.LogDirectory)}");
        // Clean up temporary folders left over from an unexpected quit.
        TempFolders.CleanUpStale();

        var dispatcher = DispatcherQueue.GetForCurrentThread();
        var store = new SettingsStore(AppPaths.SettingsFile);
        var trust = new TrustStore(AppPaths.TrustedDevicesFile);
        // When persisted is false, the key is used for this launch only, and the log line below
        // notes that.
        var (key, persisted) = IdentityKeyStore.LoadOrCreate(AppPaths.IdentityKeyFile);
        var id = new LocalIdentity(store.Current.DeviceId, LocalIdentity.ComputerName(), LocalIdentity.OsDescription(), key, persisted)
        {
            Form = Chassis.LocalForm(),
        };
        // A missing form becomes its default value, and "no form" appears when ToWire gives null.
        TransferLog.Info("app", $"device {id.DeviceId} \"{id.Name}\" ({id.Form.GetValueOrDefault().ToWire() ?? "no form"}) code {id.Fingerprint}{(persisted ? "" : " (key for this launch only)")}");

        // The host is a relay: it goes live once the view model below exists, and says no
        // until then.
        var proxy = new ReceiverHostProxy();
        var service = new TransferService(id, trust, proxy,
            () => new DnsSdAdvertiser(),
            new DnsSdBrowser(),
            new DnsSdLegacyPeerWatcher())
        {
            // The engine speaks codes, and the words belong to the app's strings.
            CouldNotSaveText = Strings.Get("CouldNotSave"),
        };

        _context = new Context(store, trust, id, service, dispatcher);
        _main = new MainViewModel(dispatcher, store, service);
        // Until this assignment, the proxy denies every ask and returns no import manager.
        proxy.Target = _main;
        Notifications.Register();
        // The notification click and the app activation both go through the dispatcher queue, so
        // the window is touched on the UI thread. The null check covers events that arrive before
        // the window is made.
        Notifications.Invoked += (_, _) => dispatcher.TryEnqueue(() => _window?.BringToFront(false));
        AppInstance.GetCurrent().Activated += (_, _) =>
            dispatcher.TryEnqueue(() => _window?.BringToFront(false));

        _window = new MainWindow();
        _window.Closed += (_, _) => Shutdown();
        _window.Activate();
        // The view model is started only after the window has been created and activated.
        _main.Start();
    }

    MainWindow? _window;

    void Shutdown()
    {
        TransferLog.Info("app", "closing");
        // A failure while disposing is logged and swallowed, so notifications are still
        // unregistered and the app still exits.
        try { _context?.Service.Dispose(); }
        catch (Exception e) { TransferLog.Error("app", $"shutdown: {e.Message}"); }
        Notifications.Unregister();
        Exit();
    }

    private sealed record Context(SettingsStore Settings, TrustStore Trust, LocalIdentity Identity,
        TransferService Service, DispatcherQueue Dispatcher);

    // The proxy is handed to the service's constructor before the window exists; this relay
    // forwards to the real host once it does, and says no before that.
    sealed class ReceiverHostProxy : IReceiverHost
    {
        public IReceiverHost? Target { get; set; }
        /// <summary>
        /// With no target, the session start is dropped.
        /// </summary>
        public void SessionBegan(ReceiverSession session) => Target?.SessionBegan(session);
        /// <summary>
        /// A null target gives Deny, which is the only answer before start-up finishes.
        /// </summary>
        public Task<IncomingDecision> AskAsync(IncomingRequest request, CancellationToken cancellationToken) =>
            Target?.AskAsync(request, cancellationToken) ?? Task.FromResult(IncomingDecision.Deny);
        /// <summary>
        /// Before start-up finishes, no import manager is offered.
        /// </summary>
        public Task<ImportManager?> PrepareImportAsync(ReceiverSession session, CancellationToken cancellationToken) =>
            Target?.PrepareImportAsync(session, cancellationToken) ?? Task.FromResult<ImportManager?>(null);
    }
}
