/*
 * A modal dialog that builds a collection of hotfix configurations from one of three sources,
 * chosen by radio buttons: a configuration file, a server, or one entry typed in by hand.
 * Initialize fills the server, hotfix name, product, platform and language lists from the hotfix
 * library; nothing else fills them, so they stay empty unless it is called. OnLoad empties the
 * collection each time the form loads. The OK handler checks the chosen source, then either
 * replaces the collection with what was read or adds one custom entry, and closes with
 * DialogResult.OK so the caller can read HotfixConfigurations.
 */
namespace Obrotro.CMI.HotfixExtension.Dialogs
{
    #region Using Directives
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Collections.Specialized;

    using Obrotro.WinFormsControls.Forms;

    using Obrotro.CMI.HotfixInterface.Data;
    using Obrotro.CMI.HotfixExtension.Localisation;
    using Obrotro.CMI.HotfixExtension.HotfixLibraryWorker;

    #endregion Using Directives

    /// <summary>
    /// Summary description for CompareAddHotfix.
    /// </summary>
    public class CompareAddHotfix : System.Windows.Forms.Form
    {
        #region Windows Controls

        private System.Windows.Forms.RadioButton m_rdoConfigFile;
        private System.Windows.Forms.Button m_bttnOK;
        private System.Windows.Forms.Button m_bttnCancel;
        private System.Windows.Forms.Label m_labelHotfixName;
        private System.Windows.Forms.ComboBox m_cmboCustomHotfixName;
        private System.Windows.Forms.RadioButton m_rdoServerHotfixes;
        private System.Windows.Forms.RadioButton m_rdoCustom;
        private System.Windows.Forms.TextBox m_txtbxConfigFilePath;
        private System.Windows.Forms.Button m_bttnConfigBrowse;
        private System.Windows.Forms.OpenFileDialog m_openFileDialog;
        private System.Windows.Forms.ComboBox m_cmboServers;
        private System.Windows.Forms.ComboBox m_cmboCustomProductName;
        private System.Windows.Forms.Label m_labelProductName;
        private System.Windows.Forms.ComboBox m_cmboCustomLanguage;
        private System.Windows.Forms.Label m_labelLanguage;
        private System.Windows.Forms.ComboBox m_cmboOSPlatform;
        private System.Windows.Forms.Label m_labelOSPlatform;
        private TLabel m_tLabelDescription;
        private System.Windows.Forms.Label m_labelServers;
        private System.Windows.Forms.Label m_labelConfigFilePath;

        #endregion Windows Controls

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// The dialog's result. OnLoad empties it, the file and server paths replace it through the
        /// setter, and the custom path appends one entry to it.
        /// </summary>
        private CollectionOfHotfixConfiguration m_hotfixConfigs = new CollectionOfHotfixConfiguration();

        #region Constructors

        public CompareAddHotfix()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // the browse button
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { m_bttnConfigBrowse });

