/*
 * Edits a monitoring profile's weekly metric summary schedule as a grid of 7 day columns by 24
 * hour cells. The profile constructor copies the schedule into the grid with a one-day shift and
 * clears IsDirty. The schedule and unschedule buttons, or a click on their colour squares, tick or
 * untick every selected cell and mark the page dirty, as does the grid's ControlDirty event.
 * UpdateMetricSummarySchedule writes the grid back with the reverse shift only when the page is
 * dirty, and reset reloads the grid from the profile. While a button is held down, its square
 * moves one pixel right and down.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CpsSdk.Base;
using Obrotro.CpsSdk.Monitoring;

namespace Obrotro.CMI.DWExtension.Controls.PropertyPages
{
	/// <summary>
	/// Summary description for MetricSummarySchedulePage.
	/// </summary>
	public class MetricSummarySchedulePage : CmiLib.CustomControls.PropertyEditor.PageBase
	{
		private System.ComponentModel.Container components = null;
		private Button scheduleButton;
		private Button unScheduleButton;
		private Button resetButton;
		private Obrotro.CMI.DWExtension.Controls.MetricSummaryScheduleUI.ScheduleGrid scheduleGrid;
		private Label blueSquareLabel;
		private Label whiteSquareLabel;
		private TextBox selectionDisplayTextBox;
		private MonitoringProfileCmoBase monitoringProfile;
		private TLabel u_mainLabel;
		/// <summary>
		/// True while blueSquareLabel is shifted by scheduleButton_MouseDown, so the shift is
		/// undone once even though mouse up, mouse leave and focus leave can all fire.
		/// </summary>
		private bool m_blueSquareOffset = false;
		/// <summary>
		/// Same flag for whiteSquareLabel and the unschedule button.
		/// </summary>
		private bool m_whiteSquareOffset = false;

		#region CONSTRUCTORSS

		/// <summary>
		/// Default Constructor
		/// </summary>
		public MetricSummarySchedulePage ()
		{
			InitializeComponent();
			// Title and description are set here so both constructors get them, since the profile
			// constructor chains to this one.
			InitializePropertyPage();
		}

		/// <summary>
		/// Constructor for MetricSummarySchedulePage
		/// </summary>
		/// <param name="profile">Path to the configuration data</param>
		/// <param name="readOnly">If this object should be read-only</param>
		public MetricSummarySchedulePage(MonitoringProfileCmoBase profile, bool readOnly):this()
		{
			// Subscribed before loading; any dirty flag set while the profile loads is cleared
			// afterwards by SetMonitoringProfile.
			scheduleGrid.ControlDirty += new EventHandler(scheduleGrid_ControlDirty);

			SetMonitoringProfile(profile);

			if (readOnly)
			{
				SetToReadOnly();
			}
		}
		#endregion CONSTRUCTORSS

		/// <summary>
		/// Disable the controls in the page and place it in a read-only state
		/// </summary>
		private void SetToReadOnly()
		{  
			scheduleButton.Enabled = false;
			resetButton.Enabled = false;
			unScheduleButton.Enabled = false;
			selectionDisplayTextBox.ReadOnly = true;
			// The grid becomes read-only and the squares are disabled, because clicking a square
			// runs the same handler as its button.
			scheduleGrid.ReadOnly = true;
			blueSquareLabel.Enabled = false;
			whiteSquareLabel.Enabled = false;
		}

		/// <summary>
		/// Sets the configuration data for metrics summary schedule.
		/// </summary>
		/// <param name="profile">Path to the source profile</param>
		private void SetMonitoringProfile(MonitoringProfileCmoBase profile)
		{
			monitoringProfile = profile;

			ScheduleToDisplay();

			// Reset after the grid is filled so that loading never counts as a change.
			IsDirty = false;
		}

		/// <summary>
		/// Update metrics summary schedule based on the settings in the UI
		/// </summary> 
		public void UpdateMetricSummarySchedule()
		{
			if (IsDirty)
			{
				// A page with no changes leaves the profile's schedule untouched.
				DisplayToSchedule();
			}
		}

		#region Schedule <--> UI generation engine methods

		/// <summary>
		/// Creates the UI from the ScheduleDay objects in the schedule.
		/// </summary>
		private void ScheduleToDisplay()
		{
			//Need to shift by one
			// Each schedule day starts from 00:00 hours
			// But UI starts from 01:00 hours
			for (int dayIndex = 0; dayIndex < 7; dayIndex++)
			{
				// Column dayIndex shows schedule day (dayIndex+1) % 7: column 0 shows day 1,
				// column 5 shows day 6, and column 6 wraps to day 0.
				int lastSelectedElement = (dayIndex+1) % 7;
				for (int columnIndex = 0; columnIndex < 24; columnIndex++)
				{
					// Both loops assume Days holds 7 entries of 24 hours each; the cast provides
					// index access into Days.
					this.scheduleGrid.Columns[dayIndex].Cells[columnIndex].Checked = 
						((PropertyObjectCollection<ScheduleDay>)this.monitoringProfile.SdkObject.MetricSummarySchedule.Days)[lastSelectedElement].Hours[columnIndex].Active;
				}
			}
		}

		/// <summary>
		/// Writes the UI back to the schedule specified in the configuration data passed in.
		/// </summary>
		private void DisplayToSchedule()
		{
			// Each schedule day starts from 00:00 hours
			// But UI starts from 01:00 hours
			//need to move back by one day
			for (int dayIndex = 0; dayIndex < 7; dayIndex++)
			{
				for (int hourIndex = 0; hourIndex < 24; hourIndex++)
				{
					// Inverse of ScheduleToDisplay: day dayIndex reads column (dayIndex+6) % 7, so
					// day 0 reads column 6 and day 1 reads column 0, putting each value back where
					// it was loaded from.
					int lastSelectedElement = (dayIndex+6) % 7;
					((PropertyObjectCollection<ScheduleDay>)this.monitoringProfile.SdkObject.MetricSummarySchedule.Days)[dayIndex].Hours[hourIndex].Active = 
						this.scheduleGrid.Columns[lastSelectedElement].Cells[hourIndex].Checked;					
				}
			}
		}
		#endregion

		/// <summary>
		/// Cleans up any resources that are in use.
		/// </summary>
		protected override void Dispose ( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Initialises localized text for tab.
		/// </summary>
		private void InitializePropertyPage()
		{
			PropertyPageTitle = LocalisedString.Load("$PageTitle_MetricSummarySchedule");
			PropertyPageDescription = LocalisedString.Load("$PageDescription_MetricSummarySchedule");
		}
    
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MetricSummarySchedulePage));
            this.scheduleButton = new System.Windows.Forms.Button();
            this.unScheduleButton = new System.Windows.Forms.Button();
            this.resetButton = new System.Windows.Forms.Button();
            this.scheduleGrid = new Obrotro.CMI.DWExtension.Controls.MetricSummaryScheduleUI.ScheduleGrid();
            this.blueSquareLabel = new System.Windows.Forms.Label();
            this.whiteSquareLabel = new System.Windows.Forms.Label();
            this.selectionDisplayTextBox = new System.Windows.Forms.TextBox();
            this.u_mainLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();
            // 
            // scheduleButton
            // 
            resources.ApplyResources(this.scheduleButton, "scheduleButton");
            this.scheduleButton.Name = "scheduleButton";
            this.scheduleButton.MouseLeave += new System.EventHandler(this.scheduleButton_MouseLeave);
            this.scheduleButton.Click += new System.EventHandler(this.scheduleButton_Click);
            this.scheduleButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scheduleButton_MouseDown);
            this.scheduleButton.Leave += new System.EventHandler(this.scheduleButton_Leave);
            this.scheduleButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scheduleButton_MouseUp);
            // 
            // unScheduleButton
            // 
            resources.ApplyResources(this.unScheduleButton, "unScheduleButton");
            this.unScheduleButton.Name = "unScheduleButton";
            this.unScheduleButton.MouseLeave += new System.EventHandler(this.unScheduleButton_MouseLeave);
            this.unScheduleButton.Click += new System.EventHandler(this.unScheduleButton_Click);
            this.unScheduleButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.unScheduleButton_MouseDown);
            this.unScheduleButton.Leave += new System.EventHandler(this.unScheduleButton_Leave);
            this.unScheduleButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.unScheduleButton_MouseUp);
            // 
            // resetButton
            // 
            resources.ApplyResources(this.resetButton, "resetButton");
            this.resetButton.Name = "resetButton";
            this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
            // 
            // scheduleGrid
            // 
            resources.ApplyResources(this.scheduleGrid, "scheduleGrid");
            this.scheduleGrid.Name = "scheduleGrid";
            this.scheduleGrid.SelectionChanged += new System.EventHandler(this.scheduleGrid_SelectionChanged);
            // 
            // blueSquareLabel
            // 
            this.blueSquareLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.blueSquareLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.blueSquareLabel, "blueSquareLabel");
            this.blueSquareLabel.Name = "blueSquareLabel";
            this.blueSquareLabel.Click += new System.EventHandler(this.scheduleButton_Click);
            // 
            // whiteSquareLabel
            // 
            this.whiteSquareLabel.BackColor = System.Drawing.SystemColors.Window;
            this.whiteSquareLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.whiteSquareLabel, "whiteSquareLabel");
            this.whiteSquareLabel.Name = "whiteSquareLabel";
            this.whiteSquareLabel.Click += new System.EventHandler(this.unScheduleButton_Click);
            // 
            // selectionDisplayTextBox
            // 
            this.selectionDisplayTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.selectionDisplayTextBox, "selectionDisplayTextBox");
            this.selectionDisplayTextBox.Name = "selectionDisplayTextBox";
            this.selectionDisplayTextBox.ReadOnly = true;
            // 
            // u_mainLabel
            // 
            this.u_mainLabel.AccessibleName = null;
            resources.ApplyResources(this.u_mainLabel, "u_mainLabel");
            this.u_mainLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_mainLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_mainLabel.MultiLine = true;
            this.u_mainLabel.Name = "u_mainLabel";
            this.u_mainLabel.TruncatedToolTipText = null;
            this.u_mainLabel.UnTruncatedToolTipText = null;
            // 
            // MetricSummarySchedulePage
            // 
            this.Controls.Add(this.u_mainLabel);
            this.Controls.Add(this.selectionDisplayTextBox);
            this.Controls.Add(this.whiteSquareLabel);
            this.Controls.Add(this.blueSquareLabel);
            this.Controls.Add(this.scheduleGrid);
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.unScheduleButton);
            this.Controls.Add(this.scheduleButton);
            this.Name = "MetricSummarySchedulePage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#region Events
		private void scheduleButton_Click(object sender, System.EventArgs e)
		{
			IsDirty = true;
			// Also reached from blueSquareLabel's Click, so focus moves to the button either way.
			EnsureFocus(scheduleButton);
			// IsDirty is set even with no selection; only cells that actually change get their
			// screen reader text refreshed.
			foreach ( Obrotro.CMI.DWExtension.Controls.MetricSummaryScheduleUI.Cell cell in scheduleGrid.SelectedCells)
			{
				if(cell.Checked == false)
				{
					cell.Checked = true;
					this.scheduleGrid.SetScreenReaderAssistText(cell);
				}
			}
		}

		private void unScheduleButton_Click(object sender, System.EventArgs e)
		{
			IsDirty = true;
			// Also reached from whiteSquareLabel's Click; it mirrors scheduleButton_Click but
			// unticks cells.
			EnsureFocus(unScheduleButton);
			foreach ( Obrotro.CMI.DWExtension.Controls.MetricSummaryScheduleUI.Cell cell in scheduleGrid.SelectedCells)
			{
				if(cell.Checked == true)
				{
					cell.Checked = false;
					this.scheduleGrid.SetScreenReaderAssistText(cell);
				}
			}
		}

		private void resetButton_Click(object sender, System.EventArgs e)
		{
			// Reloads from the profile without clearing IsDirty, so a page already marked changed
			// still writes the reloaded values back on update.
			ScheduleToDisplay();
		}

		/// <summary>
        /// Ensures this control has focus
        /// </summary>
        /// <param name="button">This control</param>
        private void EnsureFocus(Button button)
        {
            if (!button.Focused)
            {
                button.Focus();
            }
        }

		private void scheduleGrid_SelectionChanged(object sender, System.EventArgs e)
		{
			// Shows the grid's own description of the current selection in the read-only text box.
			selectionDisplayTextBox.Text = (sender as Obrotro.CMI.DWExtension.Controls.MetricSummaryScheduleUI.Grid).GetSelectionString();
		}

		private void scheduleGrid_ControlDirty(object sender, EventArgs e)
		{
			IsDirty = true;
		}


		/// <summary>
		/// A utility method to offset control on both sides by offset magnitude.
		/// </summary>
		/// <param name="ctrl">Control to offset</param>
		/// <param name="offset">Offset magnitude</param>
		private void OffsetControl(System.Windows.Forms.Control ctrl, int offset)
		{
			// Moves the control diagonally: an offset of 1 shifts it one pixel right and down, and
			// -1 moves it back.
			ctrl.Location = 
				new System.Drawing.Point(ctrl.Location.X + offset,
				ctrl.Location.Y + offset);
		}

		private void scheduleButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			OffsetControl(this.blueSquareLabel, 1);
			this.m_blueSquareOffset = true;
		}

		private void scheduleButton_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.ResetBlueSquareOffset();
		}

		private void scheduleButton_MouseLeave(object sender, EventArgs e)
		{
			this.ResetBlueSquareOffset();
		}

		private void ResetBlueSquareOffset()
		{
			// Mouse up, mouse leave and focus leave all call this; the flag lets only the first
			// call undo the shift, so the square never drifts.
			if (this.m_blueSquareOffset == true)
			{
				OffsetControl(this.blueSquareLabel, -1);
				this.m_blueSquareOffset = false;
			}
		}

		private void unScheduleButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			OffsetControl(this.whiteSquareLabel, 1);
			this.m_whiteSquareOffset = true;
		}

		private void unScheduleButton_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.ResetWhiteSquareOffset();
		}

		private void unScheduleButton_MouseLeave(object sender, EventArgs e)
		{
			this.ResetWhiteSquareOffset();
		}

		private void ResetWhiteSquareOffset()
		{
			// Same single undo for the white square.
			if (this.m_whiteSquareOffset == true)
			{
				OffsetControl(this.whiteSquareLabel, -1);
				this.m_whiteSquareOffset = false;
			}
		}

		private void unScheduleButton_Leave(object sender, EventArgs e)
		{
			this.ResetWhiteSquareOffset();		
		}

		private void scheduleButton_Leave(object sender, EventArgs e)
		{
			this.ResetBlueSquareOffset();
		}
		#endregion
	}
}
