/*
 * Holds the change-password method for one PNAgent client configuration, starting at Never.
 * PNAClientConfiguration creates it only for sites at 4.6 or later, and the client parser then
 * sets the method from the document's UDP setting.
 */
#region Imports

using System.Web;

using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Authentication;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.Configuration.PNAClient;
using Obrotro.WI.Configuration.PNAClient.Authentication;
using Obrotro.WI.Configuration.PNAClient.Session;
using Obrotro.WI.Configuration.PNAClient.UI;
using Obrotro.WI.Configuration.UI;

using Obrotro.WI.ConfigLibraryImpl.Authentication;
using Obrotro.WI.ConfigLibraryImpl.Client;
using Obrotro.WI.ConfigLibraryImpl.Parsing;
using Obrotro.WI.ConfigLibraryImpl.PNAClient;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.Authentication;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.Session;
using Obrotro.WI.ConfigLibraryImpl.PNAClient.UI;
using Obrotro.WI.ConfigLibraryImpl.UI;

#endregion

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient.Authentication {
    public class ChangePassword :
    ErrorRecorder,
    IChangePassword
    {
        public
        ChangePassword( IPNAConfiguration46 parent )
        {
            Initialize();
        }

        protected override void
        Initialize()
        {
            // The base ErrorRecorder initialization runs first, then the method is reset to Never,
            // which the constructor relies on as the starting value.
            base.Initialize();
            changePasswordMethod = ChangePasswordMethod.Never;
        }

        public ChangePasswordMethod
        ChangePasswordMethod
        {
            get
            {
                return changePasswordMethod;
            }

            set
            {
                changePasswordMethod = value;
            }
        }

        private ChangePasswordMethod changePasswordMethod;
    }
}