            // the radio buttons
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { m_rdoConfigFile, m_rdoServerHotfixes, m_rdoCustom });

            // the OK and Cancel buttons less the browse and radio buttons
            ButtonHandler.CreateButtonGroup(new ButtonBase[] { m_bttnOK, m_bttnCancel });

        }
        #endregion

        /// <summary>
        /// Collects the distinct values seen across the library's hotfixes and products. Each
        /// dictionary is used as a set: key and value are the same, and a value is stored only the
        /// first time its key appears.
        /// </summary>
        public void Initialize()
        {
            string[] allServersFound = HotfixExtension.Extension.HotfixLibrary.GetAllServers();
            // Only the server list is checked for null; the hotfix and product collections are
            // enumerated directly.
            if(allServersFound != null)
            {
                m_cmboServers.Items.AddRange(allServersFound); 
            }

            // Load comboboxes	
            CollectionOfHotfix hotfixes = HotfixExtension.Extension.HotfixLibrary.GetAllHotfixes();
            // StringDictionary keys are case-insensitive, so "Office" followed by "office" gives
            // one entry, with the spelling seen first ("Office") as the stored value.
            StringDictionary productsFound = new StringDictionary();
            StringDictionary hotfixesFound = new StringDictionary();
            StringDictionary osPlatformFound = new StringDictionary();
            // Languages go into a HybridDictionary because the values are CultureInfo objects
            // rather than strings; keys match through CultureInfo equality.
            HybridDictionary languagesFound = new HybridDictionary();
            foreach(Hotfix hotfix in hotfixes)
            {
                if(hotfixesFound[hotfix.Name] == null)      hotfixesFound[hotfix.Name] = hotfix.Name;
                if(productsFound[hotfix.TargetProduct.Name] == null)    productsFound[hotfix.TargetProduct.Name] = hotfix.TargetProduct.Name;
                if(osPlatformFound[hotfix.OSPlatform] == null)  osPlatformFound[hotfix.OSPlatform] = hotfix.OSPlatform;
                if(languagesFound[hotfix.Language] == null)     languagesFound[hotfix.Language] = hotfix.Language;
            }
        
            // Products are also taken from the product list, so a product that has no hotfix still
            // appears in the product combo.
            CollectionOfProduct products = HotfixExtension.Extension.HotfixLibrary.GetAllProducts();
            foreach(Product product in products)
            {
                if(productsFound[product.Name] == null) 	productsFound[product.Name] = product.Name;
            }

            // Each list is added only when it is non-empty. Items appear in the dictionary's
            // enumeration order, which is not sorted.
            if(hotfixesFound.Values.Count > 0)
            {
                string[] hotfixNames = new string[hotfixesFound.Values.Count];
                hotfixesFound.Values.CopyTo(hotfixNames, 0);
                m_cmboCustomHotfixName.Items.AddRange(hotfixNames); 
            }

            if(productsFound.Values.Count > 0)
            {
                string[] productNames = new string[productsFound.Values.Count];
                productsFound.Values.CopyTo(productNames, 0);
                m_cmboCustomProductName.Items.AddRange(productNames); 
            }

            if(osPlatformFound.Values.Count > 0)
            {
                string[] platformNames = new string[osPlatformFound.Values.Count];
                osPlatformFound.Values.CopyTo(platformNames, 0);
                m_cmboOSPlatform.Items.AddRange(platformNames); 
            }

            if(languagesFound.Values.Count > 0)
            {
                // The combo box shows each CultureInfo through ToString, which gives its culture
                // name (for example "en-US"). The OK handler reads that text back and parses it
                // with CreateSpecificCulture.
                CultureInfo[] allLanguages = new CultureInfo[languagesFound.Values.Count];
                languagesFound.Values.CopyTo(allLanguages, 0);
                m_cmboCustomLanguage.Items.AddRange(allLanguages); 
            }
        }

        #region Form Events

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose (disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompareAddHotfix));
            this.m_bttnOK = new System.Windows.Forms.Button();
            this.m_bttnCancel = new System.Windows.Forms.Button();
            this.m_labelHotfixName = new System.Windows.Forms.Label();
            this.m_cmboCustomHotfixName = new System.Windows.Forms.ComboBox();
            this.m_rdoConfigFile = new System.Windows.Forms.RadioButton();
            this.m_rdoServerHotfixes = new System.Windows.Forms.RadioButton();
            this.m_rdoCustom = new System.Windows.Forms.RadioButton();
            this.m_txtbxConfigFilePath = new System.Windows.Forms.TextBox();
            this.m_bttnConfigBrowse = new System.Windows.Forms.Button();
            this.m_openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.m_cmboServers = new System.Windows.Forms.ComboBox();
            this.m_cmboCustomProductName = new System.Windows.Forms.ComboBox();
            this.m_labelProductName = new System.Windows.Forms.Label();
            this.m_cmboCustomLanguage = new System.Windows.Forms.ComboBox();
            this.m_labelLanguage = new System.Windows.Forms.Label();
            this.m_cmboOSPlatform = new System.Windows.Forms.ComboBox();
            this.m_labelOSPlatform = new System.Windows.Forms.Label();
            this.m_tLabelDescription = new Obrotro.WinFormsControls.Forms.TLabel();
            this.m_labelServers = new System.Windows.Forms.Label();
            this.m_labelConfigFilePath = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_bttnOK
            // 
            resources.ApplyResources(this.m_bttnOK, "m_bttnOK");
            this.m_bttnOK.Name = "m_bttnOK";
            this.m_bttnOK.Click += new System.EventHandler(this.m_bttnOK_Click);
            // 
            // m_bttnCancel
            // 
            this.m_bttnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_bttnCancel, "m_bttnCancel");
            this.m_bttnCancel.Name = "m_bttnCancel";
            // 
            // m_labelHotfixName
            // 
            resources.ApplyResources(this.m_labelHotfixName, "m_labelHotfixName");
            this.m_labelHotfixName.Name = "m_labelHotfixName";
            // 
            // m_cmboCustomHotfixName
            // 
            resources.ApplyResources(this.m_cmboCustomHotfixName, "m_cmboCustomHotfixName");
            this.m_cmboCustomHotfixName.Name = "m_cmboCustomHotfixName";
            // 
            // m_rdoConfigFile
            // 
            resources.ApplyResources(this.m_rdoConfigFile, "m_rdoConfigFile");
            this.m_rdoConfigFile.Checked = true;
            this.m_rdoConfigFile.Name = "m_rdoConfigFile";
            this.m_rdoConfigFile.TabStop = true;
            this.m_rdoConfigFile.CheckedChanged += new System.EventHandler(this.m_rdoConfigFile_CheckedChanged);
            // 
            // m_rdoServerHotfixes
            // 
            resources.ApplyResources(this.m_rdoServerHotfixes, "m_rdoServerHotfixes");
            this.m_rdoServerHotfixes.Name = "m_rdoServerHotfixes";
            this.m_rdoServerHotfixes.CheckedChanged += new System.EventHandler(this.m_rdoServerHotfixes_CheckedChanged);
            // 
            // m_rdoCustom
            // 
            resources.ApplyResources(this.m_rdoCustom, "m_rdoCustom");
            this.m_rdoCustom.Name = "m_rdoCustom";
            this.m_rdoCustom.CheckedChanged += new System.EventHandler(this.m_rdoCustom_CheckedChanged);
            // 
            // m_txtbxConfigFilePath
            // 
            resources.ApplyResources(this.m_txtbxConfigFilePath, "m_txtbxConfigFilePath");
            this.m_txtbxConfigFilePath.Name = "m_txtbxConfigFilePath";
            // 
            // m_bttnConfigBrowse
            // 
            resources.ApplyResources(this.m_bttnConfigBrowse, "m_bttnConfigBrowse");
            this.m_bttnConfigBrowse.Name = "m_bttnConfigBrowse";
            this.m_bttnConfigBrowse.Click += new System.EventHandler(this.m_bttnConfigBrowse_Click);
            // 
            // m_openFileDialog
            // 
            this.m_openFileDialog.DefaultExt = "xml";
            resources.ApplyResources(this.m_openFileDialog, "m_openFileDialog");
            // 
            // m_cmboServers
            // 
            resources.ApplyResources(this.m_cmboServers, "m_cmboServers");
            this.m_cmboServers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmboServers.Name = "m_cmboServers";
            // 
            // m_cmboCustomProductName
            // 
            resources.ApplyResources(this.m_cmboCustomProductName, "m_cmboCustomProductName");
            this.m_cmboCustomProductName.DropDownWidth = 400;
            this.m_cmboCustomProductName.Name = "m_cmboCustomProductName";
            // 
            // m_labelProductName
            // 
            resources.ApplyResources(this.m_labelProductName, "m_labelProductName");
            this.m_labelProductName.Name = "m_labelProductName";
            // 
            // m_cmboCustomLanguage
            // 
            resources.ApplyResources(this.m_cmboCustomLanguage, "m_cmboCustomLanguage");
            this.m_cmboCustomLanguage.Name = "m_cmboCustomLanguage";
            // 
            // m_labelLanguage
            // 
            resources.ApplyResources(this.m_labelLanguage, "m_labelLanguage");
            this.m_labelLanguage.Name = "m_labelLanguage";
            // 
            // m_cmboOSPlatform
            // 
            resources.ApplyResources(this.m_cmboOSPlatform, "m_cmboOSPlatform");
            this.m_cmboOSPlatform.Name = "m_cmboOSPlatform";
            // 
            // m_labelOSPlatform
            // 
            resources.ApplyResources(this.m_labelOSPlatform, "m_labelOSPlatform");
            this.m_labelOSPlatform.Name = "m_labelOSPlatform";
            // 
            // m_tLabelDescription
            // 
            this.m_tLabelDescription.AccessibleName = null;
            this.m_tLabelDescription.BackColor = System.Drawing.SystemColors.Control;
            this.m_tLabelDescription.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.m_tLabelDescription, "m_tLabelDescription");
            this.m_tLabelDescription.MultiLine = true;
            this.m_tLabelDescription.Name = "m_tLabelDescription";
            this.m_tLabelDescription.TruncatedToolTipText = null;
            this.m_tLabelDescription.UnTruncatedToolTipText = null;
            // 
            // m_labelServers
            // 
            resources.ApplyResources(this.m_labelServers, "m_labelServers");
            this.m_labelServers.Name = "m_labelServers";
            // 
            // m_labelConfigFilePath
            // 
            resources.ApplyResources(this.m_labelConfigFilePath, "m_labelConfigFilePath");
            this.m_labelConfigFilePath.Name = "m_labelConfigFilePath";
            // 
            // CompareAddHotfix
            // 
            this.AcceptButton = this.m_bttnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_bttnCancel;
            this.Controls.Add(this.m_tLabelDescription);
            this.Controls.Add(this.m_cmboOSPlatform);
            this.Controls.Add(this.m_labelOSPlatform);
            this.Controls.Add(this.m_cmboCustomLanguage);
            this.Controls.Add(this.m_labelLanguage);
            this.Controls.Add(this.m_cmboCustomProductName);
            this.Controls.Add(this.m_labelProductName);
            this.Controls.Add(this.m_cmboServers);
            this.Controls.Add(this.m_bttnConfigBrowse);
            this.Controls.Add(this.m_txtbxConfigFilePath);
            this.Controls.Add(this.m_rdoCustom);
            this.Controls.Add(this.m_rdoServerHotfixes);
            this.Controls.Add(this.m_rdoConfigFile);
            this.Controls.Add(this.m_cmboCustomHotfixName);
            this.Controls.Add(this.m_labelHotfixName);
            this.Controls.Add(this.m_bttnCancel);
            this.Controls.Add(this.m_bttnOK);
            this.Controls.Add(this.m_labelServers);
            this.Controls.Add(this.m_labelConfigFilePath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CompareAddHotfix";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.CompareAddHotfix_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Clear acts on the current collection object. A collection handed in through the setter
        /// before the form is shown is therefore emptied too.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad (e);
            m_hotfixConfigs.Clear();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The setter replaces the reference instead of copying items. The OK handler relies on
        /// this to swap in a collection read from a file or a server.
        /// </summary>
        public CollectionOfHotfixConfiguration HotfixConfigurations
        {
            get
            {
                return this.m_hotfixConfigs;
            }
            set
            {
                this.m_hotfixConfigs = value;
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs one of three branches, depending on which radio button is checked. Every failed
        /// check shows a warning and returns, which leaves the dialog open and DialogResult unset.
        /// </summary>
        private void m_bttnOK_Click(object sender, System.EventArgs e)
        {
            if(this.m_rdoServerHotfixes.Checked)
            {
                // The server combo is a DropDownList, so its Text is empty until an item is
                // selected.
                if(this.m_cmboServers.Text.Length == 0)
                {
                    // Load error title and text for error message.
                    string errorTitle = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
                    string errorMsgToDisplay = LocalisedString.Load("Hotfix_Global_", "$ErrorNoServerSelected");
                    CtxMessageBox.Show(errorMsgToDisplay, errorTitle, CtxButton.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Read from the selected server and set the hotfix configurations to the m_hotfixConfigs.
                CollectionOfHotfixConfiguration hotfixes = HotfixConfiguration.GetHotfixConfiguration(this.m_cmboServers.Text);
                // Only null counts as a read failure; an empty collection from the server is
                // accepted and closes the dialog.
                if(hotfixes == null)
                {
                    // Load error title and text for error message.
                    string errorTitle = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
                    string errorMsgToDisplay = LocalisedString.Load("Hotfix_Global_", "$ErrorHotfixConfigurationFromServer");
                    CtxMessageBox.Show(errorMsgToDisplay, errorTitle, CtxButton.OK, MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    this.HotfixConfigurations = hotfixes;
                }
            }
            else if(this.m_rdoConfigFile.Checked)
            {
                // The path is trimmed so that a path of only spaces counts as empty. An empty path
                // and a missing file show the same message.
                string filePath = this.m_txtbxConfigFilePath.Text.Trim();
                if(filePath.Length == 0)
                {
                    // Load error title and text for error message.
                    string errorTitle = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
                    string errorMsgToDisplay = LocalisedString.Load("Hotfix_Global_", "$ErrorConfigFileNotFound");
                    CtxMessageBox.Show(errorMsgToDisplay, errorTitle, CtxButton.OK, MessageBoxIcon.Warning);
                    return;
                }
                
                // File.Exists also returns false for a directory or a path that cannot be
                // accessed. Those cases get the not-found message as well.
                if(!File.Exists(filePath))
                {
                    // Load error title and text for error message.
                    string errorTitle = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
                    string errorMsgToDisplay = LocalisedString.Load("Hotfix_Global_", "$ErrorConfigFileNotFound");
                    CtxMessageBox.Show(errorMsgToDisplay, errorTitle, CtxButton.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Read from file and set the hotfix configurations to the m_hotfixConfigs.
                CollectionOfHotfixConfiguration hotfixes = HotfixConfiguration.GetHotfixConfigurationFromFile(filePath);
                if(hotfixes == null)
                {
                    // Load error title and text for error message.
                    string errorTitle = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
                    string errorMsgToDisplay = LocalisedString.Load("Hotfix_Global_", "$ErrorHotfixConfigurationFromFile");
                    CtxMessageBox.Show(errorMsgToDisplay, errorTitle, CtxButton.OK, MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    this.HotfixConfigurations = hotfixes;
                }
            }
            else
            {
                // custom
                string hotfixName = this.m_cmboCustomHotfixName.Text.Trim();
                // The custom entry uses the text typed or picked in the four combos. Only name,
                // product and platform are required to be non-empty here.
                string productName = this.m_cmboCustomProductName.Text.Trim();
                string osPlatform = this.m_cmboOSPlatform.Text.Trim();
                string language = this.m_cmboCustomLanguage.Text.Trim();

                if(hotfixName.Length == 0 || productName.Length == 0 || osPlatform.Length == 0)
                {
                    // Load error title and text for error message.
                    string errorTitle = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
                    string errorMsgToDisplay = LocalisedString.Load("Hotfix_Global_", "$ErrorCustomConfigurationMissing");
                    CtxMessageBox.Show(errorMsgToDisplay, errorTitle, CtxButton.OK, MessageBoxIcon.Warning);
                    return;
                }
                
                // CreateSpecificCulture turns a neutral name into a specific culture, for example
                // "en" becomes en-US. An unknown name throws; the exception is caught and the
                // language is marked invalid.
                CultureInfo cultStrCulture = null;
                bool languageIsValid = true;
                try
                {
                    cultStrCulture = CultureInfo.CreateSpecificCulture(language);
                }
                catch
                {
                    languageIsValid = false;
                }
                
                if(cultStrCulture == null || !languageIsValid)
                {
                    // Load error title and text for error message.
                    string errorTitle = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
                    string errorMsgToDisplay = LocalisedString.Load("Hotfix_Global_", "$ErrorInvalidLanguage");
                    CtxMessageBox.Show(errorMsgToDisplay, errorTitle, CtxButton.OK, MessageBoxIcon.Warning);
                    return;
                }
                                
                // The 64-bit flag comes from an ordinal, case-sensitive Contains on the name.
                // "Patch_X64" gives true, but "Patch_x64" gives false.
                HotfixConfiguration hotfix = new HotfixConfiguration(hotfixName, productName, osPlatform, hotfixName.Contains("X64"), cultStrCulture);
                // The entry is appended to the current collection. Because OnLoad cleared it, the
                // collection holds just this one entry after a fresh show.
                this.HotfixConfigurations.Add(hotfix);
            }
            
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The chosen path is only copied into the text box. It is checked when OK is pressed.
        /// </summary>
        private void m_bttnConfigBrowse_Click(object sender, System.EventArgs e)
        {
            DialogResult result = this.m_openFileDialog.ShowDialog(this);
            if(DialogResult.OK == result)
            {
                this.m_txtbxConfigFilePath.Text = this.m_openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Each handler runs both when its radio button is checked and when it is unchecked, so it
        /// enables its own controls on one and disables them on the other. In InitializeComponent,
        /// Checked = true is set before the handlers are attached, so the initial enabled states
        /// are not set here.
        /// </summary>
        private void m_rdoConfigFile_CheckedChanged(object sender, System.EventArgs e)
        {
            this.m_txtbxConfigFilePath.Enabled = this.m_rdoConfigFile.Checked;
            this.m_bttnConfigBrowse.Enabled = this.m_rdoConfigFile.Checked;
        }

        private void m_rdoServerHotfixes_CheckedChanged(object sender, System.EventArgs e)
        {
            this.m_cmboServers.Enabled = this.m_rdoServerHotfixes.Checked;
        }

        private void m_rdoCustom_CheckedChanged(object sender, System.EventArgs e)
        {
            this.m_cmboCustomHotfixName.Enabled = this.m_rdoCustom.Checked;
            this.m_cmboCustomProductName.Enabled = this.m_rdoCustom.Checked;
            this.m_cmboOSPlatform.Enabled = this.m_rdoCustom.Checked;
            this.m_cmboCustomLanguage.Enabled = this.m_rdoCustom.Checked;
        }
        #endregion

        #region HelpRequested
        /// <summary>
        /// Shows help with a null argument, whichever control had focus when help was asked for.
        /// </summary>
        private void CompareAddHotfix_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            HotfixExtension.Framework.ShowHelp(null);
        }
        #endregion
    }
}
