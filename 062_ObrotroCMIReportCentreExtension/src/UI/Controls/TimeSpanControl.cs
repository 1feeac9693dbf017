/*
 * Edits an Interval value through a group box that shows the interval's text and a button that
 * opens a TimeIntervalSelector dialog. The inherited Value flows into m_Value and the label
 * through OnValueChanged. Dialog results update only m_Value and the label, and OnValidated writes
 * m_Value back to Value.
 */
using System.Windows.Forms;
namespace Obrotro.CMI.ReportCentreExtension.UI.Controls
{
	/// <summary>
	/// Summary description for TimeSpan.
	/// </summary>
	[DefaultUI ("Obrotro.CMI.ReportCentre.Interface.CommonTypes.Interval, RCInterfaceV1")]
	public class TimeSpanControl : ControlBase
	{
		private GroupBox u_GroupBox;
		private Button u_Define;
		private Obrotro.WinFormsControls.Forms.TLabel u_Description;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Working copy that the dialog edits; it reaches Value only on validation.
		/// </summary>
		private Obrotro.CMI.ReportCentre.Interface.CommonTypes.Interval m_Value;

		public TimeSpanControl ()
		{
			InitializeComponent ();
		}
		
		protected override void Dispose (bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose ();
			}

			base.Dispose (disposing);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TimeSpanControl));
			this.u_GroupBox = new System.Windows.Forms.GroupBox();
			this.u_Define = new System.Windows.Forms.Button();
			this.u_Description = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_GroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_GroupBox
			// 
			this.u_GroupBox.AccessibleDescription = resources.GetString("u_GroupBox.AccessibleDescription");
			this.u_GroupBox.AccessibleName = resources.GetString("u_GroupBox.AccessibleName");
			this.u_GroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_GroupBox.Anchor")));
			this.u_GroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_GroupBox.BackgroundImage")));
			this.u_GroupBox.Controls.Add(this.u_Define);
			this.u_GroupBox.Controls.Add(this.u_Description);
			this.u_GroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_GroupBox.Dock")));
			this.u_GroupBox.Enabled = ((bool)(resources.GetObject("u_GroupBox.Enabled")));
			this.u_GroupBox.Font = ((System.Drawing.Font)(resources.GetObject("u_GroupBox.Font")));
			this.u_GroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_GroupBox.ImeMode")));
			this.u_GroupBox.Location = ((System.Drawing.Point)(resources.GetObject("u_GroupBox.Location")));
			this.u_GroupBox.Name = "u_GroupBox";
			this.u_GroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_GroupBox.RightToLeft")));
			this.u_GroupBox.Size = ((System.Drawing.Size)(resources.GetObject("u_GroupBox.Size")));
			this.u_GroupBox.TabIndex = ((int)(resources.GetObject("u_GroupBox.TabIndex")));
			this.u_GroupBox.TabStop = false;
			this.u_GroupBox.Text = resources.GetString("u_GroupBox.Text");
			this.u_GroupBox.Visible = ((bool)(resources.GetObject("u_GroupBox.Visible")));
			// 
			// u_Define
			// 
			this.u_Define.AccessibleDescription = resources.GetString("u_Define.AccessibleDescription");
			this.u_Define.AccessibleName = resources.GetString("u_Define.AccessibleName");
			this.u_Define.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Define.Anchor")));
			this.u_Define.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_Define.BackgroundImage")));
			this.u_Define.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Define.Dock")));
			this.u_Define.Enabled = ((bool)(resources.GetObject("u_Define.Enabled")));
			this.u_Define.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_Define.FlatStyle")));
			this.u_Define.Font = ((System.Drawing.Font)(resources.GetObject("u_Define.Font")));
			this.u_Define.Image = ((System.Drawing.Image)(resources.GetObject("u_Define.Image")));
			this.u_Define.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_Define.ImageAlign")));
			this.u_Define.ImageIndex = ((int)(resources.GetObject("u_Define.ImageIndex")));
			this.u_Define.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Define.ImeMode")));
			this.u_Define.Location = ((System.Drawing.Point)(resources.GetObject("u_Define.Location")));
			this.u_Define.Name = "u_Define";
			this.u_Define.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Define.RightToLeft")));
			this.u_Define.Size = ((System.Drawing.Size)(resources.GetObject("u_Define.Size")));
			this.u_Define.TabIndex = ((int)(resources.GetObject("u_Define.TabIndex")));
			this.u_Define.Text = resources.GetString("u_Define.Text");
			this.u_Define.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_Define.TextAlign")));
			this.u_Define.Visible = ((bool)(resources.GetObject("u_Define.Visible")));
			this.u_Define.Click += new System.EventHandler(this.OnDefine);
			// 
			// u_Description
			// 
			this.u_Description.AccessibleDescription = resources.GetString("u_Description.AccessibleDescription");
			this.u_Description.AccessibleName = resources.GetString("u_Description.AccessibleName");
			this.u_Description.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Description.Anchor")));
			this.u_Description.AutoScroll = ((bool)(resources.GetObject("u_Description.AutoScroll")));
			this.u_Description.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_Description.AutoScrollMargin")));
			this.u_Description.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_Description.AutoScrollMinSize")));
			this.u_Description.BackColor = System.Drawing.SystemColors.Control;
			this.u_Description.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_Description.BackgroundImage")));
			this.u_Description.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Description.Dock")));
			this.u_Description.Enabled = ((bool)(resources.GetObject("u_Description.Enabled")));
			this.u_Description.Font = ((System.Drawing.Font)(resources.GetObject("u_Description.Font")));
			this.u_Description.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Description.ImeMode")));
			this.u_Description.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_Description.Location = ((System.Drawing.Point)(resources.GetObject("u_Description.Location")));
			this.u_Description.Name = "u_Description";
			this.u_Description.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Description.RightToLeft")));
			this.u_Description.Size = ((System.Drawing.Size)(resources.GetObject("u_Description.Size")));
			this.u_Description.TabIndex = ((int)(resources.GetObject("u_Description.TabIndex")));
			this.u_Description.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.u_Description.TruncatedToolTipText = resources.GetString("u_Description.TruncatedToolTipText");
			this.u_Description.UnTruncatedToolTipText = resources.GetString("u_Description.UnTruncatedToolTipText");
			this.u_Description.UText = resources.GetString("u_Description.UText");
			this.u_Description.Visible = ((bool)(resources.GetObject("u_Description.Visible")));
			// 
			// TimeSpanControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_GroupBox);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "TimeSpanControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.u_GroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void OnDefine (object sender, System.EventArgs e)
		{
			Dialogs.TimeIntervalSelector dialog = new Dialogs.TimeIntervalSelector ();

			dialog.Value = m_Value;
			// On Cancel nothing changes, so m_Value keeps the interval that was passed in.
			if (dialog.ShowDialog (this) == DialogResult.OK)
			{
				m_Value = dialog.Value;
				u_Description.UText = dialog.Value.ToString ();
			}
		}

		protected override void OnLoad(System.EventArgs args)
		{
			if (!DesignMode)
			{
				u_GroupBox.Text = Descriptor.DisplayName;
				u_Description.AccessibleName = Descriptor.DisplayName;
				// Prefixes the button's accessible name, which comes from resources, with the
				// property's display name.
				u_Define.AccessibleName = Descriptor.DisplayName + " " + u_Define.AccessibleName;
				Value = GetInitialValue ();
			}

			base.OnLoad (args);
		}

		protected override void OnValueChanged(object sender, System.EventArgs args)
		{
			m_Value = Value as Obrotro.CMI.ReportCentre.Interface.CommonTypes.Interval;
			u_Description.UText = Value.ToString ();
			base.OnValueChanged(sender, args);
		}

		protected override object GetInitialValue()
		{
			object value = base.GetInitialValue();
			
			// When the base yields no value, a new IntervalImp takes its place so that
			// OnValueChanged has an object to display.
			if (value == null)
			{
				value = new Obrotro.CMI.ReportCentre.Interface.CommonTypes.IntervalImp ();
			}
			
			return value;
		}

		protected override void OnValidated(System.EventArgs args)
		{
			Value = m_Value;
			base.OnValidated(args);
		}
		/// <summary>
		/// Sets the Editable Property for the instance
		/// </summary>
		/// <remarks/>
		public override System.Reflection.PropertyInfo EditableProperty
		{
			set
			{
				base.EditableProperty = value;
			}
		}
	}
}
