/*
 * Tests the visibility library against scripted shell state: each test resets it through Shell,
 * then changes start screen and app visibility. Callbacks push each report into a
 * BlockingCollection, and Shell.Next takes values from it so each report can be checked in turn.
 * The notifier test checks the state at creation, change reports and silence after disposal. The
 * manager tests check which single state wins and that a repeated initialize adds no reports.
 */
using System;
using System.Collections.Concurrent;
using AppVisibilityNotifyLib;
using Xunit;

namespace StoreDemo.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one at a time, so they cannot interleave changes to the
    /// shared Shell state.
    /// </summary>
    [Collection("global state")]
    public class VisibilityLibraryTests
    {
        [Fact]
        public void Notifier_reports_the_state_at_creation_and_each_change_until_disposed()
        {
            Shell.Desktop();
            Shell.SetApp(1);
            bool metroApp, startmenu;
            OSVisibilityNotifier notifier;
            // The out values give the state at creation: the app set visible just before shows as
            // true, and the start screen as false.
            Assert.True(OSVisibilityNotifier.CreateOSVisibilityNotifier(out metroApp, out startmenu, out notifier));
            Assert.True(metroApp);
            Assert.False(startmenu);

            // Blocking collections let the test wait for callback values rather than poll.
            var launcher = new BlockingCollection<bool>();
            var app = new BlockingCollection<bool>();
            notifier.LauncherVisibilityChanged = launcher.Add;
            notifier.AppVisibilityOnMonitorChanged = app.Add;
            Shell.SetStartScreen(1);
            Shell.SetApp(0);
            Assert.True(Shell.Next(launcher));
            Assert.False(Shell.Next(app));

            // After Dispose, hiding the start screen must queue nothing more on launcher.
            notifier.Dispose();
            Shell.SetStartScreen(0);
            Assert.Empty(launcher);
        }

        [Fact]
        public void Manager_reports_start_screen_over_app_then_app_then_desktop()
        {
            Shell.Desktop();
            var reports = new BlockingCollection<OS_VISIBILITY>();
            using (var mgr = new OSVisbilityMgr())
            {
                mgr.OsVisibilityChangedCallback = (os, info) => reports.Add(os);
                Assert.True(mgr.initialize());
                Assert.True(mgr.IsOpened);

                Shell.SetStartScreen(1);
                Assert.Equal(OS_VISIBILITY.STARTMENU, Shell.Next(reports));
                Shell.SetApp(1);
                // With both the start screen and an app up, the start screen still wins.
                Assert.Equal(OS_VISIBILITY.STARTMENU, Shell.Next(reports));
                Shell.SetStartScreen(0);
                Assert.Equal(OS_VISIBILITY.METRO_APP, Shell.Next(reports));
                Shell.SetApp(0);
                Assert.Equal(OS_VISIBILITY.DESKTOP, Shell.Next(reports));
            }
        }

        [Fact]
        public void Manager_holds_the_state_from_initialize_and_a_second_initialize_adds_nothing()
        {
            Shell.Desktop();
            Shell.SetStartScreen(1);
            var reports = new BlockingCollection<OS_VISIBILITY>();
            using (var mgr = new OSVisbilityMgr())
            {
                mgr.OsVisibilityChangedCallback = (os, info) => reports.Add(os);
                Assert.True(mgr.initialize());
                Assert.True(mgr.StartmenuOnScreen);
                Assert.False(mgr.MetroAppOnScreen);

                // The second call still returns true, but hiding the start screen must yield one
                // DESKTOP report; the 300 ms wait finds no duplicate.
                Assert.True(mgr.initialize());
                Shell.SetStartScreen(0);
                Assert.Equal(OS_VISIBILITY.DESKTOP, Shell.Next(reports));
                OS_VISIBILITY extra;
                Assert.False(reports.TryTake(out extra, TimeSpan.FromMilliseconds(300)));
                Assert.False(mgr.StartmenuOnScreen);
            }
        }
    }
}
