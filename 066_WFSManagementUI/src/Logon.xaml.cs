/*
 * Lets the user pick a SQL Server instance and database, checks the connection, and opens the main
 * window once it works. The constructor loads the configuration, the stored login settings and the
 * trace filter. Window_Loaded then fills the text boxes and may connect by itself. Connect copies
 * the text boxes into _datasource and _database and starts a BackgroundWorker, which makes a probe
 * connection off the UI thread. The completion handler runs on the UI thread: on success it
 * connects again, saves the settings and hands that connection to MainWindowClass; on failure it
 * shows an error and puts the window back.
 */
using System;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Obrotro.WorkflowStudio.Common;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;
using Obrotro.WorkflowStudio.Helpers;
using System.Security.Principal;

namespace WFSManagementUI
{
	/// <summary>
	/// Class to handle the login process
	/// </summary>
	public partial class Logon : Window, IDisposable
	{
		/// <summary>
		/// Server name used for the connection: LoadLoginSettings fills it, Connect overwrites it
		/// from the text box, the worker reads it, and SaveLoginSettings writes it back once a
		/// connection has worked.
		/// </summary>
		private string _datasource;
		private bool IsConnecting { get; set; }
		private string _database;
		/// <summary>
		/// Set on the worker thread when the probe connection fails, and read by the completion
		/// handler to build the error box.
		/// </summary>
		private string lastErrorMessage = string.Empty;
		/// <summary>
		/// Only LoadLoginSettings clears this, and only when both the SERVER and DATABASE
		/// application properties are non-empty; together with configExists it makes the window
		/// hide itself and connect on load.
		/// </summary>
		private bool alwaysPrompt = true;

		private BackgroundWorker backgroundWorker = new BackgroundWorker();
		private bool backgroundConnected;
		private bool configExists;
		/// <summary>
		/// Set when configuration or trace setup throws in the constructor; Window_Loaded then
		/// shows the load error and closes the window instead of prompting.
		/// </summary>
		private bool exitNow = false;

		/// <summary>
		/// Constructor for logon dialog
		/// </summary>
		public Logon()
		{
			InitializeComponent();
			HideProgress();
			backgroundWorker.WorkerSupportsCancellation = true;
			// Needed because the worker calls ReportProgress, which throws unless progress
			// reporting is enabled.
			backgroundWorker.WorkerReportsProgress = true;
			this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(backgroundWorker_DoWork);
			this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
			this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);

			try
			{
				WFSDesigner.Globals.InitializeConfig();
				configExists = LoadLoginSettings();
				
				// If we have a config and want to bypass prompt, do not show the dialog
				if (configExists && !alwaysPrompt)
				{
					// Hide main window, will show later if we connect
					Visibility = Visibility.Hidden;
				}

				// A non-blank MinLogLevel app setting is turned into the trace filter; if the
				// setting is absent or blank, or the conversion gives null, only errors are
				// traced.
				System.Diagnostics.EventTypeFilter filter = null;
				System.Configuration.Configuration configuration = WFSDesigner.Globals.LocalConfiguration;

				if (configuration.AppSettings.Settings["MinLogLevel"] != null)
				{
					string logLevel = configuration.AppSettings.Settings["MinLogLevel"].Value;
					if (logLevel != null && logLevel.Trim().Length > 0)
					{
						filter = TraceHelper.ConvertLogLevelTextToFilter(logLevel);
					}
				}

				// Set a default
				if(filter == null)
				{
					filter = new System.Diagnostics.EventTypeFilter(System.Diagnostics.SourceLevels.Error);
				}

				TraceHelper.InitializeSource(Obrotro.WorkflowStudio.Helpers.LogNameConstants.MUILogFile, Obrotro.WorkflowStudio.Helpers.SourceNameConstants.MUI, filter);
			}
			catch
			{
                exitNow = true;
			}
		}


		private void ShowProgress()
		{
			// Show that we're connecting
			IsConnecting = true;
		}

		private void HideProgress()
		{
			IsConnecting = false;
		}

