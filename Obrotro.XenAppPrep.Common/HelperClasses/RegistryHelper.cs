using System;
using Microsoft.Win32;

namespace Obrotro.XenAppPrep.Common.HelperClasses
{
    /// <summary>
    /// Registry reads and writes that answer failure with null or false instead of throwing.
    /// </summary>
    public static class RegistryHelper
    {
        private const string InstallKey = @"SOFTWARE\Obrotro\Install";
        private const string InstallKeyX64 = @"SOFTWARE\Wow6432Node\Obrotro\Install";
        private const string ProductVersionValue = "ProductVersion";
        private const string XenAppPrepKey = @"SOFTWARE\Obrotro\XenAppPrep";
        private const string PvsCloneValue = "PvsClone";

        /// <summary>
        /// Reads the installed release from the ProductVersion value ("major.minor", e.g. "4.5"
        /// or "5.0.1234") of the XenApp install key. None when it is missing or unreadable.
        /// </summary>
        public static XenAppVersion GetXenAppVersion()
        {
            string productVersion = GetValue(Registry.LocalMachine, IntPtr.Size == 8 ? InstallKeyX64 : InstallKey, ProductVersionValue) as string;
            Version version;
            if (!Version.TryParse(productVersion, out version))
            {
                return XenAppVersion.None;
            }
            return (XenAppVersion)(version.Major * 10 + version.Minor);
        }

        /// <summary>
        /// This tool runs only against the XenApp releases it names.
        /// </summary>
        public static bool CheckAllowedToRun()
        {
            XenAppVersion version = GetXenAppVersion();
            return version != XenAppVersion.None && Enum.IsDefined(typeof(XenAppVersion), version);
        }

        public static object GetValue(RegistryKey root, string keyPath, string valueName)
        {
            try
            {
                using (RegistryKey key = root.OpenSubKey(keyPath))
                {
                    return key == null ? null : key.GetValue(valueName);
                }
            }
            catch (Exception e) when (_IsAccessError(e))
            {
                return null;
            }
        }

        /// <summary>
        /// Creates the key when it is missing. An int is written as a DWORD, a string as a string.
        /// </summary>
        public static bool SetValue(RegistryKey root, string keyPath, string valueName, object value)
        {
            try
            {
                using (RegistryKey key = root.CreateSubKey(keyPath))
                {
                    key.SetValue(valueName, value);
                }
                return true;
            }
            catch (Exception e) when (_IsAccessError(e))
            {
                return false;
            }
        }

        /// <summary>
        /// True when the value is gone afterwards, including when it was never there; false when the
        /// key is missing or cannot be written.
        /// </summary>
        public static bool DeleteValue(RegistryKey root, string keyPath, string valueName)
        {
            try
            {
                using (RegistryKey key = root.OpenSubKey(keyPath, true))
                {
                    if (key == null)
                    {
                        return false;
                    }
                    key.DeleteValue(valueName, false);
                }
                return true;
            }
            catch (Exception e) when (_IsAccessError(e))
            {
                return false;
            }
        }

        /// <summary>
        /// Marks this installation as a Provisioning Server image, which the clone initialization
        /// service reads at the clone's first start.
        /// </summary>
        public static bool SetPvsCloneValue(bool isPvsClone)
        {
            return SetValue(Registry.LocalMachine, XenAppPrepKey, PvsCloneValue, isPvsClone ? 1 : 0);
        }

        private static bool _IsAccessError(Exception e)
        {
            return e is System.Security.SecurityException || e is UnauthorizedAccessException || e is System.IO.IOException;
        }

        public static bool IsPvsClone()
        {
            object value = GetValue(Registry.LocalMachine, XenAppPrepKey, PvsCloneValue);
            return value is int && (int)value == 1;
        }
    }
}
