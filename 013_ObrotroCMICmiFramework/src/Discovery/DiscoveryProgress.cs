/*
 * Runs one discovery transaction behind a small progress dialog. The constructor routes the
 * request's status callback and the transaction's completion event to this form, and the first
 * activation starts a worker thread that queues the transaction with the framework's discovery
 * manager. Progress and completion arrive on other threads, so they are marshalled back through
 * Invoke before any control is touched. On completion the framework receives the results, the
 * checkbox state is saved in the shared discovery settings under "ShowCompleteDialog", and the
 * dialog either closes itself or becomes a completion summary with a Close button.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiFramework.Localisation;

namespace Obrotro.CMI.CmiFramework.Discovery
{
	/// <summary>
	/// Summary description for DiscoveryProgress.
	/// </summary>
	internal class DiscoveryProgress : Form, IDiscoveryDialog
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label u_DiscoObjsLabel;
		private System.Windows.Forms.Button u_DiscoAbort;
		private Obrotro.WinFormsControls.Forms.ActivityBar u_progressBar;
		private DiscoveryRequest m_discoveryRequest;
		private DiscoveryTransaction m_discoveryTransaction;
		private DiscoveryResults m_discoveryResults;
		/// <summary>
		/// Set when discovery finishes or when CloseDialog aborts it. It stops late progress from
		/// overwriting the label and decides whether closing has to abort the transaction.
		/// </summary>
		private bool m_complete;
		private System.Windows.Forms.CheckBox u_dismissCompleteCheck;
		private IDictionary m_settings;
		private System.Windows.Forms.Label u_discoveryStatusLbl;
		private CmiFramework m_framework;
		/// <summary>
		/// When true, Complete closes the dialog even when the checkbox is clear.
		/// </summary>
		private bool m_forceDialogClose = false;
		/// <summary>
		/// OnActivated runs every time the form regains focus, and this flag limits discovery to
		/// the first activation.
		/// </summary>
		private bool m_activated = false;

		internal DiscoveryProgress( CmiFramework framework )
			:this(framework, DiscoveryRequest.CreateGlobalDiscoveryRequest(framework))
		{
		}
		internal DiscoveryProgress( CmiFramework framework, DiscoveryRequest discoveryRequest, bool forceDialogClose )
			: this(framework, discoveryRequest)
		{
			m_forceDialogClose = forceDialogClose;
		}

		internal DiscoveryProgress( CmiFramework framework, DiscoveryRequest discoveryRequest )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_framework = framework;
			m_discoveryRequest = discoveryRequest;
			// Progress reaches DoProgress through the request. The end of the run reaches
			// OnDiscoveryCompletedHandler through the transaction's event.
			m_discoveryRequest.DiscoveryStatusCallback = new DiscoveryStatusCallback( this.DoProgress );
			m_discoveryTransaction = new DiscoveryTransaction( m_discoveryRequest );
            m_discoveryTransaction.DiscoveryCompleted += new Obrotro.CMI.CmiFramework.Discovery.DiscoveryCompletedEventHandler(OnDiscoveryCompletedHandler);

			//Restore persisted settings
			m_settings = framework.DiscoverySettings;
			// If the setting has never been saved, the checkbox keeps its designer default.
			if( m_settings.Contains("ShowCompleteDialog") )
			{
				u_dismissCompleteCheck.Checked = (bool)m_settings["ShowCompleteDialog"];
			}

			framework.DiscoveredViewTree.OnExpand();
		}

		protected override void OnActivated(System.EventArgs e)
		{
			base.OnActivated(e);

			if (!m_activated)
			{
				m_activated = true;

				// Queueing runs off the UI thread so the form keeps painting and can receive the
				// status callbacks, which it marshals back itself.
				System.Threading.Thread DiscoveryThread = new System.Threading.Thread(new ThreadStart(BeginDiscovery));
				DiscoveryThread.Start();
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void BeginDiscovery()
		{
			// No need to wait for Discovery to complete because the
			// discovery status callbacks set the progress bar
			// used in the progress dialog

			m_framework.DiscoveryManager.QueueDiscovery(m_discoveryTransaction);
		}//BeginDiscovery

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiscoveryProgress));
			this.u_progressBar = new Obrotro.WinFormsControls.Forms.ActivityBar();
			this.u_DiscoAbort = new System.Windows.Forms.Button();
			this.u_DiscoObjsLabel = new System.Windows.Forms.Label();
			this.u_dismissCompleteCheck = new System.Windows.Forms.CheckBox();
			this.u_discoveryStatusLbl = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// u_progressBar
			// 
			resources.ApplyResources(this.u_progressBar, "u_progressBar");
			this.u_progressBar.Name = "u_progressBar";
			// 
			// u_DiscoAbort
			// 
			resources.ApplyResources(this.u_DiscoAbort, "u_DiscoAbort");
			this.u_DiscoAbort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.u_DiscoAbort.Name = "u_DiscoAbort";
			this.u_DiscoAbort.Click += new System.EventHandler(this.DiscoAbort_Click);
			// 
			// u_DiscoObjsLabel
			// 
			resources.ApplyResources(this.u_DiscoObjsLabel, "u_DiscoObjsLabel");
			this.u_DiscoObjsLabel.Name = "u_DiscoObjsLabel";
			// 
			// u_dismissCompleteCheck
			// 
			resources.ApplyResources(this.u_dismissCompleteCheck, "u_dismissCompleteCheck");
			this.u_dismissCompleteCheck.Name = "u_dismissCompleteCheck";
			// 
			// u_discoveryStatusLbl
			// 
			resources.ApplyResources(this.u_discoveryStatusLbl, "u_discoveryStatusLbl");
			this.u_discoveryStatusLbl.Name = "u_discoveryStatusLbl";
			// 
			// DiscoveryProgress
			// 
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.u_DiscoAbort;
			this.Controls.Add(this.u_discoveryStatusLbl);
			this.Controls.Add(this.u_dismissCompleteCheck);
			this.Controls.Add(this.u_DiscoObjsLabel);
			this.Controls.Add(this.u_DiscoAbort);
			this.Controls.Add(this.u_progressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DiscoveryProgress";
			this.ShowInTaskbar = false;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DiscoveryProgress_FormClosed);
			this.Closed += new System.EventHandler(this.DiscoveryProgress_Closed);
			this.ResumeLayout(false);

		}
		#endregion


		private void DiscoAbort_Click(object sender, System.EventArgs e)
		{
			// The request is reported as not completed, with whatever results have arrived so far.
			// Those results are null unless the completion event has already run.
			m_framework.CompleteDiscovery(false, m_discoveryRequest, m_discoveryResults);
			CloseDialog();
		}

		private void DiscoveryProgress_Closed(object sender, System.EventArgs e)
		{
			if( !m_complete )
			{
				// This covers closes that bypass CloseDialog, such as the title-bar close, so a
				// running transaction is aborted when the dialog goes away.
				m_discoveryTransaction.Abort();
			}
		}

		private void CloseDialog()
		{
			// While discovery runs, the first call only aborts and marks the run complete without
			// closing. A later call takes the else branch, stores the checkbox and closes the
			// form.
			if( !m_complete )
			{
				m_discoveryTransaction.Abort();
				m_complete = true;
			}
			else
			{
				lock(m_settings.SyncRoot)
				{
					m_settings["ShowCompleteDialog"] = u_dismissCompleteCheck.Checked;
				}
				this.Close();
			}
		}

		#region IDiscoveryDialog Members

		/// <summary>
		/// Discovery status has changed
		/// </summary>
		public void DoProgress( int numDiscovered, int total )
		{
			if( this.InvokeRequired )
			{
				object[] args = new object[]{ numDiscovered, total };
				// Invoke is synchronous, so the worker thread waits until the label has been
				// updated on the UI thread.
				this.Invoke( new DoProgressDelegate(this.DoProgress), args );
				return;
			}
			if( !m_complete )
			{
				u_DiscoObjsLabel.Text = LocalisedString.Load("Framework_","$Discovery_Progress", numDiscovered);
				u_DiscoObjsLabel.Visible = true;
			}
		}//doProgress

		/// <summary>
		/// Discovery has completed...Move to next step.
		/// </summary>
		public void Complete( int numDiscovered )
		{
			if( this.InvokeRequired )
			{
				object[] args = new object[]{ numDiscovered };
				this.Invoke( new CompleteDelegate(this.Complete), args );
				return;
			}

			Cursor.Current = Cursors.WaitCursor;

			// The results passed here are the ones stored by OnDiscoveryCompletedHandler, so that
			// handler must set them before calling Complete.
			m_framework.CompleteDiscovery( true, m_discoveryRequest, m_discoveryResults );
			u_progressBar.Complete();

			m_complete = true;
			lock(m_settings.SyncRoot)
			{
				m_settings["ShowCompleteDialog"] = u_dismissCompleteCheck.Checked;
			}

			// A checked box means close automatically. For example, with the box clear and
			// m_forceDialogClose false, the dialog stays open and relabels itself as a completion
			// summary.
			if( u_dismissCompleteCheck.Checked == true || m_forceDialogClose)
			{
				this.Close();
			}
			else
			{
				this.Text = LocalisedString.Load("Framework_","$Discovery_Complete");
				u_discoveryStatusLbl.Text =  LocalisedString.Load("Framework_","$Discovery_Complete")+":";
				u_DiscoAbort.Text =  LocalisedString.Load("Framework_","$Close");
				u_DiscoObjsLabel.Text = LocalisedString.Load("Framework_","$Discovery_Progress", numDiscovered);
				u_DiscoObjsLabel.Visible = true;
				//Toggle so default button is Close not Cancel...just a nicety
				this.CancelButton = null;
				// After completion the same button still runs DiscoAbort_Click. There CloseDialog
				// takes its complete branch, saves the checkbox and closes.
				this.AcceptButton = u_DiscoAbort;
			}
			Cursor.Current = Cursors.Default;
		}//complete

		#endregion

        private void OnDiscoveryCompletedHandler(Object sender, DiscoveryCompletedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                DiscoveryCompletedEventHandler d = new DiscoveryCompletedEventHandler(OnDiscoveryCompletedHandler);
                object[] args = new object[] { sender, e };
                this.Invoke(d, args);
                return;
            }
            // Results are stored before Complete runs because Complete hands them to the
            // framework.
            m_discoveryResults = e.Results;
            this.Complete(e.NumberDiscovered);
        }
        private void DiscoveryProgress_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Detaching from the transaction's event stops a later completion from calling into
            // the closed form.
            m_discoveryTransaction.DiscoveryCompleted -= new Discovery.DiscoveryCompletedEventHandler(OnDiscoveryCompletedHandler);
        }
	}
}
