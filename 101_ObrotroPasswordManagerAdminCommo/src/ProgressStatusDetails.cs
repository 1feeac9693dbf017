/*
 * A user control that shows a status line, a detail line and a continuous progress bar, with
 * layout and texts taken from its resources. Callers set Status and Details directly, or call
 * UpdateStatus once per processed item to set both labels and the bar's maximum and to advance the
 * bar one step.
 */
using System;
using System.Runtime.Remoting;
using System.Security.Permissions;
using System.Windows.Forms;
using System.ComponentModel;


namespace Obrotro.PasswordManager.Admin.CommonControls
{
    public class ProgressStatusDetails : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Label labelDetails;
        private ProgressBar progressBar;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public ProgressStatusDetails()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressStatusDetails));
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelDetails = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // labelStatus
            // 
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.Name = "labelStatus";
            // 
            // labelDetails
            // 
            resources.ApplyResources(this.labelDetails, "labelDetails");
            this.labelDetails.Name = "labelDetails";
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // ProgressStatusDetails
            // 
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.labelDetails);
            this.Controls.Add(this.labelStatus);
            this.Name = "ProgressStatusDetails";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #region Accessor methods for status, details and progress.

        /// <summary>
        /// Hidden from the designer's property window.
        /// </summary>
        [Browsable(false)]
        public string Status
        {
            get
            {
                return labelStatus.Text;
            }
            set
            {
                labelStatus.Text = value;
            }
        }
        [Browsable(false)]
        public string Details
        {
            get
            {
                return labelDetails.Text;
            }
            set
            {
                labelDetails.Text = value;
            }
        }

        public ProgressBar Progress
        {
            get
            {
                return progressBar;
            }
            set
            {
                progressBar = value;
            }
        }

        /// <summary>
        /// DoEvents lets queued window messages run so the new label text repaints while the
        /// caller's loop holds the UI thread; it can also run other handlers in the middle of this
        /// call. PerformStep then adds the bar's Step to its Value, e.g. with Step 1 and maximum 4,
        /// four calls fill the bar.
        /// </summary>
        public void UpdateStatus(string type, string currentItem, int maximum)
        {
            this.labelStatus.Text = type;
            this.labelDetails.Text = currentItem;
            progressBar.Maximum = maximum;
            System.Windows.Forms.Application.DoEvents();
            progressBar.PerformStep();
        }
        #endregion
    }
}
