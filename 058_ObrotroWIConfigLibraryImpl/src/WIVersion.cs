using System;
using Obrotro.WI.Configuration;

namespace Obrotro.WI.ConfigLibraryImpl
{
	/// <summary>
	/// Represents the full version of the WI configuration.
	/// </summary>
	public class WIVersion : IVersion, IComparable
	{
		/// <summary>
		/// These values are meaningful only when m_Malformed is false.
		/// </summary>
		internal uint [] m_Digits = new uint [ 4 ];
        internal int m_NumParts;
        private static readonly int c_AllParts = 4;
        internal bool m_Malformed;

        private MajorMinorVersion mmVersion;

        /// <summary>
        /// Well-formed, with all four parts equal to 0.
        /// </summary>
        public static readonly WIVersion ZERO = new WIVersion("0.0.0.0");

        private string fullVerStr = "";
        
        public WIVersion(string fullVer)
        {
            // Null is treated as empty. An empty string splits into one part, so it is marked
            // malformed.
            fullVerStr = ( fullVer == null ) ? String.Empty : fullVer;
            mmVersion  = new MajorMinorVersion(fullVerStr);
            ParseVersion();
        }

        public string Version         
        {
            get
            {
                return fullVerStr;
            }
        }

        public IMajorMinorVersion MajorMinor
        {
            get
            {
                return mmVersion;
            }
        }

        public bool Malformed
        {
            get
            {
                return m_Malformed;
            }
        }

        private void ParseVersion ()
        {
            string [] strParts = fullVerStr.Split(MajorMinorVersion.c_Separator.ToCharArray());
            m_NumParts = strParts.Length;

            // Exactly four parts are required. "5.0.1" and "5.0.1.2.3" are both malformed.
            if (m_NumParts != WIVersion.c_AllParts) 
            {
                // This version is not proper, the rest can be ignored
                m_Malformed = true;
                return;
            }

            try 
            {
                for (int i = 0; i < m_NumParts; i++)
                {
                    // UInt32.Parse rejects signs, blanks and values above 4294967295. Parts parsed
                    // before a failure remain in m_Digits.
                    m_Digits[i] = UInt32.Parse(strParts[i]);
                }
            } 
            catch (Exception) 
            {
                // Failed to parse, so this version string must be malformed
                m_Malformed = true;
            }
        }

        public override bool Equals( object obj )
        {
            WIVersion fus = obj as WIVersion;
            bool equal = false;

            if ( fus != null )
            {
                equal = fullVerStr == fus.fullVerStr;
            }

            return equal;
        }
                                

		public override int GetHashCode()
		{
            return fullVerStr.GetHashCode();
		}

        public override string ToString()
        {
            return fullVerStr;
        }

        public int CompareTo(Object obj)
        {
            WIVersion ver = obj as WIVersion;

            // Not a WIVersion, or its malformed
            if ((ver == null) || (ver.m_Malformed))
            {
                return 1;
            }

            // OK, unhappy if this objects malformed
            if (m_Malformed)
            {
                return -1;
            }

            int result = 0;

            for (int i = 0; i < WIVersion.c_AllParts; i++)
            {
                // if this one is smaller than the argument one in this field, no matter what
                // else, it's smaller than the argument
                if (m_Digits[i] < ver.m_Digits[i])
                {
                    result = -1;
                    break;
                }

                // similarly, if this one is larger than the argument one in this field, then
                // no matter what else, it's larger than the argument
                if (m_Digits[i] > ver.m_Digits[i])
                {
                    result = 1;
                    break;
                }

                // if they're equal, do nothing but go to the next field
            } 

            return result;
        }
	}
}
