using System;
using System.Text;
using Mystique.Application.Interop;

namespace Mystique.Application;

internal static class WindowMethods
{
    private const int SwRestore = 9;
    private const int SwShow = 5;
    private const uint WmShowWindow = 0x0018;
    private const int SwParentOpening = 3;
    private const int GwlExStyle = -20;
    private const long WsExAppWindow = 0x00040000L;

    internal static void ShowWindowInternal(IntPtr windowHandle)
    {
        // Restore brings back a minimized window and Show makes a hidden one visible; the message
        // then notifies the window as though its owner were reopening.
        NativeMethods.ShowWindow(windowHandle, SwRestore);
        NativeMethods.ShowWindow(windowHandle, SwShow);
        NativeMethods.SendMessage(windowHandle, WmShowWindow, IntPtr.Zero, new IntPtr(SwParentOpening));
    }

    internal static void SetForegroundWindow(IntPtr windowHandle)
    {
        NativeMethods.SetForegroundWindow(windowHandle);
    }

    internal static IntPtr GetWindowHandle(int processId, string title)
    {
        var windowHandle = IntPtr.Zero;

        // Returning true continues the enumeration; returning false stops it once a matching
        // window has been stored.
        NativeMethods.EnumWindowsProc callback = (hwnd, _) =>
        {
            NativeMethods.GetWindowThreadProcessId(hwnd, out var pid);

            if (processId != pid)
            {
                return true;
            }

            var classNameBuilder = new StringBuilder(256);

            if (!NativeMethods.GetClassName(hwnd, classNameBuilder, 256))
            {
                return true;
            }

            var length = NativeMethods.GetWindowTextLength(hwnd);
            // The builder is only sized here and never filled, so retrievedTitle is always empty
            // and only an empty title can match.
            var titleBuilder = new StringBuilder(length + 1);

            var retrievedTitle = titleBuilder.ToString();
            var className = classNameBuilder.ToString();

            // A match needs the same title, a class name starting with HwndWrapper and the
            // app-window extended style.
            if (title != retrievedTitle || !className.StartsWith("HwndWrapper", StringComparison.Ordinal) || !IsApplicationWindow(hwnd))
            {
                return true;
            }

            windowHandle = hwnd;
            return false;
        };

        NativeMethods.EnumDesktopWindows(IntPtr.Zero, callback);

        // Returns zero when no window matched.
        return windowHandle;
    }

    private static bool IsApplicationWindow(IntPtr hwnd)
    {
        return (NativeMethods.GetWindowLong(hwnd, GwlExStyle) & WsExAppWindow) != 0;
    }
}
