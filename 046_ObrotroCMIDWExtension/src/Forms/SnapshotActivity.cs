using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.ReportCentre.Interface.ReportGenerator;
using Obrotro.CMI.ReportCentre.Globalisation;
using Obrotro.CMI.ReportCentre.ReportGenerator;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.DWExtension.Localisation;
using GalretiaMessageBox = Obrotro.WinFormsControls.Forms.CtxMessageBox;
using GalretiaButton = Obrotro.WinFormsControls.Forms.CtxButton;

namespace Obrotro.CMI.DWExtension.Forms
{
	/// <summary>
	/// Progress dialog for one report job. It listens to the job's StateChanged event and closes
	/// itself when the job completes, is cancelled or disappears. Setting m_Job to null before
	/// Close tells OnClosed that no further cancel is needed.
	/// </summary>
	internal class SnapshotActivity : Form
	{
		private ActivityBar activityBar1;
        private TLabel label1;
		private System.Windows.Forms.Button u_Cancel;
		private System.ComponentModel.Container components = null;

		private IJob m_Job;
        private string m_ServerName;
        private TimeZoneInformation m_TimeZone;
		private DateTime m_DateTimeGMT;

		/// <summary>
		/// Designer-only constructor. Runtime callers use the job constructor so that m_Job is set
		/// before any event arrives.
		/// </summary>
		private SnapshotActivity()
		{
			InitializeComponent();
		}

		/// <summary>
		/// TimeZone and DateTimeGMT must be set before the form is shown, because OnLoad reads them
		/// to build the title.
		/// </summary>
		public SnapshotActivity(IJob job, string server) : this()
		{
			m_Job = job;
            m_ServerName = server;
			m_Job.StateChanged += new StateChangedHandler(JobStateChanged);
		}

		#region Windows Form Designer generated code

        protected override void Dispose( bool disposing )
		{
			if (disposing && components != null) 
		    {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SnapshotActivity));
			this.activityBar1 = new Obrotro.WinFormsControls.Forms.ActivityBar();
			this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// activityBar1
			// 
			resources.ApplyResources(this.activityBar1, "activityBar1");
			this.activityBar1.Name = "activityBar1";
			// 
			// label1
			// 
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.BackColor = System.Drawing.SystemColors.Control;
			this.label1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.label1.MultiLine = true;
			this.label1.Name = "label1";
			this.label1.TruncatedToolTipText = null;
			this.label1.UnTruncatedToolTipText = null;
			// 
			// u_Cancel
			// 
			resources.ApplyResources(this.u_Cancel, "u_Cancel");
			this.u_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.u_Cancel.Name = "u_Cancel";
			this.u_Cancel.Click += new System.EventHandler(this.CancelClicked);
			// 
			// SnapshotActivity
			// 
			this.CancelButton = this.u_Cancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_Cancel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.activityBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SnapshotActivity";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);

		}
		#endregion

		private void CancelClicked(object sender, System.EventArgs args)
		{
			// Disabled first so a second click cannot start another cancel. JobStateChanged also
			// reads this flag to tell that the user started a cancel.
			u_Cancel.Enabled = false;
			// Check that the job can be cancelled at this point in time
			// It is possible for the cancel button to be enabled when the
			// job is about to end which results in cancel generating
			// an exception
			try 
			{
				m_Job.Refresh();
			}
			catch (System.ApplicationException)
			{
				// Job that the activity bar is representing has completed.
				// Unhook the state changed event handler and close this form.
				m_Job.StateChanged -= new StateChangedHandler(JobStateChanged);
				m_Job = null;
				this.Close();
				return;
			}

			try 
			{
				m_Job.Cancel();
				m_Job.StateChanged -= new StateChangedHandler(JobStateChanged);
				m_Job = null;
				this.Close();
			}
			catch (JobCancelException exc)
			{
				// Both causes leave nothing to cancel, so the form closes as if the job had ended.
				if (exc.Cause == JobCancelException.Reason.JobComplete || exc.Cause == JobCancelException.Reason.StatusReadError)
				{
					// Job that the activity bar is representing has completed.
					// Unhook the state changed event handler and close this form.
					m_Job.StateChanged -= new StateChangedHandler(JobStateChanged);
					m_Job = null;
					this.Close();
				}
				else if (exc.Cause == JobCancelException.Reason.OtherError)
				{
					m_Job = null;
					this.Close();
				}
				else if (exc.Cause == JobCancelException.Reason.ReportDeleteError)
				{
					m_Job.StateChanged -= new StateChangedHandler(JobStateChanged);
					string capMessage = LocalisedString.Load("$GlobalMessageDialogCaption");
					string txtMessage = LocalisedString.Load("$DeleteReportMessage");
					string detailMessage = exc.InnerException.Message;

					GalretiaMessageBox.Show(txtMessage, capMessage, GalretiaButton.OK, GalretiaButton.OK, MessageBoxIcon.Error, detailMessage);
					m_Job = null;
					this.Close();
				}
			}
			catch (System.InvalidOperationException)
			{
				// There is a chance the job has finished just after we
				// disabled the cancel button.
				u_Cancel.Enabled = true;
			}
		}

