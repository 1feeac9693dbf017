/*
 * Builds a sidebar link for one task, shows the task's description as a tooltip and a hover
 * highlight, and forwards clicks to the owning main form. When the text changes or the control
 * resizes, the text is rewrapped to a fixed pixel width by inserting line breaks. The wrapped text
 * is stored back into Text and the control's height is set to its measured height. A flag marks
 * these internal edits so they do not start another wrap, and a cached preferred height is cleared
 * on every text, font or size change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.PasswordManager.Admin.ADTool.Tasks;

namespace Obrotro.PasswordManager.Admin.ADTool
{
    public class TaskLink : LinkLabel
    {
        /// <summary>
        /// True while the control changes its own properties; OnTextChanged and OnResize skip
        /// wrapping and skip their base handlers while it is set.
        /// </summary>
        bool bChanging;
        MainForm _parent;
        /// <summary>
        /// Cached PreferredHeight in pixels; -1 means not yet measured, and font, text and size
        /// changes reset it to -1.
        /// </summary>
        short prefHeightCache = -1;
        /// <summary>
        /// Pixel width the text is wrapped to, also used as the initial control width.
        /// </summary>
        int TaskLinkWidth = 145;

        /// <summary>
        /// The parent must not be null, since its tooltip component is used below; the task is kept
        /// in Tag so the form's click handling can reach it.
        /// </summary>
        public TaskLink(ADTTask task, int yLocation, MainForm parent)
        {
            // Set so the size and layout assignments below do not run text wrapping before Text
            // holds the display name.
            bChanging = true;
            this.AccessibleDescription = task.Description;
            this.AccessibleName = task.Description;
            this.ActiveLinkColor = System.Drawing.Color.Red;
            this.Dock = System.Windows.Forms.DockStyle.None;
            this.Enabled = true;
            this.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LinkArea = new System.Windows.Forms.LinkArea(0, TaskLinkWidth);
            this.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.LinkColor = System.Drawing.SystemColors.ControlText;
            this.Location = new System.Drawing.Point(5, yLocation);
            this.Name = "linkLabel" + task.Name;
            this.RightToLeft = System.Windows.Forms.RightToLeft.Inherit;
            this.Size = new System.Drawing.Size(TaskLinkWidth, 16);
            this.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right));
            this.AutoSize = true;
            this.TabStop = true;
            // Cleared before Text is assigned, so OnTextChanged wraps the display name and sets
            // the height.
            bChanging = false;
            this.Text = task.DisplayName;
            this.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.Visible = true;
            this.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            _parent = parent;

            _parent.toolTip1.SetToolTip(this, task.Description);

            // Keyboard focus and mouse hover share the same highlight and reset handlers.
            this.Enter += new EventHandler(SetLinkLabel_Enter);
            this.Leave += new EventHandler(ResetLinkLabel_Leave);
            this.MouseEnter += new EventHandler(SetLinkLabel_Enter);
            this.MouseLeave += new EventHandler(ResetLinkLabel_Leave);
            this.LinkClicked += new LinkLabelLinkClickedEventHandler(LinkLabel_Click);
            this.Tag = task;
        }

        private void SetLinkLabel_Enter(object sender, EventArgs e)
        {
            this.BackColor = SystemColors.Menu;
        }

        private void ResetLinkLabel_Leave(object sender, EventArgs e)
        {
            this.BackColor = SystemColors.Window;
        }

        private void LinkLabel_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_parent != null)
            {
                _parent.TaskLabelClick(this, e);
            }
        }


        private void InitializeComponent()
        {
            bChanging = false;
        }

        /// <summary>
        /// Measures the current text unwrapped, using a StringFormat that matches the label's
        /// alignment and mnemonic settings. It rounds the height up and adds the border height for
        /// FixedSingle or Fixed3D; empty text gives 0. The result is cached until the next font,
        /// text or size change.
        /// </summary>
        public override int  PreferredHeight
        {
            get
            {
		        if (prefHeightCache == -1)
                {
                    if (this.Text == String.Empty)
                    {
                        prefHeightCache = 0;
                    }
                    else
                    {
                        // Reading Handle creates the control's window handle if it does not exist
                        // yet.
                        using (Graphics g = Graphics.FromHwnd(Handle))
                        {
			                using (StringFormat sf = CreateStringFormat()) 
                            {
				                // A zero layout size puts no width limit on the measurement, so
				                // only line breaks already in the text add lines.
				                prefHeightCache = Convert.ToInt16(Math.Ceiling(g.MeasureString(Text, this.Font, new SizeF(0,0), sf).Height));
                            }
                        }
                        switch (this.BorderStyle) 
			            {				                
				            case System.Windows.Forms.BorderStyle.FixedSingle:
                                prefHeightCache += Convert.ToInt16(SystemInformation.BorderSize.Height);
					            break;
				            case System.Windows.Forms.BorderStyle.Fixed3D:
                                prefHeightCache += Convert.ToInt16(SystemInformation.Border3DSize.Height);
					            break;
			            }
			        }
		        }
		        return prefHeightCache;
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            prefHeightCache = -1;
            base.OnFontChanged(e);
        }

        /// <summary>
        /// Builds the StringFormat used for measuring from TextAlign, RightToLeft, UseMnemonic,
        /// ShowKeyboardCues and AutoSize; the caller disposes it.
        /// </summary>
        private StringFormat CreateStringFormat()
        {
            StringFormat stringFormat = new StringFormat();
			// Any right-hand alignment maps to Far, any centered one to Center, otherwise Near;
			// for example MiddleCenter gives Center.
			if ((TextAlign & ContentAlignment.TopRight) != ((System.Drawing.ContentAlignment) 0) | 
				(TextAlign & ContentAlignment.MiddleRight) != ((System.Drawing.ContentAlignment) 0) |
				(TextAlign & ContentAlignment.BottomRight) != ((System.Drawing.ContentAlignment) 0))
			{ stringFormat.Alignment = StringAlignment.Far;	}
			else if ((TextAlign & ContentAlignment.TopCenter) != ((System.Drawing.ContentAlignment) 0) | 
				(TextAlign & ContentAlignment.MiddleCenter) != ((System.Drawing.ContentAlignment) 0) |
				(TextAlign & ContentAlignment.BottomCenter) != ((System.Drawing.ContentAlignment) 0))
			{ stringFormat.Alignment = StringAlignment.Center; }
			else
			{ stringFormat.Alignment = StringAlignment.Near; }				

			// Vertical placement follows the same rule: bottom alignments give Far, middle ones
			// Center, top ones Near.
			if ((TextAlign & ContentAlignment.BottomCenter) != ((System.Drawing.ContentAlignment) 0) | 
				(TextAlign & ContentAlignment.BottomLeft) != ((System.Drawing.ContentAlignment) 0) |
				(TextAlign & ContentAlignment.BottomRight) != ((System.Drawing.ContentAlignment) 0))
			{ stringFormat.LineAlignment = StringAlignment.Far;	}
			else if ((TextAlign & ContentAlignment.MiddleCenter) != ((System.Drawing.ContentAlignment) 0) | 
				(TextAlign & ContentAlignment.MiddleLeft) != ((System.Drawing.ContentAlignment) 0) |
				(TextAlign & ContentAlignment.MiddleRight) != ((System.Drawing.ContentAlignment) 0))
			{ stringFormat.LineAlignment = StringAlignment.Center; }
			else
			{ stringFormat.LineAlignment = StringAlignment.Near; }				
				
			if (RightToLeft == RightToLeft.Yes) 
			{ stringFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft; }

            // Without mnemonics an ampersand is measured as plain text; with them it is shown or
            // hidden as an underline according to ShowKeyboardCues.
            if (!this.UseMnemonic) 
			{ stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None; }
			else if (this.ShowKeyboardCues)
			{ stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show; }
			else 
			{ stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Hide; }
				
			if (this.AutoSize) 
			{ stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces; }

			return stringFormat;
        }

        /// <summary>
        /// Wraps text to desWidth pixels, stores the wrapped result into Text and returns its
        /// measured size. A string that already fits is used as is. Otherwise a prefix grows one
        /// character at a time until it overflows, and the line is cut after the first CRLF, else
        /// after the later of the last semicolon or space, else just before the overflowing
        /// character. Measuring then restarts on the remainder.
        /// </summary>
        private SizeF MeasureStringExtended(Graphics g, string text, Font font, int desWidth)
        {
            string OrText = text;
            string SubString = "";
            string MeasuredString = "";
            int ld = 1;
            int lastspace = 0;
            int lastsemi = 0;
            int lastenter = 0;
            int cutpoint = 0;
            bool addenter = false;
            int lines = 0;
            int MeasureWidth = 0;
            SizeF strSize = g.MeasureString(text, font);
            if (strSize.Width > desWidth)
            {
                while (OrText.Length > 0)
                {
                    // Once the prefix would run past the end, the rest has fitted, so it becomes
                    // the last line and ends the loop.
                    if (ld > OrText.Length)
                    {
                        MeasuredString += OrText;
                        lines++;
                        break;
                    }
                    SubString = OrText.Substring(0, ld);
                    MeasureWidth = (int)g.MeasureString(SubString, font).Width;
                    // Example with desWidth 145: if the 20-character prefix of 'Create new
                    // application' is too wide, the 19-character prefix 'Create new applicat' has
                    // its last space at index 10. The cut point becomes 11, 'Create new ' plus a
                    // line break is emitted, and 'application' is measured next.
                    if (MeasureWidth > desWidth)
                    {
                        ld = ld - 1;
                        SubString = OrText.Substring(0, ld);
                        lastspace = SubString.LastIndexOf(" ");
                        lastsemi = SubString.LastIndexOf(";");
                        // A CRLF already in the text breaks the line without adding another; a
                        // separator at index 0 is never used as a cut point.
                        lastenter = SubString.IndexOf("\r\n");
                        if (lastenter > 0)
                        {
                            cutpoint = lastenter;
                            addenter = false;
                        }
                        else if (lastsemi > 0)
                        {
                            // The separator that comes later in the prefix wins, so as much text
                            // as possible stays on the line.
                            if (lastsemi > lastspace)
                            {
                                cutpoint = lastsemi;
                                addenter = true;
                            }
                            else if (lastspace > 0)
                            {
                                cutpoint = lastspace;
                                addenter = true;
                            }                           
                        }
                        else if (lastspace > 0)
                        {
                            cutpoint = lastspace;
                            addenter = true;
                        }
                        else 
                        {
                            cutpoint = 0;
                            addenter = true;
                        }                        
                        // Adding one keeps the separator character at the end of the current line.
                        if (cutpoint > 0)
                        {
                            cutpoint = cutpoint + 1;
                            MeasuredString += OrText.Substring(0, cutpoint);
                            if (addenter) { MeasuredString += "\r\n"; }
                            OrText = OrText.Substring(cutpoint, OrText.Length - cutpoint);
                            lines++;
                            // Resetting ld to 0 lets the ld++ below restart measuring at a
                            // one-character prefix of the remainder.
                            ld = 0;
                        }
                        else 
                        {
                            // With no usable separator the line is cut hard after the last
                            // character that fit.
                            MeasuredString += OrText.Substring(0, ld);
                            if (addenter) { MeasuredString += "\r\n"; }
                            OrText = OrText.Substring(ld, OrText.Length - ld);
                            lines++;
                            ld = 0;
                        }
                    }
                    ld++;
                }
            }
            else 
            {
                MeasuredString = text;
            }
            SizeF retValue = g.MeasureString(MeasuredString, font);
            // The flag stops OnTextChanged from wrapping the already wrapped text again; the base
            // handler, and with it TextChanged subscribers, is skipped for this change.
            bChanging = true;
            this.Text = MeasuredString;
            bChanging = false;
            return retValue;
        }

        protected override void OnResize(EventArgs e)
        {
            prefHeightCache = -1;
            if (!bChanging)
            {
                // The bitmap only supplies a Graphics for measuring; both are disposed right
                // after.
                Bitmap myBitmap = new Bitmap(175, 175);
                Graphics g = Graphics.FromImage(myBitmap);
                SizeF strSize = new SizeF();
                strSize = MeasureStringExtended(g, this.Text, this.Font, TaskLinkWidth);
                g.Dispose(); myBitmap.Dispose();
                // When the height changes, OnResize runs again and rewraps the already wrapped
                // text to the same width.
                this.Height = (int)strSize.Height;
                base.OnResize(e);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            prefHeightCache = -1;
            // Text set from outside gets the same wrap-and-resize as in OnResize, and only then is
            // the base handler raised.
            if (!bChanging)
            {
                Bitmap myBitmap = new Bitmap(175, 175);
                Graphics g = Graphics.FromImage(myBitmap);
                SizeF strSize = new SizeF();
                strSize = MeasureStringExtended(g, this.Text, this.Font, TaskLinkWidth);
                g.Dispose(); myBitmap.Dispose();
                this.Height = (int)strSize.Height;
                base.OnTextChanged(e);
            }
        }
    }
}
