/*
 * Runs the dialog that adds a license server, either from a bare host name turned into a fixed URL
 * or from a full http/https URL. OK stays disabled until the chosen input is usable, and clicking
 * it rejects URLs already in the extension's server list. It then locks the inputs and starts a
 * worker thread whose UrlVerifier requests the URL. VerifyComplete receives the verdict, moves
 * onto the UI thread, and either re-enables editing or replaces any entry with the same URL, adds
 * the server and closes. Cancel interrupts the worker and clears verifyThread, which
 * VerifyComplete reads as "discard this result".
 */
namespace Obrotro.CMI.LicensingExtension.Ceos.Ceo1
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Obrotro.CMI.LicensingExtension.Localisation;
	using LicenseServer = Obrotro.CMI.LicensingExtension.CmoTypes.LicenseServer;
	using Obrotro.CMI.LicensingExtension.CmoTypes.LicenseServer;
	using Obrotro.WinFormsControls.Forms;
	using System.Threading;
	using System.Net;

	/// <summary>
	/// Dialog for adding a license server by host name or URL.
	/// </summary>
	public class AddLicenseServerForm : Form
	{
		#region Private Members

		private RadioButton serverRadioButton;
		private RadioButton urlRadioButton;
		private ComboBox serverComboBox;
		private ComboBox urlComboBox;
		private Button okButton;
		private Button cancelButton;
		private System.ComponentModel.Container components = null;
		private Ceo m_Ceo;
        private Label serverLabel;
        private Label urlLabel;
        private Obrotro.WinFormsControls.Forms.TLabel InstructionLabel;
		
		// For use in thread
		private Extension extension;
		/// <summary>
		/// Set while a verification runs and cleared by Cancel or by VerifyComplete; null tells a
		/// late callback that its result is no longer wanted.
		/// </summary>
		private Thread verifyThread;
		private delegate void CloseDelegate();

		#endregion

		#region Constructors

		/// <summary>
		/// Only constructor.
		/// </summary>
		public AddLicenseServerForm(Extension ex, Ceo ceo)
		{
			InitializeComponent();
			extension = ex;
			m_Ceo = ceo;
            EnableOrDisableOK();  // Set the initial state of the Ok button.  
		}

		// Private function which enables or disables the "Ok" button
		private void EnableOrDisableOK()
		{
			// First check the current state of the radio buttons.
			// If "server" is checked we enable the Ok button if the text box isn't empty.
			if (serverRadioButton.Checked == true)
			{
				// Any non-empty host name is accepted here; it is only really tested later by the
				// web request.
				okButton.Enabled = serverComboBox.Text.Length > 0;
			}
			else  // "URL" must be selected
			{
				// Check to see if the URL text box has the correct prefix
				if (urlComboBox.Text.StartsWith("http://"))
				{
					// The http:// prefix is there but is there anything after it ?
					okButton.Enabled = urlComboBox.Text.Length > 7;
				}
				else if (urlComboBox.Text.StartsWith("https://"))
				{
					// The https:// prefix is there but is there anything after it ?
					okButton.Enabled = urlComboBox.Text.Length > 8;
				}
				else
				{
					okButton.Enabled = false;
				}
			}
		}


		#endregion
		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddLicenseServerForm));
         this.serverRadioButton = new System.Windows.Forms.RadioButton();
         this.urlRadioButton = new System.Windows.Forms.RadioButton();
         this.serverComboBox = new System.Windows.Forms.ComboBox();
         this.urlComboBox = new System.Windows.Forms.ComboBox();
         this.okButton = new System.Windows.Forms.Button();
         this.cancelButton = new System.Windows.Forms.Button();
         this.serverLabel = new System.Windows.Forms.Label();
         this.urlLabel = new System.Windows.Forms.Label();
         this.InstructionLabel = new Obrotro.WinFormsControls.Forms.TLabel();
         this.SuspendLayout();
         // 
         // serverRadioButton
         // 
         this.serverRadioButton.Checked = true;
         resources.ApplyResources(this.serverRadioButton, "serverRadioButton");
         this.serverRadioButton.Name = "serverRadioButton";
         this.serverRadioButton.TabStop = true;
         this.serverRadioButton.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.RadioButtonFocusHelper);
         this.serverRadioButton.CheckedChanged += new System.EventHandler(this.RadioButtons_CheckedChanged);
         // 
         // urlRadioButton
         // 
         resources.ApplyResources(this.urlRadioButton, "urlRadioButton");
         this.urlRadioButton.Name = "urlRadioButton";
         this.urlRadioButton.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.RadioButtonFocusHelper);
         this.urlRadioButton.CheckedChanged += new System.EventHandler(this.RadioButtons_CheckedChanged);
         // 
         // serverComboBox
         // 
         resources.ApplyResources(this.serverComboBox, "serverComboBox");
         this.serverComboBox.Name = "serverComboBox";
         this.serverComboBox.TextChanged += new System.EventHandler(this.ComboBox_TextChanged);
         // 
         // urlComboBox
         // 
         resources.ApplyResources(this.urlComboBox, "urlComboBox");
         this.urlComboBox.Name = "urlComboBox";
         this.urlComboBox.TextChanged += new System.EventHandler(this.ComboBox_TextChanged);
         // 
         // okButton
         // 
         resources.ApplyResources(this.okButton, "okButton");
         this.okButton.Name = "okButton";
         this.okButton.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.RadioButtonFocusHelper);
         this.okButton.Click += new System.EventHandler(this.okButton_Click);
         // 
         // cancelButton
         // 
         this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         resources.ApplyResources(this.cancelButton, "cancelButton");
         this.cancelButton.Name = "cancelButton";
         this.cancelButton.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.RadioButtonFocusHelper);
         this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
         // 
         // serverLabel
         // 
         resources.ApplyResources(this.serverLabel, "serverLabel");
         this.serverLabel.Name = "serverLabel";
         // 
         // urlLabel
         // 
         resources.ApplyResources(this.urlLabel, "urlLabel");
         this.urlLabel.Name = "urlLabel";
         // 
         // InstructionLabel
         // 
         this.InstructionLabel.AccessibleName = null;
         this.InstructionLabel.BackColor = System.Drawing.SystemColors.Control;
         this.InstructionLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
         resources.ApplyResources(this.InstructionLabel, "InstructionLabel");
         this.InstructionLabel.MultiLine = true;
         this.InstructionLabel.Name = "InstructionLabel";
         this.InstructionLabel.TruncatedToolTipText = null;
         this.InstructionLabel.UnTruncatedToolTipText = null;
         // 
         // AddLicenseServerForm
         // 
         this.AcceptButton = this.okButton;
         resources.ApplyResources(this, "$this");
         this.CancelButton = this.cancelButton;
         this.Controls.Add(this.urlLabel);
         this.Controls.Add(this.serverLabel);
         this.Controls.Add(this.cancelButton);
         this.Controls.Add(this.okButton);
         this.Controls.Add(this.urlComboBox);
         this.Controls.Add(this.serverComboBox);
         this.Controls.Add(this.urlRadioButton);
         this.Controls.Add(this.serverRadioButton);
         this.Controls.Add(this.InstructionLabel);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "AddLicenseServerForm";
         this.ShowInTaskbar = false;
         this.ResumeLayout(false);
		}
		#endregion

		#region Event Handlers

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			// Make sure we don't prevent a speedy shutdown.
			if (verifyThread != null)
			{
				// Interrupt only takes effect while the worker blocks, where UrlVerifier catches
				// ThreadInterruptedException and returns without a callback. Nulling the field
				// makes any callback that still arrives return early in VerifyComplete.
				verifyThread.Interrupt();
				verifyThread = null;
			}

			this.Close();
		}

		private void RadioButtons_CheckedChanged(object sender, System.EventArgs e)
		{
			// Check whether the "radio server" one is checked
			this.serverComboBox.Enabled = this.serverRadioButton.Checked;

			// Only the combo matching the checked radio button is editable. OK is re-evaluated
			// because the other field may hold different text.
			this.urlComboBox.Enabled = this.urlRadioButton.Checked;

			EnableOrDisableOK();
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			string url;
			string cmoName;

			if (this.serverRadioButton.Checked == true)
			{
				// Host name
				cmoName = this.serverComboBox.Text;

				// Automatically create url from server name.
				url = "http://" + cmoName + "/lmc/index.jsp";
			}
			else
			{
				// URL
				url = urlComboBox.Text;
			}

			// Now do some checks
			// We shouldn't allow the user to add a server with the same url as
			// an existing one.
			lock (extension.LicenseServers)
			{
				foreach (LicenseServer.Cmo licenseServer in extension.LicenseServers)
				{
					if (url.Equals(licenseServer.Url) == true)
					{
                        Obrotro.WinFormsControls.Forms.CtxMessageBoxOptions opt = new Obrotro.WinFormsControls.Forms.CtxMessageBoxOptions(LocalisedString.Load("$DuplicateURL"), this.Text);
                        opt.Buttons = WinFormsControls.Forms.CtxButton.Ok;
                        opt.Icon = System.Windows.Forms.MessageBoxIcon.Error;
                        opt.Parent=this;
                        Obrotro.WinFormsControls.Forms.CtxMessageBox.Show(opt);
						return;
					}
				}
			}

			// Only reached when no listed server has this URL. The add step in VerifyComplete
			// takes a separate lock, repeats the match and replaces rather than duplicates.
			verifyURL(url);
		}

		private void ComboBox_TextChanged(object sender, System.EventArgs e)
		{
			EnableOrDisableOK();
		}

		private void RadioButtonFocusHelper(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
		{
			// Catch error condition and return
			if (e == null) return;

			// Check it is an key event we are interested (up/down left/right) otherwise return.
			if ((e.KeyCode != Keys.Down) && (e.KeyCode != Keys.Up) && (e.KeyCode != Keys.Left) && (e.KeyCode != Keys.Right)) return;

			ButtonBase currentButton = null;

			// Arrow keys move focus to the partner control: server radio and URL radio swap, and
			// OK and Cancel swap. Up and Down act the same, and a disabled partner leaves the
			// focus where it is.
			if (serverRadioButton.Focused == true) currentButton = urlRadioButton;
			else if (urlRadioButton.Focused == true) currentButton = serverRadioButton;
			else if (okButton.Focused == true) currentButton = cancelButton;
			else if (cancelButton.Focused == true) currentButton = okButton;

			if (currentButton == null) return;

			if (currentButton.Enabled == true) currentButton.Focus();

			// Ignore the input key, don't really understand why this is the correct method but it seems to work !
			e.IsInputKey =!e.IsInputKey;
		}

		#endregion

		// Does the actual URL verification.
		private class UrlVerifier
		{
			/// <summary>
			/// Carries the verdict and the URL that was checked; the form supplies VerifyComplete,
			/// which is called on the worker thread.
			/// </summary>
			public delegate void VerifyCallback(bool verified, string url);

            VerifyCallback callback;
			string URLtoVerify;
            IWin32Window parentWindow;

			public UrlVerifier(VerifyCallback cb, string url, IWin32Window parent)
			{
				callback = cb;
				URLtoVerify = url;
				parentWindow = parent;
			}

			/// <summary>
			/// Runs on the worker thread started by verifyURL. Each handled outcome ends in one
			/// callback with the verdict, and an interrupt returns without one.
			/// </summary>
			public void Verify()
			{
				HttpWebRequest request;


				// Try to create the Web request
				try
				{ 
					// Create throws for strings that are not valid URIs or have no registered
					// scheme handler, and the cast fails for non-HTTP schemes such as ftp. The
					// bare catch turns all of these into an error box and a false result.
					request = (HttpWebRequest)HttpWebRequest.Create(URLtoVerify);
				}
				catch (System.Threading.ThreadInterruptedException)
				{
					// The user has pressed "Cancel", just return.
					return;
				}
				catch
				{
						CtxMessageBoxOptions opt = new CtxMessageBoxOptions(LocalisedString.Load("$URLFormatIncorrect"), LocalisedString.Load("$IncorrectURL"));
                        opt.Buttons = WinFormsControls.Forms.CtxButton.Ok;
                        opt.Icon    = System.Windows.Forms.MessageBoxIcon.Error;
                        opt.Parent  = parentWindow;
                        CtxMessageBox.Show(opt);
						// Not a valid HTTP web request
						callback(false, URLtoVerify);
						return;
				}

                // I am not sure if this test is necessary, but it was in the old version so I am leaving it in.
                if (request is HttpWebRequest == false)
                {
                    CtxMessageBoxOptions opt = new CtxMessageBoxOptions(LocalisedString.Load("$MalformedURL"), LocalisedString.Load("$IncorrectURL"));
                    opt.Buttons = WinFormsControls.Forms.CtxButton.Ok;
                    opt.Icon    = System.Windows.Forms.MessageBoxIcon.Error;
                    opt.Parent  = parentWindow;
                    CtxMessageBox.Show(opt);
                    callback(false, URLtoVerify);
                    return;
                }

				// Now try to issue the web request and validate the response.
				// Its not enough to just see something is at the end of the HTTP request, because
				// it might be an (HTML) 404. If the status is "OK" we should be done.
				HttpWebResponse response;

				try
				{
					// GetResponse throws WebException for error status codes, so passing this try
					// means the server answered with a success status.
					response = (HttpWebResponse)request.GetResponse();
				}
				catch (System.Threading.ThreadInterruptedException)
				{
					// The user has pressed "Cancel", just return.
					return;
				}
				catch (WebException we)
				{
					// ProtocolError means the server replied with an error status. A message
					// containing "401" is accepted outright; any other status lets the user decide
					// with a Yes/No box.
					if (we.Status == WebExceptionStatus.ProtocolError)
					{
						// Apparently there can be a protocol error but if the text states "401" this is a valid license server.
						if (we.Message.IndexOf("401") >= 0)
						{
							callback(true, URLtoVerify);
						}
						else
						{
							CtxMessageBoxOptions opt = new CtxMessageBoxOptions(we.Message + "\n\n" + LocalisedString.Load("$ContinueAnyway"), LocalisedString.Load("$IncorrectURL"));
                            opt.Buttons = WinFormsControls.Forms.CtxButton.Yes | WinFormsControls.Forms.CtxButton.No;
							opt.Icon    = System.Windows.Forms.MessageBoxIcon.Question;
							opt.Parent  = parentWindow;
							CtxButton result = CtxMessageBox.Show(opt);
							if(result == WinFormsControls.Forms.CtxButton.Yes)
								callback(true, URLtoVerify);
							else
								callback(false, URLtoVerify);
						}
					}
					else
					{
						// Every other failure status, such as an unresolvable name or a refused
						// connection, is shown with the localised timeout text, again with the
						// choice to continue.
						CtxMessageBoxOptions opt = new CtxMessageBoxOptions((LocalisedString.Load("$URLTimeout") +"\n\n" + LocalisedString.Load("$ContinueAnyway")), LocalisedString.Load("$IncorrectURL"));
                        opt.Buttons = WinFormsControls.Forms.CtxButton.Yes |WinFormsControls.Forms.CtxButton.No;
                        opt.Icon    = System.Windows.Forms.MessageBoxIcon.Question;
                        opt.Parent  = parentWindow;
                        CtxButton result = CtxMessageBox.Show(opt);
                        if(result == WinFormsControls.Forms.CtxButton.Yes)
                            callback(true, URLtoVerify);
                        else
                            callback(false, URLtoVerify);
					}
					return;
				}

				// close the connection
				response.Close();

				// It must be OK
				callback(true, URLtoVerify);
			}
		}

#region Thread Specific Code

		private void verifyURL(string url)
		{
			// Lock the input controls while the verification is running.
			cancelButton.Focus();
			// The inputs stay disabled until VerifyComplete either re-enables them on failure or
			// closes the form; Cancel stays usable so the user can abort.
			serverRadioButton.Enabled = false;
			urlRadioButton.Enabled = false;
			serverComboBox.Enabled = false;
			urlComboBox.Enabled = false;
			okButton.Enabled = false;

			// Create a new thread to verify the url points to a working web resource.
            UrlVerifier.VerifyCallback callback = new UrlVerifier.VerifyCallback(VerifyComplete);
            UrlVerifier v = new UrlVerifier(callback, url, this);
			// A new Thread is a foreground thread by default, so it can hold the process open
			// until the request ends unless Cancel interrupts it.
			verifyThread = new Thread(new ThreadStart(v.Verify));
			verifyThread.Start();
		}

		private void VerifyComplete(bool verified, string url)
		{
			// Run the completion on the UI thread.
			if (this.InvokeRequired == true)
			{
				try
				{
					// Invoke blocks the worker until the UI thread has run this same method, which
					// then skips this branch. If the form is already gone, Invoke throws and the
					// result is dropped.
					this.Invoke(new UrlVerifier.VerifyCallback(VerifyComplete), new object[] { verified, url });
				}
				catch (InvalidOperationException)
				{
					// The form has already been closed and disposed.
				}
				return;
			}

			// The user has pressed "Cancel" or the form is gone.
			if (this.IsDisposed || verifyThread == null) return;

			// Clearing the field marks this result as consumed, so a repeated or late callback is
			// ignored.
			verifyThread = null;

			// First off - check we were actually verified - if not allow the user to edit the URL
			// again and recheck the return values.
			if (verified == false)
			{
				// The radio buttons come back on, but each combo is enabled only when its mode is
				// selected, mirroring RadioButtons_CheckedChanged.
				serverRadioButton.Enabled = true;
				urlRadioButton.Enabled = true;
				serverComboBox.Enabled = serverRadioButton.Checked;
				urlComboBox.Enabled = urlRadioButton.Checked;
				EnableOrDisableOK();
				return;
			}
            
			// Extract the host name from the URL
			string hostname = url;
			int start = url.IndexOf("//");
			if (start >= 0)
			{
				start += 2;
				int end = url.IndexOf("/", start);
				if (end >= 0)
				{
					hostname = url.Substring(start, end - start);
				}
			}

			LicenseServer.Cmo licenseServer = new LicenseServer.Cmo(hostname, url);

			lock (extension.LicenseServers)
			{
				foreach (LicenseServer.Cmo ls in extension.LicenseServers)
				{
					if (ls.Url.Equals(url) == true)
					{
						// Breaking right after Remove leaves the loop before the enumerator sees
						// the changed list. Only the first match is removed, then the new entry is
						// added.
						extension.LicenseServers.Remove(ls);
						break;
					}
				}

				extension.LicenseServers.Add(licenseServer);
			}

			// AddItemAsync waits for the explorer to add the item. Nothing is shown when no view
			// has attached an explorer yet.
			m_Ceo.AddItemAsync(licenseServer);

			// Do this in a thread safe way
			if (this.InvokeRequired == true)
			{
				this.Invoke(new CloseDelegate(this.Close));
			}
			else
			{
				this.Close();
			}			
		}
#endregion // Thread specific code.    
    }
}
