/*
 * Lets the user set a content location for an app data model, and is offered only when the model's
 * app types include the App protocol. The combo box's Text is bound to the model's ContentLocation
 * with a not-empty validator. On first activation the drop-down is filled with two scheme prefixes
 * and the model's past addresses. After syncing, PostSyncValidate runs ValidateLocation, which
 * rejects a bare prefix, accepts a valid URI, or asks the user to confirm anything else; an
 * accepted location is then added to the front of the history. The browse button puts a chosen
 * file path through the same check before writing it into the combo.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE;
using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.Validators;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Interfaces;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    public class ContentLocationPage : ValidatingPageBase
    {
        private IContainer components;
        private TLabel locationDescriptionLbl;
        private Label contentAddressLbl;
        private ComboBox contentAddressCombo;
        private Button browseButton;
        /// <summary>
        /// Resource-backed text table, filled in InitializeComponent with the browse dialog title
        /// and the invalid-location message and title.
        /// </summary>
        private StringDictionary strings;

        /// <summary>
        /// Passed to the base constructor as this page's identifier.
        /// </summary>
        public static string Id { get { return "ContentLocation"; } }

        public ContentLocationPage()
            : base(Id)
        {
            InitializeComponent();
        }


        #region implemented abstract members of PageBase

        public override bool CanIncludePage(IDataModel dataModel)
        {
            // The cast throws InvalidCastException if the page is asked about a model of another
            // type.
            AppDataModel cmoDataModel = (AppDataModel)dataModel;

            return cmoDataModel.AppTypes.Contains(Obrotro.CpsSdk.Common.AppProtocolTypes.App);
        }

        #endregion

        #region overridden variables from PageBase

        /// <summary>
        /// Places this page under the basic category page.
        /// </summary>
        public override string DynamicParentId { get { return BasicCategoryPage.Id; } }

        #endregion

        #region overridden methods from BasePage
        protected override Obrotro.CMI.PSE.Core.Classes.Binding.DataSourceBindings CreateBindings()
        {
            DataSourceBindings dsBindings = new DataSourceBindings(typeof(AppDataModel));

            // Ties the model's ContentLocation property to the combo's Text, so whatever the user
            // typed or browsed to is what gets synced.
            IBinding binding = dsBindings.Add("ContentLocation", contentAddressCombo, "Text");
            binding.Validate += StringNotEmptyValidator.Validate;
            binding.SyncFlag = AutoSync.Source | AutoSync.Destination | AutoSync.Control;
            return dsBindings;
        }

        public override void PageActivate(EditorNavigation navigation)
        {
            // The items are built only while the list is empty, so later activations neither
            // repeat the prefixes nor pick up addresses added to the history afterwards.
            if (contentAddressCombo.Items.Count == 0)
            {
                contentAddressCombo.Items.Add("http://");
                contentAddressCombo.Items.Add("file://");

                foreach (string pastContentAddress in AppDataModel.PastContentAddresses)
                    contentAddressCombo.Items.Add(pastContentAddress);
            }

            base.PageActivate(navigation);
        }
        #endregion

        #region overrides from ValidatingPageBase
        protected override Boolean PostSyncValidate()
        {
            string location = contentAddressCombo.Text;

            // A rejected location returns false before anything is recorded and before the base
            // checks run.
            if (!ValidateLocation(location))
                return false;

            //insert in past, if validation was ok
            AppDataModel.PastContentAddresses.Insert(0, location);

            // The address is already in the history when the base check runs, whatever that check
            // returns.
            return base.PostSyncValidate();
        }
        #endregion

        #region event listener

        private void browseButton_Click(object sender, EventArgs e)
        {
            // A single existing file must be picked from the all-files filter; RestoreDirectory
            // puts the working directory back after the dialog closes.
            OpenFileDialog browseDialog = new OpenFileDialog();
            browseDialog.CheckFileExists = true;
            browseDialog.CheckPathExists = true;
            browseDialog.Filter = Services.File.AllFilesFilter;
            browseDialog.FilterIndex = 0;
            browseDialog.Multiselect = false;
            browseDialog.RestoreDirectory = true;
            browseDialog.ShowReadOnly = false;
            browseDialog.Title = strings["BrowseForContentTitle"];
            browseDialog.ValidateNames = false;

            if (browseDialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    // The picked path replaces the combo text only if ValidateLocation accepts it,
                    // so a path the user declines in the confirm prompt leaves the old text in
                    // place.
                    if (ValidateLocation(browseDialog.FileName))
                        contentAddressCombo.Text = browseDialog.FileName;
                }
                catch (ArgumentException exception)
                {
                    // An ArgumentException is logged and does not escape the click handler; the
                    // combo text stays as it was.
                    Services.Exception.DumpException(exception);
                }
            }
        }
        #endregion

        #region private implementation

        private AppDataModel AppDataModel { get { return (AppDataModel)this.DataModel; } }

        private Boolean ValidateLocation(string location)
        {
            if (location.Equals("http://", StringComparison.CurrentCultureIgnoreCase))
                return false;
            else if (location.Equals("file://", StringComparison.CurrentCultureIgnoreCase))
                return false;

            if (Services.Validation.IsValidUri(location))
                return true;

            return Services.Message.ShowConfirm(this,
                strings.Format("InvalidContentLocationText", location),
                strings["InvalidContentLocationTitle"]);
        }

        #endregion

        #region overridden functions

        protected override void FocusFirst()
        {
            // Gives the address combo the initial focus on this page.
            contentAddressCombo.Focus();
        }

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
        #endregion

        #region Windows Forms Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContentLocationPage));
            this.locationDescriptionLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.contentAddressLbl = new System.Windows.Forms.Label();
            this.contentAddressCombo = new System.Windows.Forms.ComboBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // locationDescriptionLbl
            // 
            this.locationDescriptionLbl.AccessibleName = null;
            resources.ApplyResources(this.locationDescriptionLbl, "locationDescriptionLbl");
            this.locationDescriptionLbl.BackColor = System.Drawing.SystemColors.Control;
            this.locationDescriptionLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.locationDescriptionLbl.MultiLine = true;
            this.locationDescriptionLbl.Name = "locationDescriptionLbl";
            this.locationDescriptionLbl.TruncatedToolTipText = null;
            this.locationDescriptionLbl.UnTruncatedToolTipText = null;
            // 
            // contentAddressLbl
            // 
            resources.ApplyResources(this.contentAddressLbl, "contentAddressLbl");
            this.contentAddressLbl.Name = "contentAddressLbl";
            // 
            // contentAddressCombo
            // 
            resources.ApplyResources(this.contentAddressCombo, "contentAddressCombo");
            this.contentAddressCombo.FormattingEnabled = true;
            this.contentAddressCombo.Name = "contentAddressCombo";
            // 
            // browseButton
            // 
            resources.ApplyResources(this.browseButton, "browseButton");
            this.browseButton.Name = "browseButton";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // strings
            // 
            this.strings["BrowseForContentTitle"] = resources.GetString("BrowseForContentTitle");
            this.strings["InvalidContentLocationText"] = resources.GetString("InvalidContentLocationText");
            this.strings["InvalidContentLocationTitle"] = resources.GetString("InvalidContentLocationTitle");
            // 
            // ContentLocationPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.contentAddressCombo);
            this.Controls.Add(this.contentAddressLbl);
            this.Controls.Add(this.locationDescriptionLbl);
            this.Name = "ContentLocationPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
