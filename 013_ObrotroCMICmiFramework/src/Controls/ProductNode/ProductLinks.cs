/*
 * Windows Forms control that stacks a header, a localised "learn more" text with the product name
 * filled in, and (once a URL is assigned) a link label followed by an icon. ProductLinkName must
 * be set before ProductLinkURL, because the URL setter builds the link from the name already
 * stored. OnLayout places the parts top to bottom, measuring text with a Graphics object, and sets
 * the control's own height to fit them. OnFontChanged applies the system icon font and forces a
 * new layout. Clicking the link starts a process with the URL and shows a localised error box if
 * that throws.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using Obrotro.WinFormsControls.CmiStyleForms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiFramework.Localisation;



namespace Obrotro.CMI.CmiFramework.Controls.ProductNode
{
	/// <summary>
	/// Summary description for ProductLinks.
	/// </summary>
	public class ProductLinks : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Drawn to the right of the link; OnLayout uses its width as the icon width.
        /// </summary>
        private Image m_newWindowImage = CmiIconLibrary.GetOpensInNewWindowImage(Obrotro.WinFormsControls.ObrotroColors.LowResColorMode);

		private string m_productLinkName;
		private string m_productLinkURL;

        private const int c_V_TEXT_GAP = 2;
        private const int c_I_GAP = 0;

        private Header3 u_header;
        private TLinkLabel m_linkLabel;
        private PictureBox m_linkIcon;

        private string m_productLocalisedName;
		private Obrotro.WinFormsControls.Forms.TLabel u_learnMoreText;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// Write-only. Only the first non-null assignment has any effect; later ones are ignored.
		/// </summary>
		public string ProductLocalisedName
		{
			set
			{
				if ( (m_productLocalisedName == null) )
				{
                    m_productLocalisedName = value;
                    // string.Format replaces the placeholders in the resource text with the name.
                    // After that the placeholder is gone, which is why only one assignment is
                    // allowed.
                    u_learnMoreText.UText = string.Format(u_learnMoreText.UText, m_productLocalisedName);
                }
			}
		}

		/// <summary>
		/// Only stores the text. The ProductLinkURL setter reads it, so assign this first or the
		/// link shows a null name.
		/// </summary>
		public string ProductLinkName
		{
			set
			{
				m_productLinkName = value;
			}
		}

		public string ProductLinkURL
		{
			set
			{
				// Each assignment creates and adds a new label and icon pair, and the fields keep
				// the newest pair for OnLayout to position.
				m_productLinkURL = value;
                this.SuspendLayout();

                // The link gets tab index 10 and the icon 11.
                int nextTabIndex = 10;

                TLinkLabel link = new TLinkLabel();
                link.LinkColor = SystemColors.HotTrack;
                // The location and size here are provisional; OnLayout sets the real ones.
                link.Location = new System.Drawing.Point(0, 0);
                link.Name = "link";
                link.Size = new System.Drawing.Size(200, 24);
                link.TabIndex = nextTabIndex++;
                link.TabStop = true;
                link.Text = m_productLinkName;
                link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(LinkClicked);
                // LinkClicked reads the URL back from Tag.
                link.Tag = m_productLinkURL;
                // Screen readers hear the link text plus a localised note that it opens a new
                // window.
                link.AccessibleName = m_productLinkName + " " + LocalisedString.Load("Framework_", "$Accessibility_OpensNewWindow");
                m_linkLabel = link;
                this.Controls.Add(link);

                PictureBox icon = new PictureBox();
                icon.Location = new System.Drawing.Point(0, 0);
                icon.Name = "icon";
                icon.Size = new System.Drawing.Size(24, 24);
                icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
                icon.TabIndex = nextTabIndex++;
                icon.TabStop = false;
                m_linkIcon = icon;
                this.Controls.Add(icon);

                this.ResumeLayout(true);
			}
		}


		public ProductLinks()
		{
            InitializeComponent();
		}

        /// <summary>
        /// The font passed in is not used; both texts take the system icon font instead, and
        /// PerformLayout re-measures them.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            u_learnMoreText.Font = Obrotro.WinFormsControls.SystemFonts.IconFont;
            // The link is null until ProductLinkURL has been set.
            if (null != m_linkLabel)
            {
                m_linkLabel.Font = Obrotro.WinFormsControls.SystemFonts.IconFont;
            }

            this.PerformLayout();
        }

        /// <summary>
        /// Worked example: header height 20 puts the text at y=26. A measured text height of 30.2
        /// rounds up to 31, so the link row starts at 26+31+4=61. With a 15-pixel link, the next
        /// origin is 78 and the control height is 78-2+4=80. With no link, the height is 61+2=63.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);

            this.SuspendLayout();

            u_header.Location = new Point(0,0);
            u_header.Size = new Size(this.Width, u_header.Height);

            Graphics g = this.CreateGraphics();
            // Wrapping at the control width gives the height of the multi-line text.
            SizeF size = g.MeasureString(u_learnMoreText.UText, u_learnMoreText.Font, this.Width);

            u_learnMoreText.Location = new Point(0, u_header.Height + 6);
            u_learnMoreText.Size = new System.Drawing.Size(this.Width, (int)Math.Ceiling(size.Height));

            Point nextOriginPoint = new Point(0, u_learnMoreText.Location.Y + u_learnMoreText.Height + 4);

            if (null != m_linkLabel)
            {
                // Measured with the same icon font that OnFontChanged applies to the label.
                size = g.MeasureString(m_linkLabel.Text, Obrotro.WinFormsControls.SystemFonts.IconFont, this.Width);

                m_linkLabel.Location = nextOriginPoint;
                // Two pixels are added to the measured width.
                m_linkLabel.Size = new Size((int)Math.Ceiling(size.Width) + 2, (int)Math.Ceiling(size.Height));

                // The icon sits directly right of the link, with the same top and height as the
                // link.
                m_linkIcon.Location = new Point(m_linkLabel.Location.X + m_linkLabel.Width, m_linkLabel.Location.Y);
                m_linkIcon.Image = m_newWindowImage;
                m_linkIcon.Size = new Size(m_newWindowImage.Width, m_linkLabel.Height);

                nextOriginPoint = new Point(0, m_linkLabel.Location.Y + m_linkLabel.Height + 2);
            }

            g.Dispose();

            // The next origin Y already includes the 2-pixel gap after the link; this swaps it for
            // a 4-pixel bottom margin.
            this.Height = nextOriginPoint.Y - 2 + 4;

            this.ResumeLayout();
        }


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
            base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProductLinks));
            this.u_header = new Obrotro.WinFormsControls.CmiStyleForms.Header3();
            this.u_learnMoreText = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();
            // 
            // u_header
            // 
            this.u_header.AccessibleDescription = resources.GetString("u_header.AccessibleDescription");
            this.u_header.AccessibleName = resources.GetString("u_header.AccessibleName");
            this.u_header.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_header.Anchor")));
            this.u_header.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_header.BackgroundImage")));
            this.u_header.CollapseExpandButtonVisible = false;
            this.u_header.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_header.Dock")));
            this.u_header.Enabled = ((bool)(resources.GetObject("u_header.Enabled")));
            this.u_header.Expanded = true;
            this.u_header.Font = ((System.Drawing.Font)(resources.GetObject("u_header.Font")));
            this.u_header.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_header.ImeMode")));
            this.u_header.LinkText = resources.GetString("u_header.LinkText");
            this.u_header.LinkToolTipText = resources.GetString("u_header.LinkToolTipText");
            this.u_header.Location = ((System.Drawing.Point)(resources.GetObject("u_header.Location")));
            this.u_header.Name = "u_header";
            this.u_header.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_header.RightToLeft")));
            this.u_header.Size = ((System.Drawing.Size)(resources.GetObject("u_header.Size")));
            this.u_header.Style = Obrotro.WinFormsControls.CmiStyleForms.HeaderStyle.Emphasized;
            this.u_header.TabIndex = ((int)(resources.GetObject("u_header.TabIndex")));
            this.u_header.Text = resources.GetString("u_header.Text");
            this.u_header.TitleText = resources.GetString("u_header.TitleText");
            this.u_header.ToolTip = null;
            this.u_header.UTitleText = null;
            this.u_header.Visible = ((bool)(resources.GetObject("u_header.Visible")));
            // 
            // u_learnMoreText
            // 
            this.u_learnMoreText.AccessibleDescription = resources.GetString("u_learnMoreText.AccessibleDescription");
            this.u_learnMoreText.AccessibleName = resources.GetString("u_learnMoreText.AccessibleName");
            this.u_learnMoreText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_learnMoreText.Anchor")));
            this.u_learnMoreText.AutoScroll = ((bool)(resources.GetObject("u_learnMoreText.AutoScroll")));
            this.u_learnMoreText.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_learnMoreText.AutoScrollMargin")));
            this.u_learnMoreText.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_learnMoreText.AutoScrollMinSize")));
            this.u_learnMoreText.BackColor = System.Drawing.SystemColors.Window;
            this.u_learnMoreText.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_learnMoreText.BackgroundImage")));
            this.u_learnMoreText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_learnMoreText.Dock")));
            this.u_learnMoreText.Enabled = ((bool)(resources.GetObject("u_learnMoreText.Enabled")));
            this.u_learnMoreText.Font = ((System.Drawing.Font)(resources.GetObject("u_learnMoreText.Font")));
            this.u_learnMoreText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_learnMoreText.ImeMode")));
            this.u_learnMoreText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_learnMoreText.Location = ((System.Drawing.Point)(resources.GetObject("u_learnMoreText.Location")));
            this.u_learnMoreText.MultiLine = true;
            this.u_learnMoreText.Name = "u_learnMoreText";
            this.u_learnMoreText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_learnMoreText.RightToLeft")));
            this.u_learnMoreText.Size = ((System.Drawing.Size)(resources.GetObject("u_learnMoreText.Size")));
            this.u_learnMoreText.TabIndex = ((int)(resources.GetObject("u_learnMoreText.TabIndex")));
            this.u_learnMoreText.TruncatedToolTipText = resources.GetString("u_learnMoreText.TruncatedToolTipText");
            this.u_learnMoreText.UnTruncatedToolTipText = resources.GetString("u_learnMoreText.UnTruncatedToolTipText");
            this.u_learnMoreText.UText = resources.GetString("u_learnMoreText.UText");
            this.u_learnMoreText.Visible = ((bool)(resources.GetObject("u_learnMoreText.Visible")));
            // 
            // ProductLinks
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.u_learnMoreText);
            this.Controls.Add(this.u_header);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "ProductLinks";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Load += new System.EventHandler(this.ProductLinks_Load);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// The sender is the link label, whose Tag holds the URL set in ProductLinkURL.
		/// </summary>
		private void LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
            DisplayURL((string)((LinkLabel)sender).Tag);
		}

		/// <summary>
		/// Starts a process with the URL as its file name. Any exception is caught, and a message
		/// box with the localised caption and an error text containing the URL is shown instead.
		/// </summary>
		private void DisplayURL (string url)
		{
            try
            {
                Process proc = new Process();
                proc.StartInfo.FileName = url;
                proc.Start();
            }
            catch (Exception)
            {
                // The URL is not a valid file: Display error message
                String proposed = CmiFramework._loc("$Dialog_Caption");
                object[] errorIds = { url };
                String proposed2 = _loc("$LoadUrlErrorText", errorIds);
                Obrotro.WinFormsControls.Forms.CtxMessageBox.Show(proposed2, proposed, CtxButton.CTX_OK, CtxButton.CTX_OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Loads a string from the "Framework_" table, passing arguments to be inserted into it.
        /// </summary>
        internal static String _loc(String id, Object[] args)
        {
            return LocalisedString.Load("Framework_", id, args);
        }

        /// <summary>
        /// Runs only when a screen reader is on: the control becomes selectable, and its accessible
        /// name is taken from the header's title.
        /// </summary>
        private void ProductLinks_Load(object sender, System.EventArgs e)
        {
            // If a screen reader is running, then we set some options
            if (Obrotro.WinFormsControls.Accessibility.IsScreenReaderOn)
            {
                // Set this control to be selectable
                SetStyle(ControlStyles.Selectable, true);
                //tell it to grab the text from the header control
                this.AccessibleName = this.u_header.TitleText;
            }
        }

        /// <summary>
        /// Overload without arguments, from the same "Framework_" table.
        /// </summary>
        internal static String _loc(String id)
        {
            return LocalisedString.Load("Framework_", id);
        }
    }
}
