/*
 * Lets the user choose which file-type associations are redirected. Each extension of an
 * association appears as its own checkable row. Associations already in the model's ConfiguredFtas
 * are listed checked. When "show all available" is on, the model's full association list is loaded
 * and any association not configured under the same Name is added unchecked. Checking a row
 * updates ConfiguredFtas and sets the same check on every other row of that association. The
 * ignoreItemChecked flag keeps the ItemChecked handler and the model's PropertyChanged listener
 * from reacting to changes the page makes itself, and knownFTA maps row text back to associations.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using NetRadePkg;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE;
using Obrotro.CMI.PSE.Core;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.Validators;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.CommonUI.Controls;
using Obrotro.CMI.PSE.Utils;
using System.Collections.ObjectModel;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    public class ContentRedirectionPage : ValidatingPageBase
    {
        #region Fields
        /// <summary>
        /// Enables or disables the select-all and deselect-all buttons according to the list
        /// selection; it is refreshed after each change to the list.
        /// </summary>
        private UIController uiController;
        private DataSourceBindings appCmoBindings;
        /// <summary>
        /// True while the page rebuilds the list or spreads a check across rows. While it is set,
        /// fileTypeList_ItemChecked returns early and AppDataModel_PropertyChanged does nothing.
        /// </summary>
        private Boolean ignoreItemChecked;
        private IContainer components;

        /// <summary>
        /// Stays false until the first PageActivate has run; before that, ItemChecked only marks
        /// the page dirty.
        /// </summary>
        private Boolean m_activated = false;
        /// <summary>
        /// Passed to AppDataModel.PopulateFtaDatas when the full association list is loaded.
        /// </summary>
        private Obrotro.CMI.PSE.Interfaces.IPopupHandler m_popupHandler;
        
        #endregion Fields

        #region Properties

        public static string Id { get { return "ContentRedirection"; } }

        #endregion Properties

        #region Singletons
        /// <summary>
        /// Holds the associations currently shown in the list, in the order they were added. It is
        /// cleared on each repopulation and searched by GetFTAForExtension.
        /// </summary>
        readonly List<FtaData> knownFTA = new List<FtaData>();
	    private System.Windows.Forms.Label fileTypesLbl;
        private System.Windows.Forms.ListView fileTypeList;
        private System.Windows.Forms.ColumnHeader extensionHeader;
        private System.Windows.Forms.ColumnHeader fileTypeHeader;
        private System.Windows.Forms.Button selectAllButton;
        private System.Windows.Forms.Button deselectAllButton;
        private System.Windows.Forms.CheckBox showAllAvailableCB;
        private PictureBox warningIcon;
        private TLabel warningLbl;
        private Panel warningPanel;
        private Panel fileTypePanel;

        #endregion Singletons

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ContentRedirectionPage() : base(Id)
        {
            InitializeComponent();

            // The controls used from here on exist only after InitializeComponent, so it must come
            // first.
            warningIcon.Image = Services.ResIcon.GetCachedImage(IconId.Warning, IconType.Button, IconColorDepth.High);
            ListViewColumnSorter.Attach(fileTypeList);
            // Builds the button rules first, then initializes the controller that applies them.
            CreateUIController();
            uiController.InitializeController();

            m_popupHandler = Obrotro.CMI.PSE.Utils.PopupHandlerFactory.CreateInstance(this, Obrotro.CMI.PSE.Core.ServiceManager.Resources.PSESubsystem.Editor);
        }
        #endregion

        #region implemented abstract members of PageBase
        
        public override bool CanIncludePage(IDataModel dataModel)
        {
            AppDataModel cmoDataModel = (AppDataModel)dataModel;

            // The page needs both the model's content-redirection flag and support for the
            // file-type-association feature on this model.
            return
                cmoDataModel.HasContentRedirectionPage &&
                LicensableFeature.FileTypeAssociation.IsSupportedOn(dataModel);
        }
        #endregion

        #region overridden variables from PageBase
        
        public override string DynamicParentId 
        { 
            get 
            {
                // With the Content protocol the page sits under the advanced streaming category;
                // otherwise it sits under the advanced category.
                if (this.AppDataModel.AppTypes.Contains(Obrotro.CpsSdk.Common.AppProtocolTypes.Content))
                    return AdvancedStreamingCategoryPage.Id;
                else
                    return AdvancedCategoryPage.Id;
            } 
        }
        #endregion

        #region Methods

        private void CreateUIController()
        {
            uiController = new UIController();
            // Each rule links the list's SelectedIndices to a button through a UIController
            // delegate.
            uiController.Add(fileTypeList, "SelectedIndices", UIController.Delegates.ListViewToSelectAllButton).Add(selectAllButton);
            uiController.Add(fileTypeList, "SelectedIndices", UIController.Delegates.ListViewToDeselectAllButton).Add(deselectAllButton);
        }

        #region overridden methods from BasePage
        protected override DataSourceBindings CreateBindings()
        {
            appCmoBindings = new DataSourceBindings(typeof(AppDataModel));

            // Binds the model's ShowAllAvailableFta to the checkbox, so the model value sets the
            // checkbox state and through it what PopulateFileTypeList shows.
            IBinding fileTypesBinding = appCmoBindings.Add("ShowAllAvailableFta", showAllAvailableCB, true, false);
            fileTypesBinding.SyncFlag = AutoSync.Source | AutoSync.Destination | AutoSync.Control;

            // Rebuilds the list when ConfiguredFtas or FtaDatas change on the model outside this
            // page.
            this.AppDataModel.PropertyChanged += AppDataModel_PropertyChanged;

            // The list is filled here because this is the first point where the page's data model
            // is used.
            PopulateFileTypeList();
            uiController.Refresh();
            return appCmoBindings;
        }

        public override void PageActivate(EditorNavigation navigation)
        {
            this.SuspendLayout();
            // With the Content protocol the warning is shown and the file-type panel ends at the
            // warning's top. Otherwise the panel stretches to the warning's bottom and takes its
            // space.
            if (this.AppDataModel.AppTypes.Contains(Obrotro.CpsSdk.Common.AppProtocolTypes.Content))
            {
                this.warningPanel.Visible = true;
                this.fileTypePanel.Height = this.warningPanel.Top;
            }
            else
            {
                this.warningPanel.Visible = false;
                this.fileTypePanel.Height = this.warningPanel.Bottom;
            }
            this.ResumeLayout();

            base.PageActivate(navigation);
            // Set only after the base activation, so ItemChecked events raised before or during
            // activation skip the model update.
            m_activated = true;
        }
        #endregion

        #region overrides from ValidatingPageBase
        protected override Boolean PostSyncValidate()
        {
            // The model's association check decides whether the page passes; on failure the base
            // checks are skipped.
            if (!AppDataModel.ValidateFtaArgs(this, true))
                return false;

            return base.PostSyncValidate(); 
        }
        #endregion

        #region event listener

        private void fileTypeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            uiController.Refresh();
        }

        private void fileTypeList_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Any check change marks the page dirty, including the ones ignored below.
            IsDirty = true;

            if (ignoreItemChecked || !m_activated)
                return;

            // Stops the sibling Checked assignments below, and the later ConfiguredFtas
            // assignment, from re-entering this handler or triggering a rebuild.
            ignoreItemChecked = true;

            ListViewItem checkedListItem = e.Item;
            Boolean checkState = checkedListItem.Checked;
            FtaData checkedFta = GetFTAForExtension(checkedListItem.Text);
            // Works on a copy, so the model gets a complete new read-only collection in a single
            // assignment.
            List<FtaData> configuredFtas = new List<FtaData>(AppDataModel.ConfiguredFtas);

            if (checkState)
            {
                // The Contains check keeps an association from appearing twice when it is already
                // configured.
                if (!configuredFtas.Contains(checkedFta))
                    configuredFtas.Add(checkedFta);
            }
            else
            {
                configuredFtas.Remove(checkedFta);
            }

            // Matches rows by association Name. If one association has rows ".htm" and ".html",
            // checking ".htm" also checks ".html". The add or remove here repeats the one done
            // above for checkedFta, so it ends up in the list once or not at all.
            foreach (ListViewItem listItem in fileTypeList.Items)
            {
                if (listItem != checkedListItem)
                {
                    FtaData fta = GetFTAForExtension(listItem.Text);
                    if (fta.Name == checkedFta.Name)
                    {
                        listItem.Checked = checkState;
                        if (checkState)
                        {
                            if (!configuredFtas.Contains(checkedFta))
                                configuredFtas.Add(checkedFta);
                        }
                        else
                        {
                            configuredFtas.Remove(checkedFta);
                        }
                    }
                }
            }

            // The flag is still set here, so this page's own PropertyChanged listener ignores the
            // change.
            AppDataModel.ConfiguredFtas = new ReadOnlyCollection<FtaData>(configuredFtas);

            uiController.Refresh();

            ignoreItemChecked = false;
        }

        private void selectAllButton_Click(object sender, EventArgs e)
        {
            // Each Checked assignment raises ItemChecked, and that handler updates the model row
            // by row.
            foreach (ListViewItem listItem in fileTypeList.Items)
            {
                listItem.Checked = true;
            }

        }

        private void deselectAllButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem listItem in fileTypeList.Items)
            {
                listItem.Checked = false;
            }
        }

        private void showAllAvailableCB_CheckedChanged(object sender, EventArgs e)
        {

            PopulateFileTypeList();
            uiController.Refresh();
        }
        #endregion

        #region private implementation

        private AppDataModel AppDataModel { get { return (AppDataModel)this.DataModel; } }

        /// <summary>
        /// Rebuilds the list from scratch: first the configured associations as checked rows, then,
        /// if requested, the remaining available ones as unchecked rows.
        /// </summary>
        private void PopulateFileTypeList()
        {
            using (ListViewUpdateHelper helper = ListViewUpdateHelper.CreateInstance(fileTypeList))
            {
                fileTypeList.Items.Clear();
                knownFTA.Clear();

                //avoids reaction on changes
                ignoreItemChecked = true;

                // Each configured association adds one checked row per extension, with the
                // extension and the association's description as the two columns.
                foreach (FtaData fta in AppDataModel.ConfiguredFtas)
                {
                    foreach (string extension in fta.Extensions)
                    {
                        ListViewItem li = new ListViewItem(new[] { extension, fta.Description });
                        li.Checked = true;
                        fileTypeList.Items.Add(li);
                    }

                    knownFTA.Add(fta);
                }
            }

            if (showAllAvailableCB.Checked)
            {
                // Loading the full association list through the model can take a while, so the
                // wait cursor is shown around it.
                SetCursor(Cursors.WaitCursor);
                AppDataModel.PopulateFtaDatas(m_popupHandler);
                SetCursor(Cursors.Default);

                if (AppDataModel.FtaDatas != null)
                {
                    foreach (FtaData fta in AppDataModel.FtaDatas)
                    {
                        Boolean alreadyListed = false;
                        // An available association is skipped when a configured one has the same
                        // Name, comparing names rather than object identity, so no association is
                        // listed twice.
                        foreach (FtaData configured in AppDataModel.ConfiguredFtas)
                        {
                            if (fta.Name == configured.Name)
                            {
                                alreadyListed = true;
                                break;
                            }
                        }

                        if (!alreadyListed)
                        {
                            AddKnownFta(fta);
                        }
                    }
                }
            }

            // Cleared only after both the configured rows and the available rows have been added,
            // so none of those rows reaches the ItemChecked handler.
            ignoreItemChecked = false;
        }


        //adds extensions in ListView and puts them under observation
        private void AddKnownFta(FtaData fta)
        {
            //adds extensions
            using (ListViewUpdateHelper helper = ListViewUpdateHelper.CreateInstance(fileTypeList))
            {
                foreach (string extension in fta.Extensions)
                {
                    ListViewItem li = new ListViewItem(new[] { extension, fta.Description });
                    li.Checked = false;
                    fileTypeList.Items.Add(li);
                }
            }

            //adds FTA to list
            knownFTA.Add(fta);
        }


        private void SetCursor(Cursor cursor)
        {
            this.Cursor = cursor;
            // Only the page's direct child controls are changed here, which are the two panels.
            foreach (Control control in this.Controls)
            {
                control.Cursor = cursor;
            }
        }

        /// <summary>
        /// Returns the first known association whose Extensions contains the exact row text, or
        /// null when none does.
        /// </summary>
        private FtaData GetFTAForExtension(string extension)
        {
            foreach (FtaData fta in knownFTA)
            {
                if (fta.Extensions.Contains(extension))
                    return fta;
            }
            return null;
        }

        #endregion

        #region private events

        private void AppDataModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!ignoreItemChecked)
            {
                // Only these two model properties change what the list shows, so other property
                // changes leave the list as it is.
                if (e.PropertyName == "ConfiguredFtas" || e.PropertyName == "FtaDatas")
                {
                    PopulateFileTypeList();
                }
            }
        }
        #endregion

        #endregion Methods

        #region overridden functions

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContentRedirectionPage));
            this.fileTypesLbl = new System.Windows.Forms.Label();
            this.fileTypeList = new System.Windows.Forms.ListView();
            this.extensionHeader = new System.Windows.Forms.ColumnHeader();
            this.fileTypeHeader = new System.Windows.Forms.ColumnHeader();
            this.selectAllButton = new System.Windows.Forms.Button();
            this.deselectAllButton = new System.Windows.Forms.Button();
            this.showAllAvailableCB = new System.Windows.Forms.CheckBox();
            this.warningIcon = new System.Windows.Forms.PictureBox();
            this.warningLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.warningPanel = new System.Windows.Forms.Panel();
            this.fileTypePanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningIcon)).BeginInit();
            this.warningPanel.SuspendLayout();
            this.fileTypePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // fileTypesLbl
            // 
            resources.ApplyResources(this.fileTypesLbl, "fileTypesLbl");
            this.fileTypesLbl.Name = "fileTypesLbl";
            // 
            // fileTypeList
            // 
            resources.ApplyResources(this.fileTypeList, "fileTypeList");
            this.fileTypeList.CheckBoxes = true;
            this.fileTypeList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.extensionHeader,
            this.fileTypeHeader});
            this.fileTypeList.FullRowSelect = true;
            this.fileTypeList.HideSelection = false;
            this.fileTypeList.Name = "fileTypeList";
            this.fileTypeList.UseCompatibleStateImageBehavior = false;
            this.fileTypeList.View = System.Windows.Forms.View.Details;
            this.fileTypeList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.fileTypeList_ItemChecked);
            this.fileTypeList.SelectedIndexChanged += new System.EventHandler(this.fileTypeList_SelectedIndexChanged);
            // 
            // extensionHeader
            // 
            resources.ApplyResources(this.extensionHeader, "extensionHeader");
            // 
            // fileTypeHeader
            // 
            resources.ApplyResources(this.fileTypeHeader, "fileTypeHeader");
            // 
            // selectAllButton
            // 
            resources.ApplyResources(this.selectAllButton, "selectAllButton");
            this.selectAllButton.Name = "selectAllButton";
            this.selectAllButton.UseVisualStyleBackColor = true;
            this.selectAllButton.Click += new System.EventHandler(this.selectAllButton_Click);
            // 
            // deselectAllButton
            // 
            resources.ApplyResources(this.deselectAllButton, "deselectAllButton");
            this.deselectAllButton.Name = "deselectAllButton";
            this.deselectAllButton.UseVisualStyleBackColor = true;
            this.deselectAllButton.Click += new System.EventHandler(this.deselectAllButton_Click);
            // 
            // showAllAvailableCB
            // 
            resources.ApplyResources(this.showAllAvailableCB, "showAllAvailableCB");
            this.showAllAvailableCB.Name = "showAllAvailableCB";
            this.showAllAvailableCB.UseVisualStyleBackColor = true;
            this.showAllAvailableCB.CheckedChanged += new System.EventHandler(this.showAllAvailableCB_CheckedChanged);
            // 
            // warningIcon
            // 
            resources.ApplyResources(this.warningIcon, "warningIcon");
            this.warningIcon.Name = "warningIcon";
            this.warningIcon.TabStop = false;
            // 
            // warningLbl
            // 
            this.warningLbl.AccessibleName = null;
            resources.ApplyResources(this.warningLbl, "warningLbl");
            this.warningLbl.BackColor = System.Drawing.SystemColors.Control;
            this.warningLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.warningLbl.MultiLine = true;
            this.warningLbl.Name = "warningLbl";
            this.warningLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.warningLbl.TruncatedToolTipText = null;
            this.warningLbl.UnTruncatedToolTipText = null;
            // 
            // warningPanel
            // 
            resources.ApplyResources(this.warningPanel, "warningPanel");
            this.warningPanel.Controls.Add(this.warningLbl);
            this.warningPanel.Controls.Add(this.warningIcon);
            this.warningPanel.Name = "warningPanel";
            // 
            // fileTypePanel
            // 
            resources.ApplyResources(this.fileTypePanel, "fileTypePanel");
            this.fileTypePanel.Controls.Add(this.showAllAvailableCB);
            this.fileTypePanel.Controls.Add(this.fileTypeList);
            this.fileTypePanel.Controls.Add(this.deselectAllButton);
            this.fileTypePanel.Controls.Add(this.fileTypesLbl);
            this.fileTypePanel.Controls.Add(this.selectAllButton);
            this.fileTypePanel.Name = "fileTypePanel";
            // 
            // ContentRedirectionPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.warningPanel);
            this.Controls.Add(this.fileTypePanel);
            this.Name = "ContentRedirectionPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningIcon)).EndInit();
            this.warningPanel.ResumeLayout(false);
            this.fileTypePanel.ResumeLayout(false);
            this.fileTypePanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
