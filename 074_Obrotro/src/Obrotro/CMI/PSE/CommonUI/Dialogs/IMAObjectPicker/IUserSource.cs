/*
 * Supplies the picker's data: account authorities, single user lookups, and group or user
 * enumeration by authority or by folder, each enumeration method passing its results to a
 * ProgressiveDisplayDelegate and returning a bool.
 */
using System.Windows.Forms;
using Obrotro.CMI.PSE.Cmo;
using Obrotro.MfcomClient.WrapperTypes;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker
{
    internal interface IUserSource
    {
        ImaCredentials Credentials { get; set; }
        AcctAuth[] GetAAs();
        UserAccount GetUser(AcctAuth aa, string username);
        bool EnumAAGroups(AcctAuth aa, ProgressiveDisplayDelegate displayUsers);
        bool EnumAAUsers(AcctAuth aa, ProgressiveDisplayDelegate displayUsers);
        bool EnumFolderGroups(FolderComboItem folder, ProgressiveDisplayDelegate displayUsers);
        bool EnumFolderUsers(FolderComboItem folder, ProgressiveDisplayDelegate displayUsers);
        System.Collections.Specialized.StringCollection Servers { get; }
        void LookUpUsers(System.Collections.ObjectModel.ReadOnlyCollection<UserAccount> needIDs);
        void Invoke();
        void TearDown();
    }

    /// <summary>
    /// Receives a batch of list rows wrapped in a read-only collection, so the receiver cannot add
    /// or remove rows through the batch it is given.
    /// </summary>
    internal delegate void ProgressiveDisplayDelegate(System.Collections.ObjectModel.ReadOnlyCollection<ListViewItem> newSet);
}
