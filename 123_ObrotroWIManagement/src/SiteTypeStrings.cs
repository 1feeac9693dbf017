using Obrotro.WI.Configuration;

namespace Obrotro.WI.Management
{
    public class SiteTypeStrings
    {
        static SiteTypeStrings()
        {
            c_LookupTable = new TwoWayStringDictionary();
            c_LookupTable[WI]  = SiteType.WI;
            c_LookupTable[PNA] = SiteType.PNA;
            c_LookupTable[MCM] = SiteType.MCM_WIA;
            c_LookupTable[null] = SiteType.Unknown;
        }

        private const string WI = "wi";
        private const string PNA = "pna";
        private const string MCM = "mcm";

        // This is a dictionary int(enum) to string.
        // We will also add to it the reverse lookup.
        private static TwoWayStringDictionary c_LookupTable;

        /// <summary>
        /// Returns null for Unknown, which is stored under the null key, and for any value with no
        /// code.
        /// </summary>
        public static string ToString(SiteType type)
        {
            return ( c_LookupTable.GetKeyFor((int)type) );
        }

        /// <summary>
        /// A null string gives Unknown and an unlisted code gives Bad. Keys use the default
        /// case-insensitive comparison of NameObjectCollectionBase, so "PNA" gives SiteType.PNA.
        /// </summary>
        public static SiteType FromString(string typeStr)
        {
            SiteType result = SiteType.Bad;
            object index = c_LookupTable[typeStr];

            if ( index != null )
            {
                result = (SiteType)index;
            }
            return result;
        }

        public static SiteType FromInt(int typeInt)
        {
            // We only do a string comparison if the number is not zero
            SiteType result = (SiteType)( typeInt );
            // Unknown is accepted without a lookup because GetKeyFor can never return its null
            // key. Any other number with no code becomes Bad.
            if ( result != SiteType.Unknown )
            {
                string index = c_LookupTable.GetKeyFor(typeInt);
                if ( index == null )
                {
                    // string lookup fails... Mark the type as "Bad" and fall through
                    result = SiteType.Bad;
                }
            }
            return result;
        }
    }
}
