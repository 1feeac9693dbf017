using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Obrotro.WinFormsControls;
using Obrotro.WinFormsControls.Forms;

using Localisation = Obrotro.CMI.CmiFramework.Localisation;

namespace Obrotro.CMI.CmiFramework.Controls.InformationView
{
    /// <summary>
	/// A user control which displays the related tools links.
	/// </summary>
	public class RelatedToolsContents : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// The horizontal inset for the content of this control.
        /// </summary>
        private const int H_PADDING = 5;
		
        /// <summary>
        /// The vertical inset for the content of this control.
        /// </summary>
        private const int V_PADDING = 5;
		
        /// <summary>
        /// The diameter for the curved edges at the bottom of this control.
        /// </summary>
        private const int CURVED_EDGE_DIAMETER = 14;

		#region Data elements

		/// <summary>
		/// The TLinks to display.
		/// </summary>
        private CollectionOfTLinkLabel m_links = new CollectionOfTLinkLabel();

		/// <summary>
		/// The border color for this control.
		/// </summary>
		private Color m_borderColor = ObrotroColors.PMS_485;

		/// <summary>
		/// The fill color for this control.
		/// </summary>
		private Color m_fillColor = SystemColors.Window;
							
		/// <summary>
		/// The first line of the information string.
		/// </summary>
		private string m_infoString1 = "";

		/// <summary>
		/// The size of the first line of the information text.
		/// </summary>
		private Size m_infoString1Size = Size.Empty;
		
		/// <summary>
		/// The font used to draw the links.
		/// </summary>
		private Font m_linkFont = Obrotro.WinFormsControls.SystemFonts.IconFont;

        private Obrotro.WinFormsControls.Forms.TLabel u_helpLink;
        private System.ComponentModel.Container components = null;
        private Obrotro.WinFormsControls.Forms.TLabel u_infoLbl1;
		
		#endregion Data elements

    
        #region Constructors/Dispose
        
        /// <summary>
		/// Constructor for RelatedToolsContents.
		/// </summary>
		public RelatedToolsContents()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// Read once, after InitializeComponent has created the label. The painted text and its
			// measurement use this copy, so later changes to the label's text are not picked up.
			m_infoString1           = u_infoLbl1.UText;

			// Matching the fill keeps the labels from showing as boxes on the painted background.
			u_helpLink.BackColor    = m_fillColor;
			u_infoLbl1.BackColor    = m_fillColor;
			
			// Set the control styles.
			SetStyle(ControlStyles.UserPaint,             true);
			// With UserPaint and AllPaintingInWmPaint, the background is erased only in OnPaint;
			// together with double buffering this keeps the curved border from flickering.
			SetStyle(ControlStyles.AllPaintingInWmPaint,  true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
		}
		
		#endregion

		#region Public methods

		#region Management of Help Links

		/// <summary>
		/// Adds a help link to the contents.
		/// </summary>
		/// <param name="link"></param>
		public void AddLink(TLinkLabel link)
		{
			m_links.Add(link);
			// m_links drives the layout and Controls hosts the link. Both are updated together,
			// otherwise the link would be shown but not placed, or placed but not shown.
			Controls.Add(link);
			UpdateLayout();
			Invalidate();
		}

		/// <summary>
		/// Adds a range of TLinks to the contents. 
		/// <param name="links">The collection of help links to add.</param>
		/// </summary>
		public void AddLinkRange(CollectionOfTLinkLabel links)
		{
			// Convert the TLinks to Controls.
			Control[] controlArray = new Control[links.Count];
			for(int i=0; i<links.Count; i++)
    		{
				controlArray[i] = links[i];
            }

            // Add the links to the TLink control array and Controls collection.
            m_links.AddRange(links);
			Controls.AddRange(controlArray);
			
			// Update the layout.
			UpdateLayout();
			Invalidate();
		}
			
		/// <summary>
		/// Remove the specified help link from the contents.
		/// </summary>
		/// <param name="link"></param>
		public void RemoveLink(Obrotro.WinFormsControls.Forms.TLinkLabel link)
		{
			// Removing a control does not dispose it, so the caller keeps ownership of the link.
			m_links.Remove(link);
			Controls.Remove(link);
			UpdateLayout();
			Invalidate();
		}
		#endregion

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
		
		#region Properties

