/*
 * Property dialog for a monitoring profile with two pages, added in order: ignored processes, then
 * metric summary schedule. The base dialog receives the commit delegate. The help request opens
 * the extension's help topic when an extension was given.
 */
using System.Drawing;
using Obrotro.CMI.DWExtension.Controls.PropertyPages;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;

namespace Obrotro.CMI.DWExtension.Forms
{
	public class MonitoringProfilePropertyDialog : PropertyDialog
	{
		private DWCmiExtension m_extension;

		private MonitoringProfilePropertyDialog()
		{
			AddPage(new IgnoredProcessesPage());
			AddPage(new MetricSummarySchedulePage());
		}

        /// <summary>
        /// Pages are added after InitializeComponent, and the title and extension are stored last.
        /// </summary>
        public MonitoringProfilePropertyDialog(
            IgnoredProcessesPage page1,
            MetricSummarySchedulePage page2,
			CommitDelegate commitDelegate,
            string title,
            DWCmiExtension extension)
            : base(commitDelegate)
        {
            InitializeComponent();
            AddPage(page1);
            AddPage(page2);
            Title = title;
            m_extension = extension;
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.u_topPanel.SuspendLayout();
            this.u_navPanel.SuspendLayout();
            this.u_rightPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_treeView
            // 
            this.u_treeView.LineColor = System.Drawing.Color.Black;
            this.u_treeView.ShowLines = false;
            this.u_treeView.ShowPlusMinus = false;
            this.u_treeView.ShowRootLines = false;
            // 
            // MonitoringProfilePropertyDialog
            // 
            this.ClientSize = new System.Drawing.Size(698, 520);
            this.Name = "MonitoringProfilePropertyDialog";
            this.ShowNavBarTitle = true;
            this.Text = "";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MonitoringProfilePropertyDialog_HelpRequested);
            this.u_topPanel.ResumeLayout(false);
            this.u_navPanel.ResumeLayout(false);
            this.u_rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
        #endregion

        /// <summary>
        /// Does nothing when no extension was supplied.
        /// </summary>
        private void MonitoringProfilePropertyDialog_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            if (m_extension != null)
            {
                m_extension.Framework.ShowHelp(DWCmiExtension.GetHelpTopic());
            }
        }
	}
}
