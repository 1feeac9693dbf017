/*
 * Prepares a XenApp server for cloning by resetting its machine-specific settings. Main first
 * checks the installed version and whether the tool may run, and accepts only a /pvs switch. It
 * then runs five steps in a fixed order: services, registry, caches, DSN files and legacy files.
 * Each step returns false on its first failure and Main stops there, returning an ExitCode for
 * that step. No rollback is done, so changes made by earlier steps stay in place. Registry reads
 * and writes use the Wow6432Node branch when the process runs as 64-bit.
 */
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.InteropServices;

using Microsoft.Win32;

using Obrotro.XenAppPrep.Common;
using Obrotro.XenAppPrep.Common.Resources;
using Obrotro.XenAppPrep.Common.HelperClasses;

namespace Obrotro.XenAppPrep.Console
{
    /// <summary>
    /// Holds the entry point and one static helper per preparation step; the helpers keep no fields
    /// and share state only through the registry, services and disk.
    /// </summary>
    internal class Program
    {
        /// <summary>
        /// The returned int is an ExitCode value. Negative codes come from checks made before
        /// anything is changed. Positive codes mean a step failed after the earlier steps had
        /// already taken effect: a cache failure returns 4 with services and registry already
        /// altered.
        /// </summary>
        private static int Main(string[] args)
        {
            bool handlePvs = false;
            // One shared message, printed after whichever step failed; that step prints its own
            // detail first.
            string generalizationFailedMessage = "The generalization process has not completed, this server is not safe to clone.";
            // The comparisons below rely on XenAppVersion values being ordered, so anything that
            // sorts below XenApp40 is rejected.
            XenAppVersion appVersion = RegistryHelper.GetXenAppVersion();
            string appName = Assembly.GetExecutingAssembly().GetName().Name;

            // check prerequisites
            if (appVersion < XenAppVersion.XenApp40)
            {
                System.Console.WriteLine("You must at least have XenApp 4.0 installed to use " + appName + ". The generalization process will not continue.");
                return (int)ExitCode.InvalidXenAppVersion;
            }
            if (!RegistryHelper.CheckAllowedToRun())
            {
                // Unlike the other messages this uses Write, so no newline follows it.
                System.Console.Write("This version of " + appName + " cannot run against the current XenApp installation. The generalization process will not continue.");
                return (int)ExitCode.InvalidToolVersion;
            }

            // check for parameters
            foreach (string arg in args)
            {
                // Arguments are trimmed and compared ignoring case, so "/PVS " matches. A repeated
                // /pvs is harmless, and no arguments leaves handlePvs false.
                if (StringComparer.OrdinalIgnoreCase.Compare(arg.Trim(), "/pvs") == 0)
                {
                    handlePvs = true;
                }
                else
                {
                    // Any other argument aborts before a service or setting is touched.
                    _ShowUsage();
                    return (int)ExitCode.InvalidParams;
                }
            }

            // stop and turn off services
            if (!_PrepareServices())
            {
                // Services go first so the IMA-related services are stopped before their registry
                // values, caches and DSN files are changed.
                System.Console.WriteLine(generalizationFailedMessage);
                return (int)ExitCode.FailedToPrepareServices;
            }

            // cleanup registry settings
            if (!_PrepareRegistry(handlePvs))
            {
                System.Console.WriteLine(generalizationFailedMessage);
                return (int)ExitCode.FailedToPrepareRegistry;
            }

            // delete cache files
            if (!_PrepareCaches())
            {
                System.Console.WriteLine(generalizationFailedMessage);
                return (int)ExitCode.FailedToPrepareCaches;
            }

            // cleanup DSN files
            if (!_PrepareDsnFiles())
            {
                System.Console.WriteLine(generalizationFailedMessage);
                return (int)ExitCode.FailedToPrepareDsnFiles;
            }

            // cleanup legacy files
            if (!_PrepareLegacyFiles())
            {
                System.Console.WriteLine(generalizationFailedMessage);
                return (int)ExitCode.FailedToPrepareLegacyFiles;
            }

            System.Console.WriteLine("All XenApp settings have been generalized successfully.");
            System.Console.WriteLine("You may proceed with running any system-level generalization tools.");
            return (int)ExitCode.Success;
        }

