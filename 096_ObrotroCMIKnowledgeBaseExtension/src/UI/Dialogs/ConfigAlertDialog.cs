/*
 * Shows and edits the configuration of one alert prototype. The constructor subscribes to the
 * prototype's update event, then LoadDialog builds one time or count control per configuration
 * variable, stacks them in the group box and resizes the form to fit. WriteBack pairs each
 * variable with its control by position, so it relies on m_variableControls keeping the same order
 * as ConfigurationVariables. On OK, time controls are validated and a conflict dialog is shown if
 * the prototype changed while the dialog was open; only after that are the values and the enabled
 * flag written back. Dispose removes the handler added in the constructor.
 */
namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Dialogs
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using Obrotro.CMI.CmiInterface;
	using Obrotro.CMI.CmiLib;
	using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.AlertPrototypes;
	using Obrotro.CMI.KnowledgeBaseExtension.Exceptions;
	using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
	using Obrotro.CMI.KnowledgeBaseExtension.UI.Controls;
	using Obrotro.WinFormsControls.Forms;

	public class ConfigAlertDialog : BaseForm
	{
		private SmaAlertPrototypeCmo m_smaAlertPrototypeCmo;
		private object m_context;
		private CollectionOfICmo m_cmos;
		private System.Windows.Forms.Button u_displayKnowledgeButton;
		private System.Windows.Forms.Button u_okButton;
		private System.Windows.Forms.Button u_cancelButton;
		private System.Windows.Forms.GroupBox u_configurationGroupBox;
		private System.Windows.Forms.CheckBox u_alertEnabledCheckBox;
		/// <summary>
		/// Holds the generated per-variable controls in ConfigurationVariables order; WriteBack
		/// reads them by index, so the two sequences must stay aligned.
		/// </summary>
		private System.Collections.ArrayList m_variableControls = new System.Collections.ArrayList();
		/// <summary>
		/// Set by AlertPrototypeUpdated when the prototype reports a change while the dialog is
		/// open; u_okButton_Click checks it and clears it.
		/// </summary>
		private bool m_changedDuringEdit;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private ConfigSummaryInfoControl u_summaryConfigSummaryInfoControl;

		public ConfigAlertDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Subscribes before LoadDialog runs, so any update from then on is flagged. Extension
		/// comes from the farm's alert scope and is later used by the knowledge button and the
		/// conflict dialog.
		/// </summary>
		public ConfigAlertDialog(SmaAlertPrototypeCmo smaAlertPrototypeCmo, object context, CollectionOfICmo cmos) : this()
		{
			smaAlertPrototypeCmo.IAlertPrototypeUpdated += new EventHandler(AlertPrototypeUpdated);
			m_context = context;
			m_smaAlertPrototypeCmo = smaAlertPrototypeCmo;
			this.Extension = m_smaAlertPrototypeCmo.Farm.AlertScope.CMIExtension;
			m_cmos = cmos;
			LoadDialog();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Removes the handler added in the constructor so the prototype no longer calls
				// into this form after disposal.
				m_smaAlertPrototypeCmo.IAlertPrototypeUpdated -= new EventHandler(AlertPrototypeUpdated);
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

        public void AlertPrototypeUpdated(object sender, EventArgs args)
        {
            m_changedDuringEdit = true;
        }

		/// <summary>
		/// Writes back a copy of the current alert
		/// </summary>
		/// <returns>true if write back successful, false otherwise</returns>
		private bool WriteBack()
		{
			int i;
			int value;
			string messageBuffer;
			bool ret;
			
			try
			{
				i = 0;
				// i tracks the position in m_variableControls, which LoadDialog filled by the same
				// enumeration.
				foreach (string variable in m_smaAlertPrototypeCmo.ConfigurationVariables)
				{
					value = 0;
					switch (m_smaAlertPrototypeCmo.GetConfigurationVariableType(variable))
					{
						case "time":
							value = ((ConfigTimeControl) m_variableControls[i]).Value;
							break;
						case "count":
							value = ((ConfigCountControl) m_variableControls[i]).Value;
							break;
						// Variables of any other type are written as 0.
						default:
							break;
					}
					// Each value is stored as its decimal string under the alert type GUID; for
					// example, a count control holding 5 writes "5".
					m_smaAlertPrototypeCmo.Farm.AlertScope.AlertsConfig.SetAlertConfig(m_smaAlertPrototypeCmo.AlertTypeGUID, variable, value.ToString());
                    i++;
				}

				m_smaAlertPrototypeCmo.Farm.AlertScope.AlertsConfig.SetAlertEnabled(m_smaAlertPrototypeCmo.AlertTypeGUID, u_alertEnabledCheckBox.Checked);
                ret = true;
			}
			catch (Exception e)
			{
				// Any exception from the writes is shown with a localised message and reported as
				// false, which keeps the dialog open in u_okButton_Click.
				messageBuffer = LocalisedString.Load("KnowledgeCenterExtension_Task_", "$ConfigurationAlertTask_WriteBackFailed");
				ExceptionHandling.DisplayException(messageBuffer, e);
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// Loads the dialog
		/// </summary>
		private void LoadDialog()
		{
			int top;
			int controlTop;
			int padding = 8;
			int value;
			System.Windows.Forms.UserControl userControl = null;
			string label;

			u_summaryConfigSummaryInfoControl.FullVersion = false;
			u_summaryConfigSummaryInfoControl.SmaAlertPrototypeCmo = m_smaAlertPrototypeCmo;
			// top is the running y position on the form, and controlTop is the running y position
			// inside the group box, starting below the enabled check box.
			top = u_summaryConfigSummaryInfoControl.Bottom + 2 * padding;

			u_alertEnabledCheckBox.Checked = (m_smaAlertPrototypeCmo.Status == AlertPrototypeStatus.Enabled);
			controlTop = u_alertEnabledCheckBox.Bottom + 2 * padding;

			foreach (string variable in m_smaAlertPrototypeCmo.ConfigurationVariables)
			{
				// The label resource key is built from the upper-cased alert type GUID and the
				// variable name.
				label = LocalisedString.Load("KnowledgeCenterExtension_Config_","$" + m_smaAlertPrototypeCmo.AlertTypeGUID.ToString().ToUpper() + "_Label_" + variable);
				// The stored value must parse as an integer, because int.Parse throws otherwise.
				value = int.Parse(m_smaAlertPrototypeCmo.GetConfigurationVariableValue(variable));
				switch (m_smaAlertPrototypeCmo.GetConfigurationVariableType(variable))
				{
					case "time":
						userControl = new ConfigTimeControl(value, label);
						// For this one alert type, the IDLEPERIODLIMIT time control hides its
						// seconds; the variable name is compared case-insensitively through
						// ToUpper.
						if (variable.ToUpper().Equals("IDLEPERIODLIMIT") && m_smaAlertPrototypeCmo.AlertTypeGUID.Equals(new Guid("5A613D18-785F-4a96-BF95-CFAFFF5E970E")))
						{
							((ConfigTimeControl) userControl).RemoveSeconds();
						}
						break;
					case "count":
						userControl = new ConfigCountControl(value, label);
						break;
					default:
						break;
				}
				userControl.AccessibleName = label;
				// Each control spans the group box width minus 24, starts 13 in, and the next
				// control starts 24 below its bottom; for example, controls 40 high starting at
				// controlTop 50 get tops 50 and 114.
				userControl.Width = u_configurationGroupBox.Width - 3 * padding;
				userControl.Left = padding + 5;
				userControl.Top = controlTop;
				controlTop += userControl.Height + 3 * padding;
				m_variableControls.Add(userControl);
				u_configurationGroupBox.Controls.Add(userControl);
			}
			// The group box ends 16 below the last created control, and the form height adds the
			// OK button row with 16-pixel gaps around it.
			u_configurationGroupBox.Height = userControl.Bottom + 2 * padding;
			u_configurationGroupBox.Top = top;
			top += u_configurationGroupBox.Height + 2 * padding + u_okButton.Height + 2 * padding;

			// Only the height changes; the designer width is kept.
			ClientSize = new Size(ClientSize.Width, top);

			// Needed because setting Checked above ran before any variable controls existed.
			SetEnabledState();
			u_alertEnabledCheckBox.Focus();
		}

		/// <summary>
		/// Called whenever the opwer state control is modified
		/// </summary>
		private void SetEnabledState()
		{
			// Variable controls can be edited only while the enabled box is checked.
			foreach (System.Windows.Forms.UserControl userControl in m_variableControls)
			{
				userControl.Enabled = u_alertEnabledCheckBox.Checked;
			}
		}

		private void u_displayKnowledgeButton_Click(object sender, EventArgs e)
		{
			// Opens the knowledge display task with the context and CMO collection passed to the
			// constructor.
			Extension.DisplayKnowledgeTask.Activate(m_context, Extension, m_cmos);
		}

		private void u_okButton_Click(object sender, EventArgs e)
		{
            string message;
            string caption;
            CtxMessageBox box;
            bool ret;
			
			//
			// Validate time text boxes
			//
			foreach (Control control in u_configurationGroupBox.Controls)
			{
				if (control is ConfigTimeControl)
				{
					message = "";
					if (!((ConfigTimeControl) control).IsValid(out message))
					{
						caption = LocalisedString.Load("KnowledgeCenterExtension_Config_", "$InvalidConfiguration");
						box = new CtxMessageBox(message, caption, CtxButton.OK, CtxButton.OK, MessageBoxIcon.Hand, null, false, null, null, false);
						box.ShowDialog(this);
						control.Focus();
						return;
					}
				}
			}

            // has the alert changed during editing?
            if (m_changedDuringEdit)
            {
                // If OK is chosen in the conflict dialog, this dialog's values are still written;
                // any other result closes as Cancel without writing. The flag is cleared in both
                // cases.
                ConfigConflictDialog dialog = new ConfigConflictDialog(this.Extension);
                ret = (dialog.ShowDialog()==DialogResult.OK);
                m_changedDuringEdit = false;
            }
            else  // no conflict
            {
                ret = true;
            }

            if (ret)
            {
                // write back
                if (this.WriteBack())
                {
                    // Reached only when WriteBack succeeds; on failure the form stays open and the
                    // error has already been shown.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            else
            {
                // don't write back so close now
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

		private void u_alertEnabledCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			SetEnabledState();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ConfigAlertDialog));
			this.u_configurationGroupBox = new System.Windows.Forms.GroupBox();
			this.u_alertEnabledCheckBox = new System.Windows.Forms.CheckBox();
			this.u_displayKnowledgeButton = new System.Windows.Forms.Button();
			this.u_okButton = new System.Windows.Forms.Button();
			this.u_cancelButton = new System.Windows.Forms.Button();
			this.u_summaryConfigSummaryInfoControl = new Obrotro.CMI.KnowledgeBaseExtension.UI.Controls.ConfigSummaryInfoControl();
			this.u_configurationGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_configurationGroupBox
			// 
			this.u_configurationGroupBox.AccessibleDescription = resources.GetString("u_configurationGroupBox.AccessibleDescription");
			this.u_configurationGroupBox.AccessibleName = resources.GetString("u_configurationGroupBox.AccessibleName");
			this.u_configurationGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_configurationGroupBox.Anchor")));
			this.u_configurationGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_configurationGroupBox.BackgroundImage")));
			this.u_configurationGroupBox.Controls.Add(this.u_alertEnabledCheckBox);
			this.u_configurationGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_configurationGroupBox.Dock")));
			this.u_configurationGroupBox.Enabled = ((bool)(resources.GetObject("u_configurationGroupBox.Enabled")));
			this.u_configurationGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("u_configurationGroupBox.Font")));
			this.u_configurationGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_configurationGroupBox.ImeMode")));
			this.u_configurationGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("u_configurationGroupBox.Location")));
			this.u_configurationGroupBox.Name = "u_configurationGroupBox";
			this.u_configurationGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_configurationGroupBox.RightToLeft")));
			this.u_configurationGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("u_configurationGroupBox.Size")));
			this.u_configurationGroupBox.TabIndex = ((int)(resources.GetObject("u_configurationGroupBox.TabIndex")));
			this.u_configurationGroupBox.TabStop = false;
			this.u_configurationGroupBox.Text = resources.GetString("u_configurationGroupBox.Text");
			this.u_configurationGroupBox.Visible = ((bool)(resources.GetObject("u_configurationGroupBox.Visible")));
			// 
			// u_alertEnabledCheckBox
			// 
			this.u_alertEnabledCheckBox.AccessibleDescription = resources.GetString("u_alertEnabledCheckBox.AccessibleDescription");
			this.u_alertEnabledCheckBox.AccessibleName = resources.GetString("u_alertEnabledCheckBox.AccessibleName");
			this.u_alertEnabledCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_alertEnabledCheckBox.Anchor")));
			this.u_alertEnabledCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("u_alertEnabledCheckBox.Appearance")));
			this.u_alertEnabledCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_alertEnabledCheckBox.BackgroundImage")));
			this.u_alertEnabledCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_alertEnabledCheckBox.CheckAlign")));
			this.u_alertEnabledCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_alertEnabledCheckBox.Dock")));
			this.u_alertEnabledCheckBox.Enabled = ((bool)(resources.GetObject("u_alertEnabledCheckBox.Enabled")));
			this.u_alertEnabledCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_alertEnabledCheckBox.FlatStyle")));
			this.u_alertEnabledCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("u_alertEnabledCheckBox.Font")));
			this.u_alertEnabledCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("u_alertEnabledCheckBox.Image")));
			this.u_alertEnabledCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_alertEnabledCheckBox.ImageAlign")));
			this.u_alertEnabledCheckBox.ImageIndex = ((int)(resources.GetObject("u_alertEnabledCheckBox.ImageIndex")));
			this.u_alertEnabledCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_alertEnabledCheckBox.ImeMode")));
			this.u_alertEnabledCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("u_alertEnabledCheckBox.Location")));
			this.u_alertEnabledCheckBox.Name = "u_alertEnabledCheckBox";
			this.u_alertEnabledCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_alertEnabledCheckBox.RightToLeft")));
			this.u_alertEnabledCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("u_alertEnabledCheckBox.Size")));
			this.u_alertEnabledCheckBox.TabIndex = ((int)(resources.GetObject("u_alertEnabledCheckBox.TabIndex")));
			this.u_alertEnabledCheckBox.Text = resources.GetString("u_alertEnabledCheckBox.Text");
			this.u_alertEnabledCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_alertEnabledCheckBox.TextAlign")));
			this.u_alertEnabledCheckBox.Visible = ((bool)(resources.GetObject("u_alertEnabledCheckBox.Visible")));
			this.u_alertEnabledCheckBox.CheckedChanged += new System.EventHandler(this.u_alertEnabledCheckBox_CheckedChanged);
			// 
			// u_displayKnowledgeButton
			// 
			this.u_displayKnowledgeButton.AccessibleDescription = resources.GetString("u_displayKnowledgeButton.AccessibleDescription");
			this.u_displayKnowledgeButton.AccessibleName = resources.GetString("u_displayKnowledgeButton.AccessibleName");
			this.u_displayKnowledgeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_displayKnowledgeButton.Anchor")));
			this.u_displayKnowledgeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_displayKnowledgeButton.BackgroundImage")));
			this.u_displayKnowledgeButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_displayKnowledgeButton.Dock")));
			this.u_displayKnowledgeButton.Enabled = ((bool)(resources.GetObject("u_displayKnowledgeButton.Enabled")));
			this.u_displayKnowledgeButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_displayKnowledgeButton.FlatStyle")));
			this.u_displayKnowledgeButton.Font = ((System.Drawing.Font)(resources.GetObject("u_displayKnowledgeButton.Font")));
			this.u_displayKnowledgeButton.Image = ((System.Drawing.Image)(resources.GetObject("u_displayKnowledgeButton.Image")));
			this.u_displayKnowledgeButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_displayKnowledgeButton.ImageAlign")));
			this.u_displayKnowledgeButton.ImageIndex = ((int)(resources.GetObject("u_displayKnowledgeButton.ImageIndex")));
			this.u_displayKnowledgeButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_displayKnowledgeButton.ImeMode")));
			this.u_displayKnowledgeButton.Location = ((System.Drawing.Point)(resources.GetObject("u_displayKnowledgeButton.Location")));
			this.u_displayKnowledgeButton.Name = "u_displayKnowledgeButton";
			this.u_displayKnowledgeButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_displayKnowledgeButton.RightToLeft")));
			this.u_displayKnowledgeButton.Size = ((System.Drawing.Size)(resources.GetObject("u_displayKnowledgeButton.Size")));
			this.u_displayKnowledgeButton.TabIndex = ((int)(resources.GetObject("u_displayKnowledgeButton.TabIndex")));
			this.u_displayKnowledgeButton.Text = resources.GetString("u_displayKnowledgeButton.Text");
			this.u_displayKnowledgeButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_displayKnowledgeButton.TextAlign")));
			this.u_displayKnowledgeButton.Visible = ((bool)(resources.GetObject("u_displayKnowledgeButton.Visible")));
			this.u_displayKnowledgeButton.Click += new System.EventHandler(this.u_displayKnowledgeButton_Click);
			// 
			// u_okButton
			// 
			this.u_okButton.AccessibleDescription = resources.GetString("u_okButton.AccessibleDescription");
			this.u_okButton.AccessibleName = resources.GetString("u_okButton.AccessibleName");
			this.u_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_okButton.Anchor")));
			this.u_okButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_okButton.BackgroundImage")));
			this.u_okButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_okButton.Dock")));
			this.u_okButton.Enabled = ((bool)(resources.GetObject("u_okButton.Enabled")));
			this.u_okButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_okButton.FlatStyle")));
			this.u_okButton.Font = ((System.Drawing.Font)(resources.GetObject("u_okButton.Font")));
			this.u_okButton.Image = ((System.Drawing.Image)(resources.GetObject("u_okButton.Image")));
			this.u_okButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_okButton.ImageAlign")));
			this.u_okButton.ImageIndex = ((int)(resources.GetObject("u_okButton.ImageIndex")));
			this.u_okButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_okButton.ImeMode")));
			this.u_okButton.Location = ((System.Drawing.Point)(resources.GetObject("u_okButton.Location")));
			this.u_okButton.Name = "u_okButton";
			this.u_okButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_okButton.RightToLeft")));
			this.u_okButton.Size = ((System.Drawing.Size)(resources.GetObject("u_okButton.Size")));
			this.u_okButton.TabIndex = ((int)(resources.GetObject("u_okButton.TabIndex")));
			this.u_okButton.Text = resources.GetString("u_okButton.Text");
			this.u_okButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_okButton.TextAlign")));
			this.u_okButton.Visible = ((bool)(resources.GetObject("u_okButton.Visible")));
			this.u_okButton.Click += new System.EventHandler(this.u_okButton_Click);
			// 
			// u_cancelButton
			// 
			this.u_cancelButton.AccessibleDescription = resources.GetString("u_cancelButton.AccessibleDescription");
			this.u_cancelButton.AccessibleName = resources.GetString("u_cancelButton.AccessibleName");
			this.u_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_cancelButton.Anchor")));
			this.u_cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_cancelButton.BackgroundImage")));
			this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.u_cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_cancelButton.Dock")));
			this.u_cancelButton.Enabled = ((bool)(resources.GetObject("u_cancelButton.Enabled")));
			this.u_cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_cancelButton.FlatStyle")));
			this.u_cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("u_cancelButton.Font")));
			this.u_cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("u_cancelButton.Image")));
			this.u_cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_cancelButton.ImageAlign")));
			this.u_cancelButton.ImageIndex = ((int)(resources.GetObject("u_cancelButton.ImageIndex")));
			this.u_cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_cancelButton.ImeMode")));
			this.u_cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("u_cancelButton.Location")));
			this.u_cancelButton.Name = "u_cancelButton";
			this.u_cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_cancelButton.RightToLeft")));
			this.u_cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("u_cancelButton.Size")));
			this.u_cancelButton.TabIndex = ((int)(resources.GetObject("u_cancelButton.TabIndex")));
			this.u_cancelButton.Text = resources.GetString("u_cancelButton.Text");
			this.u_cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_cancelButton.TextAlign")));
			this.u_cancelButton.Visible = ((bool)(resources.GetObject("u_cancelButton.Visible")));
			// 
			// u_summaryConfigSummaryInfoControl
			// 
			this.u_summaryConfigSummaryInfoControl.AccessibleDescription = resources.GetString("u_summaryConfigSummaryInfoControl.AccessibleDescription");
			this.u_summaryConfigSummaryInfoControl.AccessibleName = resources.GetString("u_summaryConfigSummaryInfoControl.AccessibleName");
			this.u_summaryConfigSummaryInfoControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_summaryConfigSummaryInfoControl.Anchor")));
			this.u_summaryConfigSummaryInfoControl.AutoScroll = ((bool)(resources.GetObject("u_summaryConfigSummaryInfoControl.AutoScroll")));
			this.u_summaryConfigSummaryInfoControl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_summaryConfigSummaryInfoControl.AutoScrollMargin")));
			this.u_summaryConfigSummaryInfoControl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_summaryConfigSummaryInfoControl.AutoScrollMinSize")));
			this.u_summaryConfigSummaryInfoControl.BackColor = System.Drawing.SystemColors.Control;
			this.u_summaryConfigSummaryInfoControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_summaryConfigSummaryInfoControl.BackgroundImage")));
			this.u_summaryConfigSummaryInfoControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_summaryConfigSummaryInfoControl.Dock")));
			this.u_summaryConfigSummaryInfoControl.Enabled = ((bool)(resources.GetObject("u_summaryConfigSummaryInfoControl.Enabled")));
			this.u_summaryConfigSummaryInfoControl.Font = ((System.Drawing.Font)(resources.GetObject("u_summaryConfigSummaryInfoControl.Font")));
			this.u_summaryConfigSummaryInfoControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_summaryConfigSummaryInfoControl.ImeMode")));
			this.u_summaryConfigSummaryInfoControl.Location = ((System.Drawing.Point)(resources.GetObject("u_summaryConfigSummaryInfoControl.Location")));
			this.u_summaryConfigSummaryInfoControl.Name = "u_summaryConfigSummaryInfoControl";
			this.u_summaryConfigSummaryInfoControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_summaryConfigSummaryInfoControl.RightToLeft")));
			this.u_summaryConfigSummaryInfoControl.Size = ((System.Drawing.Size)(resources.GetObject("u_summaryConfigSummaryInfoControl.Size")));
			this.u_summaryConfigSummaryInfoControl.TabIndex = ((int)(resources.GetObject("u_summaryConfigSummaryInfoControl.TabIndex")));
			this.u_summaryConfigSummaryInfoControl.Visible = ((bool)(resources.GetObject("u_summaryConfigSummaryInfoControl.Visible")));
			// 
			// ConfigAlertDialog
			// 
			this.AcceptButton = this.u_okButton;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.u_cancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.u_summaryConfigSummaryInfoControl);
			this.Controls.Add(this.u_displayKnowledgeButton);
			this.Controls.Add(this.u_okButton);
			this.Controls.Add(this.u_cancelButton);
			this.Controls.Add(this.u_configurationGroupBox);
			this.DockPadding.Left = 10;
			this.DockPadding.Right = 10;
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "ConfigAlertDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.u_configurationGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
