/*
 * Provides the wizard and property page where the command line and working directory of an ICA
 * application are edited, bound two-way to AppDataModel. The page is included only when the app
 * types contain ICA. It is placed under a different parent category depending on how many app
 * types the app has. Both browse buttons open a FileChooser over the farm's file system, starting
 * at the server chosen by FindBrowseServer. PageActivate records the command line, and
 * PostSyncValidate later compares against that snapshot to decide whether the file type
 * association arguments must be checked again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.PSE.CommonUI.Dialogs.FileBrowser;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.Validators;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
	public class InstalledICALocationPage : Obrotro.CMI.PSE.BaseClasses.ValidatingPageBase
	{
		public static string Id
		{
			get { return "InstalledICALocation"; }
		}

		/// <summary>
		/// Created once in the constructor for the App subsystem and handed to CheckLocationFta
		/// during validation.
		/// </summary>
		IPopupHandler m_popupHandler;
		/// <summary>
		/// Snapshot of the command line taken in PageActivate and refreshed after ValidateFtaArgs
		/// passes, so the argument check runs only when the command line has actually changed.
		/// </summary>
		private string m_originalCmdLine = String.Empty;


		public InstalledICALocationPage()
            : base(Id)
		{
			InitializeComponent();
			// Caps typing at the limits the model allows.
			u_commandLineTextBox.MaxLength = AppCmo.MaxCommandLineLength;
            u_workingDirectoryTextBox.MaxLength = AppCmo.MaxWorkingDirLength;
			m_popupHandler = PopupHandlerFactory.CreateInstance(this, Obrotro.CMI.PSE.Core.ServiceManager.Resources.PSESubsystem.App);
		}


		/// <summary>
		/// The model must be an AppDataModel, since any other type fails the cast with
		/// InvalidCastException. The page is offered only when ICA is among the app types.
		/// </summary>
		public override bool CanIncludePage(Obrotro.CMI.PSE.Interfaces.IDataModel dataModel)
		{
			AppDataModel appDataModel = (AppDataModel) dataModel;
            return appDataModel.AppTypes.Contains(CpsSdk.Common.AppProtocolTypes.ProtocolAppTypeIca);
		}

		// Float between different parents.
		public override string DynamicParentId
		{
			get
			{
				// With a single app type, for example only ICA, the page sits under the basic
				// category. With two or more types it moves under the server access category.
				if (AppDataModel.AppTypes.Count < 2) {
                    return BasicCategoryPage.Id;
				}
                return BasicServerAccessCategoryPage.Id;
			}
		}


		#region Page Control Data Binding
		/// <summary>
		/// Binds both text boxes to the model, and both sync as a group. Only the command line
		/// carries a validator, so it must be non-empty while the working directory may stay blank.
		/// </summary>
		protected override DataSourceBindings CreateBindings()
		{
			IBinding binding;
			DataSourceBindings bindings = new DataSourceBindings(typeof (AppDataModel));
            binding = bindings.Add("CommandLine", u_commandLineTextBox, "Text");
            binding.Validate += StringNotEmptyValidator.Validate;
            binding.SyncFlag = AutoSync.SyncInGroup;
            binding = bindings.Add("WorkingDirectory", u_workingDirectoryTextBox, "Text");
            binding.SyncFlag = AutoSync.SyncInGroup;
			return bindings;
		}
		#endregion


		#region Page Event Handling
		/// <summary>
		/// Event Handler for browsing a command.
		/// </summary>
		private void u_browseCommandLineButton_Click(object sender, EventArgs e)
		{
            AppDataModel appDataModel = (AppDataModel) DataModel;
            ImaFileSystem fileSystem = new ImaFileSystem(appDataModel.Farm);
            FileChooser dialog = new FileChooser(fileSystem);
            // Preselects the executable part of the current command line, prefixed with the path
            // of the server returned by FindBrowseServer.
            dialog.SelectedFile = this.FindBrowseServer(fileSystem) + 
                Obrotro.CMI.PSE.Core.ServiceManager.Services.File.GetExecutable(u_commandLineTextBox.Text);
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
                string filePath = dialog.GetPath(dialog.SelectedFile);
                // The chosen path is stored quoted, so a path containing spaces stays one token in
                // the command line.
                u_commandLineTextBox.Text = Obrotro.CMI.PSE.Core.ServiceManager.Services.File.QuotedPath(filePath);

                // populate the working directory if it's empty
                if (String.IsNullOrEmpty(u_workingDirectoryTextBox.Text))
                {
                    // Derives the working directory from the folder of the chosen file. For
                    // example, "C:\Tools\app.exe" gives "C:\Tools". "C:\app.exe" cuts to "C:",
                    // which gets a backslash to name the drive root. A path with no backslash
                    // clears the box.
                    int iLastSlash = filePath.LastIndexOf("\\");
                    if (iLastSlash < 0)
                    {
                        u_workingDirectoryTextBox.Text = String.Empty;
                    }
                    else
                    {
                        String strWorkingDir = filePath.Substring(0, iLastSlash);
                        if (strWorkingDir.EndsWith(":"))
                        {
                            // if it is, for example "C:", add the "\" there to get the root directory
                            strWorkingDir += "\\";
                        }
                        u_workingDirectoryTextBox.Text = strWorkingDir;
                    }
                }
			}
		}

		private void u_workingDirBrowse_Click(object sender, EventArgs e)
		{
            AppDataModel appDataModel = (AppDataModel) DataModel;
            ImaFileSystem fileSystem = new ImaFileSystem(appDataModel.Farm);

			// Starts from whatever working directory is typed; an empty box simply starts at the
			// server root.
			String strPath = u_workingDirectoryTextBox.Text;
			try
			{
				//Make the path minimized such that it accomodates the cases where there are slashes at the end
				//of the string itself, or there are more than one slash at other places...Examples
				// "C:\\Program Files\\" we are dealing with this first !!
				// "C:/Program Files/iexplore.exe" this is the actual case first time, when we get the value from XML ...
				// "C:\Program Files"
				strPath = Obrotro.CMI.PSE.Core.ServiceManager.Services.File.MinimizePath(strPath);
			}
			catch(ArgumentException)
			{
				//Start the directory cycling from the root
				strPath = String.Empty;
			}

			//Keep note of the end "\" being added below...
            string strServerName = FindBrowseServer(fileSystem) + strPath;
			// Adds the separator only when it is absent, so a path already ending in a backslash
			// is not doubled.
			if (!strServerName.EndsWith("\\"))
				strServerName += "\\";

            FileChooser dialog = new FileChooser(fileSystem);
			// Lets the dialog return a folder and hides files, since a directory is being picked.
			dialog.AllowFolderSelection = true;
			dialog.ShowFiles = false;
			dialog.SelectedFile = strServerName;
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				u_workingDirectoryTextBox.Text = dialog.GetPath(dialog.SelectedFile);
			}
		}


		/// <summary>
		/// Tells the base page that validity may have changed.
		/// </summary>
		private void u_isolateApplicationCB_CheckedChanged(object sender, EventArgs e)
		{
			OnValidChanged();
		}
		#endregion
					
       
		#region Page Data 
		private AppDataModel AppDataModel
		{
			get { return (AppDataModel)DataModel; }
		}

        /// <summary>
        /// Picks the server to browse: the first binding with both command line and working
        /// directory empty. The master (ComServerName) wins if it is one of them. For example, with
        /// A and master M both empty the result is M; with A empty and B filled it is A; with none
        /// empty it falls back to the master.
        /// </summary>
        private string FindBrowseServer(ImaFileSystem fileSystem)
        {
            String masterName = AppDataModel.Farm.ComServerName;
            String unboundBinding = null;

            foreach ( AppServerBinding binding in AppDataModel.ServerBindings )
            {
                if ( String.IsNullOrEmpty( binding.CommandLine ) && String.IsNullOrEmpty( binding.WorkingDirectory ) )
                {
                    if ( masterName == binding.CpsServer.Name )
                    {
                        // prefer the master
                        unboundBinding = masterName;
                        break;
                    }
                    else if ( unboundBinding == null )
                    {
                        unboundBinding = binding.CpsServer.Name;
                    }
                }
            }

            // fall back to the master if necessary
            return fileSystem.PathToServer( unboundBinding ?? masterName );
        }

		#endregion

		
		#region PageBase Methods
		
		/// <summary>
		/// Captures the command line before the base activation runs.
		/// </summary>
		public override void PageActivate(Obrotro.CMI.CmiInterface.EditorNavigation navigation)
		{
			m_originalCmdLine = AppDataModel.CommandLine;
			base.PageActivate (navigation);
		}

		/// <summary>
		/// Checks run in order, and the first failure focuses its text box and returns false, so
		/// later checks are skipped.
		/// </summary>
		protected override bool PostSyncValidate()
		{
			string path;

			// verify command line
			if (!AppDataModel.VerifyCommandLine(this, AppDataModel.CommandLine))
			{
				u_commandLineTextBox.Focus();
				return false;
			}

			path = AppDataModel.WorkingDirectory;
			// VerifyWorkingDirectory may rewrite the path through the ref argument. The model is
			// written only when the value actually differs.
			if (!AppDataModel.VerifyWorkingDirectory(this, ref path))
			{
				u_workingDirectoryTextBox.Focus();
				return false;
			}
			if (AppDataModel.WorkingDirectory != path)
			{
				AppDataModel.WorkingDirectory = path;
			}

			// check for fta
			if (!AppDataModel.CheckLocationFta(this, m_popupHandler))
			{
				return false;
			}

            // verify content location file association parameters
            if ( AppDataModel.CommandLine != m_originalCmdLine )
            {
                // Runs only when the command line differs from the snapshot; a failure keeps the
                // old snapshot, so the next attempt checks again.
                if ( !AppDataModel.ValidateFtaArgs( this, false ) )
                {
                    return false;
                }

                m_originalCmdLine = AppDataModel.CommandLine;
            }

			// Done Checking!
			return base.PostSyncValidate();
		}


		protected override void FocusFirst()
		{
			u_commandLineTextBox.Focus();
		}
		#endregion

		#region Windows Form Designer generated code
		#region Member Data Declarations

        private Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel u_locationDescriptionLbl;
		private System.Windows.Forms.Label u_commandLineLbl;
		private System.Windows.Forms.Button u_browseCommandLineButton;
        private System.Windows.Forms.Label u_workingDirectoryLbl;
        private System.Windows.Forms.TextBox u_workingDirectoryTextBox;
		private System.Windows.Forms.TextBox u_commandLineTextBox;
		private System.Windows.Forms.Button u_workingDirBrowse;


		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Releases the designer container before the base disposal.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Method to initialize the layouts and assigns to member variable of
		/// the parent control.
		/// Note : This method is required for Windows Forms designer support.
		/// </summary>
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstalledICALocationPage));
			this.u_commandLineLbl = new System.Windows.Forms.Label();
			this.u_browseCommandLineButton = new System.Windows.Forms.Button();
            this.u_workingDirectoryLbl = new System.Windows.Forms.Label();
            this.u_workingDirectoryTextBox = new System.Windows.Forms.TextBox();
			this.u_commandLineTextBox = new System.Windows.Forms.TextBox();
            this.u_locationDescriptionLbl = new Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel(this.components);
            this.u_workingDirBrowse = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// u_commandLineLbl
			// 
			resources.ApplyResources(this.u_commandLineLbl, "u_commandLineLbl");
			this.u_commandLineLbl.Name = "u_commandLineLbl";
			// 
			// u_browseCommandLineButton
			// 
			resources.ApplyResources(this.u_browseCommandLineButton, "u_browseCommandLineButton");
			this.u_browseCommandLineButton.Name = "u_browseCommandLineButton";
			this.u_browseCommandLineButton.UseVisualStyleBackColor = true;
			this.u_browseCommandLineButton.Click += new System.EventHandler(this.u_browseCommandLineButton_Click);
			// 
			// u_workingDirectoryLbl
			// 
			resources.ApplyResources(this.u_workingDirectoryLbl, "u_workingDirectoryLbl");
			this.u_workingDirectoryLbl.Name = "u_workingDirectoryLbl";
			// 
			// u_workingDirectoryTextBox
			// 
			resources.ApplyResources(this.u_workingDirectoryTextBox, "u_workingDirectoryTextBox");
			this.u_workingDirectoryTextBox.Name = "u_workingDirectoryTextBox";
			// 
			// u_commandLineTextBox
			// 
			resources.ApplyResources(this.u_commandLineTextBox, "u_commandLineTextBox");
			this.u_commandLineTextBox.Name = "u_commandLineTextBox";
			// 
			// u_locationDescriptionLbl
			// 
			resources.ApplyResources(this.u_locationDescriptionLbl, "u_locationDescriptionLbl");
			this.u_locationDescriptionLbl.Name = "u_locationDescriptionLbl";
			this.u_locationDescriptionLbl.TabStop = true;
			this.u_locationDescriptionLbl.UseCompatibleTextRendering = true;
			// 
			// u_workingDirBrowse
			// 
			resources.ApplyResources(this.u_workingDirBrowse, "u_workingDirBrowse");
			this.u_workingDirBrowse.Name = "u_workingDirBrowse";
			this.u_workingDirBrowse.UseVisualStyleBackColor = true;
			this.u_workingDirBrowse.Click += new System.EventHandler(this.u_workingDirBrowse_Click);
			// 
			// InstalledICALocationPage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.u_workingDirBrowse);
			this.Controls.Add(this.u_locationDescriptionLbl);
			this.Controls.Add(this.u_commandLineTextBox);
			this.Controls.Add(this.u_workingDirectoryTextBox);
			this.Controls.Add(this.u_workingDirectoryLbl);
			this.Controls.Add(this.u_browseCommandLineButton);
			this.Controls.Add(this.u_commandLineLbl);
			this.Name = "InstalledICALocationPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
