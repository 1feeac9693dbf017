/*
 * Modal dialog for editing the trace provider settings of one or more selected trace sessions.
 * Start keeps only the TraceSessionCmo entries, builds a TraceSettings object from the global
 * provider list and shows the dialog. On load, that object goes to the embedded
 * TraceProviderPanel. OK requires at least one provider with non-zero flags, then applies the same
 * settings to each session's server and lists the servers that failed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using Obrotro.CMI.CdfExtension;
using Obrotro.CMI.CdfExtension.Resources;
using Obrotro.CMI.CdfExtension.CmoTypes.TraceSession;
using Obrotro.CMI.CdfExtension.CmoTypes.Server;
using Obrotro.CMI.CdfExtension.Data;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CdfExtension.Dialog
{
	public class EditSessionSettings : System.Windows.Forms.Form
	{
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private TraceProviderPanel traceProviderPanel;
        private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox listBoxServers;

        // the trace settings being edited
        private TraceSettings m_settings = null;

        // CMOs of all the servers we're targeting to set trace providers on
        CollectionOfICmo m_traceSessionCmos = new CollectionOfICmo();


        public EditSessionSettings()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            //hook up button handler
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { buttonOK, buttonCancel });
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing && components != null)
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSessionSettings));
            this.traceProviderPanel = new Obrotro.CMI.CdfExtension.Dialog.TraceProviderPanel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.listBoxServers = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // traceProviderPanel
            // 
            resources.ApplyResources(this.traceProviderPanel, "traceProviderPanel");
            this.traceProviderPanel.Name = "traceProviderPanel";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // listBoxServers
            // 
            resources.ApplyResources(this.listBoxServers, "listBoxServers");
            this.listBoxServers.Name = "listBoxServers";
            this.listBoxServers.Sorted = true;
            // 
            // EditSessionSettings
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.traceProviderPanel);
            this.Controls.Add(this.listBoxServers);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "EditSessionSettings";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.EditSessionSettings_HelpRequested);
            this.Load += new System.EventHandler(this.EditSessionSettings_Load);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Entry point: call this instead of ShowDialog, because it fills m_traceSessionCmos and
        /// m_settings, which the Load handler reads. Items that are not trace sessions are ignored.
        /// </summary>
        public void Start(CollectionOfICmo cmos)
        {
            // coalesce just the TraceSessionCmos into a new list
            m_traceSessionCmos.Clear();


            foreach (ICmo tempCmo in cmos)
            {
                if (tempCmo is TraceSessionCmo)
                {
                    TraceSessionCmo s_cmo = (tempCmo as TraceSessionCmo);
                    s_cmo.ServerObject.TraceSessionStatus.Equals(Localizer.Load("CDF_CMO_TASK_", "$TraceStateRunning"));

                    m_traceSessionCmos.Add(tempCmo);
                }
            }

            // With one session, the global providers are merged and cleared, then the server
            // copies in its current session's provider settings, so the dialog opens with that
            // session's values.
            if (m_traceSessionCmos.Count == 1)
            {
                m_settings = new TraceSettings();
                ServerCmo serverObject = (m_traceSessionCmos[0] as TraceSessionCmo).ServerObject;
                m_settings.MergeProvidersFromSettings(TraceSettings.GlobalTraceProviders);
                m_settings.ClearAllProvidersSettings();

                serverObject.CopyProviderSettingForCurrentSession(m_settings);
            }
            else
            {
                // With several sessions, or none, the global providers are merged and then
                // cleared, so every provider starts blank instead of showing one server's values.
                m_settings = new TraceSettings();
                foreach (ICmo tempStrm in m_traceSessionCmos)
                {
                    TraceSessionCmo tempSession = tempStrm as TraceSessionCmo;
                    ServerCmo serverObj = tempSession.ServerObject;
                    m_settings.MergeProvidersFromSettings(TraceSettings.GlobalTraceProviders);
                }
                m_settings.ClearAllProvidersSettings();
            }


            // Blocks until the dialog closes.
            this.ShowDialog();
        }

        private void EditSessionSettings_Load(object sender, EventArgs e)
        {
            PopulateServerList();
            // The panel is given m_settings, the same object buttonOK_Click later counts and
            // applies.
            this.traceProviderPanel.OnLoad(null, m_settings);
        }

        /// <summary>
        /// Lists the server name of each kept session, sorted once at the end.
        /// </summary>
        private void PopulateServerList()
        {
            this.listBoxServers.BeginUpdate();

            this.listBoxServers.Items.Clear();
            this.listBoxServers.Sorted = false;
            foreach (ICmo tempCmo in m_traceSessionCmos)
            {
                TraceSessionCmo s_cmo = (tempCmo as TraceSessionCmo);
                ServerCmo serverObject = s_cmo.ServerObject;
                listBoxServers.Items.Add(serverObject.Name);
            }
            this.listBoxServers.Sorted = true;
            this.listBoxServers.EndUpdate();
        }

        /// <summary>
        /// buttonOK has no DialogResult, so the dialog stays open on the warning path and only the
        /// Close call below ends it.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            //validations for checkedlistboxes
            int noOfSelectedProviders = 0;
            foreach (DictionaryEntry tempProvider in m_settings.TraceProviders)
            {
                TraceSettings.TraceProvider provider = tempProvider.Value as TraceSettings.TraceProvider;
                // A provider counts as selected when any class flag is set.
                if (provider.m_flags != 0)
                {
                    noOfSelectedProviders++;
                }
            }

            if (noOfSelectedProviders == 0)
            {
                CtxMsgBox.ShowWarning(this, "CDF_DIALOG_BOX_", "$NO_PROVIDER");
                return;
            }
            else
            {
                bool applySettingsSucceeded = true;
                //copy all updates back into the session settings
                CollectionOfICmo failedToStart = new CollectionOfICmo();
                CollectionOfICmo passedToStart = new CollectionOfICmo();

                // Each server gets the same m_settings; a failure on one server does not stop the
                // rest.
                foreach (ICmo cmo in this.m_traceSessionCmos)
                {
                    TraceSessionCmo tsCmo = (cmo as TraceSessionCmo);
                    ServerCmo serverObject = tsCmo.ServerObject;
                    applySettingsSucceeded = serverObject.ApplyTraceSettingsToSession(m_settings);
                    if (!applySettingsSucceeded)
                    {
                        failedToStart.Add(serverObject);
                    }
                    else                    {
                        passedToStart.Add(serverObject);
                    }
                }

                // Failed servers are shown together in one warning dialog before this dialog
                // closes.
                if (failedToStart.Count > 0)
                {

                    String title = Localizer.Load("CDF_DIALOG_BOX_", "$ERROR_TRACE_EDIT");
                    String message = Localizer.Load("CDF_DIALOG_BOX_", "$ERROR_TRACE_EDIT_TITLE");
                    new WarnSomeNotStarted(title, message, failedToStart).ShowDialog();
                }

                Close();
            }
        }

        /// <summary>
        /// F1 opens the framework help with no topic passed.
        /// </summary>
        private void EditSessionSettings_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            CdfExtension.Framework.ShowHelp(null);
        }
    }
}