		private void SaveLoginSettings()
		{
			try
			{
				Configuration configuration = WFSDesigner.Globals.LocalConfiguration;

				WFSDesignerLibrary.UserInfoConfigurationSection userInfoSection = configuration.GetSection("UserSettings/UserAppSettings") as WFSDesignerLibrary.UserInfoConfigurationSection;

				try
				{
					// Forces a full save first; if that throws, the configuration is reloaded and
					// the section is fetched again, so the values below go into a fresh object.
					configuration.Save(ConfigurationSaveMode.Minimal, true);
				}
				catch
				{
					WFSDesigner.Globals.InitializeConfig();
					configuration = WFSDesigner.Globals.LocalConfiguration;
					userInfoSection = configuration.GetSection("UserSettings/UserAppSettings") as WFSDesignerLibrary.UserInfoConfigurationSection;
				}

                if (userInfoSection != null)
				{
					userInfoSection.Database = _database;
					userInfoSection.DataSource = _datasource;

					try
					{
						configuration.Save();
					}
					catch (ConfigurationErrorsException configErr)
					{
						// Configuration errors are traced with event 8307 and shown to the user;
						// any other exception falls to the outer handler, which only traces it.
						Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceException(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, configErr, 8307);
						MessageBox.Show(configErr.Message, Properties.Resources.Title, MessageBoxButton.OK, MessageBoxImage.Error);
					}
				}
			}
			catch (Exception ex)
			{
                // Do not show error, this is not a blocking error
				TraceHelper.TraceException(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Critical, ex, EventID.LogonError);
			}
		}

		/// <summary>
		/// Layers the values in order: defaults, then each non-empty value from the UserAppSettings
		/// section, then the SERVER and DATABASE application properties, which replace both values
		/// only when both are non-empty. For example, a section DataSource of SQL1 with SERVER set
		/// to SQL2 and DATABASE empty keeps SQL1 and leaves the database as the section value or
		/// WFDB. The return value says whether any stored value was found.
		/// </summary>
		private bool LoadLoginSettings()
		{
			// This local hides the field of the same name; the constructor stores the result in
			// the field.
			bool configExists = false;

			// Defaults:
			_datasource = "";
			_database = "WFDB";

			try
			{
				Configuration configuration = WFSDesigner.Globals.LocalConfiguration;

				WFSDesignerLibrary.UserInfoConfigurationSection userInfoSection = configuration.GetSection("UserSettings/UserAppSettings") as WFSDesignerLibrary.UserInfoConfigurationSection;
				if (userInfoSection != null)
				{
					if (userInfoSection.DataSource.Length > 0)
					{
						_datasource = userInfoSection.DataSource;
						configExists = true;
					}
					if (userInfoSection.Database.Length > 0)
					{
						_database = userInfoSection.Database;
						configExists = true;
					}
				}

				if ( Application.Current.Properties["SERVER"] != null && Application.Current.Properties["DATABASE"] != null )
				{
					string server = Application.Current.Properties["SERVER"].ToString();
					string database = Application.Current.Properties["DATABASE"].ToString();
					if(server.Length > 0 && database.Length > 0)
					{
						_datasource = server;
						_database = database;
						configExists = true;
						alwaysPrompt = false;
					}
				}

				// Falls back to the local SQL Express instance when no source supplied a server.
				if(_datasource.Length == 0)
				{
					_datasource = "localhost\\sqlexpress";
				}
			}
			catch (Exception ex)
			{
				TraceHelper.TraceException(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Critical, ex, EventID.LogonError);
				// After a failure the database keeps whatever value was set before the throw, at
				// least the WFDB default.
				_datasource = "localhost\\sqlexpress";
			}

			return configExists;
		}

