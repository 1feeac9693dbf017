/*
 * Gathers the window-size choices: the list of percentage areas, the list of fixed sizes and the
 * allowed modes. The constructor builds all three, and the properties hand back those same
 * instances. Customizable is not assigned in the constructor, so it starts false.
 */
using Obrotro.WI.Configuration.PNAClient.Session;

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient.Session
{
    public class WindowSize : IWindowSize
    {
        bool customizable;
        AreaList areas;
        DimensionsList sizes;
        Mode modes;

        public WindowSize()
        {
            areas = new AreaList();
            sizes = new DimensionsList();
            modes = new Mode();
        }

        public bool Customizable
        {
            get
            {
                return customizable;
            }

            set
            {
                customizable = value;
            }
        }

        public IAreaList Areas
        {
            get
            {
                return areas;
            }
        }

        public IDimensionsList Sizes
        {
            get
            {
                return sizes;
            }
        }

        public Obrotro.WI.Configuration.PNAClient.Session.IMode Modes
        {
            get
            {
                return modes;
            }
        }
    }
}
