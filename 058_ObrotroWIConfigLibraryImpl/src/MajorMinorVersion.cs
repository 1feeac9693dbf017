/*
 * Keeps just the major and minor parts of a version string and compares versions as floating-point
 * numbers built from them, so "4.5" compares as 4.5. The six static instances are the fixed points
 * that the factory tests against and that serve as keys for the default templates.
 */
using System;
using System.Globalization;
using Obrotro.WI.Configuration;

namespace Obrotro.WI.ConfigLibraryImpl
{
    /// <summary>
    /// Represents the MajorMinor WI version only.
    /// </summary>
    public class MajorMinorVersion : IMajorMinorVersion
    {
        private string verStr = "";
        private string majorVer = "";
        private string minorVer = "";
        /// <summary>
        /// Stays NaN when the input is null or unparseable. Every comparison with NaN is false, so
        /// such a version is never Equal to anything, itself included, and NotEqual always returns
        /// true.
        /// </summary>
        private float verNum = float.NaN;

        internal const string c_Separator = ".";
        private const string WI40Str = "4.0";
        private const string WI41Str = "4.1";
        private const string WI42Str = "4.2";
        private const string WI45Str = "4.5";
        private const string WI46Str = "4.6";
        private const string WI50Str = "5.0";

        public static readonly IMajorMinorVersion WI40  = new MajorMinorVersion(WI40Str);
        public static readonly IMajorMinorVersion WI41  = new MajorMinorVersion(WI41Str);
        public static readonly IMajorMinorVersion WI42  = new MajorMinorVersion(WI42Str);
        public static readonly IMajorMinorVersion WI45  = new MajorMinorVersion(WI45Str);
        public static readonly IMajorMinorVersion WI46  = new MajorMinorVersion(WI46Str);
        public static readonly IMajorMinorVersion WI50  = new MajorMinorVersion(WI50Str);

        public MajorMinorVersion(string fullVersion)
        {
            if (fullVersion != null)
            {
                string[] strParts = fullVersion.Split(MajorMinorVersion.c_Separator.ToCharArray());

                this.majorVer = (strParts.Length > 0)? strParts[0]:""; 
                this.minorVer = (strParts.Length > 1) ? strParts[1]: "";

                this.verStr = this.majorVer + "." + this.minorVer;

                // The version numbers are used to perform number comparisons, so parse
                // with the invariant number format to keep '.' as the decimal separator
                try
                {
                    this.verNum = float.Parse(this.verStr, NumberFormatInfo.InvariantInfo);
                }
                catch(Exception)
                {
                    this.verNum = float.NaN;
                }
            }
        }

        public string Version
        {
            get
            {
                return verStr;
            }
        }
        
        /// <summary>
        /// The argument is cast to MajorMinorVersion, so another IMajorMinorVersion implementation
        /// throws InvalidCastException and null throws NullReferenceException.
        /// </summary>
        public bool Equal(IMajorMinorVersion ver)
        {
            return verNum == ((MajorMinorVersion)ver).verNum;
        }
        public bool NotEqual(IMajorMinorVersion ver)
        {
            return !(verNum == ((MajorMinorVersion)ver).verNum);
        }
        public bool GreaterThan(IMajorMinorVersion ver)
        {
            return verNum > ((MajorMinorVersion)ver).verNum;
        }
        public bool LessThan(IMajorMinorVersion ver)
        {
            return verNum < ((MajorMinorVersion)ver).verNum;
        }

        public bool GreaterThanOrEqual(IMajorMinorVersion ver)
        {
            return verNum >= ((MajorMinorVersion)ver).verNum;
        }

        public bool LessThanOrEqual(IMajorMinorVersion ver)
        {
            return verNum <= ((MajorMinorVersion)ver).verNum;
        }

        /// <summary>
        /// Unlike Equal, a null argument or one of a different type simply yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            MajorMinorVersion ver = obj as MajorMinorVersion;
            return ver == null ? false : Equal(ver);
        }
        /// <summary>
        /// The hash combines the raw part strings.
        /// </summary>
        public override int GetHashCode()
        {
            return majorVer.GetHashCode() ^ minorVer.GetHashCode();
        }
        public override string ToString()
        {
            return verStr;
        }
    }
}