		private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
		}

		/// <summary>
		/// Runs off the UI thread, so it touches only fields and its own WFStoreDB and never any
		/// control. This connection is only a probe; the completion handler connects again with a
		/// new object.
		/// </summary>
		private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			backgroundConnected = false;
			backgroundWorker.ReportProgress(0);
			WFStoreDB db = new WFStoreDB();
			backgroundConnected = db.Connect(_datasource, _database);
			if (!backgroundConnected)
			{
				lastErrorMessage = db.LastError;
			}
		}

		/// <summary>
		/// Text that is blank or only whitespace becomes the LoginFailed resource filled with the
		/// current Windows account name. The token WFSTOREDBVERSION, compared without regard to
		/// case, becomes the IncorrectDBVersion resource. Any other text passes through unchanged.
		/// For example, "  " yields the LoginFailed text naming the user.
		/// </summary>
		private static string GetErrorMessage(string errorMessage)
		{
			if (errorMessage.Trim().Length == 0)
			{
				errorMessage = string.Format(CultureInfo.InvariantCulture, Properties.Resources.LoginFailed, WindowsIdentity.GetCurrent().Name);
			}

			if(string.Compare(errorMessage, "WFSTOREDBVERSION", StringComparison.OrdinalIgnoreCase) == 0)
			{
				errorMessage = Properties.Resources.IncorrectDBVersion;
			}


			return errorMessage;
		}

		/// <summary>
		/// Settings are saved only after the second connection on the UI thread also succeeds, and
		/// that second WFStoreDB is the one the main window receives.
		/// </summary>
		private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (backgroundConnected)
			{
				HideProgress();

				WFStoreDB db = new WFStoreDB();
				bool connected = db.Connect(_datasource, _database);
				if (connected)
				{
					// Restore default
					this.Cursor = Cursors.Arrow;

					// Save these settings as we know they work
					SaveLoginSettings();

					this.Visibility = Visibility.Hidden;
					MainWindowClass mainwindowclass = new MainWindowClass(db);
					mainwindowclass.Show();
					this.Close();
				}
				else
				{
					// Get the last error for the message box
					string errorMessage = db.LastError;
					string title = string.Format(CultureInfo.InvariantCulture, Properties.Resources.CannotConnect, _datasource);
					
					System.Windows.MessageBox.Show(GetErrorMessage(errorMessage), title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
					// Made visible again because the window may have been hidden for an automatic
					// connect.
					this.Visibility = Visibility.Visible;
					// Component needs focus back
					this.Focus();
                    this.textBoxDataSource.Focus();
                    
				}
			}
			else
			{
				// Reached whenever the probe did not set backgroundConnected, including when the
				// worker threw, in which case the last stored message or the generic login text is
				// shown.
				string title = string.Format(CultureInfo.InvariantCulture, Properties.Resources.CannotConnect, _datasource);
				// Bad login - was the thread cancelled (e.Cancelled) or an error?
				System.Windows.MessageBox.Show(GetErrorMessage(this.lastErrorMessage), title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
				this.Visibility = Visibility.Visible;
				// Component needs focus back
				this.Focus();
                this.textBoxDataSource.Focus();
				HideProgress();
			}
		}

		/// <summary>
		/// Reads both text boxes, so the automatic connect in Window_Loaded depends on the boxes
		/// being filled first. The finally block puts the cursor back as soon as the worker has
		/// started. RunWorkerAsync throws while the worker is still busy, and the catch reports
		/// that like a failed connect.
		/// </summary>
		private void Connect()
		{
			_database = textBoxDatabase.Text;
			_datasource = textBoxDataSource.Text;
			try
			{
				this.Cursor = Cursors.Wait;
				ShowProgress();
				backgroundWorker.RunWorkerAsync();
			}
			catch (Exception ex)
			{
				TraceHelper.TraceException(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Critical, ex, EventID.LogonError);
				string title = string.Format(CultureInfo.InvariantCulture, Properties.Resources.CannotConnect, _datasource);
				System.Windows.MessageBox.Show(GetErrorMessage(ex.Message), title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
				this.Visibility = Visibility.Visible;
				this.Focus();
				this.textBoxDataSource.Focus();
			}
			finally
			{
				// Restore default
				this.Cursor = Cursors.Arrow;
			}
		}

		private void buttonLogon_Click(object sender, RoutedEventArgs e)
		{
			// Ignores clicks while a connect is running; the completion handler clears
			// IsConnecting through HideProgress.
			if (IsConnecting)
			{ //must be connecting
				return;
			}

			Connect();
		}

		private void buttonExit_Click(object sender, RoutedEventArgs e)
		{
			if (IsConnecting)
			{ //must be connecting
				return;
			}

			this.Close();
		}

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The load error is shown here rather than in the constructor, so the window closes
            // cleanly after it has loaded.
            if (exitNow)
            {
                string title = Properties.Resources.LoadError;
                MessageBox.Show(title, Properties.Resources.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                this.Close();
                return;
            }

            this.textBoxDataSource.Text = _datasource;
            this.textBoxDatabase.Text = _database;

            textBoxDataSource.Focus();

            // If we have data, and config exists, and the user doesn't want to always be prompted, try click log on
            if (!alwaysPrompt && configExists)
            {
                Connect();
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Only the BackgroundWorker is released; there is nothing unmanaged to free when disposing
        /// is false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.backgroundWorker.Dispose();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
