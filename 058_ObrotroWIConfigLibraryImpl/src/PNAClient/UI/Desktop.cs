/*
 * Desktop shortcut settings made of three user-settable values: an enabled flag, a folder name and
 * a folder-icon URL. The flag starts false and the folder name null, and both can be changed by
 * the user. The icon URL is built against the configuration root and locked: it is not modifiable,
 * is forced to its default, is empty and does not redirect now.
 */
using Obrotro.WI.Configuration.PNAClient.UI;

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient.UI
{
    public class Desktop : IDesktop
    {
        RedirectableURL folderIconLocation;
        UserSettableBoolean enabled;
        UserSettableString folderName;

        public Desktop(PNAClientConfiguration configRoot)
        {
            // No-set property
            folderIconLocation = new RedirectableURL(configRoot);
            // Setting Modifiable false together with ForceDefault true is what makes this value
            // fixed for the user.
            folderIconLocation.Modifiable = false;
            folderIconLocation.ForceDefault = true;
            folderIconLocation.FullUrl = "";
            folderIconLocation.RedirectNow = false;

            enabled = new UserSettableBoolean();
            enabled.Modifiable = true;
            enabled.ForceDefault = false;
            enabled.Value = false;

            folderName = new UserSettableString();
            folderName.Modifiable = true;
            folderName.ForceDefault = false;
            folderName.Value = null; // use the application name from the server
        }

        public Obrotro.WI.Configuration.PNAClient.IUserSettableBoolean Enabled
        {
            get
            {
                return enabled;
            }
        }
        
        public Obrotro.WI.Configuration.PNAClient.IUserSettableString FolderName
        {
            get
            {
                return folderName;
            }
        }

        public Obrotro.WI.Configuration.PNAClient.IRedirectableURL FolderIconLocation
        {
            get
            {
                return folderIconLocation;
            }
        }
    }
}
