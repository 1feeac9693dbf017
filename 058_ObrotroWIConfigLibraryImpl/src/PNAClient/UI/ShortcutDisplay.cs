/*
 * Bundles the desktop, Start menu and system tray shortcut settings into one object. The
 * configuration root is passed only to Desktop, whose icon URL needs it; the other two take no
 * arguments.
 */
using Obrotro.WI.Configuration.PNAClient.UI;

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient.UI
{
    public class ShortcutDisplay : IShortcutDisplay
    {
        Desktop desktopConfig;
        StartMenu menuConfig;
        SystemTray sysTrayConfig;

        public ShortcutDisplay(PNAClientConfiguration configurationRoot)
        {
            desktopConfig = new Desktop(configurationRoot);
            menuConfig = new StartMenu();
            sysTrayConfig = new SystemTray();
        }

        public IDesktop DesktopConfig
        {
            get {return desktopConfig;}
        }

        public IStartMenu MenuConfig
        {
            get {return menuConfig;}
        }

        public ISystemTray SysTrayConfig
        {
            get {return sysTrayConfig;}
        }
    }
}
