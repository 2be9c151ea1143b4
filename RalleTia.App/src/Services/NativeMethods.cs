using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Marshalling;
using RalleTia.Core.Diagnostics;

namespace RalleTia.App.Services;

/// <summary>The Win32 calls the windows and the view models need.</summary>
internal static partial class NativeMethods
{
    private const uint WM_QUERYENDSESSION = 0x0011;
    private const uint WM_ENDSESSION = 0x0016;
    private const int SW_HIDE = 0;
    private const int SW_SHOWNORMAL = 1;
    private const uint MONITOR_DEFAULTTONULL = 0;
    private const uint FLASHW_TRAY = 0x2;
    private const uint FLASHW_TIMERNOFG = 0xC;
    private const uint ES_CONTINUOUS = 0x80000000;
    private const uint ES_SYSTEM_REQUIRED = 0x1;
    private const int APPMODEL_ERROR_NO_PACKAGE = 15700;
    private const uint CWMO_DEFAULT = 0;
    private const uint INFINITE = 0xFFFFFFFF;

    /// <summary>The scale of the primary display, 1.0 at 96 DPI.</summary>
    public static double SystemScale() => GetDpiForSystem() / 96.0;

    /// <summary>True when the process runs with a package identity (the MSIX build).</summary>
    public static bool IsPackaged { get; } = HasPackage();

    /// <summary>
    /// Holds off a logoff or shutdown with the given reason while busy() says so. When the session
    /// ends anyway, shuttingDown runs before the process is ended.
    /// </summary>
    public static unsafe void HoldSessionEndWhileBusy(IntPtr hwnd, Func<bool> busy, Func<string> reason, Action shuttingDown)
    {
        // The handle lives as long as the window; the subclass goes with it.
        var state = GCHandle.ToIntPtr(GCHandle.Alloc(new SessionHold(busy, reason, shuttingDown)));
        SetWindowSubclass(hwnd, &SessionEndProc, 1, (nuint)state);
    }

    /// <summary>Moves the window to the saved rectangle; false when that rectangle is on no screen.</summary>
    public static bool SetPlacement(IntPtr hwnd, int left, int top, int right, int bottom)
    {
        var rect = new Rect(left, top, right, bottom);
        if (MonitorFromRect(rect, MONITOR_DEFAULTTONULL) == 0)
        {
            return false;
        }

        // A window not shown yet stays hidden until it is activated.
        var placement = new WindowPlacementData
        {
            Length = (uint)Marshal.SizeOf<WindowPlacementData>(),
            ShowCmd = IsWindowVisible(hwnd) ? SW_SHOWNORMAL : SW_HIDE,
            NormalPosition = rect,
        };
        return SetWindowPlacement(hwnd, placement);
    }

    /// <summary>The window's restored rectangle, also while it is minimized; null when it can't be read.</summary>
    public static (int Left, int Top, int Right, int Bottom)? GetPlacement(IntPtr hwnd)
    {
        var placement = new WindowPlacementData { Length = (uint)Marshal.SizeOf<WindowPlacementData>() };
        if (!GetWindowPlacement(hwnd, ref placement))
        {
            return null;
        }

        var r = placement.NormalPosition;
        return (r.Left, r.Top, r.Right, r.Bottom);
    }

    /// <summary>Asks for the foreground; Windows may refuse it when another app holds it.</summary>
    public static void BringToFront(IntPtr hwnd) => SetForegroundWindow(hwnd);

    /// <summary>Flashes the taskbar button until the window comes to the foreground.</summary>
    public static void Flash(IntPtr hwnd)
    {
        var info = new FlashInfo
        {
            Size = (uint)Marshal.SizeOf<FlashInfo>(),
            Hwnd = hwnd,
            Flags = FLASHW_TRAY | FLASHW_TIMERNOFG,
        };
        FlashWindowEx(info);
    }

    /// <summary>
    /// Keeps the PC from sleeping while true. The request belongs to the calling thread, so it is
    /// made and cleared from the UI thread.
    /// </summary>
    public static void KeepSystemAwake(bool keepAwake) =>
        SetThreadExecutionState(keepAwake ? ES_CONTINUOUS | ES_SYSTEM_REQUIRED : ES_CONTINUOUS);

    /// <summary>Waits for the task on an STA thread while the thread keeps pumping its messages.</summary>
    public static void WaitPumping(Task task)
    {
        var done = ((IAsyncResult)task).AsyncWaitHandle.SafeWaitHandle.DangerousGetHandle();
        CoWaitForMultipleObjects(CWMO_DEFAULT, INFINITE, 1, done, out _);
    }

