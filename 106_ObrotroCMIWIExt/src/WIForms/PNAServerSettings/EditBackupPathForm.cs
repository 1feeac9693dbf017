namespace Obrotro.CMI.WIExt.WIForms.PNAServerSettings
{
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Obrotro.WinFormsControls.Forms;

    using Obrotro.CMI.WIExt.Util;

    /// <summary>
    /// Form for editing an existing backup path.
    /// </summary>
    public class EditBackupPathForm : AddBackupPathForm
    {
        #region Windows Control Members
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructors and Destructor
        /// <summary>
        /// The Windows Forms designer needs a parameterless constructor.
        /// </summary>
        public EditBackupPathForm() : base() 
        {
            // Runs after the base constructor has built the add form, so the resources applied
            // here replace its text and layout for the bottom panel and the form itself.
            InitializeComponent();         
        }

        /// <summary>
        /// Contructor for the class for editing an existing path
        /// </summary>
        /// <param name="allPaths">list of all existing paths</param>
        /// <param name="path">existing path</param>
        public EditBackupPathForm(StringCollection allPaths, string path) : base(allPaths, path)
        {
            //
            // Required for Windows Form Designer support
            //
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
                {
                    components.Dispose();
                }
            }
            // Called last so the base form releases its own components after this form's.
            base.Dispose( disposing );
        }
        #endregion

        #region VS Windows Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditBackupPathForm));
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // EditBackupPathForm
            // 
            resources.ApplyResources(this, "$this");
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "EditBackupPathForm";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
