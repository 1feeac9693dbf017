using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Microsoft.Win32;
using PreInstaller.Properties;

namespace PreInstaller
{
    /// <summary>
    /// The prerequisite tests that SetupWFS.xml names. PreReqCheck.Check calls each by name with the
    /// check first and then the arguments the XML gives it. A test that passes sets the check
    /// Succeeded and fills Message with what it found; one that fails throws, a WarningException
    /// making the check a warning and any other exception a failure.
    /// </summary>
    public class CheckHelper
    {
        public bool Is64BitOS()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>
        /// Windows XP needs SP2, Server 2003 SP2 and Vista / Server 2008 SP1; later versions pass,
        /// and a system that is not Windows NT is only a warning.
        /// </summary>
        public void CheckOperatingSystem(PreReqCheck check)
        {
            OperatingSystem os = Environment.OSVersion;
            check.Message = string.Format(CultureInfo.CurrentCulture, Resources.DetectedVersionInfoSP, os.VersionString,
                os.ServicePack, Is64BitOS() ? Resources.OS_ARCH_64 : Resources.OS_ARCH_32);
            if (os.Platform != PlatformID.Win32NT)
            {
                throw new WarningException(Resources.WindowsUnsupportedWarning);
            }
            string required = RequiredServicePack(os.Version, ServicePackNumber(os.ServicePack));
            if (required != null)
            {
                throw new Exception(string.Format(CultureInfo.CurrentCulture, Resources.WindowsUpdateRequired, required));
            }
            check.CheckStatus = PreReqCheck.Status.Succeeded;
        }

        /// <summary>
        /// The name of the service pack this Windows version still lacks, or null when none is
        /// needed: XP (5.1) below SP2, Server 2003 (5.2) below SP2, Vista / Server 2008 (6.0) below SP1.
        /// </summary>
        public static string RequiredServicePack(Version version, int servicePack)
        {
            if (version.Major == 5 && version.Minor == 1 && servicePack < 2)
            {
                return Resources.XPSP2;
            }
            if (version.Major == 5 && version.Minor == 2 && servicePack < 2)
            {
                return Resources.Server2003SP2;
            }
            if (version.Major == 6 && version.Minor == 0 && servicePack < 1)
            {
                return Resources.VistaSP1;
            }
            return null;
        }

        /// <summary>"Service Pack 2" gives 2; an empty or unnumbered text gives 0.</summary>
        public static int ServicePackNumber(string servicePack)
        {
            string digits = string.Empty;
            foreach (char c in servicePack ?? string.Empty)
            {
                if (char.IsDigit(c))
                {
                    digits += c;
                }
                else if (digits.Length > 0)
                {
                    break;
                }
            }
            return digits.Length == 0 ? 0 : int.Parse(digits, CultureInfo.InvariantCulture);
        }

        /// <summary>The .NET Framework of that version ("v3.5") must be installed.</summary>
        public void CheckDotNetFramework(PreReqCheck check, string version)
        {
            object install = ReadLocalMachine(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\" + version, "Install");
            if (!(install is int) || (int)install != 1)
            {
                throw new Exception(string.Format(CultureInfo.CurrentCulture, Resources.DotNetFrameworkUpdateRequired, Resources.DotNetReqVersion));
            }
            check.Message = string.Format(CultureInfo.CurrentCulture, Resources.DetectedVersionInfo, version);
            check.CheckStatus = PreReqCheck.Status.Succeeded;
        }

        /// <summary>Windows PowerShell 1.0 or later must be installed.</summary>
        public void CheckPowerShell(PreReqCheck check)
        {
            object install = ReadLocalMachine(@"SOFTWARE\Microsoft\PowerShell\1", "Install");
            if (!(install is int) || (int)install != 1)
            {
                throw new Exception(Resources.PowerShellNotInstalled);
            }
            object version = ReadLocalMachine(@"SOFTWARE\Microsoft\PowerShell\1\PowerShellEngine", "PowerShellVersion");
            check.Message = string.Format(CultureInfo.CurrentCulture, Resources.DetectedVersionInfo, version ?? Resources.Powershell10);
            check.CheckStatus = PreReqCheck.Status.Succeeded;
        }

        /// <summary>The Windows Installer (msi.dll) must be at least minimumVersion ("3.1").</summary>
        public void CheckWindowsInstaller(PreReqCheck check, string minimumVersion)
        {
            string msi = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "msi.dll");
            if (!File.Exists(msi))
            {
                throw new Exception(string.Format(CultureInfo.CurrentCulture, Resources.FileNotFoundMsg, msi));
            }
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(msi);
            Version found = new Version(info.FileMajorPart, info.FileMinorPart);
            check.Message = string.Format(CultureInfo.CurrentCulture, Resources.DetectedFileVersion, found);
            if (found < new Version(minimumVersion))
            {
                throw new Exception(string.Format(CultureInfo.CurrentCulture, Resources.WindowsInstallerUpdateRequired, minimumVersion));
            }
            check.CheckStatus = PreReqCheck.Status.Succeeded;
        }

        /// <summary>
        /// A local SQL Server instance is looked for; without one the check is a warning, since the
        /// database may be on another machine.
        /// </summary>
        public void CheckSqlServer(PreReqCheck check)
        {
            string[] instances = ReadLocalMachine(@"SOFTWARE\Microsoft\Microsoft SQL Server", "InstalledInstances") as string[];
            if (instances == null || instances.Length == 0)
            {
                throw new WarningException(Resources.SQLRequiredSomewhereWarning);
            }
            check.Message = string.Format(CultureInfo.CurrentCulture, Resources.DetectedVersionInfo, string.Join(", ", instances));
            check.CheckStatus = PreReqCheck.Status.Succeeded;
        }

        private static object ReadLocalMachine(string keyPath, string valueName)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
            {
                return (key == null) ? null : key.GetValue(valueName);
            }
        }
    }
}
