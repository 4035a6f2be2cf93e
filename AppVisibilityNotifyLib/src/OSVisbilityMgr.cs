using System;
using System.Security;
using System.Threading;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace AppVisibilityNotifyLib
{
    //
    // Summary:
    //     Tracks whether the desktop, the start menu or a modern app is visible and
    //     reports every change.
    public sealed class OSVisbilityMgr : IDisposable
    {
        private Thread _thread;
        private OSVisibilityNotifier notifier_ = null;
        private AutoResetEvent notifyHandle_ = null;
        private bool threadQuit_ = false;
        private bool metroAppOnScreen_ = false;
        private bool startmenuOnScreen_ = false;
        //
        // Summary:
        //     is the metro app on the screen.
        //
        // Returns:
        //     true if the metro app is on screen; otherwise, false.
        public bool MetroAppOnScreen
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return metroAppOnScreen_;
            }
        }

        //
        // Summary:
        //     is startmenu on the screen.
        //
        // Returns:
        //     true if the startmenu is on screen; otherwise, false.
        public bool StartmenuOnScreen
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return startmenuOnScreen_;
            }
        }

        //
        // Summary:
        //     Gets whether the notifier has been created.
        //
        // Returns:
        //     true if the notifier exists; otherwise, false.
        public bool IsOpened
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return notifier_ != null;
            }
        }

        //
        // Summary:
        //     Called when the os visibility changed.
        public Action<OS_VISIBILITY, VisibilityWindowInfo> _osVisibilityChangedCallback;

        //
        // Summary:
        //     Initializes a new instance of the OsVisbilityMgr class.
        public OSVisbilityMgr()
        {
            _thread = null;
            notifier_ = null;
            notifyHandle_ = null;
            metroAppOnScreen_ = false;
            startmenuOnScreen_ = false;
        }

        /// <summary>
        /// Sets the quit flag, wakes the worker so that it sees the flag, and closes the wake-up
        /// event. The notifier itself is left in place, so IsOpened stays true.
        /// </summary>
        private void StopNotifyThread()
        {
            threadQuit_ = true;
            if (notifyHandle_ != null)
            {
                notifyHandle_.Set();
                notifyHandle_.Close();
                notifyHandle_ = null;
            }
        }

        //
        // Summary:
        //     initialize.
        //
        // Returns:
        //     true if initialize is success; otherwise, false.
        [return: MarshalAs(UnmanagedType.U1)]
        public bool initialize()
        {
            // A repeated call returns true without creating a second notifier or worker thread.
            if (notifier_ != null)
            {
                return true;
            }

            bool res = false;

            try
            {
                // The native call fills both state flags before any handler is attached, so the
                // properties hold the screen state from the first moment.
                res = OSVisibilityNotifier.CreateOSVisibilityNotifier(out metroAppOnScreen_, out startmenuOnScreen_, out notifier_);
                notifier_.AppVisibilityOnMonitorChanged = new Action<bool>(app_visibility_monitor_changed);
                notifier_.LauncherVisibilityChanged = new Action<bool>(launcher_visibility_changed);

                // The event must exist before the worker starts, because the worker waits on it
                // right away.
                notifyHandle_ = new AutoResetEvent(false);
                threadQuit_ = false;
                _thread = new Thread(new ThreadStart(thread_input));
                // Background thread, so a loop still waiting on the event does not keep the
                // process alive.
                _thread.IsBackground = true;
                _thread.Start();
            }
            catch (System.Exception ValueException)
            {
                throw ValueException;
            }

            return res;
        }

        //
        // Summary:
        //     Called when the os visibility changed.
        public Action<OS_VISIBILITY, VisibilityWindowInfo> OsVisibilityChangedCallback
        {
            get
            {
                return _osVisibilityChangedCallback;
            }
            set
            {
                _osVisibilityChangedCallback = value;
            }
        }

        private void thread_input()
        {
            AutoResetEvent sleepHandle = new AutoResetEvent(false);

            if (!threadQuit_)
            {
                do
                {
                    // Each Set wakes the loop once. Several Sets that arrive while the loop is
                    // busy collapse into a single wake-up and a single report.
                    notifyHandle_.WaitOne();
                    // Nothing sets this event, so the call is a fixed pause of up to 15 ms. Paired
                    // changes, such as an app hiding while the start screen shows, can both land
                    // before the state is read.
                    sleepHandle.WaitOne(15);
                    if (_osVisibilityChangedCallback != null && !threadQuit_)
                    {
                        // The callback runs on its own background thread, so a slow handler does
                        // not hold up the next wait.
                        Thread t = new Thread(thread_input_imp);
                        t.IsBackground = true;
                        t.Start();
                    }
                }while(!threadQuit_);
            }

            if (sleepHandle != null)
            {
                sleepHandle.Close();
            }
        }

        private void thread_input_imp()
        {
            OS_VISIBILITY os = OS_VISIBILITY.NONE;

            // Both flags are read when this thread runs, so the report shows the latest state, not
            // the change that woke the loop.
            bool isStartmenu = startmenuOnScreen_;
            bool ismetroApp = metroAppOnScreen_;

            VisibilityWindowInfo info = new VisibilityWindowInfo();

            // The start menu wins over a modern app. For example, start true and app true gives
            // STARTMENU, and false and false gives DESKTOP. NONE is never reported.
            if (isStartmenu == false && ismetroApp == false )
            {
                os = OS_VISIBILITY.DESKTOP;
            }
            else
            {
                os = isStartmenu ? OS_VISIBILITY.STARTMENU : OS_VISIBILITY.METRO_APP;
            }

            if (_osVisibilityChangedCallback != null)
            {
                _osVisibilityChangedCallback(os, info);
            }
        }

        private void app_visibility_monitor_changed([MarshalAs(UnmanagedType.U1)] bool isOn)
        {
            // The flag is stored before the signal, so the worker reads the new value. After
            // StopNotifyThread the handle is null and only the flag is updated.
            metroAppOnScreen_ = isOn;
            if( notifyHandle_ != null)
            {
                notifyHandle_.Set();
            }
        }

        private void launcher_visibility_changed([MarshalAs(UnmanagedType.U1)] bool isOn)
        {
            // The flag is stored before the signal, so the worker reads the new value. After
            // StopNotifyThread the handle is null and only the flag is updated.
            startmenuOnScreen_ = isOn;
            if( notifyHandle_ != null)
            {
                notifyHandle_.Set();
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                GC.SuppressFinalize(this);
                // The notifier goes first, so no change reaches the handlers once the event is
                // closed.
                if (notifier_ != null)
                {
                    notifier_.Dispose();
                }
                StopNotifyThread();
            }
            else
            {
                StopNotifyThread();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