		/// <summary>
		/// The background color for this control.
		/// </summary>
		[Localizable(true)]
		public Color FillColor
		{
			get
			{
				return m_fillColor;
			}
			set
			{
				m_fillColor = value;
				u_helpLink.BackColor = value;
				foreach(TLinkLabel tLink in m_links)
				{
					tLink.BackColor = value;
				}
				Invalidate();
			}
		}

		/// <summary>
		/// The border color for this control.
		/// </summary>
		[Localizable(true)]
		public Color BorderColor
		{
			get
			{
				return m_borderColor;
			}
			set
			{
				m_borderColor = value;
				Invalidate();
			}
		}
					
		/// <summary>
		/// The font used to draw the links.
		/// </summary>
		[Localizable(true)]
		public Font LinkFont
		{
			get
			{
				return m_linkFont;
			}
			set
			{
				m_linkFont = value;
				
                // Only links already added receive the font. Links added later keep their own.
                foreach(TLinkLabel tLink in m_links)
                    tLink.Font = m_linkFont;

				UpdateLayout();
				Invalidate();
			}
		}
		
		#endregion Properties

		#region Protected methods

		/// <summary>
        /// Overrides <see cref="System.Windows.Forms.Control.OnFontChanged"/>.
        /// Updates the layout of the control.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnFontChanged(EventArgs e)
		{
			// The help label follows the control font, while the tool links follow LinkFont.
			base.OnFontChanged(e);

			// Update the layout.
			u_helpLink.Font = Font;
			UpdateLayout();
			Invalidate();
		}
		
