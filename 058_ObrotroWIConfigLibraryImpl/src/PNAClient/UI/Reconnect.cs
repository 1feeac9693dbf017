/*
 * Two user-settable reconnect options, one applied from logon and one from the button. Both start
 * as NeverReconnect, can be changed by the user and are not forced to the default. The properties
 * return the instances created here, so changes are made through them.
 */
using Obrotro.WI.Configuration.PNAClient.UI;
using Obrotro.WI.Configuration.UI;

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient.UI
{
    public class Reconnect : IReconnect
    {
        UserSettableReconnectOption fromLogon;
        UserSettableReconnectOption fromButton;

        public Reconnect()
        {
            fromLogon = new UserSettableReconnectOption();
            fromButton = new UserSettableReconnectOption();

            fromLogon.Value = ReconnectOption.NeverReconnect;
            fromLogon.Modifiable = true;
            fromLogon.ForceDefault = false;

            fromButton.Value = ReconnectOption.NeverReconnect;
            fromButton.Modifiable = true;
            fromButton.ForceDefault = false;
        }

        public IUserSettableReconnectOption FromLogon
        {
            get
            {
                return fromLogon;
            }
        }

        public IUserSettableReconnectOption FromButton
        {
            get
            {
                return fromButton;
            }
        }
    }
}
