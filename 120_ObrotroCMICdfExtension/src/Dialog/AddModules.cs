/*
 * Dialog that assigns one trace class bit mask and one trace level to a set of trace providers
 * held in a TraceSettings object. In add mode it lists only providers whose flags are zero, all
 * unchecked. In edit mode it lists every provider checked and seeds the controls from the values
 * they share. Two panels edit the same pair of fields, m_classValue and m_levelValue: the basic
 * panel through four bit check boxes and a level drop-down, the advanced panel through hex and
 * decimal text boxes. UpdateData pushes the fields into both panels, and OK writes them into each
 * chosen provider.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Collections;
using Obrotro.CMI.CdfExtension.Resources;
using Obrotro.CMI.CdfExtension.Data;
using Obrotro.CMI.CmiInterface;
using System.ComponentModel;

namespace Obrotro.CMI.CdfExtension.Dialog
{
	public class AddModules : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Label labelModules;
        private System.Windows.Forms.CheckedListBox checkedListBoxProviders;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Settings whose providers are listed here and, on OK, overwritten; the public constructor
        /// stores the caller's reference.
        /// </summary>
        private TraceSettings m_settings;
        /// <summary>
        /// False when adding providers, true when editing; it must be set through SetEdit before
        /// the form loads, since AddModules_Load and PopulateList read it then and buttonOK_Click
        /// reads it again.
        /// </summary>
        private bool m_editing = false;
        /// <summary>
        /// Trace class bit mask: 0x01 error, 0x02 information, 0x04 configuration, 0x08 entry/exit,
        /// as mirrored by the four check boxes in UpdateData.
        /// </summary>
        private int m_classValue;
        private int m_levelValue;
        /// <summary>
        /// Set while UpdateData writes the check boxes, so their CheckedChanged handlers do not
        /// fold those programmatic changes back into m_classValue.
        /// </summary>
        private bool m_isUpdating = false;
        /// <summary>
        /// Localized drop-down texts for levels 0, 1, 4 and 0x10, in that index order, which both
        /// UpdateData and comboBoxLevel_SelectedIndexChanged rely on.
        /// </summary>
        private string[] m_levelStrings = new String[4];
        /// <summary>
        /// Level behind the fifth drop-down entry, which exists only when the level is not one of
        /// the four fixed values; index 4 maps back to it.
        /// </summary>
        private int m_currentCustomLevel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.TextBox textBoxLevel;
        private System.Windows.Forms.TextBox textBoxClassValue;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox ComboControls;
		private System.Windows.Forms.Panel BasicPanel;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Panel AdvancedPanel;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox checkBoxError;
		private System.Windows.Forms.ComboBox comboBoxLevel;
		private System.Windows.Forms.CheckBox checkBoxConfiguration;
		private System.Windows.Forms.CheckBox checkBoxEntryExit;
		private System.Windows.Forms.CheckBox checkBoxInformation;
		private System.Windows.Forms.Label labelClassValue;

        /// <summary>
        /// Reached only through the settings constructor, which chains here first so the controls
        /// exist before they are touched.
        /// </summary>
        private AddModules()
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //hook up button handler
            ButtonHandler.HookAllButtons(this);
        }

        public AddModules(TraceSettings settings)
            : this()
        {
            this.m_settings = settings;

            //initialize control values
            m_classValue = 0x0F;
            m_levelValue = 1;
            this.m_isUpdating = false;
            this.m_editing = false;
            //hook up drop down box for command line options
            m_levelStrings[0] = Localizer.Load("CDF_DIALOG_BOX_", "$TRACELEVEL0");
            m_levelStrings[1] = Localizer.Load("CDF_DIALOG_BOX_", "$TRACELEVEL1");
            m_levelStrings[2] = Localizer.Load("CDF_DIALOG_BOX_", "$TRACELEVEL4");
            m_levelStrings[3] = Localizer.Load("CDF_DIALOG_BOX_", "$TRACELEVEL16");

            // Selecting Basic before subscribing keeps this assignment from running the handler
            // before the form has loaded; AddModules_Load calls the handler itself.
            ComboControls.SelectedIndex = 0;
            ComboControls.SelectedIndexChanged += new EventHandler(ComboControls_SelectedIndexChanged);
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

        /// <summary>
        /// Call before showing the dialog; the mode only takes effect in AddModules_Load and the
        /// later handlers.
        /// </summary>
        public void SetEdit(bool editing)
        {
            this.m_editing = editing;
        }

        private void AddModules_Load(object sender, EventArgs e)
        {
            // if editing the module, find out if the levels <classvalues> on all selected 
            // traceproviders are the same. If they are the same, set the modules GUI 
            // class control value and the level control value. Otherwise, let classvalue
            // be 0xF and level be 1.

            if (m_editing)
            {
                this.Text = Localizer.Load("CDF_DIALOG_BOX_", "$EDIT_MODULE_TITLE");
                // Rows cannot be selected in edit mode, and the grey back colour sets the list
                // apart from add mode.
                this.checkedListBoxProviders.SelectionMode = SelectionMode.None;
                this.checkedListBoxProviders.BackColor = SystemColors.Control;
                int testClass = 0;
                int testLevel = 0;
                bool sameClass = true;
                bool sameLevel = true;
                // The first provider seeds the comparison values, and each later one clears
                // sameClass or sameLevel on a mismatch. Example: flags 0x3, 0x3, 0x7 with equal
                // levels take the shared level but leave m_classValue at the default 0x0F.
                bool init = true;
                foreach (DictionaryEntry tempProvider in m_settings.TraceProviders)
                {
                    TraceSettings.TraceProvider providerValue = tempProvider.Value as TraceSettings.TraceProvider;
                    if (init)
                    {
                        init = false;
                        testClass = providerValue.m_flags;
                        testLevel = providerValue.m_level;
                    }
                    else
                    {
                        if (testClass != providerValue.m_flags)
                        {
                            sameClass = false;
                        }
                        if (testLevel != providerValue.m_level)
                        {
                            sameLevel = false;
                        }
                    }
                }
                // both same, or at least one different
                if (sameClass)
                {
                    this.m_classValue = testClass;
                }
                if (sameLevel)
                {
                    this.m_levelValue = testLevel;
                }
            }
            // populate the checkboxlist with all traceproviders from traceable components if adding.
            // when editing, only selected traceproviders will be displayed
            PopulateList();

            //add items to the level drop down list
            this.comboBoxLevel.Items.Clear();
            this.comboBoxLevel.Items.AddRange(m_levelStrings);

            // Passing the form as sender skips reading the still-empty advanced text boxes, so the
            // seeded values reach the controls unchanged.
            ComboControls_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Fills the list with provider names; buttonOK_Click looks each name back up through
        /// FindProvider, so the item text must stay the provider name.
        /// </summary>
        private void PopulateList()
        {        
            this.checkedListBoxProviders.BeginUpdate();
           
            this.checkedListBoxProviders.Items.Clear();
            // Sorting is off while items are appended and switched on at the end, sorting the full
            // list inside BeginUpdate/EndUpdate.
            this.checkedListBoxProviders.Sorted = false;
            foreach (DictionaryEntry tempProvider in m_settings.TraceProviders)
            {
                TraceSettings.TraceProvider s_tempProvider = tempProvider.Value as TraceSettings.TraceProvider;
                if (!m_editing)
                {
                    if (s_tempProvider.m_flags == 0)  //only enable new hooking if discipline on it is turned off
                    {
                        checkedListBoxProviders.Items.Add(s_tempProvider.m_name, CheckState.Unchecked);
                    }
                }
                else
                    checkedListBoxProviders.Items.Add(s_tempProvider.m_name, CheckState.Checked);
            }

            this.checkedListBoxProviders.Sorted = true;
            this.checkedListBoxProviders.EndUpdate();
        }

		#region public method

		/// <summary>
		/// Reads the advanced text boxes back into the fields when switching to Basic. Class text
		/// is hex with the 0x prefix added here, so "1F" becomes 0x1F = 31; level text is decimal.
		/// A parse failure is swallowed and the earlier values stay; because class is parsed first,
		/// a bad level still leaves a good class applied.
		/// </summary>
		private void UpdateBasicControlsWithAdvancedValues()
		{
			try
			{
				m_classValue = Convert.ToInt32("0x" + textBoxClassValue.Text, 16);
				m_levelValue = Convert.ToInt32(textBoxLevel.Text);
			}
			catch (Exception)
			{
			}
		}
		#endregion

		#region event handler
        /// <summary>
        /// Pushes m_classValue and m_levelValue into the controls of both panels. The
        /// fromControlToData direction does nothing, since the event handlers already write the
        /// fields directly.
        /// </summary>
        private void UpdateData(bool fromControlToData)
        {
            if (fromControlToData)
                return;

            m_isUpdating = true;

            checkBoxError.Checked = ((m_classValue & 0x01) != 0);
            checkBoxInformation.Checked = ((m_classValue & 0x02) != 0);
            checkBoxConfiguration.Checked = ((m_classValue & 0x04) != 0);
            checkBoxEntryExit.Checked = ((m_classValue & 0x08) != 0);

            // The label shows the 0x form, the text box only the hex digits its Validating handler
            // expects: 0x0F gives "0xF" and "F".
            labelClassValue.Text = "0x" + m_classValue.ToString("X");
            textBoxClassValue.Text = m_classValue.ToString("X");

            //update level
            this.comboBoxLevel.Items.Clear();
            // The items are rebuilt on each call, so a custom entry from an earlier call does not
            // pile up.
            this.comboBoxLevel.Items.AddRange(m_levelStrings);
            switch (m_levelValue)
            {
                case 0x00: comboBoxLevel.Text = m_levelStrings[0]; break;
                case 0x01: comboBoxLevel.Text = m_levelStrings[1]; break;
                case 0x04: comboBoxLevel.Text = m_levelStrings[2]; break;
                case 0x10: comboBoxLevel.Text = m_levelStrings[3]; break;
                // Any other level, e.g. 2, becomes a fifth, formatted entry at index 4 and is
                // recorded in m_currentCustomLevel, so choosing that entry restores 2.
                default:
                    {
                        String customizedLevel = Localizer.Load("CDF_DIALOG_BOX_", "$TRACELEVEL_CUSTOMIZED");
                        customizedLevel = string.Format(customizedLevel, m_levelValue);
                        m_currentCustomLevel = m_levelValue;
                        comboBoxLevel.Items.Add(customizedLevel);
                        comboBoxLevel.Text = customizedLevel;
                    } break;
            }
            textBoxLevel.Text = m_levelValue.ToString();

            this.m_isUpdating = false;
        }

        /// <summary>
        /// Index 1 shows the advanced panel, anything else the basic one. Only a real change of
        /// this combo box (sender is the combo) reads the text boxes before the basic panel is
        /// shown; the call from AddModules_Load passes the form instead. UpdateData then refreshes
        /// both panels either way.
        /// </summary>
        private void ComboControls_SelectedIndexChanged(object sender, EventArgs e)
        {
            //get the index of the combobox
            int index = ComboControls.SelectedIndex;
            //switch
            switch (index)
            {
                case 1:
                    {
                        this.BasicPanel.Hide();
                        this.AdvancedPanel.Show();
                        break;
                    }
                default: //Basic
                    {
                        this.AdvancedPanel.Hide();
                        this.BasicPanel.Show();
                        if (sender.Equals(this.ComboControls))
                        {
                            UpdateBasicControlsWithAdvancedValues();  
                        }
                        break;
                    }
            }

            UpdateData(false);
        }

		/// <summary>
		/// Each of the four check box handlers sets or clears its own bit and refreshes the label;
		/// the advanced text box catches up on the next UpdateData. They do nothing while
		/// UpdateData is writing the boxes.
		/// </summary>
		private void checkBoxError_CheckedChanged(object sender, EventArgs e)
		{
			if(!m_isUpdating)
			{
				if(checkBoxError.Checked == true)
				{
					m_classValue |= 0x01;
				}
				else
				{
					m_classValue &= ~0x01;
				}
				labelClassValue.Text = "0x" + m_classValue.ToString("X");
			}
		}

        private void checkBoxInformation_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!m_isUpdating)
            {
                if (checkBoxInformation.Checked == true)
                {
                    m_classValue |= 0x02;
                }
                else
                {
                    m_classValue &= ~0x02;
                }
                labelClassValue.Text = "0x" + m_classValue.ToString("X");
            }
        }

		private void checkBoxConfiguration_CheckedChanged(object sender, EventArgs e)
		{
			if(!m_isUpdating)
			{
				if(checkBoxConfiguration.Checked == true)
				{
					m_classValue |= 0x04;
				}
				else
				{
					m_classValue &= ~0x04;
				}
				labelClassValue.Text = "0x" + m_classValue.ToString("X");
			}
		}
        private void checkBoxEntryExit_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_isUpdating)
            {
                if (checkBoxEntryExit.Checked == true)
                {
                    m_classValue |= 0x08;
                }
                else
                {
                    m_classValue &= ~0x08;
                }
                labelClassValue.Text = "0x" + m_classValue.ToString("X");
            }
        }

        /// <summary>
        /// Parses the typed hex digits, which the control forces to upper case. An invalid entry
        /// shows a warning and cancels validation so focus stays in the box. No range is applied to
        /// the class value.
        /// </summary>
        private void textBoxClassValue_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                m_classValue = Convert.ToInt32("0x" + textBoxClassValue.Text, 16);
            }
            catch (Exception)
            {
                CtxMsgBox.ShowWarning(this, "CDF_DIALOG_BOX_", "$WRONG_CLASS_VALUE");
                //  cancel keyboard input if invalid hex value is typed in
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Accepts a decimal level from 0 to 0x10 inclusive; for example, 17 or "abc" raises the
        /// warning and keeps focus. The parsed value is also recorded as the custom level, so index
        /// 4 matches it.
        /// </summary>
        private void textBoxLevel_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                m_levelValue = m_currentCustomLevel = Convert.ToInt32(textBoxLevel.Text);
                if (m_levelValue < 0 || m_levelValue > 0x10)
                    throw new Exception("Level value is not in the allowed range");
            }
            catch (Exception)
            {
                CtxMsgBox.ShowWarning(this, "CDF_DIALOG_BOX_", "$WRONG_LEVEL_VALUE");
                //cancel keyboard input if an invalid level value is typed in
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Maps the drop-down index back to a level in the order of m_levelStrings. Index 4, the
        /// custom entry, takes m_currentCustomLevel; any other index, such as -1 with nothing
        /// selected, leaves the level unchanged.
        /// </summary>
        private void comboBoxLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            //get the index of the combobox
            int index = comboBoxLevel.SelectedIndex;
            switch (index)
            {
                case 0: m_levelValue = 0x00; break;
                case 1: m_levelValue = 0x01; break;
                case 2: m_levelValue = 0x04; break;
                case 3: m_levelValue = 0x10; break;
                case 4: m_levelValue = m_currentCustomLevel; break;
            }
        }

        /// <summary>
        /// Runs before the form closes with the DialogResult.OK set on this button in the designer.
        /// Adding applies to the checked names only, editing to every listed name; each provider
        /// found by name gets the same class mask and level. With nothing checked, no provider
        /// changes.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            ICollection allProviders = null;
            // if adding, iterate over checked providers in the panel's trace provider checkedlistbox, otherwise iterate all items
            if (!m_editing)
            {
                allProviders = this.checkedListBoxProviders.CheckedItems;
            }
            else
            {
                allProviders = this.checkedListBoxProviders.Items;
            }
            foreach (Object checkedItem in allProviders)
            {
                string checkedName = checkedItem as string;
                //grab the provider definition for this provider name
                TraceSettings.TraceProvider checkedProvider = m_settings.FindProvider(checkedName);

                checkedProvider.m_flags = m_classValue;
                checkedProvider.m_level = m_levelValue;
            }
        }
        #endregion

        /// <summary>
        /// F1 opens the framework help with no topic passed.
        /// </summary>
        private void AddModules_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            CdfExtension.Framework.ShowHelp(null);
        }

        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddModules));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelModules = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ComboControls = new System.Windows.Forms.ComboBox();
            this.BasicPanel = new System.Windows.Forms.Panel();
            this.comboBoxLevel = new System.Windows.Forms.ComboBox();
            this.checkBoxConfiguration = new System.Windows.Forms.CheckBox();
            this.checkBoxEntryExit = new System.Windows.Forms.CheckBox();
            this.checkBoxInformation = new System.Windows.Forms.CheckBox();
            this.checkBoxError = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelClassValue = new System.Windows.Forms.Label();
            this.AdvancedPanel = new System.Windows.Forms.Panel();
            this.textBoxLevel = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxClassValue = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.checkedListBoxProviders = new System.Windows.Forms.CheckedListBox();
            this.label7 = new System.Windows.Forms.Label();
            this.BasicPanel.SuspendLayout();
            this.AdvancedPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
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
            // labelModules
            // 
            resources.ApplyResources(this.labelModules, "labelModules");
            this.labelModules.Name = "labelModules";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // ComboControls
            // 
            this.ComboControls.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ComboControls, "ComboControls");
            this.ComboControls.Items.AddRange(new object[] {
            resources.GetString("ComboControls.Items"),
            resources.GetString("ComboControls.Items1")});
            this.ComboControls.Name = "ComboControls";
            // 
            // BasicPanel
            // 
            this.BasicPanel.Controls.Add(this.comboBoxLevel);
            this.BasicPanel.Controls.Add(this.checkBoxConfiguration);
            this.BasicPanel.Controls.Add(this.checkBoxEntryExit);
            this.BasicPanel.Controls.Add(this.checkBoxInformation);
            this.BasicPanel.Controls.Add(this.checkBoxError);
            this.BasicPanel.Controls.Add(this.label8);
            this.BasicPanel.Controls.Add(this.label4);
            this.BasicPanel.Controls.Add(this.labelClassValue);
            resources.ApplyResources(this.BasicPanel, "BasicPanel");
            this.BasicPanel.Name = "BasicPanel";
            // 
            // comboBoxLevel
            // 
            this.comboBoxLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxLevel, "comboBoxLevel");
            this.comboBoxLevel.Name = "comboBoxLevel";
            this.comboBoxLevel.SelectedIndexChanged += new System.EventHandler(this.comboBoxLevel_SelectedIndexChanged);
            // 
            // checkBoxConfiguration
            // 
            resources.ApplyResources(this.checkBoxConfiguration, "checkBoxConfiguration");
            this.checkBoxConfiguration.Name = "checkBoxConfiguration";
            this.checkBoxConfiguration.CheckedChanged += new System.EventHandler(this.checkBoxConfiguration_CheckedChanged);
            // 
            // checkBoxEntryExit
            // 
            resources.ApplyResources(this.checkBoxEntryExit, "checkBoxEntryExit");
            this.checkBoxEntryExit.Name = "checkBoxEntryExit";
            this.checkBoxEntryExit.CheckedChanged += new System.EventHandler(this.checkBoxEntryExit_CheckedChanged);
            // 
            // checkBoxInformation
            // 
            resources.ApplyResources(this.checkBoxInformation, "checkBoxInformation");
            this.checkBoxInformation.Name = "checkBoxInformation";
            this.checkBoxInformation.CheckedChanged += new System.EventHandler(this.checkBoxInformation_CheckedChanged);
            // 
            // checkBoxError
            // 
            this.checkBoxError.Checked = true;
            this.checkBoxError.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.checkBoxError, "checkBoxError");
            this.checkBoxError.Name = "checkBoxError";
            this.checkBoxError.CheckedChanged += new System.EventHandler(this.checkBoxError_CheckedChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // labelClassValue
            // 
            resources.ApplyResources(this.labelClassValue, "labelClassValue");
            this.labelClassValue.Name = "labelClassValue";
            // 
            // AdvancedPanel
            // 
            this.AdvancedPanel.Controls.Add(this.textBoxLevel);
            this.AdvancedPanel.Controls.Add(this.label5);
            this.AdvancedPanel.Controls.Add(this.textBoxClassValue);
            this.AdvancedPanel.Controls.Add(this.label1);
            this.AdvancedPanel.Controls.Add(this.label6);
            resources.ApplyResources(this.AdvancedPanel, "AdvancedPanel");
            this.AdvancedPanel.Name = "AdvancedPanel";
            // 
            // textBoxLevel
            // 
            resources.ApplyResources(this.textBoxLevel, "textBoxLevel");
            this.textBoxLevel.Name = "textBoxLevel";
            this.textBoxLevel.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxLevel_Validating);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // textBoxClassValue
            // 
            this.textBoxClassValue.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.textBoxClassValue, "textBoxClassValue");
            this.textBoxClassValue.Name = "textBoxClassValue";
            this.textBoxClassValue.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxClassValue_Validating);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // checkedListBoxProviders
            // 
            this.checkedListBoxProviders.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxProviders, "checkedListBoxProviders");
            this.checkedListBoxProviders.Name = "checkedListBoxProviders";
            this.checkedListBoxProviders.Sorted = true;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // AddModules
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.label7);
            this.Controls.Add(this.checkedListBoxProviders);
            this.Controls.Add(this.labelModules);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ComboControls);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.BasicPanel);
            this.Controls.Add(this.AdvancedPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddModules";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.AddModules_HelpRequested);
            this.Load += new System.EventHandler(this.AddModules_Load);
            this.BasicPanel.ResumeLayout(false);
            this.AdvancedPanel.ResumeLayout(false);
            this.AdvancedPanel.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

    }
}
