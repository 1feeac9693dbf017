// Contains UI for edit CC functionality.  Also see AddConfigSource, the 2 classes share a
// common UI.

namespace Obrotro.CMI.WIExt.WIForms.LocalSiteTasks
{
    using System;
    using System.Windows.Forms;
    using System.Collections;
    using System.ComponentModel;
    using System.Collections.Generic;

    using Obrotro.WinFormsControls.Forms;
    using Obrotro.CMI.WIExt.Util;

    /// <summary>
    /// Reuses AddConfigSource's validation and host box. Only this type's resources, such as title
    /// and description, differ.
    /// </summary>
    public class EditConfigSource : AddConfigSource
    {
        #region Control Variables
        private System.ComponentModel.IContainer components;
        #endregion

        /// <summary>
        /// Private, so callers must pass the host lists that ValidateInput depends on.
        /// </summary>
        private EditConfigSource() : base()
        {
            InitializeComponent();
        }

        public EditConfigSource(String host,
                                String[] possibleHosts, 
                                IList<String> existingHosts)
            : base(host, possibleHosts, existingHosts)
        {
            // Runs after the base constructor, so these resources are applied over the base
            // form's.
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditConfigSource));
            this.SuspendLayout();
            // 
            // EditConfigSource
            // 
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "EditConfigSource";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
