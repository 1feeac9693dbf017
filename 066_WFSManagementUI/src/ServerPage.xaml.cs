/*
 * A wizard page for choosing a server and one of its running workflow runtimes. Two
 * DispatcherTimers both call Connect: one fires shortly after the page loads, and the other is
 * restarted on each edit of the server name, so a connect starts only after typing pauses. Connect
 * pings the host, asks the wizard's RuntimeHelper to connect, fills the runtime list with the
 * running services, and stores the server and runtime in the wizard cache. UpdateButtons then
 * turns the result into the wizard's navigation state. On the first load, a single runtime moves
 * the wizard on by itself, and no runtimes closes the wizard.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Obrotro.WorkflowStudio.Helpers;
using System.Globalization;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;

namespace WFSManagementUI
{
	/// <summary>
	/// Specifies a page for specifying the server and runtime.
	/// </summary>
	public partial class ServerPage : Page, UIHelper.IWizardPage
	{
		private UIHelper.WizardManager wizardManager;
		private JobWizard jobWizard;

		/// <summary>
		/// Delay in milliseconds before a typed server name is connected; Initialize raises it to
		/// 2000 outside Studio mode.
		/// </summary>
		private int connectTimerInterval = 500;
		private int initTimerInterval = 500;

		private DispatcherTimer connectTimer;
		private DispatcherTimer initTimer;
		private string currentServer;
		private string pingStatus;
		/// <summary>
		/// Every runtime the last successful connect returned, including ones that are not running.
		/// </summary>
		GALRETIAWorkflowRuntime[] runtimes;

		/// <summary>
		/// True only after a connect lists at least one running runtime; any edit to the server
		/// name clears it.
		/// </summary>
		private bool pageValid;
		private bool canGoBack;
		private bool canGoNext;
		private bool canFinish;

		/// <summary>
		/// Creates a server page.
		/// </summary>
		public ServerPage()
		{
			InitializeComponent();

			// Create timer for checking server connects
			connectTimer = new System.Windows.Threading.DispatcherTimer();
			// Both timers feed Connect, which stops both of them, so whichever fires first makes
			// the single connect attempt.
			connectTimer.Tick += new EventHandler(Connect);
			connectTimer.Interval = TimeSpan.FromMilliseconds(connectTimerInterval);

			// Create a timer for initial load
			initTimer = new DispatcherTimer();
			initTimer.Tick += new EventHandler(Connect);
			initTimer.Interval = TimeSpan.FromMilliseconds(initTimerInterval);

			ProgressPanel.Visibility = Visibility.Hidden;
			ServerName.Focus();
			Loaded += new RoutedEventHandler(ServerPage_Loaded);
			RuntimeSelector.SelectionChanged += new SelectionChangedEventHandler(RuntimeSelector_SelectionChanged);
		}

		private void RuntimeSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Clearing the list also raises this event and briefly stores null as the runtime
			// until Connect sets it again.
			jobWizard.Cache.Runtime = (string)RuntimeSelector.SelectedItem;
		}

		private void ServerPage_Loaded(object sender, RoutedEventArgs e)
		{
			initTimer.Start();	
		}

		#region IWizardPage Members
		public void SaveState()
		{
		}

		public void Initialize(UIHelper.WizardManager wizard, object extraData)
		{
			// Only the first call captures the wizard and its data; later calls keep the original
			// objects.
			if (wizardManager == null)
			{
				wizardManager = wizard;
				jobWizard = (JobWizard)extraData;
			}

			if(jobWizard != null)
			{
				Title = Properties.Resources.SelectServerMessage;

				if(jobWizard.RuntimeHelper != null)
				{
					ServerName.Text = jobWizard.Cache.Server;
				}
			}

            // In Studio mode the server is fixed to the local machine and cannot be edited or
            // browsed.
            if (jobWizard.MainWindow.Mode == Obrotro.WorkflowStudio.Cmdlets.WFSMode.Studio )
			{
				ServerName.Text = System.Environment.MachineName;
				ServerName.IsEnabled = false;
				Browse.Visibility = Visibility.Hidden;
			}
			else
			{
				//give user time to type
				connectTimerInterval = 2000;
				connectTimer.Interval = TimeSpan.FromMilliseconds(connectTimerInterval);
			}
		}

		public bool CanGoBack
		{
			get { return canGoBack; }
		}

		public bool CanGoNext
		{
			get { return canGoNext; }
		}

		public bool CanCancel
		{
			get { return true; }
		}

		public bool CanFinish
		{
			get { return canFinish; }
		}
		#endregion

		private void BrowseClicked(object sender, RoutedEventArgs e)
		{
			ServerBrowser browser = new ServerBrowser(jobWizard.MainWindow);
			if (browser.ShowDialog() == true)
			{
				ServerName.Text = browser.SelectedServer.Name;
			}
		}

		/// <summary>
		/// Returns true whenever Send gives back a reply, whatever its status, and stores the
		/// round-trip time in milliseconds as text. When Send throws, pingStatus takes the inner
		/// exception's message and the result is false, and Connect passes that message on as the
		/// connection error.
		/// </summary>
		private bool PingHost(string hostName)
		{
			bool result = false;
			
			try
			{
				Ping ping = new Ping();
				PingReply pingReply = ping.Send(hostName);
				pingStatus = pingReply.RoundtripTime.ToString(CultureInfo.CurrentUICulture);
				result = true;
			}
			catch (Exception ex)
			{
				result = false;
				pingStatus = ex.InnerException.Message;
			}
			
			return result;
		}

		private void Connect(object sender, EventArgs e)
		{
			connectTimer.Stop();
			initTimer.Stop();
			Cursor savedCursor = this.Cursor;
			pageValid = false;
			try
			{
				// Get server name - this connect routine is used for server name textbox leaving.
				if (ServerName.Text.Length > 0)
				{
					currentServer = ServerName.Text;
				}

				// If nothing to connect to, and not valid, just return
				if (currentServer == null)
				{
					return;
				}

				if (currentServer.Length == 0)
				{
					return;
				}

				// So we can tell user it's connecting
				ProgressPanel.Visibility = Visibility.Visible;
				string waitMessage = string.Format(CultureInfo.InvariantCulture, Properties.Resources.ConnectingToMessage, currentServer);
				WaitMessage.Text = waitMessage;

				// Don't let user click button until we are done
				RuntimeSelector.IsEnabled = false;
				// Updating the layout and pumping events lets the progress panel paint before the
				// ping and the connect block the UI thread.
				UpdateLayout();
				UIHelper.WPFHelpers.DoEvents();
				Cursor = Cursors.Wait;
				
				// Need to ping the host first
				bool canPing = this.PingHost(currentServer);
				
				if (canPing)
				{
					jobWizard.RuntimeHelper.Connect(currentServer);
				}
				else
				{
					jobWizard.RuntimeHelper.HasError = true;
					jobWizard.RuntimeHelper.LastErrorMessage = pingStatus;
				}

				ProgressPanel.Visibility = Visibility.Hidden;
				RuntimeSelector.IsEnabled = true;

				// Server is found! We'll populate our combobox with the available runtimes
				if (!jobWizard.RuntimeHelper.HasError)
				{
					runtimes = jobWizard.RuntimeHelper.Runtimes;
					if (runtimes != null)
					{
						RuntimeSelector.Items.Clear();
						foreach (GALRETIAWorkflowRuntime runtime in runtimes)
						{
							// Runtimes that are not running are left out, so the count below
							// covers only usable ones.
							if (runtime.ServiceStatus == RuntimeStatus.Running)
							{
								RuntimeSelector.Items.Add(runtime.ServiceName);
							}
						}

						// Select the first one, then save the selected runtime
						RuntimeSelector.SelectedIndex = 0;
						jobWizard.Cache.Server = currentServer;
						jobWizard.Cache.Runtime = (string)RuntimeSelector.SelectedItem;
						pageValid = RuntimeSelector.Items.Count > 0;
						
						// Set buttons if this is initial load
						if (jobWizard.Cache.ServerPageInitialLoad)
						{
							if (RuntimeSelector.Items.Count == 1)
							{
								// Go to next page
								canGoNext = true;
								wizardManager.GoNext();
							}

							if (RuntimeSelector.Items.Count == 0)
							{
								canGoNext = false;
								System.Windows.MessageBox.Show(Properties.Resources.NoRuntimesRunning, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Warning);
								jobWizard.Close();
							}

							jobWizard.Cache.ServerPageInitialLoad = false;
						}
					}
				}
				else
				{
					RuntimeSelector.Items.Clear();
					ProgressPanel.Visibility = Visibility.Hidden;
					UIHelper.WPFHelpers.DoEvents();
					string msg = string.Format(CultureInfo.InvariantCulture, Properties.Resources.ErrorConnecting, currentServer);
					System.Windows.MessageBox.Show(jobWizard.RuntimeHelper.LastErrorMessage, msg, MessageBoxButton.OK, MessageBoxImage.Warning);
				}

			}
			catch (Exception unexpectedException)
			{
				RuntimeSelector.Items.Clear();
				ProgressPanel.Visibility = Visibility.Hidden;
				UIHelper.WPFHelpers.DoEvents();
				TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, unexpectedException, EventID.GeneralError);
				string msg = string.Format(CultureInfo.InvariantCulture, Properties.Resources.ErrorConnecting, currentServer);
				System.Windows.MessageBox.Show(msg, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Warning);
			}
			finally
			{
				this.Cursor = savedCursor;
				ProgressPanel.Visibility = Visibility.Hidden;
			}

			UpdateButtons();
		}

		/// <summary>
		/// Back and Finish are always off on this page; Next follows pageValid.
		/// </summary>
		private void UpdateButtons()
		{
			canFinish = false;
			canGoBack = false;
			
			if (pageValid)
			{
				canGoNext = true;
			}
			else
			{
				canGoNext = false;
			}
			wizardManager.UpdateButtonStates();
		}

		/// <summary>
		/// Restarts the debounce timer on every change, so Connect runs only once the text has been
		/// unchanged for the timer's interval.
		/// </summary>
		private void ServerTextChanged(object sender, TextChangedEventArgs e)
		{
			if (connectTimer.IsEnabled)
			{
				connectTimer.Stop();
			}

			pageValid = false;
			connectTimer.Start();
		}
	}
}
