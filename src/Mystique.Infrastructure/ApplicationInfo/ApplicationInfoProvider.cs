/*
 * Reads the name and version details of one assembly once, at construction, and formats them on
 * request. The parameterless constructor uses the entry assembly, while the other takes the
 * assembly to use. Both cache its file version info and assembly version. The two GetVersion
 * overloads join chosen segments with dots, one reading the file version and the other the
 * assembly version.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;

namespace Mystique.Infrastructure.ApplicationInfo;

public class ApplicationInfoProvider : IApplicationInfoProvider
{
    private readonly Assembly assembly;
    private readonly FileVersionInfo fileVersionInfo;
    private readonly Version? assemblyVersion;
 
    public ApplicationInfoProvider()
    {
        assembly = Assembly.GetEntryAssembly();        
        fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
        assemblyVersion = assembly?.GetName().Version;
    }
      
    public ApplicationInfoProvider(Assembly assembly)
    {
        this.assembly = assembly;       
        fileVersionInfo = FileVersionInfo.GetVersionInfo(this.assembly.Location);
        assemblyVersion = this.assembly?.GetName().Version;
    }

    public string GetVersion(params FileVersion [] segments)
    {
        var strVersion = new StringBuilder();

        if(segments != null)
        {
            foreach(var version in segments)
            {
                switch(version)
                {
                    case FileVersion.Major:
                    strVersion.Append(string.Format("{0}.", fileVersionInfo?.FileMajorPart));
                    break;

                    case FileVersion.Minor:
                    strVersion.Append(string.Format("{0}.", fileVersionInfo?.FileMinorPart));
                    break;

                    case FileVersion.Build:
                    strVersion.Append(string.Format("{0}.", fileVersionInfo?.FileBuildPart));
                    break;

                    case FileVersion.Revision:
                    // Revision maps to FilePrivatePart, the fourth file version field.
                    strVersion.Append(string.Format("{0}.", fileVersionInfo?.FilePrivatePart));
                    break;

                    default:
                    // Any value outside the four named members, such as a cast integer, throws,
                    // reporting the whole array as the actual value.
                    throw new ArgumentOutOfRangeException(nameof(segments), segments, null);
                }
            }

        }

        // Each segment was appended with a trailing dot, so trimming removes the final separator.
        return strVersion.ToString().TrimEnd('.');
    }

    /// <summary>
    /// Reads the assembly Version, where an undefined Build or Revision is -1; with 2.0 passing
    /// Major and Build gives "2.-1".
    /// </summary>
    public string GetVersion(params ProductVersion[] segments)
    {
        var strVersion = new StringBuilder();

        if(segments != null)
        {
            foreach(var version in segments)
            {
                switch(version)
                {
                    case ProductVersion.Major:
                    strVersion.Append(string.Format("{0}.", assemblyVersion?.Major));
                    break;

                    case ProductVersion.Minor:
                    strVersion.Append(string.Format("{0}.", assemblyVersion?.Minor));
                    break;

                    case ProductVersion.Build:
                    strVersion.Append(string.Format("{0}.", assemblyVersion?.Build));
                    break;

                    case ProductVersion.Revision:
                    strVersion.Append(string.Format("{0}.", assemblyVersion?.Revision));
                    break;

                    default:
                    throw new ArgumentOutOfRangeException(nameof(segments), segments, null);
                }
            }

        }

        return strVersion.ToString().TrimEnd('.');        
    }

    public FileVersionInfo GetFileVersionInfo()
    {
        return fileVersionInfo;
    }

    public Version? GetProductVersion()
    {
        return assemblyVersion;
    }

    /// <summary>
    /// Returns only the simple name, without version or culture.
    /// </summary>
    public string? GetApplicationName()
    {
        return assembly?.GetName().Name;
    }
    
}
