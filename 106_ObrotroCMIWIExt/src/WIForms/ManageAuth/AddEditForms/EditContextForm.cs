using System.Collections.Specialized;
using System.ComponentModel;

using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.AddEditForms
{
    /// <summary>
    /// A dialog for editing Contexts.
    /// </summary>
    public class EditContextForm : AddContextForm
    {    
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EditContextForm()
        {
            // Required designer variable.
            InitializeComponent();
        }

        /// <summary>
        /// Constructs an instance using the specified data.
        /// </summary>
        /// <param name="allContexts">A StringCollection of Contexts previously configured for a -JSP node.</param>
        /// <param name="context">Context to be updated.</param>
        public EditContextForm(StringCollection allContexts, string context)
            : base(allContexts, context)
        {
            // This runs after the base constructor, so these resources override the base dialog's
            // title and bottom panel. The data the base filled in is not touched here.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the bottom panel and the form itself are set up here. The body controls come from
        /// the base dialog.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditContextForm));
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // EditContextForm
            // 
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "EditContextForm";
            this.ResumeLayout(false);

        }

    }
}
