using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.AddEditForms
{
    /// <summary>
    /// A dialog for editing LookupServers.
    /// </summary>
    public class EditLookupServerForm : AddLookupServerForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EditLookupServerForm()
        {
            // Required designer variable.
            InitializeComponent();
        }

        /// <summary>
        /// Constructs an instance using the specified data.
        /// </summary>
        /// <param name="allServers">A StringCollection of lookup servers previously configured for the -JSP node.</param>
        /// <param name="server">Lookup Server to be edited.</param>
        public EditLookupServerForm(StringCollection allServers, string server)
            : base(allServers, server)
        {
            // Required designer variable.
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
        /// This runs after the base constructor has set up the dialog and its data. It applies only
        /// this form's own resources, name and help topic over those of the base.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditLookupServerForm));
            this.SuspendLayout();
            // 
            // EditLookupServerForm
            // 
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "EditLookupServerForm";
            this.ResumeLayout(false);
        }
      
    }
}