        /// <summary>
        /// Returns the DataSourceName under RadeDataSource, or null when the value is missing or is
        /// not a string. Callers use the null test to decide whether a RADE cache and RADE DSN file
        /// exist.
        /// </summary>
        private static string _GetRadeDataSourcePath()
        {
            // An 8-byte pointer means a 64-bit process, where the product's keys are read through
            // the Wow6432Node branch.
            bool machineIsX64 = (Marshal.SizeOf(IntPtr.Zero) == 8);

            object radeDatastoreObj = (machineIsX64)
                ? RegistryHelper.GetValue(Registry.LocalMachine, @"SOFTWARE\Wow6432Node\Obrotro\IMA\RadeDataSource", "DataSourceName")
                : RegistryHelper.GetValue(Registry.LocalMachine, @"SOFTWARE\Obrotro\IMA\RadeDataSource", "DataSourceName");
            return radeDatastoreObj as string;
        }

        private static bool _PrepareCaches()
        {
            /* We need to handle three local database files/caches:
              * 1. The persistent local host cache (configured in the RadeDataSource key)
              * 2. The local host cache (configured in the default MF20.dsn)
              * 3. The Resource Manager Local Database
              */
            bool machineIsX64 = (Marshal.SizeOf(IntPtr.Zero) == 8);
            // One Process object serves each dsmaint run; only Arguments changes before each
            // Start.
            Process p = new Process();
            p.StartInfo.FileName = "dsmaint.exe";
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

            // Clear the RADE cache
            if (_GetRadeDataSourcePath() != null)
            {
                System.Console.WriteLine("Clearing the RADE persistent cache.");
                p.StartInfo.Arguments = "RECREATERADE";
                // WaitForExit must finish before ExitCode is read, and any nonzero code ends the
                // step with false.
                p.Start();
                p.WaitForExit();
                if (p.ExitCode != 0)
                {
                    System.Console.WriteLine("Failed to clear the RADE persistent cache.");
                    return false;
                }
            }

            // Clear the Local Host cache
            System.Console.WriteLine("Clearing the local host cache.");
            // The local host cache is rebuilt on every run, whether or not a RADE cache was found.
            p.StartInfo.Arguments = "RECREATELHC";
            p.Start();
            p.WaitForExit();
            if (p.ExitCode != 0)
            {
                System.Console.WriteLine("Failed to clear the Local Host Cache.");
                return false;
            }

            // Clear the Resource Manager Local Database
            XenAppVersion appVersion = RegistryHelper.GetXenAppVersion();
            // The Resource Manager database is only removed for versions from XenApp40 through
            // XenApp50; other versions skip straight to success.
            if (appVersion >= XenAppVersion.XenApp40 && appVersion <= XenAppVersion.XenApp50)
            {
                object rmInstallDirObj = (machineIsX64)
                    ? RegistryHelper.GetValue(Registry.LocalMachine, @"SOFTWARE\Wow6432Node\Obrotro\Obrotro Resource Manager", "InstallDir")
                    : RegistryHelper.GetValue(Registry.LocalMachine, @"SOFTWARE\Obrotro\Obrotro Resource Manager", "InstallDir");
                string rmInstallDir = rmInstallDirObj as string;

                // A missing InstallDir value skips the deletion silently instead of failing.
                if (rmInstallDir != null)
                {
                    System.Console.WriteLine("Deleting the Resource Manager local database.");
                    // With an install dir of "C:\RM" this yields
                    // "C:\RM\LocalDB\RMLocalDatabase.ldb".
                    string ldbPath = Path.Combine(rmInstallDir, @"LocalDB\RMLocalDatabase.ldb");
                    string mdbPath = Path.Combine(rmInstallDir, @"LocalDB\RMLocalDatabase.mdb");

                    // Attempt to delete the LDB file if it exists
                    try
                    {
                        if (File.Exists(ldbPath)) { File.Delete(ldbPath); }
                    }
                    catch (IOException)
                    {
                        // Probably this file was in use, so bail out.
                        System.Console.WriteLine("Unable to delete the file " + ldbPath + " because its in use.");
                        // An IOException fails the whole step, but an UnauthorizedAccessException
                        // only logs. The method can therefore return true with the file still
                        // present.
                        return false;
                    }
                    catch (UnauthorizedAccessException)
                    {
                        // Probably we didn't have permission so skip it and press on to the next.
                        System.Console.WriteLine("Unable to delete the file " + ldbPath + " due to insufficient permissions.");
                    }

                    // Attempt to delete the MDB file if it exists
                    try
                    {
                        if (File.Exists(mdbPath)) { File.Delete(mdbPath); }
                    }
                    catch (IOException)
                    {
                        System.Console.WriteLine("Unable to delete the file " + mdbPath + " because its in use.");
                        return false;
                    }
                    catch (UnauthorizedAccessException)
                    {
                        System.Console.WriteLine("Unable to delete the file " + mdbPath + " due to insufficient permissions.");
                    }
                }
            }

            // Reached when every dsmaint run returned 0 and no deletion raised an IOException.
            return true;
        }