    /// <summary>Creates a COM object of the class and returns its interface T.</summary>
    internal static unsafe T CreateComObject<T>(Guid clsid) where T : class
    {
        // CLSCTX_INPROC_SERVER | CLSCTX_LOCAL_SERVER
        Marshal.ThrowExceptionForHR(CoCreateInstance(clsid, 0, 0x5, typeof(T).GUID, out var instance));
        try
        {
            return ComInterfaceMarshaller<T>.ConvertToManaged((void*)instance)!;
        }
        finally
        {
            Marshal.Release(instance);
        }
    }

    private static bool HasPackage()
    {
        uint length = 0;
        return GetCurrentPackageFullName(ref length, 0) != APPMODEL_ERROR_NO_PACKAGE;
    }

    private sealed record SessionHold(Func<bool> Busy, Func<string> Reason, Action ShuttingDown);

    [UnmanagedCallersOnly(CallConvs = [typeof(System.Runtime.CompilerServices.CallConvStdcall)])]
    private static nint SessionEndProc(nint hwnd, uint message, nint wParam, nint lParam, nuint id, nuint data)
    {
        var hold = (SessionHold)GCHandle.FromIntPtr((nint)data).Target!;
        try
        {
            if (message == WM_QUERYENDSESSION && hold.Busy())
            {
                // Returning FALSE asks Windows to wait; it shows the reason beside the window.
                ShutdownBlockReasonCreate(hwnd, hold.Reason());
                TransferLog.Info("app", "holding off the session end during a transfer");
                return 0;
            }

            if (message == WM_ENDSESSION)
            {
                ShutdownBlockReasonDestroy(hwnd);
                // wParam is zero when the session end was called off.
                if (wParam != 0)
                {
                    TransferLog.Info("app", "the session is ending; cancelling transfers");
                    hold.ShuttingDown();
                }
            }
        }
        catch (Exception ex)
        {
            // An exception must not cross back into the window procedure.
            TransferLog.Error("app", $"session end: {ex.Message}");
        }

        return DefSubclassProc(hwnd, message, wParam, lParam);
    }

    [StructLayout(LayoutKind.Sequential)]
    private record struct Rect(int Left, int Top, int Right, int Bottom);

    [StructLayout(LayoutKind.Sequential)]
    private struct WindowPlacementData
    {
        public uint Length;
        public uint Flags;
        public int ShowCmd;
        public int MinX, MinY, MaxX, MaxY;
        public Rect NormalPosition;
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct FlashInfo
    {
        public uint Size;
        public nint Hwnd;
        public uint Flags;
        public uint Count;
        public uint Timeout;
    }

    [LibraryImport("user32.dll")]
    private static partial uint GetDpiForSystem();

    [LibraryImport("user32.dll")]
    private static partial nint MonitorFromRect(in Rect rect, uint flags);

    [LibraryImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static partial bool IsWindowVisible(nint hwnd);

    [LibraryImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static partial bool SetWindowPlacement(nint hwnd, in WindowPlacementData placement);

    [LibraryImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static partial bool GetWindowPlacement(nint hwnd, ref WindowPlacementData placement);

    [LibraryImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static partial bool SetForegroundWindow(nint hwnd);

    [LibraryImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static partial bool FlashWindowEx(in FlashInfo info);

    [LibraryImport("user32.dll", StringMarshalling = StringMarshalling.Utf16)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static partial bool ShutdownBlockReasonCreate(nint hwnd, string reason);

    [LibraryImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static partial bool ShutdownBlockReasonDestroy(nint hwnd);

    [LibraryImport("comctl32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static unsafe partial bool SetWindowSubclass(nint hwnd,
        delegate* unmanaged[Stdcall]<nint, uint, nint, nint, nuint, nuint, nint> proc, nuint id, nuint data);

    [LibraryImport("comctl32.dll")]
    private static partial nint DefSubclassProc(nint hwnd, uint message, nint wParam, nint lParam);

    [LibraryImport("kernel32.dll")]
    private static partial uint SetThreadExecutionState(uint flags);

    [LibraryImport("kernel32.dll")]
    private static partial int GetCurrentPackageFullName(ref uint length, nint name);

    [LibraryImport("combase.dll")]
    private static partial int CoWaitForMultipleObjects(uint flags, uint timeout, uint count, in nint handles, out uint index);

    [LibraryImport("ole32.dll")]
    private static partial int CoCreateInstance(in Guid clsid, nint outer, uint context, in Guid iid, out nint instance);
}

/// <summary>IDispatch, whose slots come before the members of a dual COM interface; never called.</summary>
[GeneratedComInterface, Guid("00020400-0000-0000-C000-000000000046")]
internal partial interface IDispatch
{
    void GetTypeInfoCount();
    void GetTypeInfo();
    void GetIDsOfNames();
    void Invoke();
}
