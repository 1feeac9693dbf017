/*
 * Chooses how applications are placed in the Start menu and on the desktop. Each place holds one
 * DesktopIntegrationOptions value, and both start as OnDemand.
 */
using Obrotro.WI.Configuration.PNAClient.UI;

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient.UI
{
    public class DesktopIntegration : IDesktopIntegration
    {
        DesktopIntegrationOptions startMenu;
        DesktopIntegrationOptions desktop;

        public DesktopIntegration()
        {
            startMenu = DesktopIntegrationOptions.OnDemand;
            desktop = DesktopIntegrationOptions.OnDemand;
        }

        public DesktopIntegrationOptions StartMenu
        {
            get
            {
                return startMenu;
            }

            set
            {
                startMenu = value;
            }
        }

        public DesktopIntegrationOptions Desktop
        {
            get
            {
                return desktop;
            }

            set
            {
                desktop = value;
            }
        }
    }
}
