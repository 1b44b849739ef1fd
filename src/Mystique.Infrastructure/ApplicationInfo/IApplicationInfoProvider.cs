/*
 * Contract for reading an application's name and version, as dot-joined segments or as raw version
 * objects.
 */
using System;
using System.Diagnostics;

namespace Mystique.Infrastructure.ApplicationInfo;

public interface IApplicationInfoProvider
{
    string GetVersion(params FileVersion [] segments);
    string GetVersion(params ProductVersion[] segments);
    FileVersionInfo GetFileVersionInfo();
    Version? GetProductVersion();
    string? GetApplicationName();
}