        /// <summary>
        /// Blanks the WSID entry in the [ODBC] section of the primary DSN file, and of the RADE DSN
        /// file when one is configured. Only a missing primary DSN path makes it fail.
        /// </summary>
        private static bool _PrepareDsnFiles()
        {
            bool machineIsX64 = (Marshal.SizeOf(IntPtr.Zero) == 8);
            System.Console.WriteLine("Generalizing the MF20.dsn file.");

            object primaryDsnObj = machineIsX64
                ? RegistryHelper.GetValue(Registry.LocalMachine, @"SOFTWARE\Wow6432Node\Obrotro\IMA", "DataSourceName")
                : RegistryHelper.GetValue(Registry.LocalMachine, @"SOFTWARE\Obrotro\IMA", "DataSourceName");
            string primaryDsnFile = primaryDsnObj as string;

            if (primaryDsnFile != null)
            {
                // Collapses doubled backslashes, so "C:\\dir\\MF20.dsn" becomes "C:\dir\MF20.dsn".
                // The RADE path below is used unchanged.
                primaryDsnFile = primaryDsnFile.Replace(@"\\", @"\");
                // The result of WritePrivateProfileString is ignored, so a failed write does not
                // fail the step.
                NativeMethods.WritePrivateProfileString("ODBC", "WSID", string.Empty, primaryDsnFile);
            }
            else
            {
                System.Console.WriteLine("Failed to find the MF20.dsn file on the system.");
                return false;
            }

            // generalize the rade DSN file if one is configured
            string radeDsnFile = _GetRadeDataSourcePath();
            if (radeDsnFile != null)
            {
                System.Console.WriteLine("Generalizing the RadeOffline.dsn file.");
                NativeMethods.WritePrivateProfileString("ODBC", "WSID", string.Empty, radeDsnFile);
            }

            return true;
        }

        private static bool _PrepareLegacyFiles()
        {
            // Deletes WFCName.ini from the system drive root if present; only an in-use file or an
            // empty drive value fails the step.
            string driveRoot = Environment.ExpandEnvironmentVariables("%SystemDrive%");
            if (driveRoot == null || driveRoot.Trim().Length <= 0) { return false; }
            // A trailing backslash is added because Path.Combine("C:", "WFCName.ini") gives the
            // drive-relative "C:WFCName.ini", not "C:\WFCName.ini".
            if (!driveRoot.Trim().EndsWith(@"\", StringComparison.OrdinalIgnoreCase)) { driveRoot += @"\"; }

            string wfcNameFilePath = Path.Combine(driveRoot, "WFCName.ini");
            if (File.Exists(wfcNameFilePath))
            {
                System.Console.WriteLine("Deleting the " + wfcNameFilePath + " file.");
                try
                {
                    File.Delete(wfcNameFilePath);
                }
                catch (IOException)
                {
                    // Probably this file was in use, so bail out.
                    System.Console.WriteLine("Unable to delete the file " + wfcNameFilePath + " because its in use.");
                    return false;
                }
                catch (UnauthorizedAccessException)
                {
                    // Probably we didn't have permission so skip it and press on to the next.
                    System.Console.WriteLine("Unable to delete the file " + wfcNameFilePath + " due to insufficient permissions.");
                }
            }

            return true;
        }

        /// <summary>
        /// Sets PSRequired, removes the ServerHost value, and with /pvs also sets the Provisioning
        /// Server clone value.
        /// </summary>
        private static bool _PrepareRegistry(bool handlePvs)
        {
            // IntPtr.Size gives the same 64-bit test as Marshal.SizeOf used elsewhere.
            bool machineIsX64 = (IntPtr.Size == 8);

            // Set PSRequired to force re-registration
            System.Console.WriteLine("Generalizing Obrotro IMA registry settings.");
            // Exactly one of the two writes runs, chosen by bitness. PSRequired is set to 1, and a
            // false result from SetValue fails the step.
            if ((!machineIsX64 && !RegistryHelper.SetValue(Registry.LocalMachine, @"SOFTWARE\Obrotro\IMA\Runtime", "PSRequired", 1))
                || (machineIsX64 && !RegistryHelper.SetValue(Registry.LocalMachine, @"SOFTWARE\Wow6432Node\Obrotro\IMA\Runtime", "PSRequired", 1)))
            {
                System.Console.WriteLine("Failed to generalize the Obrotro IMA registry settings.");
                return false;
            }

            // Remove ServerHost override value
            if (!machineIsX64)
            {
                // The DeleteValue result is ignored, so an absent ServerHost value does not fail
                // the step.
                RegistryHelper.DeleteValue(Registry.LocalMachine, @"SOFTWARE\Obrotro\IMA", "ServerHost");
            }
            else
            {
                RegistryHelper.DeleteValue(Registry.LocalMachine, @"SOFTWARE\Wow6432Node\Obrotro\IMA", "ServerHost");
            }

            // handle PVS settings if specified
            if (handlePvs)
            {
                System.Console.WriteLine("Generalizing the Obrotro Provisioning Server registry settings.");
                // Only reached with /pvs; without it no Provisioning Server setting is touched.
                if (!RegistryHelper.SetPvsCloneValue(true))
                {
                    System.Console.WriteLine("Failed to generalize the Obrotro Provisioning Server registry settings.");
                    return false;
                }
            }
            return true;
        }

        private static bool _PrepareServices()
        {
            // The condition below short-circuits in this order. IMA is always turned off, SMA only
            // for XenApp40 through XenApp50, and WMI only if the service exists. The first failure
            // skips the rest but leaves services already stopped.
            XenAppVersion appVersion = RegistryHelper.GetXenAppVersion();

            // Stop is not technically required, but we want to be more verbose, we're asking a lot of services
            // Obrotro IMA is not queried for version and so is always handled
            if (!_TurnOffService(StringResources.ImaService, "Obrotro IMA Service")
                || (appVersion >= XenAppVersion.XenApp40 && appVersion <= XenAppVersion.XenApp50 && !_TurnOffService(StringResources.SmaService, "Obrotro SMA Service"))
                || (ServiceHelper.CheckServiceExists(StringResources.WmiService) && !_TurnOffService(StringResources.WmiService, "Obrotro WMI Service")))
            {
                return false;
            }

            // Install Generalization service
            Assembly thisAsm = Assembly.GetEntryAssembly();
            // XenAppPrepService.exe is expected in the same folder as the entry assembly.
            string servicePath = Path.Combine(Path.GetDirectoryName(thisAsm.Location), "XenAppPrepService.exe");
            System.Console.WriteLine("Installing the " + StringResources.XenAppPrepServiceDisplayName + ".");
            // Installation comes after the services are turned off, and a false result fails the
            // step.
            if (!ServiceHelper.InstallService(StringResources.XenAppPrepService, StringResources.XenAppPrepServiceDisplayName, servicePath))
            {
                System.Console.WriteLine("Failed to install the " + StringResources.XenAppPrepServiceDisplayName + " at " + servicePath + ".");
                return false;
            }

            return true;
        }

        private static void _ShowUsage()
        {
            // Prints the executable name as "<assembly name>.exe", which assumes the file name
            // matches the assembly name.
            string appName = Assembly.GetExecutingAssembly().GetName().Name;
            System.Console.WriteLine("Generalizes a XenApp installation." + Environment.NewLine);
            System.Console.WriteLine(appName + ".exe [/Pvs]" + Environment.NewLine);
            System.Console.WriteLine(" /Pvs\tGeneralizes this installation for Provisioning Server.");
            System.Console.WriteLine();
        }

        /// <summary>
        /// Stops the service, then sets its startup mode to Manual. If the stop fails, the startup
        /// mode is left as it was.
        /// </summary>
        private static bool _TurnOffService(string serviceName, string friendlyName)
        {
            System.Console.WriteLine("Stopping the " + friendlyName + ".");
            if (!ServiceHelper.StartStopService(serviceName, false))
            {
                System.Console.WriteLine("Failed to stop the " + friendlyName + ".");
                return false;
            }

            System.Console.WriteLine("Changing the " + friendlyName + " startup mode to manual.");
            if (!ServiceHelper.ConfigureServiceStart(serviceName, ServiceStartMode.Manual))
            {
                System.Console.WriteLine("Failed to configure the " + friendlyName + " startup mode.");
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// The exit codes Main returns. The negative values come from checks made before any change,
    /// and 2 through 6 follow the order in which Main runs its steps.
    /// </summary>
    internal enum ExitCode
    {
        InvalidToolVersion = -3,
        InvalidXenAppVersion = -2,
        InvalidParams = -1,
        Success = 0,
        Failed = 1,
        FailedToPrepareServices = 2,
        FailedToPrepareRegistry = 3,
        FailedToPrepareCaches = 4,
        FailedToPrepareDsnFiles = 5,
        FailedToPrepareLegacyFiles = 6
    }
}
