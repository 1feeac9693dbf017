/*
 * Implements a WinForms user control that shows a header, a description label and a panel of task
 * link controls stacked top to bottom. LoadTasks replaces the panel's contents with one Task
 * control per IUITask and switches the description between a localised no-tasks string and the
 * text captured at construction. OnFontChanged and OnResize reapply fonts and re-stack the
 * existing task controls through UpdateLayout. TasksVisible shows or hides the header,
 * description, spacers and panel together.
 */
using System;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.WinFormsControls.CmiStyleForms;
using Obrotro.WinFormsControls;
using Obrotro.MMC;
using System.Drawing;
using Obrotro.CMI.CmiFramework.Controls.TaskBar;
using System.ComponentModel;

using System.Collections;
using Obrotro.CMI.CmiFramework.Localisation;
using SystemFonts = Obrotro.WinFormsControls.SystemFonts;

namespace Obrotro.CMI.CmiFramework.Controls.DynamicTaskBar
{
	public class DynamicTaskBar : System.Windows.Forms.UserControl
	{

		/// <summary>
		/// Vertical gap in pixels added below each task control when stacking.
		/// </summary>
		private const int c_VGAP = 4;

		/// <summary>
		/// Static, so it is loaded once by the static constructor and shared by every instance.
		/// </summary>
		private static string c_noTasks;
		// description when we have tasks.
		private static string c_haveTasks;
	
		private System.Windows.Forms.Panel u_taskListScrollPanel;
		private ToolTip u_toolTip;

		// allow the WP to pass us the tooltip so that we can manage the tool tip - on the tasks we create.. 
        public ToolTip ToolTip
        {
            get
            {
                return u_toolTip;
            }
            set
            {
                u_toolTip = value;
            }
        }

		
		/// <summary>
		/// Indicates whether the task panel is scrollable
		/// </summary>
		public bool AutoScrollTaskPanel
		{
			get
			{
				return u_taskListScrollPanel.AutoScroll;
			}
		}



		private Obrotro.WinFormsControls.CmiStyleForms.Header4 u_header;
        private System.Windows.Forms.Panel u_spacerPanel1;
        private Obrotro.WinFormsControls.Forms.HeightAdjustingLabel u_description;
        private System.Windows.Forms.Panel u_spacerPanel2;
		
        [Localizable(true)]
        public string HelpText 
		{ 
			get 
				{  
					return u_description.DisplayText; 
				} 

			set 
				{  
					u_description.DisplayText = value; 
				} 
		}


		// Whether the task panel is visible
		public bool TasksVisible 
		{ 
			get 
				{  
					return u_taskListScrollPanel.Visible; 
				} 
			set 
				{  
					u_header.Visible = value; 
					u_description.Visible = value;
                    u_spacerPanel1.Visible = value;
                    u_spacerPanel2.Visible = value;

					u_taskListScrollPanel.Visible = value;

					// With a screen reader on, the control is selectable only while its tasks are
					// visible.
					if( Accessibility.IsScreenReaderOn )
						SetStyle( ControlStyles.Selectable, value );
				} 
		}
		
		static DynamicTaskBar()
		{
			c_noTasks = LocalisedString.Load( "Framework_", "$NoTasks_Label" );
		}

		/// <summary>
		/// c_haveTasks is static, so each new instance overwrites it with its own designer
		/// description text.
		/// </summary>
		public DynamicTaskBar()
		{
			InitializeComponent();

			u_header.Font = SystemFonts.BoldIconFont;
			u_description.Font = SystemFonts.IconFont;
			
			// remember what we have as the 'have tasks' description..
			c_haveTasks = u_description.DisplayText;
		}


