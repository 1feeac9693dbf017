/*
 * Start menu shortcut settings: a user-settable enabled flag, a user-settable folder name and a
 * plain InProgramsMenu flag. The enabled flag starts true and the folder name empty; both can be
 * changed by the user and are not forced. InProgramsMenu is not set in the constructor, so it
 * starts false. The folder name starts as an empty string here, while Desktop uses null.
 */
using Obrotro.WI.Configuration.PNAClient.UI;

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient.UI
{
    public class StartMenu : IStartMenu
    {
        UserSettableBoolean enabled;
        UserSettableString folderName;
        bool inProgramsMenu;

        public StartMenu()
        {
            enabled = new UserSettableBoolean();
            enabled.Modifiable = true;
            enabled.ForceDefault = false;
            enabled.Value = true;

            folderName = new UserSettableString();
            folderName.Modifiable = true;
            folderName.ForceDefault = false;
            folderName.Value = "";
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

        public bool InProgramsMenu
        {
            get
            {
                return inProgramsMenu;
            }

            set
            {
                inProgramsMenu = value;
            }
        }
    }
}
