using Obrotro.WI.Configuration;

namespace Obrotro.WI.Management
{
    public class SiteTechnologyStrings
    {
        static SiteTechnologyStrings()
        {
            c_LookupTable = new TwoWayStringDictionary();
            c_LookupTable[ASP] = SiteTechnology.ASP;
            c_LookupTable[JSP] = SiteTechnology.JSP;
            c_LookupTable[WISP] = SiteTechnology.WISP;
            c_LookupTable[null]= SiteTechnology.Unknown;
        }

        /// <summary>
        /// ASP sites use the code "aspx", so FromString("asp") returns Bad.
        /// </summary>
        private const string ASP = "aspx";
        private const string JSP = "jsp";
        private const string WISP = "wisp";

        // This is a dictionary SiteTechnology to string
        // In addition it also contains the reverse lookup
        private static TwoWayStringDictionary c_LookupTable;

        /// <summary>
        /// Returns null for Unknown, whose entry has the null key, and for any value with no code.
        /// </summary>
        public static string ToString(SiteTechnology tech)
        {
            return ( c_LookupTable.GetKeyFor( (int) tech ) );
        }

        /// <summary>
        /// Null gives Unknown, unlisted codes give Bad, and case is ignored.
        /// </summary>
        public static SiteTechnology FromString(string techStr)
        {
            SiteTechnology result = SiteTechnology.Bad;
            object index = c_LookupTable[techStr];
            if ( index != null )
            {
                result = (SiteTechnology)index;
            }
            return result;
        }

        public static SiteTechnology FromInt(int techInt)
        {
            // We only do a string comparison if the number is not zero
            SiteTechnology result = (SiteTechnology)(techInt);
            // Skipping Unknown keeps it valid, since the lookup cannot find its null key. For
            // example, an undefined number cast in becomes Bad.
            if (result != SiteTechnology.Unknown)
            {
                string index = c_LookupTable.GetKeyFor(techInt);
                if ( index == null )
                {
                    // string lookup fails... Mark the type as "Bad" and fall through
                    result = SiteTechnology.Bad;
                }
            }
            return result;
        }
    }
}
