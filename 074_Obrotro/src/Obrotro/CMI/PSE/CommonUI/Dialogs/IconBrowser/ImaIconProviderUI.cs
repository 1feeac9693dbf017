/*
 * A user control for choosing a host from a sorted drop-down and a file under it, exposing the
 * choice as Server, File and Path. Initialize must be called before Path or the browse button are
 * used, because both rely on the stored file system. Browsing opens a FileChooser seeded with the
 * current path. When the user confirms, the chosen server is put into the combo, the file text is
 * replaced and FileChanged is raised. Changing the selected host raises ServerChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

using Obrotro.CMI.PSE.CommonUI.Dialogs.FileBrowser;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IconBrowser
{
    public partial class ImaIconProviderUI : UserControl
    {
        #region Events

        public event EventHandler ServerChanged;
        public event EventHandler FileChanged;

        #endregion

        #region Member Variables

        private IFileSystem m_fileSystem;

        #endregion
        #region Constructors

        public ImaIconProviderUI()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Replaces the combo contents with the given servers and shows the file name as given; the
        /// file text is not checked against the server list.
        /// </summary>
        public void Initialize( IFileSystem fileSystem, ReadOnlyCollection<string> servers, string file )
        {
            m_fileSystem = fileSystem;

            hostCombo.Items.Clear();
            string[] names = new string[servers.Count];
            servers.CopyTo( names, 0 );
            hostCombo.Items.AddRange( names );
            if( servers.Count > 0 )
            {
                // Selecting the first entry here fires SelectedIndexChanged, so ServerChanged is
                // raised during Initialize whenever the list is non-empty.
                hostCombo.SelectedIndex = 0;
            }
            fileNameTB.Text = file;
        }

        #endregion

        #region Public Properties

        public string Server
        {
            get { return hostCombo.Text; }
        }

        public string File
        {
            get { return fileNameTB.Text; }
        }

        public string Path
        {
            // Plain concatenation with no separator after Root: Root "X:\", Server "web1", File
            // "a.ico" gives "X:\web1\a.ico".
            get { return m_fileSystem.Root + Server + @"\" + File; }
        }

        #endregion

        #region Private Methods

        private void hostCombo_SelectedIndexChanged( object sender, EventArgs e )
        {
            OnServerChanged( EventArgs.Empty );
        }

        private void browseButton_Click( object sender, EventArgs e )
        {
            FileChooser fb = new FileChooser( m_fileSystem );
            fb.FileTypeIndex = 0;
            fb.SelectedFile = m_fileSystem.Root + Server + @"\" + File;
            DialogResult result = fb.ShowDialog( this );
            if( result == DialogResult.OK )
            {
                string server = fb.GetServer( fb.SelectedFile );
                // A server not yet listed is added, so the combo can show it; an empty result is
                // not added.
                if( !string.IsNullOrEmpty( server ) &&
                    !hostCombo.Items.Contains( server ) )
                {
                    hostCombo.Items.Add( server );
                }
                hostCombo.Text = server;
                fileNameTB.Text = fb.GetPath( fb.SelectedFile );
                // FileChanged follows the host and file updates, so handlers read the new Server
                // and File.
                OnFileChanged( EventArgs.Empty );
            }
        }

        #endregion

        #region Protected Methods
            
        protected void OnFileChanged( EventArgs e )
        {
            if( FileChanged != null )
            {
                FileChanged( this, e );
            }
        }

        protected void OnServerChanged( EventArgs e )
        {
            if( ServerChanged != null )
            {
                ServerChanged( this, e );
            }
        }

        #endregion
    }
}
