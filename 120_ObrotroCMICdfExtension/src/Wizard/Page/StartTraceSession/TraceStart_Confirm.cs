/*
 * Final wizard page that summarizes the pending trace session and then starts it. On activation it
 * lists the wizard's server CMOs, the trace providers with nonzero flags together with their flags
 * and level, and a localized line giving the log mode and size. Finish calls
 * StartTraceSessionUsingSetting on each server and shows a dialog naming the servers that failed.
 * It then sends one change notification for the servers that started and clears all provider
 * settings. Finish always returns true, so failures are reported but never keep the wizard open.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;

using Obrotro;
using Obrotro.WinFormsControls.Wizard;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CdfExtension.CmoTypes.Server;
using Obrotro.CMI.CdfExtension.Data;
using Obrotro.CMI.CdfExtension.Dialog;
using Obrotro.CMI.CdfExtension.Resources;
using Obrotro.CMI.CdfExtension.UI;




namespace Obrotro.CMI.CdfExtension.Wizard.Page.StartTraceSession
{    
    public class TraceStart_Confirm : WizardPage
    {
        #region member variables
        private WizStartTraceSession  m_wiz;
        #endregion // member variables

        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private Label label2;
        private Label label3;
        private Label label1;
        private Label label5;
        private ListBox listBoxServers;
        private Label labelLogFileSettings;
        private ListView listViewProviders;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public TraceStart_Confirm()
        {
            //
            // Required for Windows FormsClassUtils designer support
            //
            InitializeComponent();

            this.PageTitle = Localizer.Load("CDF_WIZ_START_TRACE_", "$PAGE3_TITLE");
            this.PageDescription = Localizer.Load("CDF_WIZ_START_TRACE_", "$PAGE3_DESCRIPTION");
            this.PageStepDescription = Localizer.Load("CDF_WIZ_START_TRACE_", "$PAGE3_STEP_DESC");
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

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TraceStart_Confirm));
            this.listViewProviders = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labelLogFileSettings = new System.Windows.Forms.Label();
            this.listBoxServers = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // listViewProviders
            // 
            this.listViewProviders.BackColor = System.Drawing.SystemColors.Control;
            this.listViewProviders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listViewProviders.FullRowSelect = true;
            resources.ApplyResources(this.listViewProviders, "listViewProviders");
            this.listViewProviders.Name = "listViewProviders";
            this.listViewProviders.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewProviders.UseCompatibleStateImageBehavior = false;
            this.listViewProviders.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // labelLogFileSettings
            // 
            resources.ApplyResources(this.labelLogFileSettings, "labelLogFileSettings");
            this.labelLogFileSettings.Name = "labelLogFileSettings";
            // 
            // listBoxServers
            // 
            this.listBoxServers.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.listBoxServers, "listBoxServers");
            this.listBoxServers.Name = "listBoxServers";
            this.listBoxServers.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.listBoxServers.Sorted = true;
            // 
            // TraceStart_Confirm
            // 
            this.Controls.Add(this.listBoxServers);
            this.Controls.Add(this.listViewProviders);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.labelLogFileSettings);
            this.Name = "TraceStart_Confirm";
            this.ParentSize = Obrotro.WinFormsControls.Wizard.WizardSize.SMALL;
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.TraceStart_Confirm_Load);
            this.ResumeLayout(false);

        }
        #endregion

        private void TraceStart_Confirm_Load(object sender, EventArgs e)
        {
            // Must run before OnActivate or Finish, since both read m_wiz.
            m_wiz = this.ParentWizard as WizStartTraceSession;
        }

        private void PopulateServerList()
        {
            this.listBoxServers.BeginUpdate();

            this.listBoxServers.Items.Clear();
            // Sorting is off while items are added and turned back on afterwards, so the list is
            // sorted once rather than on every insert.
            this.listBoxServers.Sorted = false;

            // Each entry is cast to ServerCmo, and its Name is the text shown.
            foreach(ICmo m_cmo in this.m_wiz.ServerCmos)
            {
                ServerCmo serverCmo = m_cmo as ServerCmo;
                this.listBoxServers.Items.Add(serverCmo.Name);
            }

            this.listBoxServers.Sorted = true;
            this.listBoxServers.EndUpdate();
        }

        private void PopulateList()
        {
            TraceSettings settings = m_wiz.TraceSettings;
            this.listViewProviders.BeginUpdate();
            this.listViewProviders.Items.Clear();

            // TraceProviders is enumerated as dictionary entries whose values are TraceProvider
            // objects.
            foreach (DictionaryEntry de in settings.TraceProviders)
            {
                TraceSettings.TraceProvider traceProvider = de.Value as TraceSettings.TraceProvider;

                // Providers with flags equal to 0 are left out of the summary.
                if (traceProvider.m_flags != 0)
                {
                    ListViewItem item = new ListViewItem(traceProvider.m_name);
                    // Flags are shown in hex and the level in decimal, so flags 255 with level 4
                    // appear as 0xFF and 4.
                    item.SubItems.Add("0x" + traceProvider.m_flags.ToString("X"));
                    item.SubItems.Add(traceProvider.m_level.ToString("D"));
                    // The provider object stays attached to its row through Tag.
                    item.Tag = traceProvider;
                    item.BackColor = System.Drawing.SystemColors.Control;

                    this.listViewProviders.Items.Add(item);
                }
            }

            this.listViewProviders.EndUpdate();
        }

        public override void OnActivate()
        {
            this.PopulateServerList();
            this.PopulateList();

            string strLogSetting = Localizer.Load("CDF_WIZ_START_TRACE_", "$LOG_SETTINGS");
            string strMode = Localizer.Load("CDF_WIZ_START_TRACE_", 
                (m_wiz.TraceSettings.LogFileMode == TraceSettings.LogFileModeEnum.Circular)?"$LOG_CIRCULAR":"$LOG_SEQUENTIAL");
            // The localized template receives the mode text as its first argument and the size as
            // its second, for example the circular text and 50.
            this.labelLogFileSettings.Text = String.Format(strLogSetting, strMode, m_wiz.TraceSettings.LogFileSize.ToString());             
        }
        
        public override bool OnWizardFinish()
        {
            bool bSuccess = true;
            CollectionOfICmo NotStartCmos = new CollectionOfICmo();
            CollectionOfICmo StartedCmos = new CollectionOfICmo();

            // start a trace session on each selected server
            foreach (ICmo cmo in m_wiz.ServerCmos)
            {
                ServerCmo serverCmo = cmo as ServerCmo;
                // bSuccess is reassigned for every server, so it reflects only the current one.
                bSuccess = serverCmo.StartTraceSessionUsingSetting(m_wiz.TraceSettings);
                if (!bSuccess)
                {
                    NotStartCmos.Add(serverCmo);
                    continue;
                }

                // Only started servers are gathered here; they are sent together in one
                // notification through the first started server's Framework.
                StartedCmos.Add(serverCmo);
            }

            //failed server list
            if (NotStartCmos.Count > 0)
            {
                // Only the failed servers go to the warning dialog, which is shown modally before
                // the notification is sent.
                WarnSomeNotStarted dlg = new WarnSomeNotStarted(null, null, NotStartCmos);
                dlg.ShowDialog();
            }

            // Send event 
            if (StartedCmos.Count > 0)
            {
                (StartedCmos[0] as ServerCmo).Framework.NoteCmosChanged(StartedCmos, NotificationFlags.CMI_CHANGE_PROPERTIES);
            }

            // clear setting after this is done
            this.m_wiz.TraceSettings.ClearAllProvidersSettings();
            return true;
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            base.OnHelpRequested(hevent);
            CdfExtension.Framework.ShowHelp(null);	
        }
    }
}
