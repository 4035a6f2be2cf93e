using System;
using System.Runtime.InteropServices;
using System.Threading;
using AppVisibilityNotifyLib;

namespace AppVisibilityNotifyLib.Example
{
    // Prints each state that OSVisbilityMgr reports while the shell's stand-in (stubs/) plays the
    // shell: every argument is one change, start-on, start-off, app-on or app-off.
    static class Program
    {
        [DllImport("ole32")]
        private static extern void AppVisibilityStub_SetLauncherVisible(int visible);

        [DllImport("ole32")]
        private static extern void AppVisibilityStub_SetAppVisible(int visible);

        static int Main(string[] args)
        {
            using (OSVisbilityMgr mgr = new OSVisbilityMgr())
            {
                mgr.OsVisibilityChangedCallback = (os, info) => Console.WriteLine(os);
                mgr.initialize();
                Console.WriteLine("start screen: " + mgr.StartmenuOnScreen + ", app: " + mgr.MetroAppOnScreen);
                foreach (string change in args)
                {
                    Console.WriteLine("> " + change);
                    switch (change)
                    {
                        case "start-on": AppVisibilityStub_SetLauncherVisible(1); break;
                        case "start-off": AppVisibilityStub_SetLauncherVisible(0); break;
                        case "app-on": AppVisibilityStub_SetAppVisible(1); break;
                        case "app-off": AppVisibilityStub_SetAppVisible(0); break;
                        default: Console.Error.WriteLine("unknown change: " + change); return 2;
                    }
                    // The manager reports from its own thread after a short pause.
                    Thread.Sleep(200);
                }
            }
            return 0;
        }
    }
}
