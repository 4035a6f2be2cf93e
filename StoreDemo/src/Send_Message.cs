/*
 * Sends a text message to another top-level window, found by its title, using WM_COPYDATA. If the
 * message is null or no window has that title, the method does nothing.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace StoreDemo
{
    class Send_Message
    {
        public struct CopyDataStruct
        {
            /// <summary>
            /// Left as zero in SendMessage, so it carries no extra data to the receiver.
            /// </summary>
            public IntPtr dwData;
            public int cbData;
            /// <summary>
            /// LPStr marshals the text as a null-terminated string in the system ANSI code page.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        public const int WM_COPYDATA = 0x004A;

        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(
            IntPtr hWnd,
            uint Msg,
            int wParam,
            ref CopyDataStruct lParam
            );

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "FindWindow")]
        private static extern IntPtr FindWindow(
            string lpClassName,
            string lpWindowName
            );

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "RegisterWindowMessage", CharSet = CharSet.Auto, SetLastError = true)]
        static extern uint RegisterWindowMessage(
            string lpString
            );

        public static void SendMessage(string windowName, string strMsg)
        {
            if (strMsg == null)
                return;
            // Passing null as the class name matches on the window title alone.
            IntPtr target = FindWindow(null, windowName);
            if (target == IntPtr.Zero)
                return;
            CopyDataStruct myCopyDataStruct;
            myCopyDataStruct.dwData = IntPtr.Zero;
            myCopyDataStruct.lpData = strMsg;
            // Counts the bytes in the default ANSI encoding, which matches the LPStr marshalling,
            // and adds 1 for the terminating null. For example, "abc" gives 4.
            myCopyDataStruct.cbData = System.Text.Encoding.Default.GetBytes(strMsg).Length + 1;
            // SendMessage blocks until the target window has handled the message.
            SendMessage(target, WM_COPYDATA, 0, ref myCopyDataStruct);
        }
    }
}
