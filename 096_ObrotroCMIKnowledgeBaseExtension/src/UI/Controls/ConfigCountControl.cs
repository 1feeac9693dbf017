/*
 * Shows a caption above an integer spin box that edits a count, limited to 1 through 9999 by
 * InitializeComponent. Whenever the caption text changes or the control is resized, LayoutControls
 * fits the label's height to its wrapped text. It then shrinks the control so it ends at the
 * bottom of the spin box panel, so callers only need to set Label and Value.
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
	public class ConfigCountControl : System.Windows.Forms.UserControl
	{
		#region Variables
		private System.Windows.Forms.Label u_label;
		private IntegerUpDown u_integerUpDown;
		private Panel u_countPanel;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor
		public ConfigCountControl()
		{
			InitializeComponent();
		}

		public ConfigCountControl ( int value, string label ) : this()
		{
			// Value is assigned first, and setting Label raises TextChanged, which runs the first
			// layout pass.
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
			this.u_label = new System.Windows.Forms.Label();
			this.u_integerUpDown = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
			this.u_countPanel = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.u_integerUpDown)).BeginInit();
			this.u_countPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_label
			// 
			this.u_label.Dock = System.Windows.Forms.DockStyle.Top;
			this.u_label.Location = new System.Drawing.Point(0, 0);
			this.u_label.Name = "u_label";
			this.u_label.Size = new System.Drawing.Size(368, 56);
			this.u_label.TabIndex = 0;
			this.u_label.TextChanged += new System.EventHandler(this.u_label_TextChanged);
			// 
			// u_integerUpDown
			// 
			this.u_integerUpDown.AccessibleName = "";
			this.u_integerUpDown.CtxAccessibilityName = "";
			this.u_integerUpDown.Location = new System.Drawing.Point(3, 8);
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
			this.u_integerUpDown.Size = new System.Drawing.Size(56, 20);
			this.u_integerUpDown.TabIndex = 1;
			this.u_integerUpDown.Value = new System.Decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  0});
			// 
			// u_countPanel
			// 
			this.u_countPanel.Controls.Add(this.u_integerUpDown);
			this.u_countPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.u_countPanel.Location = new System.Drawing.Point(0, 56);
			this.u_countPanel.Name = "u_countPanel";
			this.u_countPanel.Size = new System.Drawing.Size(368, 32);
			this.u_countPanel.TabIndex = 2;
			// 
			// ConfigCountControl
			// 
			this.Controls.Add(this.u_countPanel);
			this.Controls.Add(this.u_label);
			this.Name = "ConfigCountControl";
			this.Size = new System.Drawing.Size(368, 88);
			((System.ComponentModel.ISupportInitialize)(this.u_integerUpDown)).EndInit();
			this.u_countPanel.ResumeLayout(false);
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
			} 
		}

		public int Value
		{
			// The cast to int truncates the spin box's decimal value.
			get { return ( int ) u_integerUpDown.Value; }
			set { u_integerUpDown.Value = value; }
		}

		#endregion

		#region Private Methods

		private int LabelHeight ( Graphics g, Label label )
		{
			// Empty or null text gives a height of 0, which collapses the label.
			if ( label.Text == null || label.Text == "" ) return 0;
			// Returns the text's height when wrapped at the label's current width, rounded up, so
			// 37.2 pixels becomes 38.
			return (int) Math.Ceiling(g.MeasureString(label.Text, label.Font, label.Width).Height);
		}

		private void LayoutControls()
		{
			using ( Graphics g = CreateGraphics() ) 
			{
				u_label.Height = LabelHeight(g,u_label);

				// Only the height changes. Because the label and the panel are both docked to the
				// top, the panel's bottom is the label's height plus the panel's own 32 pixels.
				Size = new Size(Size.Width, u_countPanel.Bottom);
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
