/*
 * Flags for where key combinations are sent (local, remote, or full screen only) plus a
 * server-default switch. All three targets start allowed, and UseServerDefault starts false. The
 * setters keep the flags independent, so any mix is possible, including none.
 */
using Obrotro.WI.Configuration.PNAClient.Session;

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient.Session
{
    public class TransparentKeyPassthrough : ITransparentKeyPassthrough
    {
        bool defaultSetting, local, remote, fullScreenOnly;

        public TransparentKeyPassthrough()
        {
            defaultSetting = false; // OFF
            local = remote = fullScreenOnly = true;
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

        public bool Local
        {
            get
            {
                return local;
            }

            set
            {
                local = value;
            }
        }

        public bool Remote
        {
            get
            {
                return remote;
            }

            set
            {
                remote = value;
            }
        }

        public bool FullScreenOnly
        {
            get
            {
                return fullScreenOnly;
            }

            set
            {
                fullScreenOnly = value;
            }
        }
    }
}
