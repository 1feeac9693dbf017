namespace Obrotro.CMI.WIExt.WIForms.ManageAuth.AddEditForms
{
    using System.ComponentModel;

    /// <summary>
    /// A dialog for editing UPNSuffixes.
    /// </summary>
    public class EditUPNSuffixForm : AddUPNSuffixForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EditUPNSuffixForm()
        {
            // Required designer variable.
            InitializeComponent();
        }

        /// <summary>
        /// Constructs an instance using the specified data.
        /// </summary>
        /// <param name="allUPNSuffixes">A StringCollection of UPNSuffixes previously configured for a -JSP node.</param>
        /// <param name="upnSuffix">UPNSuffix to be updated.</param>
        public EditUPNSuffixForm(System.Collections.Specialized.StringCollection allUPNSuffixes, string upnSuffix)
            : base(allUPNSuffixes, upnSuffix)
        {
            // This runs after the base constructor, so the edit form's title and bottom panel
            // resources replace the add form's. The suffix the base filled in stays.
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
        /// Only the bottom panel and the form itself are set here. The text box and label come from
        /// the base form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditUPNSuffixForm));
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // EditUPNSuffixForm
            // 
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "EditUPNSuffixForm";
            this.ResumeLayout(false);

        }
    }
}
