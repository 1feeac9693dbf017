/*
 * A WinForms panel for editing a relative interval as a count plus a time unit. The Value setter
 * loads an interval into a text box and two unit combo boxes: a singular one and a plural one,
 * kept on the same index, with only one visible depending on the count. OnValidating, which a host
 * must wire up, writes the count and unit back into that same interval object.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.ReportCentreExtension.UI.Dialogs
{
	/// <summary>
	/// Summary description for RelativeIntervalPanel.
	/// </summary>
	public class RelativeIntervalPanel : System.Windows.Forms.UserControl
	{
		private Obrotro.WinFormsControls.Forms.TLabel u_relativeCommentLabel;
		private System.Windows.Forms.Label u_lastLabel;
		private System.Windows.Forms.TextBox u_lastTextBox;
		private System.Windows.Forms.ComboBox u_lastSingularComboBox;
		private System.Windows.Forms.ComboBox u_lastPluralComboBox;
		private System.Windows.Forms.GroupBox u_Group;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The object Value returns; when an IntervalImp is assigned, that caller's instance is
		/// edited in place.
		/// </summary>
		private IntervalImp m_Interval;

		/// <summary>
		/// Value is assigned only after InitializeComponent, because its setter fills the combo
		/// boxes and text box.
		/// </summary>
		public RelativeIntervalPanel()
		{
			InitializeComponent();
			// Add any constructor code after InitializeComponent call
			Value = new IntervalImp();
		}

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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RelativeIntervalPanel));
            this.u_relativeCommentLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_lastLabel = new System.Windows.Forms.Label();
            this.u_lastTextBox = new System.Windows.Forms.TextBox();
            this.u_lastSingularComboBox = new System.Windows.Forms.ComboBox();
            this.u_lastPluralComboBox = new System.Windows.Forms.ComboBox();
            this.u_Group = new System.Windows.Forms.GroupBox();
            this.u_Group.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_relativeCommentLabel
            // 
            this.u_relativeCommentLabel.AccessibleDescription = resources.GetString("u_relativeCommentLabel.AccessibleDescription");
            this.u_relativeCommentLabel.AccessibleName = resources.GetString("u_relativeCommentLabel.AccessibleName");
            this.u_relativeCommentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_relativeCommentLabel.Anchor")));
            this.u_relativeCommentLabel.AutoScroll = ((bool)(resources.GetObject("u_relativeCommentLabel.AutoScroll")));
            this.u_relativeCommentLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_relativeCommentLabel.AutoScrollMargin")));
            this.u_relativeCommentLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_relativeCommentLabel.AutoScrollMinSize")));
            this.u_relativeCommentLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_relativeCommentLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_relativeCommentLabel.BackgroundImage")));
            this.u_relativeCommentLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_relativeCommentLabel.Dock")));
            this.u_relativeCommentLabel.Enabled = ((bool)(resources.GetObject("u_relativeCommentLabel.Enabled")));
            this.u_relativeCommentLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_relativeCommentLabel.Font")));
            this.u_relativeCommentLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_relativeCommentLabel.ImeMode")));
            this.u_relativeCommentLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_relativeCommentLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_relativeCommentLabel.Location")));
            this.u_relativeCommentLabel.MultiLine = true;
            this.u_relativeCommentLabel.Name = "u_relativeCommentLabel";
            this.u_relativeCommentLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_relativeCommentLabel.RightToLeft")));
            this.u_relativeCommentLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_relativeCommentLabel.Size")));
            this.u_relativeCommentLabel.TabIndex = ((int)(resources.GetObject("u_relativeCommentLabel.TabIndex")));
            this.u_relativeCommentLabel.TruncatedToolTipText = resources.GetString("u_relativeCommentLabel.TruncatedToolTipText");
            this.u_relativeCommentLabel.UnTruncatedToolTipText = resources.GetString("u_relativeCommentLabel.UnTruncatedToolTipText");
            this.u_relativeCommentLabel.UText = resources.GetString("u_relativeCommentLabel.UText");
            this.u_relativeCommentLabel.Visible = ((bool)(resources.GetObject("u_relativeCommentLabel.Visible")));
            // 
            // u_lastLabel
            // 
            this.u_lastLabel.AccessibleDescription = resources.GetString("u_lastLabel.AccessibleDescription");
            this.u_lastLabel.AccessibleName = resources.GetString("u_lastLabel.AccessibleName");
            this.u_lastLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_lastLabel.Anchor")));
            this.u_lastLabel.AutoSize = ((bool)(resources.GetObject("u_lastLabel.AutoSize")));
            this.u_lastLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_lastLabel.Dock")));
            this.u_lastLabel.Enabled = ((bool)(resources.GetObject("u_lastLabel.Enabled")));
            this.u_lastLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_lastLabel.Font")));
            this.u_lastLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_lastLabel.Image")));
            this.u_lastLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_lastLabel.ImageAlign")));
            this.u_lastLabel.ImageIndex = ((int)(resources.GetObject("u_lastLabel.ImageIndex")));
            this.u_lastLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_lastLabel.ImeMode")));
            this.u_lastLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_lastLabel.Location")));
            this.u_lastLabel.Name = "u_lastLabel";
            this.u_lastLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_lastLabel.RightToLeft")));
            this.u_lastLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_lastLabel.Size")));
            this.u_lastLabel.TabIndex = ((int)(resources.GetObject("u_lastLabel.TabIndex")));
            this.u_lastLabel.Text = resources.GetString("u_lastLabel.Text");
            this.u_lastLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_lastLabel.TextAlign")));
            this.u_lastLabel.Visible = ((bool)(resources.GetObject("u_lastLabel.Visible")));
            // 
            // u_lastTextBox
            // 
            this.u_lastTextBox.AccessibleDescription = resources.GetString("u_lastTextBox.AccessibleDescription");
            this.u_lastTextBox.AccessibleName = resources.GetString("u_lastTextBox.AccessibleName");
            this.u_lastTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_lastTextBox.Anchor")));
            this.u_lastTextBox.AutoSize = ((bool)(resources.GetObject("u_lastTextBox.AutoSize")));
            this.u_lastTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_lastTextBox.BackgroundImage")));
            this.u_lastTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_lastTextBox.Dock")));
            this.u_lastTextBox.Enabled = ((bool)(resources.GetObject("u_lastTextBox.Enabled")));
            this.u_lastTextBox.Font = ((System.Drawing.Font)(resources.GetObject("u_lastTextBox.Font")));
            this.u_lastTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_lastTextBox.ImeMode")));
            this.u_lastTextBox.Location = ((System.Drawing.Point)(resources.GetObject("u_lastTextBox.Location")));
            this.u_lastTextBox.MaxLength = ((int)(resources.GetObject("u_lastTextBox.MaxLength")));
            this.u_lastTextBox.Multiline = ((bool)(resources.GetObject("u_lastTextBox.Multiline")));
            this.u_lastTextBox.Name = "u_lastTextBox";
            this.u_lastTextBox.PasswordChar = ((char)(resources.GetObject("u_lastTextBox.PasswordChar")));
            this.u_lastTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_lastTextBox.RightToLeft")));
            this.u_lastTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("u_lastTextBox.ScrollBars")));
            this.u_lastTextBox.Size = ((System.Drawing.Size)(resources.GetObject("u_lastTextBox.Size")));
            this.u_lastTextBox.TabIndex = ((int)(resources.GetObject("u_lastTextBox.TabIndex")));
            this.u_lastTextBox.Text = resources.GetString("u_lastTextBox.Text");
            this.u_lastTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_lastTextBox.TextAlign")));
            this.u_lastTextBox.Visible = ((bool)(resources.GetObject("u_lastTextBox.Visible")));
            this.u_lastTextBox.WordWrap = ((bool)(resources.GetObject("u_lastTextBox.WordWrap")));
            this.u_lastTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnCountKeyPressed);
            this.u_lastTextBox.TextChanged += new System.EventHandler(this.OnCountChanged);
            // 
            // u_lastSingularComboBox
            // 
            this.u_lastSingularComboBox.AccessibleDescription = resources.GetString("u_lastSingularComboBox.AccessibleDescription");
            this.u_lastSingularComboBox.AccessibleName = resources.GetString("u_lastSingularComboBox.AccessibleName");
            this.u_lastSingularComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_lastSingularComboBox.Anchor")));
            this.u_lastSingularComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_lastSingularComboBox.BackgroundImage")));
            this.u_lastSingularComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_lastSingularComboBox.Dock")));
            this.u_lastSingularComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_lastSingularComboBox.Enabled = ((bool)(resources.GetObject("u_lastSingularComboBox.Enabled")));
            this.u_lastSingularComboBox.Font = ((System.Drawing.Font)(resources.GetObject("u_lastSingularComboBox.Font")));
            this.u_lastSingularComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_lastSingularComboBox.ImeMode")));
            this.u_lastSingularComboBox.IntegralHeight = ((bool)(resources.GetObject("u_lastSingularComboBox.IntegralHeight")));
            this.u_lastSingularComboBox.ItemHeight = ((int)(resources.GetObject("u_lastSingularComboBox.ItemHeight")));
            this.u_lastSingularComboBox.Items.AddRange(new object[] {
            resources.GetString("u_lastSingularComboBox.Items"),
            resources.GetString("u_lastSingularComboBox.Items1"),
            resources.GetString("u_lastSingularComboBox.Items2"),
            resources.GetString("u_lastSingularComboBox.Items3"),
            resources.GetString("u_lastSingularComboBox.Items4")});
            this.u_lastSingularComboBox.Location = ((System.Drawing.Point)(resources.GetObject("u_lastSingularComboBox.Location")));
            this.u_lastSingularComboBox.MaxDropDownItems = ((int)(resources.GetObject("u_lastSingularComboBox.MaxDropDownItems")));
            this.u_lastSingularComboBox.MaxLength = ((int)(resources.GetObject("u_lastSingularComboBox.MaxLength")));
            this.u_lastSingularComboBox.Name = "u_lastSingularComboBox";
            this.u_lastSingularComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_lastSingularComboBox.RightToLeft")));
            this.u_lastSingularComboBox.Size = ((System.Drawing.Size)(resources.GetObject("u_lastSingularComboBox.Size")));
            this.u_lastSingularComboBox.TabIndex = ((int)(resources.GetObject("u_lastSingularComboBox.TabIndex")));
            this.u_lastSingularComboBox.Text = resources.GetString("u_lastSingularComboBox.Text");
            this.u_lastSingularComboBox.Visible = ((bool)(resources.GetObject("u_lastSingularComboBox.Visible")));
            this.u_lastSingularComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSingularUnitsChanged);
            // 
            // u_lastPluralComboBox
            // 
            this.u_lastPluralComboBox.AccessibleDescription = resources.GetString("u_lastPluralComboBox.AccessibleDescription");
            this.u_lastPluralComboBox.AccessibleName = resources.GetString("u_lastPluralComboBox.AccessibleName");
            this.u_lastPluralComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_lastPluralComboBox.Anchor")));
            this.u_lastPluralComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_lastPluralComboBox.BackgroundImage")));
            this.u_lastPluralComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_lastPluralComboBox.Dock")));
            this.u_lastPluralComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_lastPluralComboBox.Enabled = ((bool)(resources.GetObject("u_lastPluralComboBox.Enabled")));
            this.u_lastPluralComboBox.Font = ((System.Drawing.Font)(resources.GetObject("u_lastPluralComboBox.Font")));
            this.u_lastPluralComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_lastPluralComboBox.ImeMode")));
            this.u_lastPluralComboBox.IntegralHeight = ((bool)(resources.GetObject("u_lastPluralComboBox.IntegralHeight")));
            this.u_lastPluralComboBox.ItemHeight = ((int)(resources.GetObject("u_lastPluralComboBox.ItemHeight")));
            this.u_lastPluralComboBox.Items.AddRange(new object[] {
            resources.GetString("u_lastPluralComboBox.Items"),
            resources.GetString("u_lastPluralComboBox.Items1"),
            resources.GetString("u_lastPluralComboBox.Items2"),
            resources.GetString("u_lastPluralComboBox.Items3"),
            resources.GetString("u_lastPluralComboBox.Items4")});
            this.u_lastPluralComboBox.Location = ((System.Drawing.Point)(resources.GetObject("u_lastPluralComboBox.Location")));
            this.u_lastPluralComboBox.MaxDropDownItems = ((int)(resources.GetObject("u_lastPluralComboBox.MaxDropDownItems")));
            this.u_lastPluralComboBox.MaxLength = ((int)(resources.GetObject("u_lastPluralComboBox.MaxLength")));
            this.u_lastPluralComboBox.Name = "u_lastPluralComboBox";
            this.u_lastPluralComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_lastPluralComboBox.RightToLeft")));
            this.u_lastPluralComboBox.Size = ((System.Drawing.Size)(resources.GetObject("u_lastPluralComboBox.Size")));
            this.u_lastPluralComboBox.TabIndex = ((int)(resources.GetObject("u_lastPluralComboBox.TabIndex")));
            this.u_lastPluralComboBox.Text = resources.GetString("u_lastPluralComboBox.Text");
            this.u_lastPluralComboBox.Visible = ((bool)(resources.GetObject("u_lastPluralComboBox.Visible")));
            this.u_lastPluralComboBox.SelectedIndexChanged += new System.EventHandler(this.OnPluralUnitsChanged);
            // 
            // u_Group
            // 
            this.u_Group.AccessibleDescription = resources.GetString("u_Group.AccessibleDescription");
            this.u_Group.AccessibleName = resources.GetString("u_Group.AccessibleName");
            this.u_Group.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Group.Anchor")));
            this.u_Group.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_Group.BackgroundImage")));
            this.u_Group.Controls.Add(this.u_lastPluralComboBox);
            this.u_Group.Controls.Add(this.u_lastLabel);
            this.u_Group.Controls.Add(this.u_lastSingularComboBox);
            this.u_Group.Controls.Add(this.u_lastTextBox);
            this.u_Group.Controls.Add(this.u_relativeCommentLabel);
            this.u_Group.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Group.Dock")));
            this.u_Group.Enabled = ((bool)(resources.GetObject("u_Group.Enabled")));
            this.u_Group.Font = ((System.Drawing.Font)(resources.GetObject("u_Group.Font")));
            this.u_Group.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Group.ImeMode")));
            this.u_Group.Location = ((System.Drawing.Point)(resources.GetObject("u_Group.Location")));
            this.u_Group.Name = "u_Group";
            this.u_Group.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Group.RightToLeft")));
            this.u_Group.Size = ((System.Drawing.Size)(resources.GetObject("u_Group.Size")));
            this.u_Group.TabIndex = ((int)(resources.GetObject("u_Group.TabIndex")));
            this.u_Group.TabStop = false;
            this.u_Group.Text = resources.GetString("u_Group.Text");
            this.u_Group.Visible = ((bool)(resources.GetObject("u_Group.Visible")));
            // 
            // RelativeIntervalPanel
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.u_Group);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "RelativeIntervalPanel";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.u_Group.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		internal void OnValidating(object sender, CancelEventArgs e)
		{
			bool bIsValid = true;

			// The unit is taken from the singular combo's index and stored before any check, so it
			// is saved even if validation fails.
			m_Interval.TimeUnit = (TimeUnit)u_lastSingularComboBox.SelectedIndex;
			
			if(u_lastTextBox.Text.Trim() == "")			
			{
				string sCaption = LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption");
				string sCommonProblem = LocalisedString.Load("ReportCentre_Error_", "$NoInterval");
				CtxMessageBox.Show(sCommonProblem, sCaption, CtxButton.Ok, MessageBoxIcon.Warning);
				bIsValid = false;
			}

			if(bIsValid)
			{
				try
				{
					// Count is stored before the positive check, so "0" is kept in the interval
					// even though it is rejected.
					m_Interval.Count = int.Parse(u_lastTextBox.Text);
					bIsValid = m_Interval.Count > 0;
				}
				catch
				{
					bIsValid = false;
				}

				if(!bIsValid)
				{
					string sCaption = LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption");
					string sCommonProblem = LocalisedString.Load("ReportCentre_Error_", "$InvalidNumberOfTimeUnits");
					CtxMessageBox.Show(sCommonProblem, sCaption, CtxButton.Ok, MessageBoxIcon.Warning);
					u_lastTextBox.Focus();
					u_lastTextBox.SelectAll();
				}
			}

			e.Cancel = !bIsValid;
		}

		[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Interval Value
		{
			get { return m_Interval; }
			set 
			{
				// if the interval is null or not an IntervalImp,
				// set the m_Interval to be a new interval
				if (value == null || value.GetType() != typeof(IntervalImp))
				{
					m_Interval = new IntervalImp();
				}
				else
				{
					// if the interval is of the correct type assigns it
					m_Interval = (IntervalImp)value;
				}
				// the interval edited here is always relative
				m_Interval.Mode = IntervalMode.Relative;

				// Both combos are reset to 0 before the real unit is applied.
				u_lastSingularComboBox.SelectedIndex = 0;
				u_lastPluralComboBox.SelectedIndex = 0;
				
				u_lastTextBox.Text = m_Interval.Count.ToString();
				// Casting TimeUnit to an index assumes its values follow the order of the five
				// combo items.
				u_lastSingularComboBox.SelectedIndex = (int)m_Interval.TimeUnit;
				u_lastPluralComboBox.SelectedIndex = (int)m_Interval.TimeUnit;
            }
		}

		private void OnCountKeyPressed(object sender, KeyPressEventArgs e)
		{
			if (char.IsControl(e.KeyChar))	
			{
				e.Handled = false;
				return;
			}

			if(char.IsDigit(e.KeyChar))
			{
				// At most three digits can be typed, so the largest is 999: "12" plus '5' is
				// accepted, but "125" plus '7' is refused unless some text is selected and will be
				// replaced.
				if(u_lastTextBox.Text.Length < 3 || u_lastTextBox.SelectionLength>0)
				{
					e.Handled = false;
					return;
				}
			}
			e.Handled = true;
		}

		private void OnCountChanged(object sender, EventArgs e)
		{
			try
			{
				int nLast = int.Parse(u_lastTextBox.Text);
				// A count of 1 or less shows the singular unit names and 2 or more shows the
				// plural ones; empty text fails to parse and leaves visibility unchanged.
				u_lastSingularComboBox.Visible = nLast <= 1;
				u_lastPluralComboBox.Visible = nLast > 1;
			}
			catch
			{
				//if the text is invalid, don't worry || it gets cuaght in validation
			}
		}
		
		private void OnPluralUnitsChanged(object sender, EventArgs e)
		{
			// Mirroring the plural choice keeps the singular combo, which OnValidating reads,
			// correct whichever combo the user changed.
			u_lastSingularComboBox.SelectedIndex = u_lastPluralComboBox.SelectedIndex;
		}
		
		private void OnSingularUnitsChanged(object sender, EventArgs e)
		{
			u_lastPluralComboBox.SelectedIndex = u_lastSingularComboBox.SelectedIndex;
		}
	}
}
