/*
 * Holds the audio-quality choices offered for a session as independent flags plus a server-default
 * switch. A new instance allows every level (off, low, medium and high) and has UseServerDefault
 * off. No setter checks the others, so all levels can be turned off at once.
 */
using Obrotro.WI.Configuration.PNAClient.Session;

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient.Session
{
    public class Audio : IAudio
    {
        bool defaultSetting, off, low, medium, high;

        public Audio()
        {
            defaultSetting = false;
            off = low = medium = high = true;
        }

        public bool UseServerDefault
        {
            get
            {
                return defaultSetting;
            }

            set
            {
                defaultSetting = value;
            }
        }

        public bool Off
        {
            get
            {
                return off;
            }

            set
            {
                off = value;
            }
        }

        public bool Low
        {
            get
            {
                return low;
            }

            set
            {
                low = value;
            }
        }

        public bool Medium
        {
            get
            {
                return medium;
            }

            set
            {
                medium = value;
            }
        }

        public bool High
        {
            get
            {
                return high;
            }

            set
            {
                high = value;
            }
        }
    }
}
