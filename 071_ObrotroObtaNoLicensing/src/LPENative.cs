using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Obrotro.ObtaNo.Licensing.LPENative
{
    /// <summary>
    /// Licensing models the policy engine knows; a license profile lists one entry per model.
    /// </summary>
    [Flags]
    public enum LicensingModel
    {
        None = 0x0,
        Server = 0x1,
        NUCCU = 0x2,
        RN = 0x4,
        CCU = 0x8
    }

    /// <summary>
    /// Out-of-box grace settings handed to the engine at start: the concurrent connection limit
    /// and the component list.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct OobgInputData
    {
        public int _oobgCcuConnLimit;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string _oobgCompList;
    }

    /// <summary>
    /// Entry points of the license policy engine (LicPolEng.dll), which talks to the license
    /// server. Every function returns an EngineReturnCode value.
    /// </summary>
    internal static class NativeMethods
    {
        internal const string PolicyEngineDll = "LicPolEng.dll";

        [DllImport(PolicyEngineDll, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        internal static extern int LpeStart(string policyEngineName, string licenseObjectName,
            string licenseServerName, int licenseServerPort, string productName, string featureName,
            string burninDate, string filePath, ref OobgInputData oobgInput);

        [DllImport(PolicyEngineDll, CallingConvention = CallingConvention.StdCall)]
        internal static extern int LpeStop();

        [DllImport(PolicyEngineDll, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        internal static extern int LpeCheckoutLicense(string userName, string licenseProfile);

        [DllImport(PolicyEngineDll, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        internal static extern int LpeReleaseLicense(string userName);

        [DllImport(PolicyEngineDll, CallingConvention = CallingConvention.StdCall)]
        internal static extern int LpeGetGracePeriodInfo(out int timeLeft);

        [DllImport(PolicyEngineDll, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        internal static extern int LpeGetLicenseServerVersion(StringBuilder version, int size);
    }
}
