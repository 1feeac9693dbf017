/*
 * Runs an in-place rename of a playlist, either right after creating a new playlist directory or
 * on an existing entry. BeginEdit marks the playlist as editing, and PlaylistEditBoxActivated must
 * then be called with the TextBox the view shows, which hooks its key and focus events. Enter or
 * losing focus commits through the controller, and a failed rename shows a warning and keeps the
 * box open. Escape, a successful commit or starting another edit ends the session through
 * ExitEditMode, which unhooks the box and resets the shared state.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using Dazzle.DB;
using Dazzle.AppMonitor.Control;

namespace Dazzle.AppMonitor.WpfUi
{
    public class PlaylistAddEditManager
    {
        /// <summary>
        /// Window after a failed commit on focus loss during which further focus-loss attempts are
        /// cancelled.
        /// </summary>
        private static readonly TimeSpan MIN_DEBOUNCE_TIME = TimeSpan.FromSeconds(0.2);

        private DateTime lastPreviewLostFocusTime = DateTime.MinValue;
        /// <summary>
        /// None between sessions and Rename while a playlist is being edited; the event handlers
        /// check it before acting.
        /// </summary>
        private StateEnum State;
        /// <summary>
        /// Refers to the caller's collection, so playlists added elsewhere are visible here without
        /// copying.
        /// </summary>
        private ObservableCollection<PlaylistCategory> UiPlaylists;
        private PlaylistCategory playlistUnderEdit;
        /// <summary>
        /// Set only once PlaylistEditBoxActivated has hooked the box; its Text, not EditedName, is
        /// what gets committed.
        /// </summary>
        private TextBox textboxUnderEdit;

        public PlaylistAddEditManager(ObservableCollection<PlaylistCategory> Playlists, Dispatcher Dispatcher)
        {
            UiPlaylists = Playlists;
        }

        /// <summary>
        /// Any open edit is closed first without committing, so typed text in the old box is
        /// dropped. If the name returned by the controller is not yet in UiPlaylists, no playlist
        /// is selected and no edit starts.
        /// </summary>
        public void BeginAdd()
        {
            if (State != StateEnum.None)
            {
                ExitEditMode();
            }

            string newName = Control.Controller.CreatePlayListDirectory();
            PlaylistCategory playlist = UiPlaylists.FirstOrDefault(p => p.Name == newName);
            if (playlist != null)
            {
                playlist.IsSelected = true;
                BeginEdit(playlist);
            }
        }

        public void BeginEdit(PlaylistCategory playlist)
        {
            if (State != StateEnum.None)
            {
                ExitEditMode();
            }

            State = StateEnum.Rename;
            playlistUnderEdit = playlist;
            // Seeds the edit text with the current name, so the box opens showing the unchanged
            // name.
            playlistUnderEdit.EditedName = playlistUnderEdit.Name;
            playlistUnderEdit.IsEditing = true;
        }

        /// <summary>
        /// Does nothing unless BeginEdit ran first and the box is visible, so a box shown outside
        /// an edit session is never hooked.
        /// </summary>
        public void PlaylistEditBoxActivated(TextBox tb)
        {
            if (State != StateEnum.Rename || tb == null || !tb.IsVisible || playlistUnderEdit == null)
            {
                return;
            }

            tb.KeyDown += new KeyEventHandler(EditBoxKeyDown);
            tb.PreviewLostKeyboardFocus += new KeyboardFocusChangedEventHandler(PreviewEditBoxLostKeyboardFocus);
            tb.Focus();
            // Selecting all text lets the first keystroke replace the whole name.
            tb.SelectAll();
            textboxUnderEdit = tb;
        }

        private enum StateEnum
        {
            None,
            Rename
        }

        /// <summary>
        /// An unchanged name counts as success with an empty message. A missing source directory
        /// also counts as success, so edit mode still closes.
        /// </summary>
        private bool TryCommitChange(out string errorMessage)
        {
            if (!HasFolderNameChanged())
            {
                errorMessage = "";
                return true;
            }

            RenameResult result = Control.Controller.RenamePlaylistDirectory(playlistUnderEdit.Name, textboxUnderEdit.Text);
            errorMessage = ConvertRenameResultToMessage(result);

            return result.Value == RenameResultCode.Success || result.Value == RenameResultCode.Error_MissingSource;
        }

        private string ConvertRenameResultToMessage(RenameResult result)
        {
            switch (result.Value)
            {
                case RenameResultCode.Success:
                case RenameResultCode.Error_MissingSource:
                    return "";

                case RenameResultCode.Error_DotsAndSpaces:
                    return AMResource.ValidatePlaylistName_MayNotContainOnlyDotsAndSpaces;

                case RenameResultCode.Error_Duplicate:
                    // result.Parameter fills the placeholder in the resource text, here and in the
                    // other formatted cases below.
                    return string.Format(AMResource.ValidatePlaylistName_AlreadyExists, result.Parameter);

                case RenameResultCode.Error_InvalidCharacter:
                    return string.Format(AMResource.ValidatePlaylistName_InvalidCharacters, result.Parameter);

                case RenameResultCode.Error_NullOrEmpty:
                    return AMResource.ValidatePlaylistName_MustBeNonEmpty;

                case RenameResultCode.Error_Reserved:
                    return string.Format(AMResource.ValidatePlaylistName_WindowsReservedName, result.Parameter);

                case RenameResultCode.Error_TooLong:
                    return string.Format(AMResource.ValidatePlaylistName_FolderNameTooLong, result.Parameter);

                default:
                    return AMResource.InvalidPlaylistName;
            }
        }

        /// <summary>
        /// Enter commits and closes on success, or shows the error and leaves the box open for
        /// another try. Escape closes without renaming. Other keys pass through to the TextBox.
        /// </summary>
        private void EditBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (State != StateEnum.Rename)
            {
                Tracer.UI.Trace(TraceKind.Warning, "Playlist edit box key down in non-edit state");
                return;
            }

            switch (e.Key)
            {
                case Key.Enter:
                    string errorMessage;
                    if (TryCommitChange(out errorMessage))
                    {
                        ExitEditMode();
                    }
                    else
                    {
                        ShowError(errorMessage);
                    }
                    break;
                case Key.Escape:
                    ExitEditMode();
                    break;
            }
        }

        private void PreviewEditBoxLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // The debounce is checked before the state, so for 0.2 s after an error any focus loss
            // is cancelled.
            if (DebounceLostFocus())
            {
                e.Handled = true;
                return;
            }

            if (State != StateEnum.Rename)
            {
                Tracer.UI.Trace(TraceKind.Warning, "Playlist edit box lost focus in non-edit state");
                return;
            }

            string errorMessage;
            if (TryCommitChange(out errorMessage))
            {
                ExitEditMode();
            }
            else
            {
                // Handling the preview event cancels the focus change, so the box keeps focus
                // while the error is shown.
                e.Handled = true;
                ShowError(errorMessage);
                // The timestamp is taken after the modal message box closes, so focus moves in the
                // next 0.2 s are cancelled.
                PrepareDebounuceLostFocus();
            }
        }

        private bool DebounceLostFocus()
        {
            return DateTime.Now - lastPreviewLostFocusTime < MIN_DEBOUNCE_TIME;
        }

        private void PrepareDebounuceLostFocus()
        {
            lastPreviewLostFocusTime = DateTime.Now;
        }

        /// <summary>
        /// The comparison is case-sensitive, so "Mix" to "mix" counts as a change. If no box or
        /// playlist is held, this returns false and the commit counts as success.
        /// </summary>
        private bool HasFolderNameChanged()
        {
            return playlistUnderEdit != null && textboxUnderEdit != null
                && !playlistUnderEdit.Name.Equals(textboxUnderEdit.Text, StringComparison.CurrentCulture);
        }

        /// <summary>
        /// Can be called with nothing held. Removing the handlers keeps a box from a finished
        /// session from committing later. The rename itself is done only by the controller, never
        /// here.
        /// </summary>
        private void ExitEditMode()
        {
            if (textboxUnderEdit != null)
            {
                textboxUnderEdit.KeyDown -= new KeyEventHandler(EditBoxKeyDown);
                textboxUnderEdit.PreviewLostKeyboardFocus -= new KeyboardFocusChangedEventHandler(PreviewEditBoxLostKeyboardFocus);
            }

            if (playlistUnderEdit != null)
            {
                playlistUnderEdit.IsEditing = false;
            }

            textboxUnderEdit = null;
            playlistUnderEdit = null;
            State = StateEnum.None;
        }

        private void ShowError(string errorMessage)
        {
            MessageBox.Show(errorMessage, CommonResource.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }
}