		/// <summary>
        /// Overrides <see cref="System.Windows.Forms.Control.OnLayout"/>.
        /// Updates the layout of the control.
		/// </summary>
		/// <param name="levent"></param>
		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			
			// Update the layout of the control.
			UpdateLayout();
			Invalidate();
		}
				
		/// <summary>
		/// Updates the layout of the help links.
		/// </summary>
		protected void UpdateLayout()
		{
			// Get the initial coordinates for the top left of the text.
			int y = 0;
			// Content width between the side paddings; a control 200 pixels wide gives 190.
			int maxWidth = Width - (H_PADDING * 2);

			Graphics g = CreateGraphics();

			// Get the size of the information text string.
			float ascent = 0;
			float descent = 0;
			float lineSpacing = 0;
			GetFontMetrics(out ascent,out descent,out lineSpacing,Font);
			// Gap below a line: line spacing minus ascent, in the font's size unit, truncated.
			// With em height 2048, cell ascent 1854 and line spacing 2355 at size 8, this is 9.20
			// - 7.24, giving 1.
			int vSpace = (int)(lineSpacing - ascent);
			
			m_infoString1Size = g.MeasureString(m_infoString1, Font, maxWidth).ToSize();

            // With a screen reader on, the label replaces the painted text, so it is sized to the
            // measured text.
            if(Accessibility.IsScreenReaderOn)
            {
			    //Set the label width to match the text size so it fits nicely inside the table
				u_infoLbl1.Width  = m_infoString1Size.Width;
            }

			// Adjust the current y coordinate for the space taken up by the information text string.
			y += V_PADDING + m_infoString1Size.Height + vSpace;

			// Adjust the layout of the help links to fit the new available space.
			bool newRect     = true;
			int curWidth     = maxWidth;
			int curX         = H_PADDING;
			Size curSize     = Size.Empty;

			// Calculate the size of an "en space" for spacing out the links.
			SizeF spaceSize  = g.MeasureString("  ", m_linkFont);
			Size  spaceSizeI = spaceSize.ToSize();
			int   space      = spaceSizeI.Width;
			
			// Determine the vertical spacing of the link font.
			GetFontMetrics(out ascent,out descent,out lineSpacing,m_linkFont);
			// This one value is both the horizontal gap between links on a row and the extra space
			// added between rows.
			int maxVertSpace = (int)(lineSpacing - ascent);

			SuspendLayout();
			
			// Set initial location for links
			foreach(TLinkLabel link in m_links)
			{
				SizeF linkSizeF = g.MeasureString(link.UText, link.Font);
				Size linkSize = linkSizeF.ToSize();
				// One pixel is added to each dimension because ToSize truncates the measured size.
				curSize = new Size(linkSize.Width + 1, linkSize.Height + 1);

				// Every link after the first on a row is preceded by a gap. If the gap does not
				// strictly fit, the row wraps.
				if(!newRect)
				{
					if((maxVertSpace < curWidth))
					{
						curX += maxVertSpace;
						curWidth -= maxVertSpace;
					}
					else
					{
						newRect  = true;
						curWidth = maxWidth;
						curX     = H_PADDING;
						// Rows advance by the current link's height plus the gap, so all links are
						// assumed to share one height.
						y       += curSize.Height + maxVertSpace;
					}
				}

				// Example: content width 190, gap 2, link widths 100, 60 and 50. The first goes at
				// x 5, the second at x 107, leaving 26 after the next gap; the third does not fit
				// and wraps to x 5 on the next row.
				if (curSize.Width <= curWidth)
				{
					link.AutoSize = false;
					link.Size     = curSize;
					link.Location = new Point(curX, y);
					curX         += curSize.Width;
					curWidth     -= curSize.Width;
					newRect       = false;
				}
				else if (newRect)
				{
					// A link wider than an empty row is clipped to the row width. The zero
					// remaining width then forces the next link onto a new row.
					link.AutoSize = false;
					link.Size     = new Size(curWidth, curSize.Height);
					link.Location = new Point(curX, y);
					curX         += curWidth;
					curWidth      = 0;
					newRect       = false;
				}
				else
				{
					// The link does not fit beside earlier ones, so a new row is started and the
					// link placed there, clipped if it is still too wide.
					newRect  = true;
					curWidth = maxWidth;
					curX     = H_PADDING;
					y       += curSize.Height + maxVertSpace;

					if (curSize.Width <= curWidth)
					{
						link.AutoSize = false;
						link.Size     = curSize;
						link.Location = new Point(curX, y);
						curX += curSize.Width;
						curWidth -= curSize.Width;
						newRect = false;
					}
					else
					{
						link.AutoSize = false;
						link.Size     = new Size(curWidth, curSize.Height);
						link.Location = new Point(curX, y);
						curX    += curWidth;
						curWidth = 0;
						newRect  = false;
					}
				}
			}
								
			// Readjust the y coordinate if necessary.
			if (curSize != Size.Empty)
				y += curSize.Height + vSpace;
					
			u_helpLink.Height = g.MeasureString(u_helpLink.UText, u_helpLink.Font, maxWidth).ToSize().Height + 1;
			
			// Dispose local variables
			g.Dispose();
			
			u_helpLink.Width = maxWidth;
			u_helpLink.Location = new Point(H_PADDING, y);
			y += u_helpLink.Height + V_PADDING;

			// The control sets its own height from its content, so a height set from outside is
			// replaced on the next layout.
			Height = y;
			
			ResumeLayout();
		}
		#endregion
		
		#region Painting methods
		/// <summary>
        /// Renders the control.
        /// Overrides <see cref="System.Windows.Forms.Control.OnPaint"/>.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			
			// Only the error code below is traced and skipped, so the rest of the paint still
			// runs. Any other ExternalException propagates.
			try
			{
				g.Clear(BackColor);
			}
			catch(ExternalException ex)
			{
				// Ignore HDC's handle is no longer valid.
				if(ex.ErrorCode != unchecked((int)0x80004005))
					throw;
				
				Trace.WriteLine("Caught ExternalException: " + ex.ToString());
			}

			// Draw the background.
			DrawCurvedBackground(g);	
			
			// When a screen reader is on, u_infoLbl1 shows this text, so painting it as well would
			// show it twice.
			if(Accessibility.IsScreenReaderOn == false)
			{
				// Draw the text strings.
				DrawText(g);
			}
		}

		/// <summary>
		/// Draws the curved background around the text.
		/// </summary>
		/// <param name="g"></param>
		protected virtual void DrawCurvedBackground(Graphics g)
		{
			// Half of CURVED_EDGE_DIAMETER, so the straight edges end exactly where the corner
			// arcs begin. Change the two together.
			int notchedEdgeSize = 7;

			// Create a "client rectangle".
			Rectangle clientRect = new Rectangle(0, 0, Width - 1, Height - 1);

			// Create a graphics path for this control
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddLine(clientRect.Left, clientRect.Top, clientRect.Left, clientRect.Bottom - notchedEdgeSize); // left edge

				path.AddArc(clientRect.Left,           clientRect.Bottom - CURVED_EDGE_DIAMETER,
					CURVED_EDGE_DIAMETER, CURVED_EDGE_DIAMETER, 180.0F, -90.0F); // bottom left corner

				path.AddLine(clientRect.Left + notchedEdgeSize, clientRect.Bottom, clientRect.Right - notchedEdgeSize, clientRect.Bottom); // bottom edge

				path.AddArc(clientRect.Right - CURVED_EDGE_DIAMETER, clientRect.Bottom - CURVED_EDGE_DIAMETER,
					CURVED_EDGE_DIAMETER, CURVED_EDGE_DIAMETER, 90.0F, -90.0F); // bottom right corner

				path.AddLine(clientRect.Right, clientRect.Bottom - notchedEdgeSize, clientRect.Right, clientRect.Top); // right edge
				path.AddLine(clientRect.Right, clientRect.Top, clientRect.Left, clientRect.Top); // top edge

				// Set the graphics mode to anti-alias if the display device supports it.
				if(!ObrotroColors.LowResColorMode)
				{
					g.SmoothingMode = SmoothingMode.AntiAlias;
				}
				
				// Paint the entire path, line and all.
                SolidBrush brushFill = new SolidBrush(m_fillColor);
                g.FillPath(brushFill, path);
				
                Pen penBorder = new Pen(m_borderColor, 1.0f);
                g.DrawPath(penBorder, path);
				
                // Overdraws the top border in the fill color from x 1, so the top edge appears
                // open except for its leftmost pixel.
                Pen penWhite = new Pen(m_fillColor, 1.0f);
                g.DrawLine(penWhite, 1, 0, Width - 1, 0);

				// Reset smoothing mode
				g.SmoothingMode = SmoothingMode.None;

                brushFill.Dispose();
                brushFill = null;
                penBorder.Dispose();
                penBorder = null;
                penWhite.Dispose();
                penWhite = null;
			}
		}

        /// <summary>
        /// Draws the text strings.
        /// </summary>
        /// <param name="g"></param>
        protected virtual void DrawText(Graphics g)
        {
            SolidBrush brushText = new SolidBrush(SystemColors.ControlText);
            StringFormat stringFormat = new  StringFormat();

            // Calculate the text coordinates and draw the information text string.
            Rectangle textRect = new Rectangle(H_PADDING, V_PADDING, m_infoString1Size.Width + 1, m_infoString1Size.Height);
            // The rectangle is one pixel wider than the measurement to make up for ToSize
            // truncating the measured width.
            g.DrawString(m_infoString1, Font, brushText, textRect, stringFormat);

            brushText.Dispose();
            brushText = null;
        }
		#endregion

		#region Controls Designer generated code

        #region VS Designer generated code
		/// <summary>
		/// Required method for the Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RelatedToolsContents));
            this.u_helpLink = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_infoLbl1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();
            // 
            // u_helpLink
            // 
            this.u_helpLink.AccessibleDescription = resources.GetString("u_helpLink.AccessibleDescription");
            this.u_helpLink.AccessibleName = resources.GetString("u_helpLink.AccessibleName");
            this.u_helpLink.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_helpLink.Anchor")));
            this.u_helpLink.AutoScroll = ((bool)(resources.GetObject("u_helpLink.AutoScroll")));
            this.u_helpLink.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_helpLink.AutoScrollMargin")));
            this.u_helpLink.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_helpLink.AutoScrollMinSize")));
            this.u_helpLink.BackColor = System.Drawing.SystemColors.Control;
            this.u_helpLink.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_helpLink.BackgroundImage")));
            this.u_helpLink.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_helpLink.Dock")));
            this.u_helpLink.Enabled = ((bool)(resources.GetObject("u_helpLink.Enabled")));
            this.u_helpLink.Font = ((System.Drawing.Font)(resources.GetObject("u_helpLink.Font")));
            this.u_helpLink.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_helpLink.ImeMode")));
            this.u_helpLink.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_helpLink.Location = ((System.Drawing.Point)(resources.GetObject("u_helpLink.Location")));
            this.u_helpLink.MultiLine = true;
            this.u_helpLink.Name = "u_helpLink";
            this.u_helpLink.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_helpLink.RightToLeft")));
            this.u_helpLink.Size = ((System.Drawing.Size)(resources.GetObject("u_helpLink.Size")));
            this.u_helpLink.TabIndex = ((int)(resources.GetObject("u_helpLink.TabIndex")));
            this.u_helpLink.TruncatedToolTipText = resources.GetString("u_helpLink.TruncatedToolTipText");
            this.u_helpLink.UnTruncatedToolTipText = resources.GetString("u_helpLink.UnTruncatedToolTipText");
            this.u_helpLink.UText = resources.GetString("u_helpLink.UText");
            this.u_helpLink.Visible = ((bool)(resources.GetObject("u_helpLink.Visible")));
            // 
            // u_infoLbl1
            // 
            this.u_infoLbl1.AccessibleDescription = resources.GetString("u_infoLbl1.AccessibleDescription");
            this.u_infoLbl1.AccessibleName = resources.GetString("u_infoLbl1.AccessibleName");
            this.u_infoLbl1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_infoLbl1.Anchor")));
            this.u_infoLbl1.AutoScroll = ((bool)(resources.GetObject("u_infoLbl1.AutoScroll")));
            this.u_infoLbl1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_infoLbl1.AutoScrollMargin")));
            this.u_infoLbl1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_infoLbl1.AutoScrollMinSize")));
            this.u_infoLbl1.BackColor = System.Drawing.SystemColors.Control;
            this.u_infoLbl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_infoLbl1.BackgroundImage")));
            this.u_infoLbl1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_infoLbl1.Dock")));
            this.u_infoLbl1.Enabled = ((bool)(resources.GetObject("u_infoLbl1.Enabled")));
            this.u_infoLbl1.Font = ((System.Drawing.Font)(resources.GetObject("u_infoLbl1.Font")));
            this.u_infoLbl1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_infoLbl1.ImeMode")));
            this.u_infoLbl1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_infoLbl1.Location = ((System.Drawing.Point)(resources.GetObject("u_infoLbl1.Location")));
            this.u_infoLbl1.MultiLine = true;
            this.u_infoLbl1.Name = "u_infoLbl1";
            this.u_infoLbl1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_infoLbl1.RightToLeft")));
            this.u_infoLbl1.Size = ((System.Drawing.Size)(resources.GetObject("u_infoLbl1.Size")));
            this.u_infoLbl1.TabIndex = ((int)(resources.GetObject("u_infoLbl1.TabIndex")));
            this.u_infoLbl1.TruncatedToolTipText = resources.GetString("u_infoLbl1.TruncatedToolTipText");
            this.u_infoLbl1.UnTruncatedToolTipText = resources.GetString("u_infoLbl1.UnTruncatedToolTipText");
            this.u_infoLbl1.UText = resources.GetString("u_infoLbl1.UText");
            this.u_infoLbl1.Visible = ((bool)(resources.GetObject("u_infoLbl1.Visible")));
            // 
            // RelatedToolsContents
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.u_infoLbl1);
            this.Controls.Add(this.u_helpLink);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "RelatedToolsContents";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Load += new System.EventHandler(this.RelatedToolsContents_Load);
            this.ResumeLayout(false);

		}
        #endregion
        
		/// <summary>
		/// Calculates the pertenant max vert. spacing and ascent values.
		/// </summary>
		/// <param name="ascent"></param>
		/// <param name="descent"></param>
		/// <param name="lineSpaceing"></param>
		/// <param name="font"></param>
        private void GetFontMetrics(out float ascent,out float descent,out float lineSpaceing,Font font)
        {
            FontFamily fontFamily = font.FontFamily;
            int cellAscent        = fontFamily.GetCellAscent(font.Style);
            int cellDescent       = fontFamily.GetCellDescent(font.Style);
            int lineSpacing       = fontFamily.GetLineSpacing(font.Style);
            // Design units are scaled to the font's size: size times the metric, divided by the em
            // height.
            ascent                = (font.Size*cellAscent)/fontFamily.GetEmHeight(font.Style);
            descent               = (font.Size*cellDescent)/fontFamily.GetEmHeight(font.Style);
            lineSpaceing          = (font.Size*lineSpacing)/fontFamily.GetEmHeight(font.Style);
        }

        /// <summary>
        /// Set proper for screen reader
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RelatedToolsContents_Load(object sender, System.EventArgs e)
        {
        
            // Runs once, on Load. Turning a screen reader on or off afterwards does not change
            // selectability or the label's visibility, though painting and layout check it every
            // time.
            if (Accessibility.IsScreenReaderOn == true)
                {  
                    // Narrator support
                    SetStyle(ControlStyles.Selectable, true);
                    
                    // This localised name replaces the AccessibleName loaded from resources in
                    // InitializeComponent.
                    AccessibleName = Localisation.LocalisedString.Load("Framework_", "$InformationView_RelatedManagementTools_Header");
                    
                    u_infoLbl1.Visible =  true;
                }
                else
                {
                    SetStyle(ControlStyles.Selectable, false);
                    u_infoLbl1.Visible = false;
                }
        }

        #endregion  

    }// end class RelatedToolsContents
}// end namespace Obrotro.CMI.CmiFramework.Controls.InformationView
