namespace Obrotro.CMI.WIExt.WIForms.Discovery
{
    public class AddServerForm : BasicForm
    {
        private string m_ServerName;
        protected System.Windows.Forms.TextBox u_ServernameTextbox;
        #region "Component Designer generated code"
        private System.ComponentModel.IContainer components = null;

        public AddServerForm() : base()
        {
            InitializeComponent();
            MaintainAccessibility();
        }     
        
        public AddServerForm(string initialServerName) : this()
        {            
            this.m_ServerName = initialServerName.ToUpper();
            u_ServernameTextbox.Text = m_ServerName;
        }

        internal string ServerName
        {
            get
            {
                return m_ServerName.ToUpper();
            }
            set
            {
                this.m_ServerName = value.Trim().ToUpper();
            }
        }                

        protected virtual bool ValidateInput()
        {
            bool validInput = true;
            validInput = Util.Validator.IsValidServerName(u_ServernameTextbox.Text);

            if (!validInput)
            {
                Util.MessageBoxHelper.WarningBox("$Discovery_InvalidServerAddress");
            }

            return validInput;
        }

        private void MaintainAccessibility()
        {
            u_ServernameTextbox.AccessibleName = Util.UIStringsHelper.TrimAccessibleName(FormDescription);
        }

        private void UpdateConfiguration()
        {           
            ServerName = u_ServernameTextbox.Text;
        }

        //Form overrides dispose to clean up the component list.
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

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddServerForm));
            this.u_ServernameTextbox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // u_bottomPanel
            // 
            resources.ApplyResources(this.u_bottomPanel, "u_bottomPanel");
            // 
            // u_ServernameTextbox
            // 
            resources.ApplyResources(this.u_ServernameTextbox, "u_ServernameTextbox");
            this.u_ServernameTextbox.Name = "u_ServernameTextbox";
            // 
            // AddServerForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_ServernameTextbox);
            this.u_helpExtender.SetHelpTopic(this, HelpTopic.defaultPage);
            this.Name = "AddServerForm";
            this.Controls.SetChildIndex(this.u_ServernameTextbox, 0);
            this.Controls.SetChildIndex(this.u_bottomPanel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        //Handles Form.Closing event
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == System.Windows.Forms.DialogResult.OK)
            {   
                bool validInput = ValidateInput();

                if (!validInput)
                {
                    e.Cancel = true;
                }
                else
                {
                    UpdateConfiguration();
                }
            }

            base.OnClosing(e);
        }        
        #endregion
        
    }
}
