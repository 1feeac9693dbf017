/*
 * Two independent flags for the window modes offered, seamless and full screen. Both start
 * enabled, and the setters store values without checks.
 */
using Obrotro.WI.Configuration.PNAClient.Session;

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient.Session
{
    public class Mode : IMode
    {
        bool seamless, fullscreen;

        public Mode()
        {
            seamless = fullscreen = true;
        }

        public bool Seamless
        {
            get
            {
                return seamless;
            }

            set
            {
                seamless = value;
            }
        }

        public bool Fullscreen
        {
            get
            {
                return fullscreen;
            }

            set
            {
                fullscreen = value;
            }
        }
    }
}