		/// <summary>
		/// Any close that did not go through a handled path leaves m_Job set, so the job is
		/// cancelled here. Only a ReportDeleteError cause is reported; other causes are ignored.
		/// </summary>
		protected override void OnClosed(System.EventArgs args)
		{
			base.OnClosed(args);
			if (m_Job != null)
			{
				// Job has not finished
				m_Job.StateChanged -= new StateChangedHandler(JobStateChanged);
				try
				{
					m_Job.Cancel();
				}
				catch (JobCancelException exc)
				{
					if (exc.Cause == JobCancelException.Reason.ReportDeleteError)
					{
						string capMessage = LocalisedString.Load("$GlobalMessageDialogCaption");
						string txtMessage = LocalisedString.Load("$DeleteReportMessage");
						string detailMessage = exc.InnerException.Message;
						GalretiaMessageBox.Show(txtMessage, capMessage, GalretiaButton.OK, GalretiaButton.OK, MessageBoxIcon.Error, detailMessage);
					}
				}
			}
		}

		private void JobStateChanged(object sender, Obrotro.CMI.ReportCentre.Interface.ReportGenerator.StateChangedEventArgs args)
		{
			// StateChanged may be raised on a worker thread, so the call is marshalled to the
			// form's thread before any control is touched. BeginInvoke does not block the raising
			// thread.
			if (this.InvokeRequired) 
			{
				this.BeginInvoke(new StateChangedHandler(JobStateChanged), new object[] {sender, args});
				return;
			}

			// m_Job is null once the form has closed or cancelled, so events still queued after
			// that point are ignored.
			if (m_Job != null)
			{
				if (args.Equals(Obrotro.CMI.ReportCentre.Interface.ReportGenerator.StateChangedEventArgs.Cancelled))
				{
					m_Job.StateChanged -= new StateChangedHandler(JobStateChanged);
					m_Job = null;
					this.Close();
					return;
				}
				
				IStatus status = m_Job.Status;

				// We have a race condition in ReportCentre.  The code that
				// deletes the job first deletes the job row in 
				// job_info_tables and subsequently, the row in job_table.
				// If StateChanged event is thrown after the job row in
				// job_info_table is deleted (but the job row in job_table
				// is still there), Status will return null.  Since the 
				// cancel clicked event was the thing that triggered off the
				// job being deleted, we will ignore this invalid state
				if (status == null)
				{
					// A disabled Cancel button means the user started the cancel, so a null status
					// is the expected deletion. Otherwise the event is ignored and the form stays
					// open.
					if (!u_Cancel.Enabled)
					{
						m_Job.StateChanged -= new StateChangedHandler(JobStateChanged);
						m_Job = null;
						this.Close();
						return;
					}
				}
				else if (status.IsComplete)
				{
					// Hidden before any message box or report opens, so the finished progress
					// dialog does not stay showing behind them.
					this.Visible = false;

					if (status.Failed) 
					{
						string strCaption = LocalisedString.Load("$ReportErrorMessage");
						// Joins every status message, one per line, for the details pane.
						string strDetails = string.Join(System.Environment.NewLine, status.Messages, 0, status.Messages.GetLength(0));
						GalretiaMessageBox.Show(strCaption, Text, GalretiaButton.OK, GalretiaButton.OK, MessageBoxIcon.Error, strDetails);
					} 
					else if (status.HasWarnings) 
					{
						string strDetails = string.Join(System.Environment.NewLine, status.Messages, 0, status.Messages.GetLength(0));
						// Defaults to showing the report. The user can clear the checkbox to skip
						// Display.
						bool showReport = true;
						string strCaption = LocalisedString.Load("$ReportWarningMessage");
						string strCheckbox = LocalisedString.Load("$ReportWarningShowReportLabel");
						GalretiaMessageBox.Show(strCaption, Text, GalretiaButton.OK, GalretiaButton.OK, 
							MessageBoxIcon.Error, strDetails, false, null, strCheckbox, ref showReport);
						if (showReport) 
						  m_Job.Display();
					} 
					else 
					{
						m_Job.Display();
					}
					m_Job = null;
					this.Close();
				}
			}
		}

		protected override void OnLoad(EventArgs args)
		{
			base.OnLoad(args);

			// Title: This server: {0} ({1} {2})
			DateTime localTime = m_TimeZone.GetLocalTimeFromGMT(m_DateTimeGMT);
			// The offset is the local zone's distance from GMT at the snapshot time. For example,
			// local 14:30 against GMT 09:00 gives 5:30, shown as "+ 5:30" because {1,2} pads the
			// hour to width 2.
			TimeSpan offset = localTime - m_DateTimeGMT;
			string timeZoneOffset = String.Format("{0}{1,2}:{2:D2}", (offset >= TimeSpan.Zero ? "+" : ""), offset.Hours, offset.Minutes);
			this.Text = LocalisedString.Load("$SnapshotActivityTitle", new object[] {m_ServerName, localTime.ToString(), timeZoneOffset});
		}

		#region Properties
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Obrotro.CMI.ReportCentre.Globalisation.TimeZoneInformation TimeZone { get { return m_TimeZone; } set { m_TimeZone = value; } }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime DateTimeGMT { get { return m_DateTimeGMT; } set { m_DateTimeGMT = value; } }
		#endregion
	}
}
