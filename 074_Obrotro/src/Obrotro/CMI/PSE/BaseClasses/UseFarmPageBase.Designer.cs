using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.UIController;

namespace Obrotro.CMI.PSE.BaseClasses
{
	public class UseFarmPageBase : ValidatingPageBase
	{
		#region Private Data Members ======================================================

		private Obrotro.CMI.PSE.Core.Classes.UIController.UIController           m_uiController;
		private System.Windows.Forms.CheckBox                        u_cbUseFarmSettings;
		private System.Windows.Forms.Panel                           u_panelUseFarmSettings;

		private System.ComponentModel.IContainer components;

		#endregion

		#region Constructors ===============================================================

		public UseFarmPageBase()
			: base()
		{
			InitializeComponent();
		}

		public UseFarmPageBase(string pageID)
			: base(pageID)
		{
			InitializeComponent();
		}

		#endregion

		#region Protected Properties ============================================================

		protected bool IsUsingFarmSettings
		{
			get { return u_cbUseFarmSettings.Checked; }
		}

		protected Obrotro.CMI.PSE.Core.Classes.UIController.UIController UIController
		{
			get
			{
				if (m_uiController == null)
				{
					m_uiController = new Obrotro.CMI.PSE.Core.Classes.UIController.UIController();
				}
				return m_uiController;
			}
		}

		#endregion

		#region Protected Methods ============================================================

		protected void EnableFarmSettingHeader(DataSourceBindings bindings, string dataPropertyName, params Control[] toplevelGroupBoxes)
		{
			if (bindings == null)
			{
				throw new ArgumentNullException("bindings");
			}

			u_panelUseFarmSettings.Visible = true;

			bindings.Add(dataPropertyName, u_cbUseFarmSettings, true, false);
			UIController.Add(u_cbUseFarmSettings, EnableChildrenWhen.Unchecked).Add(toplevelGroupBoxes);
		}

		#endregion

		#region Protected overridden methods =====================================================

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Private methods ==================================================================

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Obrotro.CMI.PSE.BaseClasses.UseFarmPageBase));
			this.u_cbUseFarmSettings = new System.Windows.Forms.CheckBox();
			this.u_panelUseFarmSettings = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.u_panelUseFarmSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_cbUseFarmSettings
			// 
			resources.ApplyResources(this.u_cbUseFarmSettings, "u_cbUseFarmSettings");
			this.u_cbUseFarmSettings.Name = "u_cbUseFarmSettings";
			this.u_cbUseFarmSettings.UseVisualStyleBackColor = true;
			// 
			// u_panelUseFarmSettings
			// 
			this.u_panelUseFarmSettings.Controls.Add(this.u_cbUseFarmSettings);
			resources.ApplyResources(this.u_panelUseFarmSettings, "u_panelUseFarmSettings");
			this.u_panelUseFarmSettings.Name = "u_panelUseFarmSettings";
			// 
			// UseFarmPageBase
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.u_panelUseFarmSettings);
			this.Name = "UseFarmPageBase";
			this.Tag = "";
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.u_panelUseFarmSettings.ResumeLayout(false);
			this.u_panelUseFarmSettings.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

	}
}
