using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.WIExt.Util;

namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.AddEditForms
{
    /// <summary>
    /// A dialog for editing RadiusServers.
    /// </summary>
    public class EditRadiusServerForm : AddRadiusServerForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EditRadiusServerForm()
        {
            // Required designer variable.
            InitializeComponent();
        }

        /// <summary>
        /// Constructs an instance using the specified data.
        /// </summary>
        /// <param name="allServers">A ListView of Radius servers previously configured for the -JSP node.</param>
        /// <param name="server">Radius Server to be edited.</param>
        public EditRadiusServerForm(ListView allServers, RadiusServerListViewItem server)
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
        /// This runs after the base constructor, which takes the server list and the item being
        /// edited. It replaces only the form-level resources and help topic.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditRadiusServerForm));
            this.SuspendLayout();
            // 
            // EditRadiusServerForm
            // 
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "EditRadiusServerForm";
            this.ResumeLayout(false);
        }

        
    }
}
