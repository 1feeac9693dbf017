#pragma warning disable 1591, 1587

using System.Windows.Forms;
using Obrotro.CMI.WIExt.Resources;
using Obrotro.CMI.WIExt.Util;
using WIC = Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Routing.Server;
using Obrotro.CMI.WIExt.Forms;
using Obrotro.CMI.WIExt.Forms.Controls;
using Obrotro.CMI.WIExt.WIForms.SecureAccess.Translations;
namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.Translations {
    partial class EditTranslationForm {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditTranslationForm));
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, Obrotro.CMI.WIExt.WIForms.HelpTopic.alternateAddress);
            this.Name = "EditTranslationForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
