using System;
using System.Diagnostics;
using System.Threading;

namespace Mystique.Application;

/// <summary>
///     Run single instance of application.
/// </summary>
public static class ApplicationRunner
{
    private static Mutex? mutex;

    /// <summary>
    ///     Creates new Mutex. Should be called from ApplicationStartup directly, before InitializeComponent
    /// </summary>
    /// <param name="name">Mutex name</param>
    /// <param name="onClosingHandler">Action to call before process exit</param>
    public static void RunSingleInstance(string name, Action? onClosingHandler = null)
    {
        // The mutex is created unowned so that ownership is decided only by the wait below; the
        // static field keeps it referenced for the life of the process.
        mutex = new Mutex(false, name);

        // A zero timeout tests ownership without blocking: true means this is the first running
        // copy and startup continues.
        if (mutex.WaitOne(TimeSpan.Zero, false))
        {
            return;
        }

        // Repeats the check and, if it still fails, activates the other copy and ends this
        // process.
        RunSingleInstance(onClosingHandler);
    }

    /// <summary>
    ///     Returns if the mutex is acquired. Otherwise, brings another instance of app to foreground and exits the current process
    /// </summary>
    /// <param name="onClosingHandler">Action to call before process exit</param>
    private static void RunSingleInstance(Action? onClosingHandler = null)
    {
        if (mutex!.WaitOne(TimeSpan.Zero, false))
        {
            return;
        }

        ActivateSingleInstance();

        onClosingHandler?.Invoke();
        // Exit code 1 marks a process that ended because another copy already holds the mutex.
        Environment.Exit(1);
    }

    private static void ActivateSingleInstance()
    {
        var current = Process.GetCurrentProcess();
        var title = current.MainWindowTitle;

        // Only processes with the same executable name are candidates; the current process is
        // skipped by id.
        foreach (var process in Process.GetProcessesByName(current.ProcessName))
        {
            if (process.Id == current.Id)
            {
                continue;
            }

            var windowHandle = process.MainWindowHandle;

            // When the main window handle is zero, the window is looked up by this process's title
            // instead, and only shown, not brought to the foreground.
            if (windowHandle != IntPtr.Zero)
            {
                WindowMethods.ShowWindowInternal(windowHandle);
                WindowMethods.SetForegroundWindow(windowHandle);
            }
            else
            {
                //MainWindowHandle might be null for a very short amount of time on the UI process.
                //This might happen after the mutex is acquired and the static method is called before the window handle is overridden.
                //https://msdn.microsoft.com/en-us/library/system.diagnostics.process.mainwindowhandle(v=vs.110).aspx
                windowHandle = WindowMethods.GetWindowHandle(process.Id, title);
                WindowMethods.ShowWindowInternal(windowHandle);
            }
        }
    }
}
