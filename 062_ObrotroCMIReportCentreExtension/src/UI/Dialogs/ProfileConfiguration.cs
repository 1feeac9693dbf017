namespace Obrotro.CMI.ReportCentreExtension.UI.Dialogs
{
    using System.Windows.Forms;

    using Obrotro.WinFormsControls.Forms;

    using Obrotro.CMI.ReportCentreExtension.Configuration;
    using Obrotro.CMI.ReportCentreExtension.Localisation;
    using Obrotro.CMI.ReportCentreExtension.ReportGenerator;
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.IO;

    /// <summary>
    /// Provide dialog for selecting where to store report definitions and results
    /// </summary>
    internal class ProfileConfiguration : System.Windows.Forms.Form
    {
        /// <summary>
        /// Accessibility hook
        /// </summary>
        Obrotro.WinFormsControls.Forms.TLabel u_TitleLabel;

        /// <summary>
        /// whether user chose roaming profile when the form was initialised
        /// </summary>
        protected bool m_OriginalUseRoaming = true;

        /// <summary>
        /// select local storage
        /// </summary>
        System.Windows.Forms.RadioButton u_UseLocal;

        /// <summary>
        /// select roaming profile storage
        /// </summary>
        System.Windows.Forms.RadioButton u_UseRoaming;

        /// <summary>
        /// Cancel and close dialog
        /// </summary>
        System.Windows.Forms.Button u_Cancel;

        /// <summary>
        /// Confirm selection and close dialog
        /// </summary>
        System.Windows.Forms.Button u_OK;

        /// <summary>
        /// Save directory for report specifications
        /// </summary>
        protected string m_OriginalSpecsDir;

        /// <summary>
        /// Save directory for jobs
        /// </summary>
        protected string m_OriginalJobsDir;

        /// <summary>
        /// Save directory for whole system
        /// </summary>
        protected string m_OriginalRoot;

        /// <summary>
        /// component collection
        /// </summary>
        private System.ComponentModel.Container m_Components = null;

        /// <summary>
        /// Setup dialog
        /// </summary>
        public ProfileConfiguration()
        {
            InitializeComponent();
            m_OriginalUseRoaming = SettingsWriter.Instance.StorageRoot.Hint
                                   == ReportCentre.Configuration.StorageRoot.HintType.RoamingProfile;
            // The designer checks u_UseLocal, and checking u_UseRoaming here unchecks it, so the
            // pair always starts matching the stored hint.
            u_UseRoaming.Checked = m_OriginalUseRoaming;
            // The old paths are captured before the hint can change, so MoveObjects can still find
            // the old data after OK switches the hint.
            m_OriginalSpecsDir = SettingsWriter.Instance.StorageRoot.SpecificationsRoot;
            m_OriginalJobsDir = SettingsWriter.Instance.StorageRoot.JobsRoot;
            m_OriginalRoot = SettingsWriter.Instance.StorageRoot.Location;
            u_OK.Enabled = true;
        }

        /// <summary>
        /// clean up all resources
        /// </summary>
        /// <param name="disposing">true if code is disposing</param>
        protected override void Dispose( bool disposing ) { if( disposing ) { if( m_Components != null ) m_Components.Dispose(); } base.Dispose( disposing ); }

        /// <summary>
        /// Automatically generated UI initialisation code
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Obrotro.CMI.ReportCentreExtension.UI.Dialogs.ProfileConfiguration));
            this.u_TitleLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_UseLocal = new System.Windows.Forms.RadioButton();
            this.u_UseRoaming = new System.Windows.Forms.RadioButton();
            this.u_Cancel = new System.Windows.Forms.Button();
            this.u_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // u_TitleLabel
            //
            this.u_TitleLabel.AccessibleName = null;
            resources.ApplyResources(this.u_TitleLabel, "u_TitleLabel");
            this.u_TitleLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_TitleLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_TitleLabel.MultiLine = true;
            this.u_TitleLabel.Name = "u_TitleLabel";
            this.u_TitleLabel.TruncatedToolTipText = null;
            this.u_TitleLabel.UnTruncatedToolTipText = null;
            //
            // u_UseLocal
            //
            this.u_UseLocal.Checked = true;
            resources.ApplyResources(this.u_UseLocal, "u_UseLocal");
            this.u_UseLocal.Name = "u_UseLocal";
            this.u_UseLocal.TabStop = true;
            this.u_UseLocal.CheckedChanged += new System.EventHandler(SelectionChanged);
            //
            // u_UseRoaming
            //
            resources.ApplyResources(this.u_UseRoaming, "u_UseRoaming");
            this.u_UseRoaming.Name = "u_UseRoaming";
            //
            // u_Cancel
            //
            resources.ApplyResources(this.u_Cancel, "u_Cancel");
            this.u_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_Cancel.Name = "u_Cancel";
            //
            // u_OK
            //
            resources.ApplyResources(this.u_OK, "u_OK");
            this.u_OK.Name = "u_OK";
            this.u_OK.Click += new System.EventHandler(OKClicked);
            //
            // $this
            //
            this.AcceptButton = this.u_OK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_Cancel;
            this.Controls.Add(this.u_OK);
            this.Controls.Add(this.u_Cancel);
            this.Controls.Add(this.u_UseRoaming);
            this.Controls.Add(this.u_UseLocal);
            this.Controls.Add(this.u_TitleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProfileConfiguration";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Save directory. Move files and folders if needed.
        /// </summary>
        /// <param name="sender">sender, unused</param>
        /// <param name="args">args, unused</param>
        private void OKClicked(Object sender, EventArgs args)
        {
            // Don't do anything if nothing is changed
            if (m_OriginalUseRoaming == u_UseRoaming.Checked)
            {
                Close();
                return;
            }
            Cursor cursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Check if any job is still running
                foreach( Job job in Job.Enumerate() )
                {
                    // A job with no status, or one that failed or completed, does not block the
                    // move.
                    if( job.Status != null && !job.Status.Failed && !job.Status.IsComplete )
                    {
                        CtxMessageBox.Show( LocalisedString.Load( "ReportCentre_Global_", "$JobsStillRunning" ),
                            LocalisedString.Load( "ReportCentre_Global_", "$MessageDialogCaption" ),
                            CtxButton.OK, CtxButton.OK, MessageBoxIcon.Warning );
                        // Returning leaves the dialog open with nothing saved; the finally still
                        // restores the cursor.
                        return;
                    }
                }

                // Save settings, in case process of moving is interrupted
                ReportCentre.Configuration.StorageRoot config = SettingsWriter.Instance.StorageRoot;
                // The hint must change before MoveObjects runs, because MoveObjects reads the
                // target paths from StorageRoot after the switch.
                if( u_UseRoaming.Checked )
                {
                    config.Hint = ReportCentre.Configuration.StorageRoot.HintType.RoamingProfile;
                }
                else
                {
                    config.Hint = ReportCentre.Configuration.StorageRoot.HintType.StaticProfile;
                }
                try
                {
                    SettingsWriter.Instance.Save();
                }
                catch( Exception e )
                {
                    // No data has been moved at this point, so the hint is put back and the dialog
                    // reports and closes.
                    config.Hint = m_OriginalUseRoaming
                        ? ReportCentre.Configuration.StorageRoot.HintType.RoamingProfile
                        : ReportCentre.Configuration.StorageRoot.HintType.StaticProfile;
                    CtxMessageBox.Show( LocalisedString.Load( "ReportCentre_Global_", "$SaveConfigFailureMessage" ),
                        LocalisedString.Load( "ReportCentre_Global_", "$MessageDialogCaption" ),
                        CtxButton.OK, CtxButton.OK, MessageBoxIcon.Error, e.Message );
                    Close();
                    return;
                }
                // A false result means the old data was not removed, so only the hint has to be
                // undone.
                if( !this.MoveObjects() )
                {
                    // Transfer failed. Restore default storage location.
                    if( config.Hint == ReportCentre.Configuration.StorageRoot.HintType.StaticProfile )
                    {
                        // The hint differs from the original here, so flipping it restores the
                        // original choice; the radio buttons are updated to match.
                        config.Hint = ReportCentre.Configuration.StorageRoot.HintType.RoamingProfile;
                        u_UseRoaming.Checked = true;
                    }
                    else
                    {
                        config.Hint = ReportCentre.Configuration.StorageRoot.HintType.StaticProfile;
                        u_UseLocal.Checked = true;
                    }
                    SettingsWriter.Instance.Save();
                }
            }
            finally
            {
                // Restored on every path, including the early return for running jobs.
                Cursor.Current = cursor;
            }
            Close();
        }

        /// <summary>
        /// Empty a directory. Do nothing if directory does not exist.
        /// </summary>
        /// <param name="dir">directory to empty</param>
        protected bool EmptyDir( string dir, bool silent )
        {
            // A missing directory counts as already empty.
            if( !Directory.Exists( dir ) )
            {
                return true;
            }
            // Process subdirectories first
            foreach( String subDir in Directory.GetDirectories( dir ) )
            {
                // The result is ignored because EmptyDir always returns true. Subdirectories go
                // first so that the non-recursive Directory.Delete below finds the directory
                // empty.
                this.EmptyDir( subDir, silent );
            }
            // Then content
            foreach( String file in Directory.GetFiles( dir ) )
            {
                try
                {
                    // Only IOException is caught, so UnauthorizedAccessException always reaches
                    // the caller, even when silent.
                    File.Delete( file );
                }
                catch( IOException e )
                {
                    // When silent, the file stays and the loop continues; the directory delete
                    // below then fails and is swallowed too. Otherwise the message is shown once
                    // here and the rethrow lets the caller fail without a second message.
                    if( !silent )
                    {
                        CtxMessageBox.Show( LocalisedString.Load( "ReportCentre_Global_", "$AccessError", file ),
                            LocalisedString.Load( "ReportCentre_Global_", "$MessageDialogCaption" ),
                            CtxButton.OK, CtxButton.OK, MessageBoxIcon.Error, e.Message );
                        throw;
                    }
                }
            }
            try
            {
                // Delete directory
                Directory.Delete( dir );
            }
            catch( IOException e )
            {
                if( !silent )
                {
                    CtxMessageBox.Show( LocalisedString.Load( "ReportCentre_Global_", "$AccessError", dir ),
                        LocalisedString.Load( "ReportCentre_Global_", "$MessageDialogCaption" ),
                        CtxButton.OK, CtxButton.OK, MessageBoxIcon.Error, e.Message );
                    throw;
                }
            }
            return true;
        }

        /// <summary>
        /// Move settings to new directory
        /// </summary>
        protected bool MoveObjects()
        {
            // Don't do anything if nothing is changed
            if( m_OriginalUseRoaming == u_UseRoaming.Checked )
            {
                return true;
            }
            // Clean new profile directory
            try
            {
                // The target is emptied and its directory removed before copying, so data left
                // there from an earlier switch cannot mix with the copied data. CopyDir recreates
                // the directory.
                this.EmptyDir( SettingsWriter.Instance.StorageRoot.Location, false );
            }
            catch( UnauthorizedAccessException e ) // ACL can deny access to empty directory
            {
                // EmptyDir shows no message for access denial, so it is reported here.
                CtxMessageBox.Show( LocalisedString.Load( "ReportCentre_Global_", "$AccessDenied" ),
                            LocalisedString.Load( "ReportCentre_Global_", "$MessageDialogCaption" ),
                            CtxButton.OK, CtxButton.OK, MessageBoxIcon.Error, e.Message );
                // This makes OKClicked revert the hint.
                return false;
            }
            catch( IOException )
            {
                // An application has taken our directories. Simply fail
                return false;
            }
            // Copy profile
            try
            {
                // CopyDir has already shown a message before rethrowing, so the catch below only
                // reports failure.
                this.CopyDir( m_OriginalSpecsDir, SettingsWriter.Instance.StorageRoot.SpecificationsRoot );
                this.CopyDir( m_OriginalJobsDir, SettingsWriter.Instance.StorageRoot.JobsRoot );
            }
            catch( IOException )
            {
                // An application has taken our directories, or disk is full. Simply fail
                return false;
            }
            // Delete old profile. Don't worry if we fail
            try
            {
                // The old copy is deleted only after both copies succeed. Silent mode skips
                // anything that cannot be deleted.
                this.EmptyDir( m_OriginalSpecsDir, true );
                this.EmptyDir( m_OriginalJobsDir, true );
            }
            catch( IOException )
            {
                // An application has taken our directories. Ignore
            }
            catch( UnauthorizedAccessException )
            {
                // Access to part of the old profile is denied. Ignore
            }
            return true;
        }

        /// <summary>
        /// Recursively copy a directory
        /// </summary>
        /// <param name="src">source directory</param>
        /// <param name="dst">destination directory</param>
        protected void CopyDir( string src, string dst )
        {
            // A missing source means there is nothing to copy, which counts as success.
            if( !Directory.Exists( src ) )
            {
                return;
            }
            CopyDir( new FileInfo( src ), dst );
        }

        /// <summary>
        /// enable OK button once a profile change option is selected
        /// </summary>
        private void SelectionChanged(object sender, System.EventArgs e)
        {
            // Only u_UseLocal is wired, but it also changes when u_UseRoaming is picked, because
            // checking one radio button unchecks the other.
            u_OK.Enabled = true;
        }

        /// <summary>
        /// Recursively copy a directory
        /// </summary>
        /// <param name="src">source directory</param>
        /// <param name="dst">destination directory</param>
        protected void CopyDir( FileInfo src, string dst )
        {
            try
            {
                // CreateDirectory also creates missing parents and does nothing if dst exists.
                Directory.CreateDirectory( dst );
            }
            catch( IOException e )
            {
                CtxMessageBox.Show( LocalisedString.Load( "ReportCentre_Global_", "$AccessError", dst ),
                    LocalisedString.Load( "ReportCentre_Global_", "$MessageDialogCaption" ),
                    CtxButton.OK, CtxButton.OK, MessageBoxIcon.Error, e.Message );
                throw;
            }
            // Returns both files and subdirectories; the Directory attribute below tells them
            // apart.
            foreach( String dir in Directory.GetFileSystemEntries(src.FullName) )
            {
                FileInfo curFile = new FileInfo( dir );
                String dstName = System.IO.Path.Combine( dst, curFile.Name );
                if( ( curFile.Attributes & FileAttributes.Directory ) != 0 )
                {
                    CopyDir( curFile, dstName );
                }
                else
                {
                    try
                    {
                        // Overwrite is allowed because the destination may already hold a file of
                        // that name.
                        curFile.CopyTo( dstName, true );

                        // Attributes and times are set after the copy, since writing the content
                        // gives the destination new timestamps.
                        File.SetCreationTimeUtc( dstName, curFile.CreationTimeUtc );
                        File.SetLastWriteTimeUtc( dstName, curFile.LastWriteTimeUtc );
                        File.SetLastAccessTimeUtc( dstName, curFile.LastAccessTimeUtc );
                        File.SetAttributes( dstName, curFile.Attributes );
                    }
                    catch( IOException e )
                    {
                        CtxMessageBox.Show( LocalisedString.Load( "ReportCentre_Global_", "$AccessError", dstName ),
                            LocalisedString.Load( "ReportCentre_Global_", "$MessageDialogCaption" ),
                            CtxButton.OK, CtxButton.OK, MessageBoxIcon.Error, e.Message );
                        throw;
                    }
                }
            }
        }
    }
}
