/*
 * Drives the shell's visibility through Shell and checks the reports of two managers.
 * OsVisibilityMgr's reports may arrive later, while OsVisibilityMgr2's are all in before each
 * change returns.
 */
using System.Collections.Concurrent;
using AppVisibilityNotifyLib;
using Xunit;

namespace StoreDemo.Tests
{
    [Collection("global state")]
    public class OsVisibilityMgrTests
    {
        [Fact]
        public void Worker_thread_manager_reports_each_state()
        {
            Shell.Desktop();
            var reports = new BlockingCollection<OS_VISIBILITY>();
            var mgr = new OsVisibilityMgr();
            mgr.OSVisibilityChangedCallbackEvent += reports.Add;
            Assert.True(mgr.initialize());

            Shell.SetApp(1);
            Assert.Equal(OS_VISIBILITY.METRO_APP, Shell.Next(reports));
            Shell.SetStartScreen(1);
            Assert.Equal(OS_VISIBILITY.STARTMENU, Shell.Next(reports));
            Shell.Desktop();
            // Two changes close together may come as one report; the last is the desktop.
            OS_VISIBILITY last = Shell.Next(reports);
            OS_VISIBILITY more;
            // Waits 300 ms for each further report, so a late extra one cannot be mistaken for the
            // end.
            while (reports.TryTake(out more, 300))
            {
                last = more;
            }
            Assert.Equal(OS_VISIBILITY.DESKTOP, last);
            mgr.Dispose();
        }

        [Fact]
        public void Synchronous_manager_reports_each_change_before_it_returns()
        {
            Shell.Desktop();
            Shell.SetApp(1);
            var reports = new BlockingCollection<OS_VISIBILITY>();
            var mgr = new OsVisibilityMgr2();
            mgr.OSVisibilityChangedCallbackEvent += reports.Add;
            Assert.True(mgr.initialize());
            Assert.True(mgr.MetroAppOnScreen);

            Shell.SetStartScreen(1);
            Shell.SetStartScreen(0);
            Shell.SetApp(0);
            // With the app still up, hiding the Start screen reports METRO_APP, not DESKTOP; only
            // hiding the app too gives DESKTOP, so the Start screen is reported over the app.
            Assert.Equal(new[] { OS_VISIBILITY.STARTMENU, OS_VISIBILITY.METRO_APP, OS_VISIBILITY.DESKTOP }, reports.ToArray());
        }
    }
}
