/*
 * Tracks whether a full-screen app or the start launcher is showing and reports the combined state
 * to subscribers. Unlike the worker-thread variant, each notifier handler stores its new flag,
 * works out the OS_VISIBILITY value and raises the event at once. This happens on whatever thread
 * the notifier uses for the callback. initialize must run before any change is reported, and
 * Dispose ends the subscription.
 */
using AppVisibilityNotifyLib;
using System;
using System.Threading;

namespace StoreDemo
{
    // 윈도우8 Metro App과 StartMenu OS Visibity 관리 클래스
    public class OsVisibilityMgr2 : IDisposable
    {
        private OSVisibilityNotifier     _notifier;
        private AutoResetEvent           notifyHandle_;
        private bool                     threadQuit_;

        // ■ Metro App이 화면 최상단에 활성화 될 경우 : True, 활성화 되지 않을 경우 : False
        private bool _metroAppOnScreen = false;
        public bool MetroAppOnScreen
        {
            get
            {
                return _metroAppOnScreen;
            }
        }

        // ■ Metro StartMenu(상단이나 하단)이 화면 최상단에 활성화 될 경우 : True, 활성화 되지 않을 경우 : False
        private bool _startmenuOnScreen = false;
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
            // Once a notifier exists, later calls return true without adding handlers again, so
            // each change is reported once.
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

                // The event is raised on the notifier's callback thread, so a slow subscriber
                // holds up this handler until it returns.
                this._notifier.AppVisibilityOnMonitorChanged     += delegate(bool x)
                {
                    this._metroAppOnScreen = x;

                    OS_VISIBILITY osType = OS_VISIBILITY.NONE;

                    // Start launcher wins over app: start true with app true gives STARTMENU,
                    // start false with app true gives METRO_APP, and both false gives DESKTOP.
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
                };

                // The same mapping runs here, using the stored app flag together with the new
                // launcher flag.
                this._notifier.LauncherVisibilityChanged         += delegate(bool x) 
                { 
                    _startmenuOnScreen = x;

                    OS_VISIBILITY osType = OS_VISIBILITY.NONE;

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

                };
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
            // will not subscribe again.
            get { return this._notifier != null; }
        }

        // ■ Finalizer
        ~OsVisibilityMgr2()
        {
            // The finalizer uses the same Dispose path, where the shutdown check skips the
            // notifier.
            this.Dispose();
        }

        public void Dispose()
        {
            // Ends the subscription; at shutdown, when the finalizer runs, the runtime releases it.
            if (_notifier != null && !Environment.HasShutdownStarted)
            {
                _notifier.Dispose();
            }
            threadQuit_ = true;
            if (notifyHandle_ != null)
            {
                notifyHandle_.Close();
                notifyHandle_ = null;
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
