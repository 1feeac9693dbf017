/*
 * Controls shortcut clean-up: whether to remove shortcuts on logoff and on exit, whether user
 * shortcuts are deleted too, and a folder depth. A new instance removes nothing on logoff or exit,
 * deletes user shortcuts and uses depth 0. FolderDepth is stored as given, with no range enforced,
 * so a negative value is kept.
 */
using Obrotro.WI.Configuration.PNAClient.UI;

namespace Obrotro.WI.ConfigLibraryImpl.PNAClient.UI
{
    public class ShortcutRemoval : IShortcutRemoval
    {
        bool onLogoff;
        bool onExit;
        bool deleteUserShortcuts;
        int folderDepth;

        public ShortcutRemoval()
        {
            onLogoff = false;
            onExit = false;
            deleteUserShortcuts = true;
            folderDepth = 0;
        }

        public bool OnLogoff
        {
            get
            {
                return onLogoff;
            }

            set
            {
                onLogoff = value;
            }
        }

        public bool OnExit
        {
            get
            {
                return onExit;
            }

            set
            {
                onExit = value;
            }
        }

        public bool DeleteUserShortcuts
        {
            get
            {
                return deleteUserShortcuts;
            }

            set
            {
                deleteUserShortcuts = value;
            }
        }

        public int FolderDepth
        {
            get
            {
                return folderDepth;
            }

            set
            {
                folderDepth = value;
            }
        }
    }
}
