/*
 * Lets the user choose between the Full and Minimal layouts with two radio buttons, exposed as a
 * single LayoutMode value. SelectedOption reads and writes the buttons, and any checked change on
 * either button is passed on through SelectedOptionChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.UI;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls
{
	/// <summary>
	/// Allows selection between Full and Minimal layouts
	/// </summary>
	public class FullMinimalLayoutControl : System.Windows.Forms.UserControl
	{
		#region Private controls

		private System.Windows.Forms.RadioButton u_FullLayout;
		private System.Windows.Forms.RadioButton u_MinimalLayout;
        private TLabel u_MinimalLayoutDescription;
        private TLabel u_MinimalLayoutNote;

		/// <summary>
		/// Description displayed for this setting.
		/// </summary>
        private TLabel u_FullLayoutDesc;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion
      
		#region Construction/Destruction

		/// <summary>
		/// Constructor.
		/// </summary>
		public FullMinimalLayoutControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion
		#region Properties

		#region SelectedOption Property - LayoutMode
		/// <summary>
		/// Provides the user's selection from the control
		/// </summary>
		[DescriptionAttribute("The option selected in the control (Minimal/Full)"),
		CategoryAttribute("Appearance")]
		public LayoutMode SelectedOption {
			get {
				// Whenever Full is not checked, the result is Minimal, including the case where
				// neither button is checked.
				if(u_FullLayout.Checked) { 
					return LayoutMode.Full;
				}
				else {
					return LayoutMode.Minimal;
				}
			}
			set {
				// Both buttons are set explicitly. A LayoutMode other than Full or Minimal changes
				// nothing.
				if(value == LayoutMode.Full) { 
					u_FullLayout.Checked = true;
					u_MinimalLayout.Checked = false;
				} 
				else if (value == LayoutMode.Minimal) {
					u_FullLayout.Checked = false;
					u_MinimalLayout.Checked = true;
				}
			}
		}
		#endregion
		#endregion

		#region Events
        /// <summary>
        /// Fires when the selected option is changed
        /// </summary>
        [Category("Property Changed"), Description("Fires when the selected option is changed.")]
        public event EventHandler SelectedOptionChanged;

		/// <summary>
		/// Both radio buttons are wired to this handler. A switch unchecks one button and checks
		/// the other, so one change can raise SelectedOptionChanged twice. Setting SelectedOption
		/// from code raises it too.
		/// </summary>
		private void u_FullLayout_CheckedChanged(object sender, System.EventArgs e)
		{
            // With no subscribers the event is null, so it is skipped.
            if (SelectedOptionChanged != null)
            {
                SelectedOptionChanged(this, e);
            }
		}
		#endregion
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FullMinimalLayoutControl));
            this.u_FullLayout = new System.Windows.Forms.RadioButton();
            this.u_MinimalLayout = new System.Windows.Forms.RadioButton();
            this.u_MinimalLayoutDescription = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_MinimalLayoutNote = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_FullLayoutDesc = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();
            // 
            // u_FullLayout
            // 
            resources.ApplyResources(this.u_FullLayout, "u_FullLayout");
            this.u_FullLayout.Name = "u_FullLayout";
            this.u_FullLayout.TabStop = true;
            this.u_FullLayout.UseVisualStyleBackColor = true;
            this.u_FullLayout.CheckedChanged += new System.EventHandler(this.u_FullLayout_CheckedChanged);
            // 
            // u_MinimalLayout
            // 
            resources.ApplyResources(this.u_MinimalLayout, "u_MinimalLayout");
            this.u_MinimalLayout.Name = "u_MinimalLayout";
            this.u_MinimalLayout.TabStop = true;
            this.u_MinimalLayout.UseVisualStyleBackColor = true;
            this.u_MinimalLayout.CheckedChanged += new System.EventHandler(this.u_FullLayout_CheckedChanged);
            // 
            // u_MinimalLayoutDescription
            // 
            this.u_MinimalLayoutDescription.AccessibleName = null;
            resources.ApplyResources(this.u_MinimalLayoutDescription, "u_MinimalLayoutDescription");
            this.u_MinimalLayoutDescription.BackColor = System.Drawing.SystemColors.Control;
            this.u_MinimalLayoutDescription.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_MinimalLayoutDescription.MultiLine = true;
            this.u_MinimalLayoutDescription.Name = "u_MinimalLayoutDescription";
            this.u_MinimalLayoutDescription.TruncatedToolTipText = null;
            this.u_MinimalLayoutDescription.UnTruncatedToolTipText = null;
            // 
            // u_MinimalLayoutNote
            // 
            this.u_MinimalLayoutNote.AccessibleName = null;
            resources.ApplyResources(this.u_MinimalLayoutNote, "u_MinimalLayoutNote");
            this.u_MinimalLayoutNote.BackColor = System.Drawing.SystemColors.Control;
            this.u_MinimalLayoutNote.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_MinimalLayoutNote.MultiLine = true;
            this.u_MinimalLayoutNote.Name = "u_MinimalLayoutNote";
            this.u_MinimalLayoutNote.TruncatedToolTipText = null;
            this.u_MinimalLayoutNote.UnTruncatedToolTipText = null;
            // 
            // u_FullLayoutDesc
            // 
            this.u_FullLayoutDesc.AccessibleName = null;
            resources.ApplyResources(this.u_FullLayoutDesc, "u_FullLayoutDesc");
            this.u_FullLayoutDesc.BackColor = System.Drawing.SystemColors.Control;
            this.u_FullLayoutDesc.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_FullLayoutDesc.MultiLine = true;
            this.u_FullLayoutDesc.Name = "u_FullLayoutDesc";
            this.u_FullLayoutDesc.TruncatedToolTipText = null;
            this.u_FullLayoutDesc.UnTruncatedToolTipText = null;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_FullLayoutDesc);
            this.Controls.Add(this.u_MinimalLayoutNote);
            this.Controls.Add(this.u_MinimalLayoutDescription);
            this.Controls.Add(this.u_FullLayout);
            this.Controls.Add(this.u_MinimalLayout);
            this.Name = "FullMinimalLayoutControl";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
