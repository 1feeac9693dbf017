/*
 * Shows a scrollable pane with a localised preamble, an orange "available views" header and a
 * panel that lists tasks the user can open. The constructor builds the designer controls and then
 * swaps the preamble text for a localised string. Setting Tasks replaces the list with one entry
 * for each standalone task or view that implements IActivatable. On every resize the preamble is
 * measured again and the information panel's height is recomputed from it. On load, the header is
 * made selectable only when a screen reader is active.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.WinFormsControls;
using Obrotro.WinFormsControls.CmiStyleForms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.InformationView;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Accessibility = Obrotro.WinFormsControls.Accessibility;


namespace  Obrotro.CMI.ReportCentreExtension.Controls.InformationView
{
    #region Class Definition

	internal class InformationPane : UserControl
	{
        #region Class Constructor

        public InformationPane()
		{
            InitializeComponent();
            // This replaces the preamble text that InitializeComponent read from resources, so the
            // text measured in OnResize is always the localised one.
            this.u_Preamble.UText = LocalisedString.Load ( LocalisedString.INFORMATION_VIEW_TASK, "$Preamble" );
            this.u_AvailableViewsLabel.Style = HeaderStyle.Orange;
           	// I've made the Information pane not selectable as it shouldn't be tabbed to when in non-accessible mode, but 
			// once we are in screen reader mode the forms get properly tabbed around, much like it is a normal form.
			this.SetStyle(ControlStyles.Selectable, false);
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
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #endregion

        #region Windows UI designer

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(InformationPane));
			this.u_InformationPanel = new System.Windows.Forms.Panel();
			this.u_Preamble = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_AvailableViewsLabel = new Obrotro.WinFormsControls.CmiStyleForms.Header3();
			this.u_TasksPanel = new Obrotro.CMI.CmiLib.CustomControls.InformationView.GeneralViewsPanel();
			this.u_InformationPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_InformationPanel
			// 
			this.u_InformationPanel.AccessibleDescription = resources.GetString("u_InformationPanel.AccessibleDescription");
			this.u_InformationPanel.AccessibleName = resources.GetString("u_InformationPanel.AccessibleName");
			this.u_InformationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_InformationPanel.Anchor")));
			this.u_InformationPanel.AutoScroll = ((bool)(resources.GetObject("u_InformationPanel.AutoScroll")));
			this.u_InformationPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_InformationPanel.AutoScrollMargin")));
			this.u_InformationPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_InformationPanel.AutoScrollMinSize")));
			this.u_InformationPanel.BackColor = System.Drawing.SystemColors.Window;
			this.u_InformationPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_InformationPanel.BackgroundImage")));
			this.u_InformationPanel.Controls.Add(this.u_Preamble);
			this.u_InformationPanel.Controls.Add(this.u_AvailableViewsLabel);
			this.u_InformationPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_InformationPanel.Dock")));
			this.u_InformationPanel.Enabled = ((bool)(resources.GetObject("u_InformationPanel.Enabled")));
			this.u_InformationPanel.Font = ((System.Drawing.Font)(resources.GetObject("u_InformationPanel.Font")));
			this.u_InformationPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_InformationPanel.ImeMode")));
			this.u_InformationPanel.Location = ((System.Drawing.Point)(resources.GetObject("u_InformationPanel.Location")));
			this.u_InformationPanel.Name = "u_InformationPanel";
			this.u_InformationPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_InformationPanel.RightToLeft")));
			this.u_InformationPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_InformationPanel.Size")));
			this.u_InformationPanel.TabIndex = ((int)(resources.GetObject("u_InformationPanel.TabIndex")));
			this.u_InformationPanel.Text = resources.GetString("u_InformationPanel.Text");
			this.u_InformationPanel.Visible = ((bool)(resources.GetObject("u_InformationPanel.Visible")));
			// 
			// u_Preamble
			// 
			this.u_Preamble.AccessibleDescription = resources.GetString("u_Preamble.AccessibleDescription");
			this.u_Preamble.AccessibleName = resources.GetString("u_Preamble.AccessibleName");
			this.u_Preamble.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Preamble.Anchor")));
			this.u_Preamble.AutoScroll = ((bool)(resources.GetObject("u_Preamble.AutoScroll")));
			this.u_Preamble.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_Preamble.AutoScrollMargin")));
			this.u_Preamble.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_Preamble.AutoScrollMinSize")));
			this.u_Preamble.BackColor = System.Drawing.SystemColors.Window;
			this.u_Preamble.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_Preamble.BackgroundImage")));
			this.u_Preamble.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Preamble.Dock")));
			this.u_Preamble.Enabled = ((bool)(resources.GetObject("u_Preamble.Enabled")));
			this.u_Preamble.Font = ((System.Drawing.Font)(resources.GetObject("u_Preamble.Font")));
			this.u_Preamble.ForeColor = System.Drawing.SystemColors.WindowText;
			this.u_Preamble.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Preamble.ImeMode")));
			this.u_Preamble.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_Preamble.Location = ((System.Drawing.Point)(resources.GetObject("u_Preamble.Location")));
			this.u_Preamble.MultiLine = true;
			this.u_Preamble.Name = "u_Preamble";
			this.u_Preamble.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Preamble.RightToLeft")));
			this.u_Preamble.Size = ((System.Drawing.Size)(resources.GetObject("u_Preamble.Size")));
			this.u_Preamble.TabIndex = ((int)(resources.GetObject("u_Preamble.TabIndex")));
			this.u_Preamble.TruncatedToolTipText = resources.GetString("u_Preamble.TruncatedToolTipText");
			this.u_Preamble.UnTruncatedToolTipText = resources.GetString("u_Preamble.UnTruncatedToolTipText");
			this.u_Preamble.UseMnemonic = false;
			this.u_Preamble.UText = resources.GetString("u_Preamble.UText");
			this.u_Preamble.Visible = ((bool)(resources.GetObject("u_Preamble.Visible")));
			// 
			// u_AvailableViewsLabel
			// 
			this.u_AvailableViewsLabel.AccessibleDescription = resources.GetString("u_AvailableViewsLabel.AccessibleDescription");
			this.u_AvailableViewsLabel.AccessibleName = resources.GetString("u_AvailableViewsLabel.AccessibleName");
			this.u_AvailableViewsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_AvailableViewsLabel.Anchor")));
			this.u_AvailableViewsLabel.BackColor = System.Drawing.SystemColors.Window;
			this.u_AvailableViewsLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_AvailableViewsLabel.BackgroundImage")));
			this.u_AvailableViewsLabel.CollapseExpandButtonVisible = false;
			this.u_AvailableViewsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_AvailableViewsLabel.Dock")));
			this.u_AvailableViewsLabel.Enabled = ((bool)(resources.GetObject("u_AvailableViewsLabel.Enabled")));
			this.u_AvailableViewsLabel.Expanded = true;
			this.u_AvailableViewsLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_AvailableViewsLabel.Font")));
			this.u_AvailableViewsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_AvailableViewsLabel.ImeMode")));
			this.u_AvailableViewsLabel.LinkText = resources.GetString("u_AvailableViewsLabel.LinkText");
			this.u_AvailableViewsLabel.LinkToolTipText = resources.GetString("u_AvailableViewsLabel.LinkToolTipText");
			this.u_AvailableViewsLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_AvailableViewsLabel.Location")));
			this.u_AvailableViewsLabel.Name = "u_AvailableViewsLabel";
			this.u_AvailableViewsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_AvailableViewsLabel.RightToLeft")));
			this.u_AvailableViewsLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_AvailableViewsLabel.Size")));
			this.u_AvailableViewsLabel.Style = Obrotro.WinFormsControls.CmiStyleForms.HeaderStyle.Orange;
			this.u_AvailableViewsLabel.TabIndex = ((int)(resources.GetObject("u_AvailableViewsLabel.TabIndex")));
			this.u_AvailableViewsLabel.TabStop = false;
			this.u_AvailableViewsLabel.Text = resources.GetString("u_AvailableViewsLabel.Text");
			this.u_AvailableViewsLabel.TitleText = resources.GetString("u_AvailableViewsLabel.TitleText");
			this.u_AvailableViewsLabel.ToolTip = null;
			this.u_AvailableViewsLabel.UTitleText = null;
			this.u_AvailableViewsLabel.Visible = ((bool)(resources.GetObject("u_AvailableViewsLabel.Visible")));
			// 
			// u_TasksPanel
			// 
			this.u_TasksPanel.AccessibleDescription = resources.GetString("u_TasksPanel.AccessibleDescription");
			this.u_TasksPanel.AccessibleName = resources.GetString("u_TasksPanel.AccessibleName");
			this.u_TasksPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_TasksPanel.Anchor")));
			this.u_TasksPanel.AutoScroll = ((bool)(resources.GetObject("u_TasksPanel.AutoScroll")));
			this.u_TasksPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_TasksPanel.AutoScrollMargin")));
			this.u_TasksPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_TasksPanel.AutoScrollMinSize")));
			this.u_TasksPanel.BackColor = System.Drawing.SystemColors.Window;
			this.u_TasksPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_TasksPanel.BackgroundImage")));
			this.u_TasksPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_TasksPanel.Dock")));
			this.u_TasksPanel.Enabled = ((bool)(resources.GetObject("u_TasksPanel.Enabled")));
			this.u_TasksPanel.Font = ((System.Drawing.Font)(resources.GetObject("u_TasksPanel.Font")));
			this.u_TasksPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_TasksPanel.ImeMode")));
			this.u_TasksPanel.Location = ((System.Drawing.Point)(resources.GetObject("u_TasksPanel.Location")));
			this.u_TasksPanel.Name = "u_TasksPanel";
			this.u_TasksPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_TasksPanel.RightToLeft")));
			this.u_TasksPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_TasksPanel.Size")));
			this.u_TasksPanel.TabIndex = ((int)(resources.GetObject("u_TasksPanel.TabIndex")));
			this.u_TasksPanel.TabStop = false;
			this.u_TasksPanel.Visible = ((bool)(resources.GetObject("u_TasksPanel.Visible")));
			// 
			// InformationPane
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_TasksPanel);
			this.Controls.Add(this.u_InformationPanel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "InformationPane";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Resize += new EventHandler(OnResize);
			this.u_InformationPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

        #endregion

        #region Internals

        private void OnResize(object sender, EventArgs e)
        {
            Point dummy = this.AutoScrollPosition;
            this.SuspendLayout();

            StringFormat Format = new StringFormat();
            using ( Graphics g = this.u_Preamble.CreateGraphics() )
            {
                // The text is measured wrapped to the preamble's current width, so a narrower pane
                // gives more lines and a taller label; Ceiling rounds up so the last row isn't
                // clipped, e.g. 37.2 becomes 38.
                SizeF stringSize = g.MeasureString ( u_Preamble.UText, u_Preamble.Font, u_Preamble.Width, Format );
                this.u_Preamble.Height = (int)Math.Ceiling ( stringSize.Height );
 
                // Traced with preamble bottom 60, panel bottom 120 and header top 90, the panel
                // height becomes 60 + 30 + 16 = 106, with 16 pixels as a fixed margin.
                this.u_InformationPanel.Height = this.u_Preamble.Bottom + ( u_InformationPanel.Bottom - this.u_AvailableViewsLabel.Top ) + 16;
                
            }
	        // Both heights change while layout is suspended, so layout runs once here and not
	        // after each change.
	        this.ResumeLayout ();

        }

        protected override void OnLoad ( EventArgs args )
        {
            base.OnLoad ( args );
            // This check runs at load, not in the constructor, so the setting in force when the
            // pane is first shown applies.
            if ( Accessibility.IsScreenReaderOn == true )
            {
                // If we are in Screen Reader mode, the Available Views title needs to be enabled, but only in
                // this mode as otherwise the above SetStyle code will make tabbing wrong

                this.u_AvailableViewsLabel.Selectable = true;
            }
        }
        #endregion

        #region Properties
        /// <summary>
		/// The set of tasks.
		/// </summary>
		public CollectionOfICmiTask Tasks
		{
			// Clearing first makes each assignment replace the list rather than append to it. A
			// null value throws NullReferenceException in the foreach, after the panel has already
			// been cleared.
			set
			{
                this.u_TasksPanel.Clear();
				CollectionOfGeneralViewsEntry Entries = new CollectionOfGeneralViewsEntry();
				foreach ( ICmiTask Task in value )
				{
					// Only standalone tasks and views that also implement IActivatable are
					// listed; all others are skipped without notice.
					if ( Task.TaskType == TaskType.StandaloneTask || Task.TaskType == TaskType.View )
                    {
                        IActivatable ActivateableTask = Task as IActivatable;
		                if ( ActivateableTask != null )
                        {
                            GeneralViewsEntry Entry = new GeneralViewsEntry( Task.LocalisedName, Task.LocalisedDescription );
			                Entry.Task = ActivateableTask;
                            Entry.ScrollableContainer = this;
                            Entries.Add ( Entry );
                        }
                    }
   				}
				// Entries are gathered first and then handed over in one call, and in input order.
				u_TasksPanel.AddEntryRange ( Entries );
			}
		}
        #endregion

        #region Data

        private Panel u_InformationPanel = null;
        private Header3 u_AvailableViewsLabel;
        private GeneralViewsPanel u_TasksPanel = null;
		private Container components = null;
	    private TLabel u_Preamble;


        #endregion


    }
	
    #endregion
}
