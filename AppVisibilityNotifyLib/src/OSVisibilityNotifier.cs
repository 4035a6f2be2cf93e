using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
namespace AppVisibilityNotifyLib
{
    // Summary:
    //     Wraps the native notifier that reports changes in the visibility of the
    //     start screen and of modern apps.
    public sealed partial class OSVisibilityNotifier : IDisposable
    {
        /// <summary>
        /// Native notifier pointer. Only the internal constructor sets it, and GetNativeContent
        /// returns it as stored.
        /// </summary>
        private unsafe IUnknown* nativeInstance_;
        private Action<bool> launcherVisibilityChanged_;
        private Action<bool> AppVisibilityOnMonitorChanged_;

        //
        // Summary:
        //     Called when a modern app appears on or disappears from a monitor.
        //     The argument is true if a modern app is visible.
        public Action<bool> AppVisibilityOnMonitorChanged
        {
            get
            {
                return AppVisibilityOnMonitorChanged_;
            }
            set
            {
                AppVisibilityOnMonitorChanged_ = value;
            }
        }

        //
        // Summary:
        //     Called when the start screen is shown or hidden.
        //     The argument is true if the start screen is visible.
        public Action<bool> LauncherVisibilityChanged
        {
            get
            {
                return launcherVisibilityChanged_;
            }
            set
            {
                launcherVisibilityChanged_ = value;
            }
        }

        internal unsafe OSVisibilityNotifier(IUnknown* source)
        {
            nativeInstance_ = source;
        }

        internal unsafe IUnknown* GetNativeContent()
        {
            return nativeInstance_;
        }

        /// <summary>
        /// Forwards the start screen state to the assigned handler and does nothing when none is
        /// set. U1 marshals the flag as a single byte.
        /// </summary>
        internal void OnLauncherVisibilityChanged([MarshalAs(UnmanagedType.U1)] bool isOn)
        {
            if (launcherVisibilityChanged_ != null)
            {
                launcherVisibilityChanged_(isOn);
            }
        }

        /// <summary>
        /// Forwards the modern app state to the assigned handler and does nothing when none is set.
        /// U1 marshals the flag as a single byte.
        /// </summary>
        internal void OnAppVisibilityOnMonitorChanged([MarshalAs(UnmanagedType.U1)] bool isOn)
        {
            if (AppVisibilityOnMonitorChanged_ != null)
            {
                AppVisibilityOnMonitorChanged_(isOn);
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches call ReleaseService; only the disposing path also suppresses finalization.
            if (disposing)
            {
                GC.SuppressFinalize(this);
                ReleaseService();
            }
            else
            {
                ReleaseService();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
