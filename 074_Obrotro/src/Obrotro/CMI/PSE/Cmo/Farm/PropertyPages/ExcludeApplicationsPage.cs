/*
 * A farm property page for editing the MemoryOptAppExclusionList of the FarmPropertyModel as a
 * list of paths. CreateBindings copies the model's list into the list view. The Add and Remove
 * buttons edit only the view and set IsDirty. PostSyncValidate writes the view back into the model
 * only when the page is dirty. A UIController ties the Remove button to the list's
 * SelectedIndices, and it is refreshed whenever the selection changes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages
{
    /// <summary>
    /// Exclude Applications page.
    /// </summary>
    public class ExcludeApplicationsPage : ValidatingPageBase
    {
        #region Fields

        private UIController m_uiController;
        private Button u_btnAdd;
        private Button u_btnRemove;
        private Label label1;
        private ListView u_lvApps;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        #endregion

        #region Constructors

        public ExcludeApplicationsPage()
          : base("PSE:FarmWide:ExcludeApplications")
        {
            InitializeComponent();

            CreateUIController();
        }

        #endregion

        #region Methods

        private void CreateUIController()
        {
            m_uiController = new UIController();
            // Watches the SelectedIndices property of the list view and applies the
            // ListViewToRemoveButton delegate to u_btnRemove.
            m_uiController.Add(u_lvApps, "SelectedIndices", UIController.Delegates.ListViewToRemoveButton)
                .Add(u_btnRemove);
            m_uiController.InitializeController();
        }

        /// <summary>
        /// Returns true if the farm settings can be edited and the current edition
        /// supports CPU/DLL optimisation.
        /// </summary>
        public override bool CanIncludePage(IDataModel dataModel)
        {
            // After the null check, the casts below throw if dataModel does not implement
            // IUseFarmSettings or ISupportEditionChecks.
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }

            if (!((IUseFarmSettings)dataModel).CanEditSettings)
            {
                return false;
            }

            return LicensableFeature.CpuDllOptimisation.IsSupportedOn(
              ((ISupportEditionChecks)dataModel));

        }

        /// <summary>
        ///  Populates the list view with the exectubal object exclusion list 
        /// </summary>
        protected override DataSourceBindings CreateBindings()
        {
            // There is no data-source binding. The list is filled here by hand and returns null,
            // and changes reach the model only through PostSyncValidate.
            FarmPropertyModel model = (FarmPropertyModel)this.DataModel;

            using (var updateHelper = ListViewUpdateHelper.CreateInstance(u_lvApps))
            {
                u_lvApps.Clear();

                foreach (string app in model.MemoryOptAppExclusionList)
                {
                    var lvi = u_lvApps.Items.Add(new ListViewItem(app));
                    // Each item's Name is set to its text, so that the keyed lookup
                    // u_lvApps.Items[path] in u_btnAdd_Click can find an existing entry.
                    lvi.Name = app;
                }
            }

            return null;
        }

        /// <summary>
        /// Changes the exectubal object exclusion list depending on the selection from the list view
        /// </summary>
        protected override bool PostSyncValidate()
        {
            if (IsDirty)
            {
                FarmPropertyModel model = (FarmPropertyModel)this.DataModel;

                // Replaces the whole model list with the items as they appear in the view. An
                // untouched page leaves the model as it was.
                model.MemoryOptAppExclusionList.Clear();
                foreach (ListViewItem lvi in u_lvApps.Items)
                {
                    model.MemoryOptAppExclusionList.Add(lvi.Text);
                }
            }
            return base.PostSyncValidate();
        }

        private void u_btnAdd_Click(object sender, EventArgs e)
        {
            FarmPropertyModel model = (FarmPropertyModel)this.DataModel;
            var imaFileSystem = new CommonUI.Dialogs.FileBrowser.ImaFileSystem(model.Farm);
            var chooser = new Obrotro.CMI.PSE.CommonUI.Dialogs.FileBrowser.FileChooser(imaFileSystem);
            if (chooser.ShowDialog(this) == DialogResult.OK)
            {
                // If the path is already listed, no second item is added and IsDirty is not set,
                // but the existing item is still selected.
                string path = chooser.GetPath(chooser.SelectedFile);

                // do not add duplicates
                var lvi = u_lvApps.Items[path];
                if (lvi == null)
                {
                    lvi = u_lvApps.Items.Add(new ListViewItem(path));
                    lvi.Name = path;
                    IsDirty = true;
                }

                // Clearing the selection and then selecting the item raises SelectedIndexChanged,
                // which refreshes the UIController.
                u_lvApps.SelectedIndices.Clear();
                lvi.Selected = true;
            }
        }

        private void u_btnRemove_Click(object sender, EventArgs e)
        {
            using (var updateHelper = ListViewUpdateHelper.CreateInstance(u_lvApps))
            {
                // Indices are removed from highest to lowest so the positions still to be removed
                // do not shift. For example, with items 1 and 3 selected, 3 is removed first and 1
                // is still 1, whereas removing 1 first would move the old item 3 to index 2.
                for (int i = u_lvApps.SelectedIndices.Count - 1; i >= 0; i--)
                {
                    u_lvApps.Items.RemoveAt(u_lvApps.SelectedIndices[i]);
                }
            }

            // Set even when nothing was selected and nothing was removed.
            IsDirty = true;
        }

        private void u_lvApps_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.m_uiController.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ExcludeApplicationsPage));
            u_btnRemove = new System.Windows.Forms.Button();
            u_btnAdd = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            u_lvApps = new System.Windows.Forms.ListView();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            SuspendLayout();
            // 
            // u_btnRemove
            // 
            resources.ApplyResources(u_btnRemove, "u_btnRemove");
            u_btnRemove.Name = "u_btnRemove";
            u_btnRemove.UseVisualStyleBackColor = true;
            u_btnRemove.Click += new System.EventHandler(this.u_btnRemove_Click);
            // 
            // u_btnAdd
            // 
            resources.ApplyResources(u_btnAdd, "u_btnAdd");
            u_btnAdd.Name = "u_btnAdd";
            u_btnAdd.UseVisualStyleBackColor = true;
            u_btnAdd.Click += new System.EventHandler(this.u_btnAdd_Click);
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // u_lvApps
            // 
            resources.ApplyResources(u_lvApps, "u_lvApps");
            u_lvApps.HideSelection = false;
            u_lvApps.Name = "u_lvApps";
            u_lvApps.UseCompatibleStateImageBehavior = false;
            u_lvApps.View = System.Windows.Forms.View.List;
            u_lvApps.SelectedIndexChanged += new System.EventHandler(this.u_lvApps_SelectedIndexChanged);
            // 
            // ExcludeApplicationsPage
            // 
            Controls.Add(label1);
            Controls.Add(u_btnAdd);
            Controls.Add(u_btnRemove);
            Controls.Add(u_lvApps);
            Name = "ExcludeApplicationsPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ResumeLayout(false);

        }

        #endregion
    }

}
