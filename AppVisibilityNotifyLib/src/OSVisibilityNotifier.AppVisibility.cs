/*
 * Connects an OSVisibilityNotifier to the shell's app-visibility COM service.
 * CreateOSVisibilityNotifier activates the service and reads whether a modern app fills the
 * primary monitor and whether the Start screen shows. It then subscribes an event sink, which
 * turns each service callback into a bool for the notifier's handlers. The notifier keeps both the
 * managed service object and a raw IUnknown pointer to it. ReleaseService ends the subscription
 * with the stored cookie and drops both references.
 */
using System;
using System.Runtime.InteropServices;

namespace AppVisibilityNotifyLib
{
    //
    // Summary:
    //     A native COM interface pointer.
    internal struct IUnknown
    {
    }

    public sealed partial class OSVisibilityNotifier
    {
        /// <summary>
        /// Flag for MonitorFromWindow: with no window it yields the primary monitor, so the
        /// starting app state is read for that monitor alone.
        /// </summary>
        private const uint MONITOR_DEFAULTTOPRIMARY = 1;
        private static readonly Guid CLSID_AppVisibility = new Guid("7E5FE3D9-985F-4908-91F9-EE19F9FD1514");

        private IAppVisibility appVisibility_;
        /// <summary>
        /// The cookie Advise returns; Unadvise needs the same value to end the subscription.
        /// </summary>
        private uint cookie_;

        //
        // Summary:
        //     Creates the notifier over the shell's app-visibility service and subscribes to its
        //     changes. The out flags hold the state at creation.
        //
        // Returns:
        //     true once the notifier is subscribed; a failing call of the service throws.
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool CreateOSVisibilityNotifier([MarshalAs(UnmanagedType.U1)] out bool metroAppOnScreen, [MarshalAs(UnmanagedType.U1)] out bool startmenuOnScreen, out OSVisibilityNotifier notifier)
        {
            IAppVisibility service = (IAppVisibility)Activator.CreateInstance(Type.GetTypeFromCLSID(CLSID_AppVisibility, true));
            MONITOR_APP_VISIBILITY mode;
            // The interface methods keep their HRESULTs through PreserveSig, so each call is
            // checked here; a failure throws and the caller gets no notifier.
            Marshal.ThrowExceptionForHR(service.GetAppVisibilityOnMonitor(MonitorFromWindow(IntPtr.Zero, MONITOR_DEFAULTTOPRIMARY), out mode));
            int launcherVisible;
            Marshal.ThrowExceptionForHR(service.IsLauncherVisible(out launcherVisible));
            // Only MAV_APP_VISIBLE counts as on screen; MAV_UNKNOWN reads as false, like
            // MAV_NO_APP_VISIBLE.
            metroAppOnScreen = mode == MONITOR_APP_VISIBILITY.MAV_APP_VISIBLE;
            startmenuOnScreen = launcherVisible != 0;

            // GetIUnknownForObject adds a reference to the native object; ReleaseService balances
            // it with Marshal.Release.
            notifier = new OSVisibilityNotifier((IUnknown*)Marshal.GetIUnknownForObject(service));
            notifier.appVisibility_ = service;
            // Subscribing comes after appVisibility_ is stored, so ReleaseService can end the
            // subscription. The sink holds the notifier, keeping it reachable while the service
            // holds the sink.
            Marshal.ThrowExceptionForHR(service.Advise(new AppVisibilityEvents(notifier), out notifier.cookie_));
            return true;
        }

        // Ends the subscription and releases the service.
        private unsafe void ReleaseService()
        {
            // A second call, or a call before the service was stored, does nothing.
            if (appVisibility_ == null)
            {
                return;
            }
            appVisibility_.Unadvise(cookie_);
            Marshal.Release((IntPtr)nativeInstance_);
            Marshal.ReleaseComObject(appVisibility_);
            // Clearing the field is what makes later calls return early.
            appVisibility_ = null;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromWindow(IntPtr hwnd, uint dwFlags);

        /// <summary>
        /// Values of the native enum; the numbers must match it.
        /// </summary>
        private enum MONITOR_APP_VISIBILITY
        {
            MAV_UNKNOWN = 0,
            MAV_NO_APP_VISIBLE = 1,
            MAV_APP_VISIBLE = 2,
        }

        /// <summary>
        /// Methods are declared in the native vtable order; moving one would make a call land in
        /// the wrong slot.
        /// </summary>
        [ComImport, Guid("2246EA2D-CAEA-4444-A3C4-6DE827E44313"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IAppVisibility
        {
            [PreserveSig]
            int GetAppVisibilityOnMonitor(IntPtr hMonitor, out MONITOR_APP_VISIBILITY pMode);
            [PreserveSig]
            int IsLauncherVisible(out int pfVisible);
            [PreserveSig]
            int Advise(IAppVisibilityEvents pCallback, out uint pdwCookie);
            [PreserveSig]
            int Unadvise(uint dwCookie);
        }

        [ComImport, Guid("6584CE6B-7D82-49C2-89C9-C6BC02BA8C38"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IAppVisibilityEvents
        {
            [PreserveSig]
            int AppVisibilityOnMonitorChanged(IntPtr hMonitor, MONITOR_APP_VISIBILITY previousMode, MONITOR_APP_VISIBILITY currentMode);
            [PreserveSig]
            int LauncherVisibilityChange(int currentVisibleState);
        }

        // The sink the service calls; it hands each change to the notifier's handlers.
        [ClassInterface(ClassInterfaceType.None)]
        private sealed class AppVisibilityEvents : IAppVisibilityEvents
        {
            private readonly OSVisibilityNotifier notifier_;

            public AppVisibilityEvents(OSVisibilityNotifier notifier)
            {
                notifier_ = notifier;
            }

            /// <summary>
            /// hMonitor and previousMode are not checked, so a change on any monitor is passed on
            /// as the new state alone.
            /// </summary>
            public int AppVisibilityOnMonitorChanged(IntPtr hMonitor, MONITOR_APP_VISIBILITY previousMode, MONITOR_APP_VISIBILITY currentMode)
            {
                notifier_.OnAppVisibilityOnMonitorChanged(currentMode == MONITOR_APP_VISIBILITY.MAV_APP_VISIBLE);
                return 0;
            }

            /// <summary>
            /// Any non-zero state means the Start screen is visible. Returning 0 (S_OK) tells the
            /// service the callback succeeded.
            /// </summary>
            public int LauncherVisibilityChange(int currentVisibleState)
            {
                notifier_.OnLauncherVisibilityChanged(currentVisibleState != 0);
                return 0;
            }
        }
    }
}