        /// <summary>
        /// Load a new set of tasks  
        /// </summary>
		public void LoadTasks( CollectionOfIUITask tasks )
		{
			SuspendLayout();

			u_taskListScrollPanel.SuspendLayout();

            // The children are copied before Clear so they can be disposed after removal. The
            // foreach casts each child to Task, so the panel must hold only Task controls.
            ArrayList oldTasks = new ArrayList(u_taskListScrollPanel.Controls);
            u_taskListScrollPanel.Controls.Clear();

            foreach (Task oldTask in oldTasks)
            {
                oldTask.Dispose();
            }


			if (tasks.Count > 0)
			{
				u_description.DisplayText = c_haveTasks;
			}
			else
			{
				u_description.DisplayText = c_noTasks;
			}

			int tabIndex = 0;
			// AutoScrollPosition.Y is zero or negative when scrolled, so stacking starts at the
			// scrolled origin.
			int Y = u_taskListScrollPanel.AutoScrollPosition.Y;

			foreach ( IUITask task in tasks )
			{
				Task taskControl = new Task( task, true );
				taskControl.Font = SystemFonts.UnderlinedIconFont;
                taskControl.ToolTip = u_toolTip;

				taskControl.LinkStyle = TaskLinkStyle.DYNAMIC_STYLE;
				taskControl.TabIndex = tabIndex++;
				taskControl.Location = new Point( 0, Y );
				// Leaves room for a vertical scroll bar.
				taskControl.Width = u_taskListScrollPanel.Width - SystemInformation.VerticalScrollBarWidth;
				u_taskListScrollPanel.Controls.Add( taskControl );
				// Example: two tasks of height 20 starting at Y=0 land at 0 and 24, leaving Y=48.
				Y += taskControl.Height + c_VGAP;
			}

			// An empty list leaves Y at the scroll offset (0 when unscrolled), so the panel keeps
			// a minimum height of 18.
			if (Y < 18) Y = 18;
			
			u_taskListScrollPanel.Height = Y;
			
			u_taskListScrollPanel.ResumeLayout();

			ResumeLayout( true );
		}
	
		#region instance variables

		private System.ComponentModel.Container components = null;

		#endregion

		#region Dispose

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

		#region OnFontChanged
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged (e);

			SuspendLayout();

			u_header.Font = SystemFonts.BoldIconFont;
			u_description.Font = SystemFonts.IconFont;
			// Only Task children are told about the font change; other controls are skipped.
			foreach( Control c in u_taskListScrollPanel.Controls)
			{
				if (c is Task)
				{
					((Task)c).FontHasChanged();
				}
			}
			UpdateLayout();

			ResumeLayout();
		}
		#endregion

		#region OnResize
		protected override void OnResize( EventArgs e )
		{
			base.OnResize (e);
			
			SuspendLayout();

			UpdateLayout();

			ResumeLayout();
		}
		#endregion

		#region UpdateLayout
		/// <summary>
		/// Re-stacks existing tasks like LoadTasks, but widths come from this control's Width, not
		/// the panel's, and no 18-pixel minimum is applied.
		/// </summary>
		protected void UpdateLayout()
		{
			u_taskListScrollPanel.SuspendLayout();
			int Y = u_taskListScrollPanel.AutoScrollPosition.Y;
			foreach( Control c in u_taskListScrollPanel.Controls)
			{
				if (c is Task)
				{
					Task task = (Task)c;

					task.SuspendLayout();

					task.Font = SystemFonts.UnderlinedIconFont;
					task.Location = new Point( 0, Y );
					task.Width = Width - SystemInformation.VerticalScrollBarWidth;

					task.ResumeLayout( true );

					Y += task.Height + c_VGAP;
				}
			}
			u_taskListScrollPanel.Height = Y;
			u_taskListScrollPanel.ResumeLayout();
		}
		#endregion

		#region InitializeComponent

