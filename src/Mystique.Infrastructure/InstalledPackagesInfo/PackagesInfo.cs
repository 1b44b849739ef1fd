/*
 * Discovers installed applications in two ways. Packaged apps come from running PowerShell's
 * Get-AppxPackage and parsing its list output; desktop apps come from scanning the user and common
 * Start Menu folders for .lnk shortcuts. Package output is split into records separated by blank
 * lines. Each record becomes a ShellApplication only if its manifest loads, reports internet
 * capability and yields a package with a name and a logo. Shortcut targets come first from the
 * ShellLink library and otherwise from a manual read of the .lnk binary layout. Failures on a
 * single record or file are swallowed, so a bad entry only drops itself.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using Mystique.Extensions;
using Mystique.Shared;

namespace Mystique.Infrastructure.InstalledPackagesInfo
{
    public static class PackagesInfo
    {
        private const string ShortcutMask = "*.lnk";
        private const string ApplicationExtension = ".exe";
        private const string UninstallPart = "uninstall";
        private const string WindowsPart = @"\windows\";
        private const string System32Part = @"\system32\";
        /// <summary>
        /// Byte offsets into the .lnk binary layout used by GetShortcutTarget; the base-path offset
        /// is relative to the position just after the link info size field.
        /// </summary>
        private const int FlagsOffset = 0x14;
        private const int HeaderEndOffset = 0x4c;
        private const int BasePathOffset = 0x0c;

        /// <summary>
        /// Lists only Main packages signed by the Store. Output is redirected so it can be read
        /// line by line, and -Width 2048 keeps long paths on a single line so each record stays
        /// exactly two lines.
        /// </summary>
        private static ProcessStartInfo GetStoreAppxPackageStartInfo
        {
            get
            {
                return new ProcessStartInfo()
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardOutput = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    FileName = @"C:\Windows\System32\WindowsPowershell\v1.0\powershell.exe",
                    Arguments = "Get-AppxPackage -PackageTypeFilter Main | ? { $_.SignatureKind -eq 'Store' } | Format-List PackageFullName, InstallLocation | Out-String -Width 2048"
                };
            }
        }

        /// <summary>
        /// Same as the Store variant but without filters, so framework and system packages are
        /// included.
        /// </summary>
        private static ProcessStartInfo GetAllAppxPackageStartInfo
        {
            get
            {
                return new ProcessStartInfo()
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardOutput = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    FileName = @"C:\Windows\System32\WindowsPowershell\v1.0\powershell.exe",
                    Arguments = "Get-AppxPackage | Format-List PackageFullName, InstallLocation | Out-String -Width 2048"
                };
            }
        }

        public static async Task<IEnumerable<ShellApplication>> EnumerateUwpApplicationsAsync(bool showSystemApps = false)
        {
            using var powerShellProcess = Process.Start(showSystemApps ? GetAllAppxPackageStartInfo : GetStoreAppxPackageStartInfo);
            var result = new List<ShellApplication>();
            var lines = new List<string>();

            // Format-List prints one "Name : value" line per property and a blank line between
            // records, so non-empty lines are gathered and the record is handled when a blank line
            // arrives.
            while (!powerShellProcess.StandardOutput.EndOfStream)
            {
                var readLine = await powerShellProcess.StandardOutput.ReadLineAsync().ConfigureAwait(false);

                if (!string.IsNullOrEmpty(readLine))
                {
                    lines.Add(readLine);
                }
                else
                {
                    // Records lacking an executable path are dropped even if the package itself is
                    // valid.
                    if (TryGetApplication(lines, out var application)
                        && !string.IsNullOrEmpty(application.FilePath))
                    {
                        result.Add(application);
                    }

                    // Cleared in every case, so a rejected record never leaks lines into the next
                    // one.
                    lines.Clear();
                }
            }

            return result;
        }

        public static IEnumerable<ShellApplication> EnumerateUserApplications(string appExeFileName)
        {
            var userStartMenu = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);
            var commonStartMenu = Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu);

            // Union drops entries that compare equal, so a shortcut found in both Start Menu
            // folders is not returned twice.
            return GetApplications(userStartMenu, appExeFileName)
                .Union(GetApplications(commonStartMenu, appExeFileName));
        }

        private static IEnumerable<ShellApplication> GetApplications(string directory, string appExeFileName)
        {
            Check.NotNull(directory, nameof(directory));

            var shellApplications = new List<ShellApplication>();

            try
            {
                // SafeEnumerate keeps the recursive scan going when one subfolder throws partway
                // through; an UnauthorizedAccessException that escapes still ends with whatever
                // was collected so far.
                foreach (var shortcutFile in Directory.EnumerateFiles(directory, ShortcutMask, SearchOption.AllDirectories).SafeEnumerate())
                {
                    try
                    {
                        var targetPath = ReadShortcutPath(shortcutFile);

                        if (!string.IsNullOrEmpty(targetPath))
                        {
                            var shortcutFileName = Path.GetFileNameWithoutExtension(shortcutFile);
                            var targetFileName = Path.GetFileName(targetPath).ToLower(CultureInfo.CurrentCulture);

                            // Keeps only .exe targets. It skips shortcuts whose name contains
                            // "uninstall", the given executable name, and anything under \windows\
                            // or \system32\. For example, a shortcut "Uninstall Foo" or a target
                            // "C:\Windows\notepad.exe" is skipped.
                            if (Path.GetExtension(targetPath).Equals(ApplicationExtension, StringComparison.OrdinalIgnoreCase) &&
                                !shortcutFileName.Contains(UninstallPart, StringComparison.OrdinalIgnoreCase) &&
                                !targetFileName.Equals(appExeFileName, StringComparison.OrdinalIgnoreCase) &&
                                !targetPath.Contains(System32Part, StringComparison.OrdinalIgnoreCase) &&
                                !targetPath.Contains(WindowsPart, StringComparison.OrdinalIgnoreCase))
                            {
                                shellApplications.Add(new ShellApplication(shortcutFileName, targetPath, shortcutFile));
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
            }

            return shellApplications;
        }

        private static bool TryGetApplication(IList<string> lines, out ShellApplication application)
        {
            application = null;

            if (lines.Count != 2)
            {
                return false;
            }

            var fullName = Parse(lines[0]);
            var installLocation = Parse(lines[1]);

            // Apps without internet capability are deliberately left out of the result.
            if (!TryGetManifest(installLocation, out var manifest)
                || !manifest.HasInternetCapability)
            {
                return false;
            }

            if (!TryGetPackage(fullName, installLocation, manifest, out var package)
                ||string.IsNullOrEmpty(package.Name) || string.IsNullOrEmpty(package.Logo))
            {
                return false;
            }

            string executablePath = null;

            // A blank relative path leaves executablePath null, which makes the caller discard the
            // application.
            if (!string.IsNullOrWhiteSpace(manifest.ExecutableRelativePath))
            {
                executablePath = Path.Combine(installLocation, manifest.ExecutableRelativePath);
            }

            application = new ShellApplication(package.Name, executablePath, package.Logo);

            return true;
        }
        /// <summary>
        /// Any exception while constructing the manifest is turned into a false result.
        /// </summary>
        private static bool TryGetManifest(string installLocation, out AppManifest manifest)
        {
            manifest = null;
            try
            {
                manifest = new AppManifest(installLocation);
            }
            catch (InvalidOperationException)
            {
            }
            catch (Exception)
            {
            }

            return manifest != null;
        }

        /// <summary>
        /// Same pattern as TryGetManifest: any constructor exception yields false and a null
        /// package.
        /// </summary>
        private static bool TryGetPackage(string fullName, string location, AppManifest manifest, out AppPackage package)
        {
            package = null;
            try
            {
                package = new AppPackage(fullName, location, manifest);
            }
            catch (InvalidOperationException)
            {
            }
            catch (Exception)
            {
            }

            return package != null;
        }
        /// <summary>
        /// Cuts at the first colon only. So "InstallLocation : C:\Apps\X" gives "C:\Apps\X" with
        /// the drive colon kept. A line with no colon gives IndexOf -1 + 1 = 0, which is the whole
        /// line trimmed.
        /// </summary>
        private static string Parse(string output)
        {
            return output.Substring(output.IndexOf(':') + 1).Trim();
        }

        private static string ReadShortcutPath(string filePath)
        {
            Check.NotNull(filePath, nameof(filePath));

            if (!string.Equals(Path.GetExtension(filePath), ".lnk", StringComparison.OrdinalIgnoreCase))
                return string.Empty;

            try
            {
                // The ID list path from the library is preferred; the manual parse is reached only
                // when it is missing or reading throws.
                var link = ShellLink.Shortcut.ReadFromFile(filePath);
                if (link != null && link.LinkTargetIDList != null && link.LinkTargetIDList.Path != null)
                    return link.LinkTargetIDList.Path;
            }
            catch (Exception)
            {
            }

            return GetShortcutTarget(filePath);
        }

        /// <summary>
        /// MoveNext has three outcomes here: true yields the item, false ends the loop, and an
        /// exception (null) skips that step and tries MoveNext again.
        /// </summary>
        private static IEnumerable<T> SafeEnumerate<T>(this IEnumerable<T> source)
        {
            using var enumerator = source.GetEnumerator();
            bool? hasCurrent;

            do
            {
                try
                {
                    hasCurrent = enumerator.MoveNext();
                }
                catch
                {
                    hasCurrent = null;
                }

                if (hasCurrent == true)
                {
                    yield return enumerator.Current;
                }
            }
            while (hasCurrent != false);
        }
        private static string GetShortcutTarget(string filePath)
        {
            // ReadShortcutPath has already checked the extension; this guard covers direct calls.
            if (!string.Equals(Path.GetExtension(filePath), ".lnk", StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("Supplied file must be a .lnk file");

            try
            {
                using (FileStream fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read))
                using (BinaryReader fileReader = new BinaryReader(fileStream))
                {
                    fileStream.Seek(FlagsOffset, SeekOrigin.Begin);
                    uint flags = fileReader.ReadUInt32();
                    // Bit 0 of the link flags means an ID list follows the header. Its 2-byte size
                    // is read at 0x4c and skipped, so the reader lands on the link info structure.
                    if ((flags & 1) == 1)
                    {
                        fileStream.Seek(HeaderEndOffset, SeekOrigin.Begin);
                        uint idListSize = fileReader.ReadUInt16();

                        fileStream.Seek(idListSize, SeekOrigin.Current);
                    }

                    // Bit 1 means a link info structure follows; without it there is no local path.
                    if ((flags & 2) == 0)
                        return string.Empty;
                    // All offsets inside the link info structure are relative to this position.
                    var start = fileStream.Position;

                    uint totalStructSize = fileReader.ReadUInt32();
                    // Skips from just after the 4-byte size to start + 16, where the local base
                    // path offset is stored.
                    fileStream.Seek(BasePathOffset, SeekOrigin.Current);

                    uint localPathOffset = fileReader.ReadUInt32();
                    fileStream.Seek(start + localPathOffset, SeekOrigin.Begin);
                    // Reads from the local base path to the end of the structure. The path is
                    // stored in the system's ANSI code page, one or more bytes per char.
                    var pathLength = (totalStructSize + start) - fileStream.Position;

                    if (pathLength > 0)
                    {
                        // Leading and trailing nulls are trimmed; embedded nulls still separate
                        // the base path from trailing fields.
                        string targetPath = Encoding.Default.GetString(fileReader.ReadBytes((int)pathLength)).Trim('\0');
                        int doubleNullIndex = targetPath.IndexOf("\0\0", StringComparison.Ordinal);
                        if (doubleNullIndex > -1)
                        {
                            // Joins the text before the first double null with the text after the
                            // first null that follows a double backslash. If no double backslash
                            // is found, IndexOf gives -1 + 2 = 1, so the search for a null starts
                            // at index 1. If no null is found either, suffixStart becomes 0 and
                            // the suffix is the whole string.
                            int suffixStart = targetPath.IndexOf("\\\\", doubleNullIndex + 2, StringComparison.Ordinal) + 2;
                            suffixStart = targetPath.IndexOf('\0', suffixStart) + 1;
                            string basePath = targetPath.Substring(0, doubleNullIndex);
                            string suffix = targetPath.Substring(suffixStart);
                            return basePath + suffix;
                        }
                        return targetPath;
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (SecurityException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (ArgumentOutOfRangeException)
            {
            }

            // Reached when the path length is not positive or when one of the listed I/O or access
            // errors occurs.
            return string.Empty;
        }
    }
}
