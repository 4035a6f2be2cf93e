using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace StoreDemo
{
    class performance
    {
        /// <summary>
        /// Scheme active before set_high_performance switched away from it. Null until a switch
        /// happens and after RestorePowerActiveScheme.
        /// </summary>
        private static string _oriPowerActiveSchemeGuid;
        /// <summary>
        /// Compared against Guid.ToString(), which gives lowercase hyphenated text, so this literal
        /// must keep that form.
        /// </summary>
        private static string _power4GearHighPerformanceGuid = "512a6ac6-efc1-4441-85c9-cccf29b69cd2";
        [DllImport("powrprof.dll")]
        public static extern UInt32 PowerGetActiveScheme(
          IntPtr UserRootPowerKey,
          ref IntPtr ActivePolicyGuid);

        /// <summary>
        /// Frees the buffer that PowerGetActiveScheme allocates for the scheme.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern IntPtr LocalFree(IntPtr hMem);

        /// <summary>
        /// Switches to the high performance power scheme; returns true if set successfully.
        /// </summary>
        /// <returns></returns>
        public static bool set_high_performance()
        {
            bool ans = false;
            Guid activePolicyGUID = Guid.Empty;
            uint schemeGuidResult = 0;
            IntPtr ptrSchemeGuid = IntPtr.Zero;
            try
            {
                schemeGuidResult = PowerGetActiveScheme(IntPtr.Zero, ref ptrSchemeGuid);
                if (schemeGuidResult != 0)
                {
                    return ans;
                }
                activePolicyGUID = (Guid)Marshal.PtrToStructure(ptrSchemeGuid, typeof(Guid));
                LocalFree(ptrSchemeGuid);
                // When high performance is already active, nothing runs and the saved scheme is
                // not updated, yet true is returned.
                if (activePolicyGUID.ToString() != _power4GearHighPerformanceGuid)
                {
                    _oriPowerActiveSchemeGuid = activePolicyGUID.ToString();
                    // RunProcess does not wait for powercfg and swallows start failures, so true
                    // means only that the command was started.
                    RunProcess("powercfg", " -setactive " + _power4GearHighPerformanceGuid);
                }
                ans = true;
            }
            catch (Exception) { return ans; }
            return ans;
        }

        public static void RestorePowerActiveScheme()
        {
            uint schemeGuidResult = 0;
            IntPtr ptrSchemeGuid = IntPtr.Zero;
            Guid activePolicyGUID = Guid.Empty;
            try
            {
                schemeGuidResult = PowerGetActiveScheme(IntPtr.Zero, ref ptrSchemeGuid);
                if (schemeGuidResult != 0)
                {
                    return;
                }
                activePolicyGUID = (Guid)Marshal.PtrToStructure(ptrSchemeGuid, typeof(Guid));
                LocalFree(ptrSchemeGuid);
                if (activePolicyGUID.ToString() == _power4GearHighPerformanceGuid)
                {
                    // Restores only while high performance is still the active scheme. If another
                    // scheme was chosen meanwhile, or none was saved because high performance was
                    // already active, it is left alone.
                    if (_oriPowerActiveSchemeGuid != null && _power4GearHighPerformanceGuid != _oriPowerActiveSchemeGuid)
                    {
                        RunProcess("powercfg", " -setactive " + _oriPowerActiveSchemeGuid);
                    }
                }
                
            }
            catch { }
            // Cleared in every case, including after a failed call, so a saved scheme is used at
            // most once.
            _oriPowerActiveSchemeGuid = null;        
        }

        /// <summary>
        /// Starts the process and returns at once. The exit code is never read, and start failures
        /// are swallowed.
        /// </summary>
        public static void RunProcess(string fileName, string arguments)
        {
            try
            {
                System.Diagnostics.Process P = new System.Diagnostics.Process();
                // Prepare the process to run
                ProcessStartInfo startInfo = new ProcessStartInfo()
                {
                    // Enter in the command line arguments, everything you would enter after the executable name itself
                    Arguments = arguments,
                    // Enter the executable to run, including the complete path
                    FileName = fileName,
                    // Do you want to show a console window?
                    CreateNoWindow = true,
                    RedirectStandardOutput = false,
                    UseShellExecute = false,
                };
                P.StartInfo = startInfo;
                // Run the external process
                P.Start();
                // Releases only this side's handle; the process runs on.
                P.Dispose();
            }
            catch (Exception) { }
        }
    }
}