		/// <summary>
		/// Each property is read from the resource manager under the control's name, so localised
		/// resources can change layout as well as text.
		/// </summary>
		private void InitializeComponent() 
        {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DynamicTaskBar));
			this.u_taskListScrollPanel = new System.Windows.Forms.Panel();
			this.u_header = new Obrotro.WinFormsControls.CmiStyleForms.Header4();
			this.u_spacerPanel1 = new System.Windows.Forms.Panel();
			this.u_description = new Obrotro.WinFormsControls.Forms.HeightAdjustingLabel();
			this.u_spacerPanel2 = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// u_taskListScrollPanel
			// 
			this.u_taskListScrollPanel.AccessibleDescription = resources.GetString("u_taskListScrollPanel.AccessibleDescription");
			this.u_taskListScrollPanel.AccessibleName = resources.GetString("u_taskListScrollPanel.AccessibleName");
			this.u_taskListScrollPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_taskListScrollPanel.Anchor")));
			this.u_taskListScrollPanel.AutoScroll = ((bool)(resources.GetObject("u_taskListScrollPanel.AutoScroll")));
			this.u_taskListScrollPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_taskListScrollPanel.AutoScrollMargin")));
			this.u_taskListScrollPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_taskListScrollPanel.AutoScrollMinSize")));
			this.u_taskListScrollPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_taskListScrollPanel.BackgroundImage")));
			this.u_taskListScrollPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_taskListScrollPanel.Dock")));
			this.u_taskListScrollPanel.Enabled = ((bool)(resources.GetObject("u_taskListScrollPanel.Enabled")));
			this.u_taskListScrollPanel.Font = ((System.Drawing.Font)(resources.GetObject("u_taskListScrollPanel.Font")));
			this.u_taskListScrollPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_taskListScrollPanel.ImeMode")));
			this.u_taskListScrollPanel.Location = ((System.Drawing.Point)(resources.GetObject("u_taskListScrollPanel.Location")));
			this.u_taskListScrollPanel.Name = "u_taskListScrollPanel";
			this.u_taskListScrollPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_taskListScrollPanel.RightToLeft")));
			this.u_taskListScrollPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_taskListScrollPanel.Size")));
			this.u_taskListScrollPanel.TabIndex = ((int)(resources.GetObject("u_taskListScrollPanel.TabIndex")));
			this.u_taskListScrollPanel.Text = resources.GetString("u_taskListScrollPanel.Text");
			this.u_taskListScrollPanel.Visible = ((bool)(resources.GetObject("u_taskListScrollPanel.Visible")));
			// 
			// u_header
			// 
			this.u_header.AccessibleDescription = resources.GetString("u_header.AccessibleDescription");
			this.u_header.AccessibleName = resources.GetString("u_header.AccessibleName");
			this.u_header.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_header.Anchor")));
			this.u_header.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_header.BackgroundImage")));
			this.u_header.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_header.Dock")));
			this.u_header.Enabled = ((bool)(resources.GetObject("u_header.Enabled")));
			this.u_header.Font = ((System.Drawing.Font)(resources.GetObject("u_header.Font")));
			this.u_header.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_header.ImeMode")));
			this.u_header.LeftPadding = 0;
			this.u_header.Location = ((System.Drawing.Point)(resources.GetObject("u_header.Location")));
			this.u_header.Name = "u_header";
			this.u_header.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_header.RightToLeft")));
			this.u_header.Size = ((System.Drawing.Size)(resources.GetObject("u_header.Size")));
			this.u_header.TabIndex = ((int)(resources.GetObject("u_header.TabIndex")));
			this.u_header.Text = resources.GetString("u_header.Text");
			this.u_header.TitleText = resources.GetString("u_header.TitleText");
			this.u_header.ToolTip = null;
			this.u_header.Visible = ((bool)(resources.GetObject("u_header.Visible")));
			// 
			// u_spacerPanel1
			// 
			this.u_spacerPanel1.AccessibleDescription = resources.GetString("u_spacerPanel1.AccessibleDescription");
			this.u_spacerPanel1.AccessibleName = resources.GetString("u_spacerPanel1.AccessibleName");
			this.u_spacerPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_spacerPanel1.Anchor")));
			this.u_spacerPanel1.AutoScroll = ((bool)(resources.GetObject("u_spacerPanel1.AutoScroll")));
			this.u_spacerPanel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_spacerPanel1.AutoScrollMargin")));
			this.u_spacerPanel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_spacerPanel1.AutoScrollMinSize")));
			this.u_spacerPanel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_spacerPanel1.BackgroundImage")));
			this.u_spacerPanel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_spacerPanel1.Dock")));
			this.u_spacerPanel1.Enabled = ((bool)(resources.GetObject("u_spacerPanel1.Enabled")));
			this.u_spacerPanel1.Font = ((System.Drawing.Font)(resources.GetObject("u_spacerPanel1.Font")));
			this.u_spacerPanel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_spacerPanel1.ImeMode")));
			this.u_spacerPanel1.Location = ((System.Drawing.Point)(resources.GetObject("u_spacerPanel1.Location")));
			this.u_spacerPanel1.Name = "u_spacerPanel1";
			this.u_spacerPanel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_spacerPanel1.RightToLeft")));
			this.u_spacerPanel1.Size = ((System.Drawing.Size)(resources.GetObject("u_spacerPanel1.Size")));
			this.u_spacerPanel1.TabIndex = ((int)(resources.GetObject("u_spacerPanel1.TabIndex")));
			this.u_spacerPanel1.Text = resources.GetString("u_spacerPanel1.Text");
			this.u_spacerPanel1.Visible = ((bool)(resources.GetObject("u_spacerPanel1.Visible")));
			// 
			// u_description
			// 
			this.u_description.AccessibleDescription = resources.GetString("u_description.AccessibleDescription");
			this.u_description.AccessibleName = resources.GetString("u_description.AccessibleName");
			this.u_description.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_description.Anchor")));
			this.u_description.AutoScroll = ((bool)(resources.GetObject("u_description.AutoScroll")));
			this.u_description.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_description.AutoScrollMargin")));
			this.u_description.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_description.AutoScrollMinSize")));
			this.u_description.BackColor = System.Drawing.SystemColors.Window;
			this.u_description.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_description.BackgroundImage")));
			this.u_description.DisplayText = resources.GetString("u_description.DisplayText");
			this.u_description.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_description.Dock")));
			this.u_description.Enabled = ((bool)(resources.GetObject("u_description.Enabled")));
			this.u_description.Font = ((System.Drawing.Font)(resources.GetObject("u_description.Font")));
			this.u_description.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_description.ImeMode")));
			this.u_description.Location = ((System.Drawing.Point)(resources.GetObject("u_description.Location")));
			this.u_description.Name = "u_description";
			this.u_description.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_description.RightToLeft")));
			this.u_description.Size = ((System.Drawing.Size)(resources.GetObject("u_description.Size")));
			this.u_description.TabIndex = ((int)(resources.GetObject("u_description.TabIndex")));
			this.u_description.TabStop = false;
			this.u_description.Visible = ((bool)(resources.GetObject("u_description.Visible")));
			// 
			// u_spacerPanel2
			// 
			this.u_spacerPanel2.AccessibleDescription = resources.GetString("u_spacerPanel2.AccessibleDescription");
			this.u_spacerPanel2.AccessibleName = resources.GetString("u_spacerPanel2.AccessibleName");
			this.u_spacerPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_spacerPanel2.Anchor")));
			this.u_spacerPanel2.AutoScroll = ((bool)(resources.GetObject("u_spacerPanel2.AutoScroll")));
			this.u_spacerPanel2.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_spacerPanel2.AutoScrollMargin")));
			this.u_spacerPanel2.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_spacerPanel2.AutoScrollMinSize")));
			this.u_spacerPanel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_spacerPanel2.BackgroundImage")));
			this.u_spacerPanel2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_spacerPanel2.Dock")));
			this.u_spacerPanel2.Enabled = ((bool)(resources.GetObject("u_spacerPanel2.Enabled")));
			this.u_spacerPanel2.Font = ((System.Drawing.Font)(resources.GetObject("u_spacerPanel2.Font")));
			this.u_spacerPanel2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_spacerPanel2.ImeMode")));
			this.u_spacerPanel2.Location = ((System.Drawing.Point)(resources.GetObject("u_spacerPanel2.Location")));
			this.u_spacerPanel2.Name = "u_spacerPanel2";
			this.u_spacerPanel2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_spacerPanel2.RightToLeft")));
			this.u_spacerPanel2.Size = ((System.Drawing.Size)(resources.GetObject("u_spacerPanel2.Size")));
			this.u_spacerPanel2.TabIndex = ((int)(resources.GetObject("u_spacerPanel2.TabIndex")));
			this.u_spacerPanel2.Text = resources.GetString("u_spacerPanel2.Text");
			this.u_spacerPanel2.Visible = ((bool)(resources.GetObject("u_spacerPanel2.Visible")));
			// 
			// DynamicTaskBar
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Window;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_taskListScrollPanel);
			this.Controls.Add(this.u_spacerPanel2);
			this.Controls.Add(this.u_description);
			this.Controls.Add(this.u_spacerPanel1);
			this.Controls.Add(this.u_header);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "DynamicTaskBar";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.DynamicTaskBar_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// With a screen reader on, the control is announced by the header's title.
		/// </summary>
		private void DynamicTaskBar_Load(object sender, System.EventArgs e)
		{
			if( Accessibility.IsScreenReaderOn )
			{
				AccessibleName = u_header.TitleText;
			}
		}

	}
}
