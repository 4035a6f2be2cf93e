/*
 * Turns any HRESULT above 1 into an exception whose message shows the code in hexadecimal.
 */
using System;

namespace StoreDemo.ShellHelpers
{
    public static class ErrorHelper
    {
        public static void VerifySucceeded(uint hresult)
        {
            // Succeeded values: S_OK and S_FALSE
            if (hresult > 1)
            {
                throw new Exception("Failed with HRESULT: " + hresult.ToString("X"));
            }
        }
    }
}
