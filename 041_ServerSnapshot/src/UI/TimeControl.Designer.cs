namespace ServerSnapshot.UI
{
	partial class TimeControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private System.Windows.Forms.GroupBox u_TimeGroup;
		private System.Windows.Forms.RadioButton u_GeneratedTime;
		private System.Windows.Forms.RadioButton u_FixedTime;
		private Obrotro.CMI.ReportCentre.Controls.TZDateTimeControl u_SnapshotTime;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeControl));
            this.u_TimeGroup = new System.Windows.Forms.GroupBox();
            this.u_SnapshotTime = new Obrotro.CMI.ReportCentre.Controls.TZDateTimeControl();
            this.u_GeneratedTime = new System.Windows.Forms.RadioButton();
            this.u_FixedTime = new System.Windows.Forms.RadioButton();
            this.u_TimeGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_TimeGroup
            // 
            resources.ApplyResources(this.u_TimeGroup, "u_TimeGroup");
            this.u_TimeGroup.BackColor = System.Drawing.SystemColors.Control;
            this.u_TimeGroup.Controls.Add(this.u_SnapshotTime);
            this.u_TimeGroup.Name = "u_TimeGroup";
            this.u_TimeGroup.TabStop = false;
            // 
            // u_SnapshotTime
            // 
            resources.ApplyResources(this.u_SnapshotTime, "u_SnapshotTime");
            this.u_SnapshotTime.MaxDateGMT = new System.DateTime(9998, 12, 30, 12, 0, 0, 0);
            this.u_SnapshotTime.MinDateGMT = new System.DateTime(1753, 1, 1, 12, 0, 0, 0);
            this.u_SnapshotTime.Name = "u_SnapshotTime";
            this.u_SnapshotTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.u_SnapshotTime.ValueGMT = new System.DateTime(2004, 3, 1, 22, 13, 55, 0);
            this.u_SnapshotTime.ValueChanged += new System.EventHandler(this.SnapshotTimeChanged);
            // 
            // u_GeneratedTime
            // 
            resources.ApplyResources(this.u_GeneratedTime, "u_GeneratedTime");
            this.u_GeneratedTime.Checked = true;
            this.u_GeneratedTime.Name = "u_GeneratedTime";
            this.u_GeneratedTime.TabStop = true;
            this.u_GeneratedTime.CheckedChanged += new System.EventHandler(this.TimeModeChanged);
            // 
            // u_FixedTime
            // 
            resources.ApplyResources(this.u_FixedTime, "u_FixedTime");
            this.u_FixedTime.Name = "u_FixedTime";
            // 
            // TimeControl
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.u_FixedTime);
            this.Controls.Add(this.u_GeneratedTime);
            this.Controls.Add(this.u_TimeGroup);
            this.Name = "TimeControl";
            this.u_TimeGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
