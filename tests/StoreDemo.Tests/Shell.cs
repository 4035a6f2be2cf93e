using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using Xunit;

namespace StoreDemo.Tests
{
    // The shell's stand-in and the registry hold process-wide state: their tests run one at a time.
    [CollectionDefinition("global state", DisableParallelization = true)]
    public class GlobalStateCollection
    {
    }

    // Plays the shell's part through the stand-in in stubs/.
    static class Shell
    {
        [DllImport("ole32", EntryPoint = "AppVisibilityStub_SetLauncherVisible")]
        public static extern void SetStartScreen(int visible);

        [DllImport("ole32", EntryPoint = "AppVisibilityStub_SetAppVisible")]
        public static extern void SetApp(int visible);

        public static void Desktop()
        {
            SetStartScreen(0);
            SetApp(0);
        }

        public static T Next<T>(BlockingCollection<T> reports)
        {
            T report;
            Assert.True(reports.TryTake(out report, TimeSpan.FromSeconds(5)), "no report");
            return report;
        }
    }
}
