/*
 * Declares the user32 calls and structs for finding a window by class or title and reading its
 * frame, client area and styles.
 */
using System;
using System.Runtime.InteropServices;

namespace StoreDemo
{
    /// <summary>
    /// Sequential layout with four ints in this order matches the native RECT, so the struct can be
    /// passed as is.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    /// <summary>
    /// user32's WINDOWINFO; cbSize is set by the caller before GetWindowInfo.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct WINDOWINFO
    {
        public uint cbSize;
        public RECT rcWindow;
        public RECT rcClient;
        public uint dwStyle;
        public uint dwExStyle;
        public uint dwWindowStatus;
        public uint cxWindowBorders;
        public uint cyWindowBorders;
        public ushort atomWindowType;
        public ushort wCreatorVersion;
    }

    static class WindowHelper
    {
        /// <summary>
        /// CharSet.Unicode binds the wide-character FindWindow; it gives IntPtr.Zero when no window
        /// matches.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetWindowInfo(IntPtr hwnd, ref WINDOWINFO pwi);
    }
}
