/*
 * Runs as a module initializer, before other code in the assembly. It puts the app's base
 * directory and process id into the environment and then asks the Windows App runtime to ensure it
 * is loaded.
 */
using System;
using System.Runtime.CompilerServices;

namespace Microsoft.Windows.ApplicationModel.WindowsAppRuntime.Common
{
    class AutoInitialize
    {
        [ModuleInitializer]
        internal static void InitializeWindowsAppSDK()
        {
            Microsoft.Windows.Foundation.UndockedRegFreeWinRTCS.AutoInitialize.AccessWindowsAppSDK();
        }
    }
}

namespace Microsoft.Windows.Foundation.UndockedRegFreeWinRTCS
{
    class AutoInitialize
    {
        internal static void AccessWindowsAppSDK()
        {
            // Both variables are set before the load call, so they are already in the process
            // environment when that call runs. The id is formatted with the invariant culture, so
            // its digits do not depend on the user's locale.
            Environment.SetEnvironmentVariable("MICROSOFT_WINDOWSAPPRUNTIME_BASE_DIRECTORY", AppContext.BaseDirectory);
            Environment.SetEnvironmentVariable("MICROSOFT_WINDOWSAPPRUNTIME_BASE_DIRECTORY_PID", Environment.ProcessId.ToString(System.Globalization.CultureInfo.InvariantCulture));

            NativeMethods.WindowsAppRuntime_EnsureIsLoaded();
        }
    }
}
