/*
 * Asks for a snapshot time for one server and, when Create is pressed, runs a server snapshot
 * report generator and keeps the job it returns. The caller passes the server name and remote time
 * zone, sets Framework, and reads Job once ShowDialog returns OK. The time control holds two zones
 * in a fixed order, local then remote, and the create step picks the remote one by position.
 * OnLayout sizes the form to the instruction text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.ReportCentre.ReportGenerator;
using Obrotro.CMI.ReportCentre.Interface.ReportGenerator;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Globalisation;
using Obrotro.CMI.ReportCentre.Controls;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Forms
{
	internal class CreateServerSnapshotDialogue : Form
	{
		Obrotro.WinFormsControls.Forms.TLabel u_Instruction;
		TZDateTimeControl	u_SnapshotTime;
		Button u_Create;
		Button u_Cancel;
		Panel u_BottomPanel;
		private System.Windows.Forms.Panel u_TopPanel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private static string c_LocalTimeZoneLabel;
		private static string c_RemoteTimeZoneLabel;

		/// <summary>
		/// CMI framework reference for querying the job
		/// </summary>
		protected ICmiFramework		m_Framework;

		/// <summary>
		/// Server Name
		/// </summary>
		protected string			m_ServerName;

		/// <summary>
		/// Report generator result. passed back to create report dialogue
		/// so it can monitor the job.
		/// </summary>
		protected IJob				m_Job;

		/// <summary>
		/// Loads the two time-zone labels once, shared by every instance.
		/// </summary>
		static CreateServerSnapshotDialogue()
		{
			c_LocalTimeZoneLabel = LocalisedString.Load("$UseLocalTimeZone");
			c_RemoteTimeZoneLabel = LocalisedString.Load("$UseRemoteTimeZone");
		}

		/// <summary>
		/// Runs the designer setup; the public constructor chains here so the time control exists
		/// before it is filled.
		/// </summary>
		private CreateServerSnapshotDialogue()
		{
			this.InitializeComponent();
		}

		public CreateServerSnapshotDialogue( string server, TimeZoneInformation remoteTZ ) : this()
		{
			m_ServerName = server;
			this.Text = LocalisedString.Load("$CreateSnapshotTitle",m_ServerName);
			// Index 0 is the local zone and index 1 the remote one; CreateClicked reads index 1,
			// so this order must hold.
			u_SnapshotTime.TimeZones.Add(new TimeZoneEntry(TZDateTimeControl.DefaultTimeZone.TimeZone,c_LocalTimeZoneLabel));
			u_SnapshotTime.TimeZones.Add(new TimeZoneEntry(remoteTZ,c_RemoteTimeZoneLabel));
			// Replaces the designer's fixed start value with the current time in universal time.
			u_SnapshotTime.ValueGMT = DateTime.Now.ToUniversalTime();
		}

		#region Windows Form designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateServerSnapshotDialogue));
            this.u_Instruction = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_SnapshotTime = new Obrotro.CMI.ReportCentre.Controls.TZDateTimeControl();
            this.u_Create = new System.Windows.Forms.Button();
            this.u_Cancel = new System.Windows.Forms.Button();
            this.u_BottomPanel = new System.Windows.Forms.Panel();
            this.u_TopPanel = new System.Windows.Forms.Panel();
            this.u_BottomPanel.SuspendLayout();
            this.u_TopPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_Instruction
            // 
            this.u_Instruction.AccessibleName = null;
            this.u_Instruction.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_Instruction, "u_Instruction");
            this.u_Instruction.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_Instruction.MultiLine = true;
            this.u_Instruction.Name = "u_Instruction";
            this.u_Instruction.TruncatedToolTipText = null;
            this.u_Instruction.UnTruncatedToolTipText = null;
            // 
            // u_SnapshotTime
            // 
            resources.ApplyResources(this.u_SnapshotTime, "u_SnapshotTime");
            this.u_SnapshotTime.MaxDateGMT = new System.DateTime(9998, 12, 30, 12, 0, 0, 0);
            this.u_SnapshotTime.MinDateGMT = new System.DateTime(1753, 1, 1, 12, 0, 0, 0);
            this.u_SnapshotTime.Name = "u_SnapshotTime";
            this.u_SnapshotTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.u_SnapshotTime.ValueGMT = new System.DateTime(2004, 3, 1, 22, 13, 55, 0);
            // 
            // u_Create
            // 
            resources.ApplyResources(this.u_Create, "u_Create");
            this.u_Create.Name = "u_Create";
            this.u_Create.Click += new System.EventHandler(this.CreateClicked);
            // 
            // u_Cancel
            // 
            resources.ApplyResources(this.u_Cancel, "u_Cancel");
            this.u_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_Cancel.Name = "u_Cancel";
            // 
            // u_BottomPanel
            // 
            this.u_BottomPanel.Controls.Add(this.u_SnapshotTime);
            this.u_BottomPanel.Controls.Add(this.u_Create);
            this.u_BottomPanel.Controls.Add(this.u_Cancel);
            resources.ApplyResources(this.u_BottomPanel, "u_BottomPanel");
            this.u_BottomPanel.Name = "u_BottomPanel";
            // 
            // u_TopPanel
            // 
            this.u_TopPanel.Controls.Add(this.u_Instruction);
            resources.ApplyResources(this.u_TopPanel, "u_TopPanel");
            this.u_TopPanel.Name = "u_TopPanel";
            // 
            // CreateServerSnapshotDialogue
            // 
            this.AcceptButton = this.u_Create;
            this.CancelButton = this.u_Cancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_BottomPanel);
            this.Controls.Add(this.u_TopPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateServerSnapshotDialogue";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.CreateServerSnapshotDialogue_HelpRequested);
            this.u_BottomPanel.ResumeLayout(false);
            this.u_TopPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Snapshot time in universal time.
		/// </summary>
		public DateTime DateTimeGMT
		{
			get { return u_SnapshotTime.ValueGMT; }
			set { u_SnapshotTime.ValueGMT = value; }
		}

		/// <summary>
		/// Maximum allowed input value.
		/// </summary>
		public DateTime MaxDateTime
		{
			get { return u_SnapshotTime.MaxDate; }
			set { u_SnapshotTime.MaxDate = value; }
		}

		/// <summary>
		/// Minimum allowed input value.
		/// </summary>
		public DateTime MinDateTime
		{
			get { return u_SnapshotTime.MinDate; }
			set { u_SnapshotTime.MinDate = value; }
		}

		/// <summary>
		/// Maximum allowed input value. In local independent universal time.
		/// </summary>
		public DateTime MaxDateTimeGMT
		{
			get { return u_SnapshotTime.MaxDateGMT; }
			set { u_SnapshotTime.MaxDateGMT = value; }
		}

		/// <summary>
		/// Minimum allowed input value. In local independent universal time.
		/// </summary>
		public DateTime MinDateTimeGMT
		{
			get { return u_SnapshotTime.MinDateGMT; }
			set { u_SnapshotTime.MinDateGMT = value; }
		}

		/// <summary>
		/// CMI framework reference for querying the job
		/// </summary>
		public ICmiFramework	Framework
		{
			// Write-only; if left null, the help handler does nothing.
			set { m_Framework = value; }
		}

		/// <summary>
		/// Job started by report generator
		/// </summary>
		public IJob Job
		{
			// Null until Create has been clicked.
			get { return m_Job; }
		}

		/// <summary>
		/// event handler for create clicked button
		/// </summary>
		private void CreateClicked(object sender, EventArgs args)
		{
			IReportGenerator generator = GeneratorFactory.CreateInstance(this.m_Framework,"ServerSnapshot.ServerSnapshot");
			generator[ "ServerName" ] = m_ServerName;
			LocalisedDateTime time = new LocalisedDateTime();
			time.ResolveUsingDST = u_SnapshotTime.DSTSelected;
			time.ValueGMT = u_SnapshotTime.ValueGMT;
			// Index 1 is the remote zone added in the constructor, so the report time is resolved
			// in the server's zone with the user's DST choice.
			time.TimeZone = u_SnapshotTime.TimeZones[1].TimeZone;
			generator["ReportTime"] = time;
			generator[ "RemoteTZ" ] = u_SnapshotTime.TimeZones[1].TimeZone;
			// The job is stored before the dialog closes with OK, so the caller can read it once
			// ShowDialog returns.
			m_Job = generator.Run();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}


		/// <summary>
		/// When layout changes (or initializes) resize to fit the instruction. Once determined
		/// the other sub panels are performed, so we re-size ourselves then.
		/// </summary>
		/// <param name="args">event arguments</param>
		protected override void OnLayout( LayoutEventArgs args)
		{
			base.OnLayout (args);
			// The bottom panel's height is read before the top panel is resized so the change can
			// be given back to the form.
			int old = u_BottomPanel.Height;
			// An empty instruction collapses the top panel; otherwise it gets its padding plus the
			// wrapped text height rounded up, so a measured 30.2 becomes 31.
			if(u_Instruction.UText == "")
				u_TopPanel.Height = 0;
			else
				u_TopPanel.Height = u_TopPanel.DockPadding.Top + u_TopPanel.DockPadding.Bottom
					+ (int)Math.Ceiling(u_Instruction.CreateGraphics().MeasureString(u_Instruction.UText, u_Instruction.Font, u_Instruction.Width).Height);
			// Whatever height the bottom panel lost is added to the form: old 120 and new 100 make
			// the form 20 taller.
			this.Height = this.Height + old - u_BottomPanel.Height;
		}

		private void CreateServerSnapshotDialogue_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			if (this.m_Framework != null) {
				this.m_Framework.ShowHelp(DWCmiExtension.GetHelpTopic());
			}
		}
	}
}
