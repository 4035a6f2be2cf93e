/*
 * Tracks whether a full-screen app or the start launcher is showing, using the notifier's two
 * change events, and reports the combined state to subscribers. initialize creates the notifier,
 * which supplies the starting flags. It then hooks handlers that store each new flag and signal an
 * auto-reset event, and starts a background worker. The worker waits for that signal and pauses
 * about 15 ms. It then starts a fresh background thread that turns the current flags into one
 * OS_VISIBILITY value and raises the event. Dispose ends the subscription, sets the quit flag and
 * wakes the worker so its loop can end.
 */
using AppVisibilityNotifyLib;
using System;
using System.Threading;

namespace StoreDemo
{
    // 윈도우8 Metro App과 StartMenu OS Visibity 관리 클래스
    public class OsVisibilityMgr : IDisposable
    {
        private OSVisibilityNotifier     _notifier;
        private AutoResetEvent           notifyHandle_;
        private bool                     threadQuit_;

        // ■ Metro App이 화면 최상단에 활성화 될 경우 : True, 활성화 되지 않을 경우 : False
        private bool _metroAppOnScreen      = false;            
        public bool MetroAppOnScreen
        {
            get
            {
                return _metroAppOnScreen;
            }
        }

        // ■ Metro StartMenu(상단이나 하단)이 화면 최상단에 활성화 될 경우 : True, 활성화 되지 않을 경우 : False
        private bool _startmenuOnScreen     = false;
        public bool StartmenuOnScreen
        {
            get
            {
                return _startmenuOnScreen;
            }
        }

        // ■ Visiblity 변화 대한 Callback 핸들러
        public delegate void OSVisibilityChangedCallbackHandler(OS_VISIBILITY OSType);
        public event OSVisibilityChangedCallbackHandler OSVisibilityChangedCallbackEvent;

        // ■ Notification 객체 생성
        public bool initialize()
        {
            // A second call after success returns true at once, so no second worker thread or
            // second set of handlers is added.
            if (IsOpened == true)
            {
                return true;
            }

            bool bSuccess = false;

            try
            {
                // The out arguments give both flags their starting values, and the call's return
                // value becomes this method's result.
                bSuccess = OSVisibilityNotifier.CreateOSVisibilityNotifier(out this._metroAppOnScreen, out this._startmenuOnScreen, out this._notifier);

                this._notifier.AppVisibilityOnMonitorChanged     += delegate(bool x) 
                {
                    this._metroAppOnScreen = x;

                    // A change that arrives before the event is created below still updates the
                    // flag but wakes nobody.
                    if (notifyHandle_ != null)
                    {
                        notifyHandle_.Set();
                    }
                };

                this._notifier.LauncherVisibilityChanged         += delegate(bool x) 
                {
                    this._startmenuOnScreen = x;

                    if (notifyHandle_ != null)
                    {
                        notifyHandle_.Set();
                    }
                };

                // An auto-reset event keeps one pending signal, so several changes that arrive
                // while the worker is busy cause one extra wake, not one per change.
                notifyHandle_ = new AutoResetEvent(false);

                threadQuit_ = false;
                Thread thread = new Thread(new ThreadStart(thread_input));
                thread.IsBackground = true;
                thread.Start();
            }

            catch (Exception ex)
            {
                throw ex;
            }

            return bSuccess;
        }

        // ■ Notification 객체 여부
        public bool IsOpened
        {
            // Dispose does not clear _notifier, so this stays true after Dispose and initialize
            // will not create a new notifier.
            get { return this._notifier != null; }
        }

        // ■ Finalizer
        ~OsVisibilityMgr()
        {
            // The finalizer uses the same Dispose path, where the shutdown check skips the
            // notifier.
            this.Dispose();
        }

        public void Dispose()
        {
            // The notifier goes first, so no change reaches the handlers once the event is closed;
            // at shutdown, when the finalizer runs, the runtime releases it.
            if (_notifier != null && !Environment.HasShutdownStarted)
            {
                _notifier.Dispose();
            }
            // The worker checks this flag only after it wakes up, so it is woken here.
            threadQuit_ = true;
            if(notifyHandle_ != null)
            {
                notifyHandle_.Set();
                notifyHandle_.Close();
                notifyHandle_ = null;
            }
        }

        /// <summary>
        /// The worker loop runs until Dispose sets the quit flag and signals the event it waits on.
        /// </summary>
        private void thread_input()
        {
            AutoResetEvent autoReset = new AutoResetEvent(false);
            
            while (threadQuit_ == false)
            {
                notifyHandle_.WaitOne();
                // Nothing ever sets this local event, so the wait always times out. It acts as a
                // 15 ms pause that lets a burst of changes settle before the state is read.
                autoReset.WaitOne(15);
       
                // The flag is checked again because Dispose wakes the worker through the same
                // event, and that wake must not raise a callback.
                if (OSVisibilityChangedCallbackEvent != null && !threadQuit_)
                {
                    // Each callback runs on its own background thread, so a slow subscriber does
                    // not hold up the worker. The flags are read when this thread runs, not when
                    // the signal came.
                    ThreadStart thr = 
                       new ThreadStart(
                         delegate
                         {
                            OS_VISIBILITY osType = OS_VISIBILITY.NONE;

                            // Start launcher wins over app: start true with app true gives
                            // STARTMENU, start false with app true gives METRO_APP, and both false
                            // gives DESKTOP.
                            if (StartmenuOnScreen == false && MetroAppOnScreen == false)
                            {
                                osType = OS_VISIBILITY.DESKTOP;
                            }
                            else if (StartmenuOnScreen == true)
                            {
                                osType = OS_VISIBILITY.STARTMENU;
                            }
                            else
                            {
                                osType = OS_VISIBILITY.METRO_APP;
                            }

                            if (OSVisibilityChangedCallbackEvent != null)
                            {
                                OSVisibilityChangedCallbackEvent(osType);
                            }
                        }
                       );
                    Thread thread = new Thread(thr);
                    thread.IsBackground = true;
                    thread.Start();
                }
            }

            // Releases the local pause event once the loop has ended.
            if(autoReset != null)
            {
                autoReset.Close();
                autoReset = null;
            }
        }

        // ■ CharmBar 정보를 가져온다.
        private bool GetCharmBarInfo(ref WINDOWINFO info)
        {
            bool bSuccess = false;
            // The window is looked up by its title alone, and the method returns false when no
            // such window exists.
            IntPtr hwndCharmBar = WindowHelper.FindWindow(null, "Charm Bar");
            if (hwndCharmBar == IntPtr.Zero)
            {
                return bSuccess;
            }

            bSuccess = WindowHelper.GetWindowInfo(hwndCharmBar, ref info);
            return bSuccess;
        }
    }
}
