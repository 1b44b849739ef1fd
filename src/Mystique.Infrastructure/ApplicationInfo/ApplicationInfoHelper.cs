using System;
using System.IO;
using System.Reflection;

namespace Mystique.Infrastructure.ApplicationInfo;

public static class ApplicationInfoHelper
{
    /// <summary>
    /// The application's folder under the common program data folder, named after the entry
    /// assembly; it is created when missing, so it exists once this is read.
    /// </summary>
    public static string AppProgramDataPath
    {
        get
        {
            var applicationName = Assembly.GetEntryAssembly()?.GetName().Name ?? AppDomain.CurrentDomain.FriendlyName;
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), applicationName);
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
