#region Namespace Inclusions

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion // End of Namespace Inclusions

namespace Obrotro.CMI.ReportCentreExtension.UI.Controls
{
	/// <summary>
	/// Summary description for TickBox.
	/// </summary>
	[DefaultUI ("System.Boolean, MSCorLib"),]
	public class TickBox : ControlBase
	{
		private System.Windows.Forms.CheckBox u_TickBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Constructor
		public TickBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion

		#region overrides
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.u_TickBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// u_TickBox
			// 
			this.u_TickBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.u_TickBox.Location = new System.Drawing.Point(0, 0);
			this.u_TickBox.Name = "u_TickBox";
			this.u_TickBox.Size = new System.Drawing.Size(336, 24);
			this.u_TickBox.TabIndex = 0;
			// 
			// TickBox
			// 
			this.Controls.Add(this.u_TickBox);
			this.Name = "TickBox";
			this.Size = new System.Drawing.Size(336, 24);
			this.ResumeLayout(false);

		}
		#endregion
		
		protected override void OnLoad(EventArgs args)
		{
			if (!DesignMode)
			{
				// set value
				Value = GetInitialValue();

				u_TickBox.Text = Descriptor.DisplayName;
				// Replaces the designer name "TickBox" with the setting's own name.
				Name = Descriptor.Name;
			}

			base.OnLoad( args );
		}
		
		protected override void OnValidated(EventArgs args)
		{
			// The tick is copied into Value only on validation. Clicking alone leaves Value
			// unchanged.
			Value = u_TickBox.Checked;

			base.OnValidated (args);
		}

		/// <summary>
		/// Sets the value of the underlying controls when the value has been changed
		/// </summary>
		/// <param name="sender">The object that raised the ValueChanged event</param>
		/// <param name="args">Not used</param>
		protected override void OnValueChanged(object sender, System.EventArgs args)
		{
			// Unboxes Value, so it must hold a Boolean. Null or any other type throws here.
			u_TickBox.Checked = (bool)Value;

			base.OnValueChanged(sender, args);
		}
	}
}
