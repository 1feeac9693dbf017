/*
 * Edits the start and end of an absolute interval with separate date and time pickers. The Value
 * setter adopts or replaces the IntervalImp, forces Absolute mode and loads the pickers. After
 * that, each picker's Validated event rebuilds StartTime or EndTime from its date and time pair,
 * so the object returned by Value is changed in place.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WinFormsControls.Forms;
using CommonTypes = Obrotro.CMI.ReportCentre.Interface.CommonTypes;

namespace Obrotro.CMI.ReportCentreExtension.UI.Dialogs
{
	/// <summary>
	/// Summary description for AbsoluteIntervalPanel.
	/// </summary>
	internal class AbsoluteIntervalPanel : System.Windows.Forms.UserControl
	{
		private DateTimePicker u_EndDate;
		private DateTimePicker u_StartDate;
		private Label u_StartLabel;
		private Label u_EndLabel;
		private DateTimePicker u_StartTime;
		private DateTimePicker u_EndTime;
		private System.Windows.Forms.GroupBox u_Group;
		private TLabel u_absoluteCommentLabel;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Never null after construction, because the constructor assigns Value and the setter
		/// never stores null.
		/// </summary>
		private CommonTypes.IntervalImp m_Interval;

		public AbsoluteIntervalPanel()
		{
			InitializeComponent();

			// adjust time formats
			u_StartTime.Format = DateTimePickerFormat.Custom;
			// Shows hours only: with a pattern such as HH:mm:ss, mm becomes the literal 00 to give
			// HH:00:ss, and removing the separator plus ss leaves HH:00.
			u_StartTime.CustomFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern.Replace ("mm", "00");
			u_StartTime.CustomFormat = u_StartTime.CustomFormat.Replace (System.Globalization.DateTimeFormatInfo.CurrentInfo.TimeSeparator + "ss", "");
			u_EndTime.Format = DateTimePickerFormat.Custom;
			u_EndTime.CustomFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern.Replace ("mm", "00");
			u_EndTime.CustomFormat = u_EndTime.CustomFormat.Replace (System.Globalization.DateTimeFormatInfo.CurrentInfo.TimeSeparator + "ss", "");

			// Going through the setter also performs the first StartWatch, so the Validated
			// handlers are attached from here on.
			Value = new CommonTypes.IntervalImp ();
		}

		#region overrides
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
		#endregion 

		private void StartWatch ()
		{
			u_StartTime.Validated += new EventHandler (OnStartChanged);
			u_StartDate.Validated += new EventHandler (OnStartChanged);
			u_EndTime.Validated += new EventHandler (OnEndChanged);
			u_EndDate.Validated += new EventHandler (OnEndChanged);
		}

		private void EndWatch ()
		{
			// Removal with a new delegate works because delegates to the same method and instance
			// compare equal.
			u_StartTime.Validated -= new EventHandler (OnStartChanged);
			u_StartDate.Validated -= new EventHandler (OnStartChanged);
			u_EndTime.Validated -= new EventHandler (OnEndChanged);
			u_EndDate.Validated -= new EventHandler (OnEndChanged);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AbsoluteIntervalPanel));
			this.u_absoluteCommentLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_StartLabel = new System.Windows.Forms.Label();
			this.u_EndLabel = new System.Windows.Forms.Label();
			this.u_EndDate = new System.Windows.Forms.DateTimePicker();
			this.u_StartDate = new System.Windows.Forms.DateTimePicker();
			this.u_StartTime = new System.Windows.Forms.DateTimePicker();
			this.u_EndTime = new System.Windows.Forms.DateTimePicker();
			this.u_Group = new System.Windows.Forms.GroupBox();
			this.u_Group.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_absoluteCommentLabel
			// 
			this.u_absoluteCommentLabel.AccessibleName = null;
			resources.ApplyResources(this.u_absoluteCommentLabel, "u_absoluteCommentLabel");
			this.u_absoluteCommentLabel.BackColor = System.Drawing.SystemColors.Control;
			this.u_absoluteCommentLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_absoluteCommentLabel.MultiLine = true;
			this.u_absoluteCommentLabel.Name = "u_absoluteCommentLabel";
			this.u_absoluteCommentLabel.TruncatedToolTipText = null;
			this.u_absoluteCommentLabel.UnTruncatedToolTipText = null;
			// 
			// u_StartLabel
			// 
			resources.ApplyResources(this.u_StartLabel, "u_StartLabel");
			this.u_StartLabel.Name = "u_StartLabel";
			// 
			// u_EndLabel
			// 
			resources.ApplyResources(this.u_EndLabel, "u_EndLabel");
			this.u_EndLabel.Name = "u_EndLabel";
			// 
			// u_EndDate
			// 
			resources.ApplyResources(this.u_EndDate, "u_EndDate");
			this.u_EndDate.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
			this.u_EndDate.Name = "u_EndDate";
			// 
			// u_StartDate
			// 
			resources.ApplyResources(this.u_StartDate, "u_StartDate");
			this.u_StartDate.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
			this.u_StartDate.Name = "u_StartDate";
			// 
			// u_StartTime
			// 
			resources.ApplyResources(this.u_StartTime, "u_StartTime");
			this.u_StartTime.AccessibleRole = System.Windows.Forms.AccessibleRole.SpinButton;
			this.u_StartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.u_StartTime.Name = "u_StartTime";
			this.u_StartTime.ShowUpDown = true;
			// 
			// u_EndTime
			// 
			resources.ApplyResources(this.u_EndTime, "u_EndTime");
			this.u_EndTime.AccessibleRole = System.Windows.Forms.AccessibleRole.SpinButton;
			this.u_EndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.u_EndTime.Name = "u_EndTime";
			this.u_EndTime.ShowUpDown = true;
			// 
			// u_Group
			// 
			this.u_Group.Controls.Add(this.u_absoluteCommentLabel);
			this.u_Group.Controls.Add(this.u_StartLabel);
			this.u_Group.Controls.Add(this.u_EndLabel);
			this.u_Group.Controls.Add(this.u_EndDate);
			this.u_Group.Controls.Add(this.u_StartDate);
			this.u_Group.Controls.Add(this.u_StartTime);
			this.u_Group.Controls.Add(this.u_EndTime);
			resources.ApplyResources(this.u_Group, "u_Group");
			this.u_Group.Name = "u_Group";
			this.u_Group.TabStop = false;
			// 
			// AbsoluteIntervalPanel
			// 
			this.Controls.Add(this.u_Group);
			this.Name = "AbsoluteIntervalPanel";
			resources.ApplyResources(this, "$this");
			this.u_Group.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void OnStartChanged (object sender, EventArgs e)
		{
			// The date parts come from the date picker, and the hour, minute and second come from
			// the time picker; milliseconds are dropped.
			m_Interval.StartTime = new DateTime (u_StartDate.Value.Year, u_StartDate.Value.Month, u_StartDate.Value.Day,
				u_StartTime.Value.Hour, u_StartTime.Value.Minute, u_StartTime.Value.Second);
		}

		[Browsable (false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public CommonTypes.Interval Value
		{
			get
			{
				return m_Interval;
			}
			set
			{
				// Any other Interval type is discarded rather than copied, and the panel then
				// works on a new IntervalImp.
				if ((value == null) || (value.GetType () != typeof (Obrotro.CMI.ReportCentre.Interface.CommonTypes.IntervalImp)))
				{
					m_Interval = new Obrotro.CMI.ReportCentre.Interface.CommonTypes.IntervalImp ();
				}
				else
				{
					m_Interval = value as Obrotro.CMI.ReportCentre.Interface.CommonTypes.IntervalImp;
				}

				m_Interval.Mode = CommonTypes.IntervalMode.Absolute;

				// Handlers stay detached while the pickers are written, and the finally block
				// reattaches them even if an assignment throws, for example on a date outside a
				// picker's range.
				EndWatch ();
				try
				{
					u_StartDate.Value = m_Interval.StartTime;
					u_StartTime.Value = m_Interval.StartTime;
					u_EndDate.Value = m_Interval.EndTime;
					u_EndTime.Value = m_Interval.EndTime;
				}
				finally
				{
					StartWatch ();
				}
			}
		}

		private void OnEndChanged (object sender, EventArgs e)
		{
			m_Interval.EndTime = new DateTime (u_EndDate.Value.Year, u_EndDate.Value.Month, u_EndDate.Value.Day,
				u_EndTime.Value.Hour, u_EndTime.Value.Minute, u_EndTime.Value.Second);
		}
	}
}
