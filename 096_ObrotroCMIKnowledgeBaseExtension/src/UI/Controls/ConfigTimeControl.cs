/*
 * Lets the user enter a time span as a number plus a unit picked from a drop-down, and exposes the
 * span as a number of seconds. Value converts in both directions through TimePeriod, using the
 * drop-down's selected index as the unit. RemoveSeconds drops the first unit and shifts that
 * mapping by one. IsValid checks the total against MinimumValue and gives a localised message when
 * it is too small. The caption's height and the control's height are recalculated whenever the
 * caption changes or the control resizes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.Types;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Controls
{
	public class ConfigTimeControl : System.Windows.Forms.UserControl
	{
		#region Variables
		private System.Windows.Forms.Label u_label;
		private System.Windows.Forms.ComboBox u_comboBox;
		private IntegerUpDown u_integerUpDown;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Lower bound, in seconds, that IsValid enforces; it is 0 unless set.
		/// </summary>
		private int m_minValue = 0;
		private Panel u_timePanel;
		/// <summary>
		/// Set by RemoveSeconds, after which 1 is added to the drop-down index when mapping it to a
		/// TimeUnit.
		/// </summary>
		private bool m_noSeconds = false;
		#endregion

		#region Constructor
		public ConfigTimeControl()
		{
			InitializeComponent();
		}

		public ConfigTimeControl ( int value, string label ) : this()
		{
			Value = value;
			Label = label;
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ConfigTimeControl));
			this.u_label = new System.Windows.Forms.Label();
			this.u_comboBox = new System.Windows.Forms.ComboBox();
			this.u_integerUpDown = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
			this.u_timePanel = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.u_integerUpDown)).BeginInit();
			this.u_timePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_label
			// 
			this.u_label.AccessibleDescription = resources.GetString("u_label.AccessibleDescription");
			this.u_label.AccessibleName = resources.GetString("u_label.AccessibleName");
			this.u_label.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_label.Anchor")));
			this.u_label.AutoSize = ((bool)(resources.GetObject("u_label.AutoSize")));
			this.u_label.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_label.Dock")));
			this.u_label.Enabled = ((bool)(resources.GetObject("u_label.Enabled")));
			this.u_label.Font = ((System.Drawing.Font)(resources.GetObject("u_label.Font")));
			this.u_label.Image = ((System.Drawing.Image)(resources.GetObject("u_label.Image")));
			this.u_label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_label.ImageAlign")));
			this.u_label.ImageIndex = ((int)(resources.GetObject("u_label.ImageIndex")));
			this.u_label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_label.ImeMode")));
			this.u_label.Location = ((System.Drawing.Point)(resources.GetObject("u_label.Location")));
			this.u_label.Name = "u_label";
			this.u_label.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_label.RightToLeft")));
			this.u_label.Size = ((System.Drawing.Size)(resources.GetObject("u_label.Size")));
			this.u_label.TabIndex = ((int)(resources.GetObject("u_label.TabIndex")));
			this.u_label.Text = resources.GetString("u_label.Text");
			this.u_label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_label.TextAlign")));
			this.u_label.Visible = ((bool)(resources.GetObject("u_label.Visible")));
			this.u_label.TextChanged += new System.EventHandler(this.u_label_TextChanged);
			// 
			// u_comboBox
			// 
			this.u_comboBox.AccessibleDescription = resources.GetString("u_comboBox.AccessibleDescription");
			this.u_comboBox.AccessibleName = resources.GetString("u_comboBox.AccessibleName");
			this.u_comboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_comboBox.Anchor")));
			this.u_comboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_comboBox.BackgroundImage")));
			this.u_comboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_comboBox.Dock")));
			this.u_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.u_comboBox.Enabled = ((bool)(resources.GetObject("u_comboBox.Enabled")));
			this.u_comboBox.Font = ((System.Drawing.Font)(resources.GetObject("u_comboBox.Font")));
			this.u_comboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_comboBox.ImeMode")));
			this.u_comboBox.IntegralHeight = ((bool)(resources.GetObject("u_comboBox.IntegralHeight")));
			this.u_comboBox.ItemHeight = ((int)(resources.GetObject("u_comboBox.ItemHeight")));
			this.u_comboBox.Items.AddRange(new object[] {
															resources.GetString("u_comboBox.Items"),
															resources.GetString("u_comboBox.Items1"),
															resources.GetString("u_comboBox.Items2"),
															resources.GetString("u_comboBox.Items3"),
															resources.GetString("u_comboBox.Items4")});
			this.u_comboBox.Location = ((System.Drawing.Point)(resources.GetObject("u_comboBox.Location")));
			this.u_comboBox.MaxDropDownItems = ((int)(resources.GetObject("u_comboBox.MaxDropDownItems")));
			this.u_comboBox.MaxLength = ((int)(resources.GetObject("u_comboBox.MaxLength")));
			this.u_comboBox.Name = "u_comboBox";
			this.u_comboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_comboBox.RightToLeft")));
			this.u_comboBox.Size = ((System.Drawing.Size)(resources.GetObject("u_comboBox.Size")));
			this.u_comboBox.TabIndex = ((int)(resources.GetObject("u_comboBox.TabIndex")));
			this.u_comboBox.Text = resources.GetString("u_comboBox.Text");
			this.u_comboBox.Visible = ((bool)(resources.GetObject("u_comboBox.Visible")));
			// 
			// u_integerUpDown
			// 
			this.u_integerUpDown.AccessibleDescription = resources.GetString("u_integerUpDown.AccessibleDescription");
			this.u_integerUpDown.AccessibleName = resources.GetString("u_integerUpDown.AccessibleName");
			this.u_integerUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_integerUpDown.Anchor")));
			this.u_integerUpDown.CtxAccessibilityName = "";
			this.u_integerUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_integerUpDown.Dock")));
			this.u_integerUpDown.Enabled = ((bool)(resources.GetObject("u_integerUpDown.Enabled")));
			this.u_integerUpDown.Font = ((System.Drawing.Font)(resources.GetObject("u_integerUpDown.Font")));
			this.u_integerUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_integerUpDown.ImeMode")));
			this.u_integerUpDown.Location = ((System.Drawing.Point)(resources.GetObject("u_integerUpDown.Location")));
			this.u_integerUpDown.Maximum = new System.Decimal(new int[] {
																			9999,
																			0,
																			0,
																			0});
			this.u_integerUpDown.Minimum = new System.Decimal(new int[] {
																			1,
																			0,
																			0,
																			0});
			this.u_integerUpDown.Name = "u_integerUpDown";
			this.u_integerUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_integerUpDown.RightToLeft")));
			this.u_integerUpDown.Size = ((System.Drawing.Size)(resources.GetObject("u_integerUpDown.Size")));
			this.u_integerUpDown.TabIndex = ((int)(resources.GetObject("u_integerUpDown.TabIndex")));
			this.u_integerUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_integerUpDown.TextAlign")));
			this.u_integerUpDown.ThousandsSeparator = ((bool)(resources.GetObject("u_integerUpDown.ThousandsSeparator")));
			this.u_integerUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("u_integerUpDown.UpDownAlign")));
			this.u_integerUpDown.Value = new System.Decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  0});
			this.u_integerUpDown.Visible = ((bool)(resources.GetObject("u_integerUpDown.Visible")));
			// 
			// u_timePanel
			// 
			this.u_timePanel.AccessibleDescription = resources.GetString("u_timePanel.AccessibleDescription");
			this.u_timePanel.AccessibleName = resources.GetString("u_timePanel.AccessibleName");
			this.u_timePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_timePanel.Anchor")));
			this.u_timePanel.AutoScroll = ((bool)(resources.GetObject("u_timePanel.AutoScroll")));
			this.u_timePanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_timePanel.AutoScrollMargin")));
			this.u_timePanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_timePanel.AutoScrollMinSize")));
			this.u_timePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_timePanel.BackgroundImage")));
			this.u_timePanel.Controls.Add(this.u_comboBox);
			this.u_timePanel.Controls.Add(this.u_integerUpDown);
			this.u_timePanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_timePanel.Dock")));
			this.u_timePanel.Enabled = ((bool)(resources.GetObject("u_timePanel.Enabled")));
			this.u_timePanel.Font = ((System.Drawing.Font)(resources.GetObject("u_timePanel.Font")));
			this.u_timePanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_timePanel.ImeMode")));
			this.u_timePanel.Location = ((System.Drawing.Point)(resources.GetObject("u_timePanel.Location")));
			this.u_timePanel.Name = "u_timePanel";
			this.u_timePanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_timePanel.RightToLeft")));
			this.u_timePanel.Size = ((System.Drawing.Size)(resources.GetObject("u_timePanel.Size")));
			this.u_timePanel.TabIndex = ((int)(resources.GetObject("u_timePanel.TabIndex")));
			this.u_timePanel.Text = resources.GetString("u_timePanel.Text");
			this.u_timePanel.Visible = ((bool)(resources.GetObject("u_timePanel.Visible")));
			// 
			// ConfigTimeControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_timePanel);
			this.Controls.Add(this.u_label);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ConfigTimeControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			((System.ComponentModel.ISupportInitialize)(this.u_integerUpDown)).EndInit();
			this.u_timePanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties

		public string Label 
		{ 
			set  
			{ 
				u_label.Text = value;
				u_integerUpDown.CtxAccessibilityName = value;
				u_comboBox.AccessibleName = value;
			} 
		}

		public int Value 
		{
			get 
			{ 
				// The drop-down index plus the offset is cast straight to TimeUnit, so the item
				// order must follow the enum's order. With seconds removed, index 0 maps to unit
				// 1.
				TimePeriod tp = new TimePeriod((int)u_integerUpDown.Value,(TimePeriod.TimeUnit)(u_comboBox.SelectedIndex+(m_noSeconds ? 1 : 0)));
				return tp.ToSeconds();
			}
			set 
			{ 
				TimePeriod tp = TimePeriod.FromSeconds(value);
				// FromSeconds chooses the unit and the count. The unit is turned back into a
				// drop-down index by undoing the offset.
				u_comboBox.SelectedIndex = (int)tp.Unit-(m_noSeconds ? 1 : 0);
				u_integerUpDown.Value = tp.Value;
			}
		}

		public int MinimumValue
		{
			get { return m_minValue; }
			set { m_minValue = value; }
		}

		#endregion

		#region Public Methods
		public void RemoveSeconds()
		{
			// Removes the first drop-down item. Any Value read or write made after this call uses
			// the shifted mapping.
			u_comboBox.Items.RemoveAt(0);
			m_noSeconds = true;
		}

		public bool IsValid(out string invalidMessage)
		{
			LayoutControls();

			if ( Value < m_minValue )
			{
				invalidMessage = LocalisedString.Load("KnowledgeCenterExtension_Config_","$MinTimeErrorMsg");
				// The loaded text is used as a format string, with the minimum as its argument.
				invalidMessage = String.Format(invalidMessage,m_minValue.ToString());
				return false;
			}

			invalidMessage = "";
			return true;
		}
		#endregion

		#region Private Methods
		private int LabelHeight ( Graphics g, Label label )
		{
			if ( label.Text == null || label.Text == "" ) return 0;
			return (int) Math.Ceiling(g.MeasureString(label.Text, label.Font, label.Width).Height);
		}

		private void LayoutControls()
		{
			using ( Graphics g = CreateGraphics() ) 
			{
				u_label.Height = LabelHeight(g,u_label);

				// Keeps the drop-down on the same row as the spin box.
				u_comboBox.Top = u_integerUpDown.Top;
				
				// The control's height ends at the bottom of the panel that holds both inputs.
				Size = new Size(Size.Width, u_timePanel.Bottom);
			}
		}
		#endregion

		#region Event Handlers
		private void u_label_TextChanged(object sender, System.EventArgs e)
		{
			LayoutControls();
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);

			LayoutControls();
		}
		#endregion
	}
}
