/*
 * Holds one user-settable flag for the system tray. It starts true, can be changed by the user and
 * is not forced to the default.
 */
using Obrotro.WI.Configuration.PNAClient.UI;

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient.UI
{
    public class SystemTray : ISystemTray
    {
        UserSettableBoolean enabled;

        public SystemTray()
        {
            enabled = new UserSettableBoolean();
            enabled.Modifiable = true;
            enabled.ForceDefault = false;
            enabled.Value = true;
        }

        public Obrotro.WI.Configuration.PNAClient.IUserSettableBoolean Enabled
        {
            get
            {
                return enabled;
            }
        }
    }
}
