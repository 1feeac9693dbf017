/*
 * Abstracts the picker window: its authority list and selection, the configured users, the icons
 * and the list of available users.
 */
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker
{
    internal interface IIMAObjectPickerUI
    {
        ImageList GetIcons();
        CollectionOfIIdentity ConfiguredUsers {
            get; set; }
        ImageComboBoxItem SelectedAA {
            get; set; }
        DialogResult ShowDialog(IWin32Window parent);
        ImageComboBoxItem[] AAs {
            get; set; }
        void SetDialogTitle(string title);
        void RemoveFolderAAs();

        Control Window
        {
            get;
        }

        void BeginAvailableUserUpdate();
        /// <summary>
        /// AddAvailableUsers has the signature of ProgressiveDisplayDelegate, so it can be handed
        /// directly to the IUserSource enumeration methods.
        /// </summary>
        void AddAvailableUsers(System.Collections.ObjectModel.ReadOnlyCollection<ListViewItem> newSet);
        void EndAvailableUserUpdate();
    }
}
