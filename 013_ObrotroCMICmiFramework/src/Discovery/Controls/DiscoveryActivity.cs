/*
 * A discovery progress panel with a status message, a count label, an activity bar, a
 * close-on-finish checkbox and a stop button. The constructor builds the child controls from
 * resources, and Initialize then starts the activity bar and enables the stop button. Callers
 * report counts through UpdateProgress and finish with DiscoveryComplete. A click on stop calls
 * StopDiscovery and then raises StopDiscoveryClicked. OnPaint resizes the checkbox to fit its text
 * and moves the stop button by the change in height.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.CmiFramework.Discovery.Controls
{
	internal class DiscoveryActivity : UserControl
	{
		private CheckBox u_closeDiscovery;
		private Button u_stopDiscovery;
		private TLabel u_discoMsg;
		private TLabel u_discoProgressMsg;
		private ActivityBar u_discoActivity;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private Container components = null;

		public DiscoveryActivity()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
			// Must run after InitializeComponent, because it uses the child controls that
			// InitializeComponent creates.
			Initialize();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null )
				{
					components.Dispose();
				}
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DiscoveryActivity));
			this.u_discoMsg = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_discoProgressMsg = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_closeDiscovery = new System.Windows.Forms.CheckBox();
			this.u_discoActivity = new Obrotro.WinFormsControls.Forms.ActivityBar();
			this.u_stopDiscovery = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// u_discoMsg
			// 
			((System.Windows.Forms.Control)(this.u_discoMsg)).AccessibleDescription = resources.GetString("u_discoMsg.AccessibleDescription");
			this.u_discoMsg.AccessibleName = resources.GetString("u_discoMsg.AccessibleName");
			((System.Windows.Forms.Control)(this.u_discoMsg)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_discoMsg.Anchor")));
			((System.Windows.Forms.ScrollableControl)(this.u_discoMsg)).AutoScroll = ((bool)(resources.GetObject("u_discoMsg.AutoScroll")));
			((System.Windows.Forms.ScrollableControl)(this.u_discoMsg)).AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_discoMsg.AutoScrollMargin")));
			((System.Windows.Forms.ScrollableControl)(this.u_discoMsg)).AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_discoMsg.AutoScrollMinSize")));
			((System.Windows.Forms.Control)(this.u_discoMsg)).BackColor = System.Drawing.SystemColors.Control;
			((System.Windows.Forms.Control)(this.u_discoMsg)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_discoMsg.BackgroundImage")));
			((System.Windows.Forms.Control)(this.u_discoMsg)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_discoMsg.Dock")));
			((System.Windows.Forms.Control)(this.u_discoMsg)).Enabled = ((bool)(resources.GetObject("u_discoMsg.Enabled")));
			((System.Windows.Forms.Control)(this.u_discoMsg)).Font = ((System.Drawing.Font)(resources.GetObject("u_discoMsg.Font")));
			((System.Windows.Forms.Control)(this.u_discoMsg)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_discoMsg.ImeMode")));
			this.u_discoMsg.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			((System.Windows.Forms.Control)(this.u_discoMsg)).Location = ((System.Drawing.Point)(resources.GetObject("u_discoMsg.Location")));
			((System.Windows.Forms.Control)(this.u_discoMsg)).Name = "u_discoMsg";
			((System.Windows.Forms.Control)(this.u_discoMsg)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_discoMsg.RightToLeft")));
			((System.Windows.Forms.Control)(this.u_discoMsg)).Size = ((System.Drawing.Size)(resources.GetObject("u_discoMsg.Size")));
			((System.Windows.Forms.Control)(this.u_discoMsg)).TabIndex = ((int)(resources.GetObject("u_discoMsg.TabIndex")));
			this.u_discoMsg.TruncatedToolTipText = resources.GetString("u_discoMsg.TruncatedToolTipText");
			this.u_discoMsg.UnTruncatedToolTipText = resources.GetString("u_discoMsg.UnTruncatedToolTipText");
			this.u_discoMsg.UText = resources.GetString("u_discoMsg.UText");
			((System.Windows.Forms.Control)(this.u_discoMsg)).Visible = ((bool)(resources.GetObject("u_discoMsg.Visible")));
			// 
			// u_discoProgressMsg
			// 
			((System.Windows.Forms.Control)(this.u_discoProgressMsg)).AccessibleDescription = resources.GetString("u_discoProgressMsg.AccessibleDescription");
			this.u_discoProgressMsg.AccessibleName = resources.GetString("u_discoProgressMsg.AccessibleName");
			((System.Windows.Forms.Control)(this.u_discoProgressMsg)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_discoProgressMsg.Anchor")));
			((System.Windows.Forms.ScrollableControl)(this.u_discoProgressMsg)).AutoScroll = ((bool)(resources.GetObject("u_discoProgressMsg.AutoScroll")));
			((System.Windows.Forms.ScrollableControl)(this.u_discoProgressMsg)).AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_discoProgressMsg.AutoScrollMargin")));
			((System.Windows.Forms.ScrollableControl)(this.u_discoProgressMsg)).AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_discoProgressMsg.AutoScrollMinSize")));
			((System.Windows.Forms.Control)(this.u_discoProgressMsg)).BackColor = System.Drawing.SystemColors.Control;
			((System.Windows.Forms.Control)(this.u_discoProgressMsg)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_discoProgressMsg.BackgroundImage")));
			((System.Windows.Forms.Control)(this.u_discoProgressMsg)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_discoProgressMsg.Dock")));
			((System.Windows.Forms.Control)(this.u_discoProgressMsg)).Enabled = ((bool)(resources.GetObject("u_discoProgressMsg.Enabled")));
			((System.Windows.Forms.Control)(this.u_discoProgressMsg)).Font = ((System.Drawing.Font)(resources.GetObject("u_discoProgressMsg.Font")));
			((System.Windows.Forms.Control)(this.u_discoProgressMsg)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_discoProgressMsg.ImeMode")));
			this.u_discoProgressMsg.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			((System.Windows.Forms.Control)(this.u_discoProgressMsg)).Location = ((System.Drawing.Point)(resources.GetObject("u_discoProgressMsg.Location")));
			((System.Windows.Forms.Control)(this.u_discoProgressMsg)).Name = "u_discoProgressMsg";
			((System.Windows.Forms.Control)(this.u_discoProgressMsg)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_discoProgressMsg.RightToLeft")));
			((System.Windows.Forms.Control)(this.u_discoProgressMsg)).Size = ((System.Drawing.Size)(resources.GetObject("u_discoProgressMsg.Size")));
			((System.Windows.Forms.Control)(this.u_discoProgressMsg)).TabIndex = ((int)(resources.GetObject("u_discoProgressMsg.TabIndex")));
			this.u_discoProgressMsg.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.u_discoProgressMsg.TruncatedToolTipText = resources.GetString("u_discoProgressMsg.TruncatedToolTipText");
			this.u_discoProgressMsg.UnTruncatedToolTipText = resources.GetString("u_discoProgressMsg.UnTruncatedToolTipText");
			this.u_discoProgressMsg.UText = resources.GetString("u_discoProgressMsg.UText");
			((System.Windows.Forms.Control)(this.u_discoProgressMsg)).Visible = ((bool)(resources.GetObject("u_discoProgressMsg.Visible")));
			// 
			// u_closeDiscovery
			// 
			this.u_closeDiscovery.AccessibleDescription = resources.GetString("u_closeDiscovery.AccessibleDescription");
			this.u_closeDiscovery.AccessibleName = resources.GetString("u_closeDiscovery.AccessibleName");
			this.u_closeDiscovery.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_closeDiscovery.Anchor")));
			this.u_closeDiscovery.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("u_closeDiscovery.Appearance")));
			this.u_closeDiscovery.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_closeDiscovery.BackgroundImage")));
			this.u_closeDiscovery.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_closeDiscovery.CheckAlign")));
			this.u_closeDiscovery.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_closeDiscovery.Dock")));
			this.u_closeDiscovery.Enabled = ((bool)(resources.GetObject("u_closeDiscovery.Enabled")));
			this.u_closeDiscovery.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_closeDiscovery.FlatStyle")));
			this.u_closeDiscovery.Font = ((System.Drawing.Font)(resources.GetObject("u_closeDiscovery.Font")));
			this.u_closeDiscovery.Image = ((System.Drawing.Image)(resources.GetObject("u_closeDiscovery.Image")));
			this.u_closeDiscovery.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_closeDiscovery.ImageAlign")));
			this.u_closeDiscovery.ImageIndex = ((int)(resources.GetObject("u_closeDiscovery.ImageIndex")));
			this.u_closeDiscovery.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_closeDiscovery.ImeMode")));
			this.u_closeDiscovery.Location = ((System.Drawing.Point)(resources.GetObject("u_closeDiscovery.Location")));
			this.u_closeDiscovery.Name = "u_closeDiscovery";
			this.u_closeDiscovery.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_closeDiscovery.RightToLeft")));
			this.u_closeDiscovery.Size = ((System.Drawing.Size)(resources.GetObject("u_closeDiscovery.Size")));
			this.u_closeDiscovery.TabIndex = ((int)(resources.GetObject("u_closeDiscovery.TabIndex")));
			this.u_closeDiscovery.Text = resources.GetString("u_closeDiscovery.Text");
			this.u_closeDiscovery.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_closeDiscovery.TextAlign")));
			this.u_closeDiscovery.Visible = ((bool)(resources.GetObject("u_closeDiscovery.Visible")));
			// 
			// u_discoActivity
			// 
			((System.Windows.Forms.Control)(this.u_discoActivity)).AccessibleDescription = resources.GetString("u_discoActivity.AccessibleDescription");
			((System.Windows.Forms.Control)(this.u_discoActivity)).AccessibleName = resources.GetString("u_discoActivity.AccessibleName");
			((System.Windows.Forms.Control)(this.u_discoActivity)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_discoActivity.Anchor")));
			((System.Windows.Forms.Control)(this.u_discoActivity)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_discoActivity.BackgroundImage")));
			((System.Windows.Forms.Control)(this.u_discoActivity)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_discoActivity.Dock")));
			((System.Windows.Forms.Control)(this.u_discoActivity)).Enabled = ((bool)(resources.GetObject("u_discoActivity.Enabled")));
			((System.Windows.Forms.Control)(this.u_discoActivity)).Font = ((System.Drawing.Font)(resources.GetObject("u_discoActivity.Font")));
			((System.Windows.Forms.Control)(this.u_discoActivity)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_discoActivity.ImeMode")));
			((System.Windows.Forms.Control)(this.u_discoActivity)).Location = ((System.Drawing.Point)(resources.GetObject("u_discoActivity.Location")));
			((System.Windows.Forms.Control)(this.u_discoActivity)).Name = "u_discoActivity";
			((System.Windows.Forms.Control)(this.u_discoActivity)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_discoActivity.RightToLeft")));
			((System.Windows.Forms.Control)(this.u_discoActivity)).Size = ((System.Drawing.Size)(resources.GetObject("u_discoActivity.Size")));
			((System.Windows.Forms.Control)(this.u_discoActivity)).TabIndex = ((int)(resources.GetObject("u_discoActivity.TabIndex")));
			((System.Windows.Forms.Control)(this.u_discoActivity)).Text = resources.GetString("u_discoActivity.Text");
			((System.Windows.Forms.Control)(this.u_discoActivity)).Visible = ((bool)(resources.GetObject("u_discoActivity.Visible")));
			// 
			// u_stopDiscovery
			// 
			this.u_stopDiscovery.AccessibleDescription = resources.GetString("u_stopDiscovery.AccessibleDescription");
			this.u_stopDiscovery.AccessibleName = resources.GetString("u_stopDiscovery.AccessibleName");
			this.u_stopDiscovery.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_stopDiscovery.Anchor")));
			this.u_stopDiscovery.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_stopDiscovery.BackgroundImage")));
			this.u_stopDiscovery.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_stopDiscovery.Dock")));
			this.u_stopDiscovery.Enabled = ((bool)(resources.GetObject("u_stopDiscovery.Enabled")));
			this.u_stopDiscovery.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_stopDiscovery.FlatStyle")));
			this.u_stopDiscovery.Font = ((System.Drawing.Font)(resources.GetObject("u_stopDiscovery.Font")));
			this.u_stopDiscovery.Image = ((System.Drawing.Image)(resources.GetObject("u_stopDiscovery.Image")));
			this.u_stopDiscovery.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_stopDiscovery.ImageAlign")));
			this.u_stopDiscovery.ImageIndex = ((int)(resources.GetObject("u_stopDiscovery.ImageIndex")));
			this.u_stopDiscovery.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_stopDiscovery.ImeMode")));
			this.u_stopDiscovery.Location = ((System.Drawing.Point)(resources.GetObject("u_stopDiscovery.Location")));
			this.u_stopDiscovery.Name = "u_stopDiscovery";
			this.u_stopDiscovery.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_stopDiscovery.RightToLeft")));
			this.u_stopDiscovery.Size = ((System.Drawing.Size)(resources.GetObject("u_stopDiscovery.Size")));
			this.u_stopDiscovery.TabIndex = ((int)(resources.GetObject("u_stopDiscovery.TabIndex")));
			this.u_stopDiscovery.Text = resources.GetString("u_stopDiscovery.Text");
			this.u_stopDiscovery.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_stopDiscovery.TextAlign")));
			this.u_stopDiscovery.Visible = ((bool)(resources.GetObject("u_stopDiscovery.Visible")));
			this.u_stopDiscovery.Click += new System.EventHandler(this.u_stopDiscovery_Click);
			// 
			// DiscoveryActivity
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_stopDiscovery);
			this.Controls.Add(this.u_discoActivity);
			this.Controls.Add(this.u_discoProgressMsg);
			this.Controls.Add(this.u_closeDiscovery);
			this.Controls.Add(this.u_discoMsg);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "DiscoveryActivity";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Gets or sets a value indicating whether the form should automatically close when the discovery has finished.
		/// </summary>
		/// <value><c>true</c> if the form should automatically close when the discovery has finished; otherwise, <c>false</c>.</value>
		public bool CloseOnFinish
		{
			// Only reports the checkbox state. Acting on it is up to the caller.
			get { return u_closeDiscovery.Checked; }
			set { u_closeDiscovery.Checked = value; }
		}

		/// <summary>
		/// Gets or sets the text to display for the close on finish checkbox.
		/// </summary>
		/// <value>The close on finish checkbox text.</value>
		[Localizable(true)]
		public string CloseDiscoveryText
		{
			get { return u_closeDiscovery.Text; }
			set { u_closeDiscovery.Text = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the stop control should be displayed.
		/// </summary>
		/// <value><c>true</c> if the stop control should be displayed; otherwise, <c>false</c>.</value>
		public bool ShowStopDiscovery
		{
			get { return u_stopDiscovery.Visible; }
			set
			{
				u_stopDiscovery.Visible = value;
				if (!value)
				{
					// Once removed, the button gives its space back to the others. The activity
					// bar takes the full control width, and the count label gains the button's
					// width plus an 8 pixel gap.
					Controls.Remove(u_stopDiscovery);
					u_discoActivity.Width = Width;
					u_discoProgressMsg.Width += u_stopDiscovery.Width + 8;
					Refresh();
				}
			}
		}

        /// <summary>
        /// Updates the progress.
        /// </summary>
        /// <param name="numDiscovered">The num discovered.</param>
		public void UpdateProgress(int numDiscovered)
		{
			// The count is formatted into the localised progress text. For example, 12 fills the
			// placeholder with 12.
			u_discoProgressMsg.UText = Localisation.LocalisedString.Load("Framework_", "$Discovery_Progress", numDiscovered);
			u_discoProgressMsg.Visible = true;
		}

        /// <summary>
        /// Marks the discovery as complete.
        /// </summary>
        /// <param name="numDiscovered">The num discovered.</param>
		public void DiscoveryComplete(int numDiscovered)
		{
			u_discoMsg.UText = Localisation.LocalisedString.Load("Framework_", "$Discovery_Complete");
			u_discoProgressMsg.UText = Localisation.LocalisedString.Load("Framework_", "$Discovery_Progress", numDiscovered);
			u_discoProgressMsg.Visible = true;
			u_discoActivity.Complete();
			// Disabled so that the stop button cannot be clicked after the run has finished.
			u_stopDiscovery.Enabled = false;

		}

        /// <summary>
        /// Initializes this instance.
        /// </summary>
		public void Initialize()
		{
			// Restores both labels to their designer default texts, so calling this again resets
			// the display for a new run.
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DiscoveryActivity));
			u_discoMsg.UText = resources.GetString("u_discoMsg.UText");
			u_discoProgressMsg.UText = resources.GetString("u_discoProgressMsg.UText");
			u_discoActivity.Start();
			u_stopDiscovery.Enabled = true;
		}

        /// <summary>
        /// Stops the discovery.
        /// </summary>
		public void StopDiscovery()
		{
			// Does not raise StopDiscoveryClicked. Only the button's click handler raises it.
			u_discoActivity.Complete();
			u_stopDiscovery.Enabled = false;
			u_discoMsg.UText = Localisation.LocalisedString.Load("Framework_", "$Discovery_Cancelled");
		}

        /// <summary>
        /// Occurs when the stop discovery button is clicked.
        /// </summary>
		public event EventHandler StopDiscoveryClicked;

        /// <summary>
        /// Overrides the on paint event.
        /// </summary>
        /// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			int height = u_closeDiscovery.Height;
			// Measures the wrapped text within Width minus 20, pads it by 20 by 10, and rounds up.
			// For example, 150.3 by 13.2 becomes 171 by 24.
			SizeF s = g.MeasureString(u_closeDiscovery.Text, u_closeDiscovery.Font, Width - 20);
			s += new SizeF(20, 10);
			u_closeDiscovery.Size = Size.Ceiling(s);
			// Moves the stop button down by the growth in checkbox height, for example by 13 when
			// the height goes from 24 to 37. The shift is zero when the size is unchanged.
			u_stopDiscovery.Top += u_closeDiscovery.Height - height;

			base.OnPaint(e);
		}

		private void u_stopDiscovery_Click(object sender, EventArgs e)
		{
			StopDiscovery();
			// The check avoids invoking the event when nothing has subscribed to it.
			if (StopDiscoveryClicked != null)
				StopDiscoveryClicked(this, e);
		}
	}
}
