/*
 * A user control that frames a multi-line label and an Advanced button inside a group box. Button
 * clicks are passed on to the host through the AdvancedButtonClick event. The label text is either
 * set directly through UText or chosen by SetAssistiveText, which builds a resource key from
 * federation, version and site type and loads the matching localized string.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;

using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.WIForms.ManageFarms
{
	/// <summary>
	/// Summary description for AdvancedGroupBoxCtrl.
	/// </summary>
	public class AdvancedGroupBoxCtrl : System.Windows.Forms.UserControl
	{
		#region events
		/// <summary>
		/// Raised from the button's Click handler with this control as sender and null, not
		/// EventArgs.Empty, as the event args.
		/// </summary>
		public event EventHandler AdvancedButtonClick;

		#endregion

		#region designer created members

		private System.Windows.Forms.GroupBox u_groupBox;
		private Obrotro.WinFormsControls.Forms.TLabel u_label;
		private System.Windows.Forms.Button u_advancedButton;
		private System.ComponentModel.Container components = null;
		#endregion

		#region constructors and destructors

		public AdvancedGroupBoxCtrl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
  	}

			#endregion
			#region public accessors

			[System.ComponentModel.Description("Assistive text to describe the content of the dialog " +
				 "from the Advanced button")]
			[System.ComponentModel.Localizable(true)]
			[System.ComponentModel.Category("Appearance")]
			public string UText
			{
				get
				{
					return u_label.UText;
				}
				set
				{
					u_label.UText = value;
				}
			}

			#endregion

			#region public methods

			/// <summary>
			/// version must not be null, because its MajorMinor is always read.
			/// </summary>
			public void SetAssistiveText(bool adfs, Obrotro.WI.Configuration.IVersion version,
				Obrotro.WI.Configuration.SiteType siteType)
			{
				// For example, adfs false, a version of at least WI42 and site type PNA give
				// "$ManageFarms_AdvancedGroupBox_Unfederated_PNA42". Any other version or site
				// type gives a key ending in "WI".
				string textID = "$ManageFarms_AdvancedGroupBox_";
				if (adfs)
				{
					textID += "Federated_";
				}
				else
				{
					textID += "Unfederated_";
				}

				if (version.MajorMinor.GreaterThanOrEqual(Obrotro.WI.ConfigLibraryImpl.MajorMinorVersion.WI42) &&
					siteType == Obrotro.WI.Configuration.SiteType.PNA)
				{
					textID += "PNA42";
				}
				else
				{
					textID += "WI";
				}

				// Overwrites any text set earlier through UText.
				u_label.UText = Localizer.Load("WIForms_", textID);
			}

			#endregion

			#region overrides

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

			#region designer created methods

			private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedGroupBoxCtrl));
			this.u_groupBox = new System.Windows.Forms.GroupBox();
			this.u_label = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_advancedButton = new System.Windows.Forms.Button();
			this.u_groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_groupBox
			// 
			resources.ApplyResources(this.u_groupBox, "u_groupBox");
			this.u_groupBox.Controls.Add(this.u_label);
			this.u_groupBox.Controls.Add(this.u_advancedButton);
			this.u_groupBox.Name = "u_groupBox";
			this.u_groupBox.TabStop = false;
			// 
			// u_label
			// 
			this.u_label.AccessibleName = null;
			resources.ApplyResources(this.u_label, "u_label");
			this.u_label.BackColor = System.Drawing.SystemColors.Control;
			this.u_label.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_label.MultiLine = true;
			this.u_label.Name = "u_label";
			this.u_label.TruncatedToolTipText = null;
			this.u_label.UnTruncatedToolTipText = null;
			this.u_label.Load += new System.EventHandler(this.u_label_Load);
			// 
			// u_advancedButton
			// 
			resources.ApplyResources(this.u_advancedButton, "u_advancedButton");
			this.u_advancedButton.Name = "u_advancedButton";
			this.u_advancedButton.Click += new System.EventHandler(this.u_AdvancedButton_Click);
			// 
			// AdvancedGroupBoxCtrl
			// 
			this.Controls.Add(this.u_groupBox);
			this.Name = "AdvancedGroupBoxCtrl";
			resources.ApplyResources(this, "$this");
			this.u_groupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#region event handlers

		private void u_AdvancedButton_Click(object sender, System.EventArgs e)
		{
			// Raises the event only when a handler is attached.
			if (AdvancedButtonClick != null)
			{
				AdvancedButtonClick(this, null);
			}
		}

		private void u_label_Load(object sender, System.EventArgs e)
		{
		
		}

		#endregion


	}
}
