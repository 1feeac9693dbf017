using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.CmoSelector;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.WinFormsControls.Forms;
using System.Collections.ObjectModel;
using System.Collections;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Interfaces;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.CmoBrowsers
{
    /// <summary>
    /// Dialog for selecting a single CMO
    /// </summary>
    [SuppressUTOnClassAttribute(UTTypes.InDependentOfOS, "Contains framework controls that have bugs")]
    [SuppressUTOnClassAttribute(UTTypes.KeyDownScenario, "Handles Enter manually to deal with framework bugs")]
    public partial class SingleSelectBrowser : Form, IDialogView
    {
        #region Data Members

        private SingleSelectBrowserModel model;
        private CmoTreeNode selectedNode;

        #endregion

        #region Constructors

        /// <summary>
        /// Runs before the public constructor, so the controls and button grouping exist when the
        /// model is applied.
        /// </summary>
        private SingleSelectBrowser()
        {
            InitializeComponent();
            ButtonHandler.CreateButtonGroup(okButton, cancelButton);
        }

        /// <summary>
        /// Creates and initializes a SingleSelectBrowser with the
        /// data provided by model
        /// </summary>
        /// <param name="model">Model to initialize with</param>
        public SingleSelectBrowser(SingleSelectBrowserModel model) : this()
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            this.model = model;

            // Set the title of the form
            this.Text = model.Title;

            // Set the new selector to filter the content of the folder cmos as well.
            this.cmoSingleSelectControl.ApplyFiltersToFolderCmos = true;

            // Initialize the selector
            this.cmoSingleSelectControl.Framework = model.Framework;
            // These copy the model's current values once. Later changes arrive only through
            // ModelPropertyChanged.
            this.cmoSingleSelectControl.CboTypes = model.CboTypes;
            this.cmoSingleSelectControl.ContainerCboTypes = model.ContainerCboTypes;
            this.cmoSingleSelectControl.RootNodes = model.RootTreeNodes;
            this.cmoSingleSelectControl.SelectedNode = model.SelectedNode;
            // The exclusion filter is added once here and never replaced, so the model's handler
            // must stay the same delegate.
            this.cmoSingleSelectControl.AddFilter(model.ExcludeHandler);

            // Register for changes on the settings in the model
            model.PropertyChanged += ModelPropertyChanged;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only these names are forwarded. ExcludeCmos and SoftExcludeCmos raise no event and are
        /// instead re-read each time the OK state is computed.
        /// </summary>
        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Title":
                    this.Text = model.Title;
                    break;

                case "CboTypes":
                    this.cmoSingleSelectControl.CboTypes = model.CboTypes;
                    break;

                case "ContainerCboTypes":
                    this.cmoSingleSelectControl.ContainerCboTypes = model.ContainerCboTypes;
                    break;

                case "RootTreeNodes":
                    this.cmoSingleSelectControl.RootNodes = model.RootTreeNodes;
                    break;

                case "SelectedNode":
                    this.cmoSingleSelectControl.SelectedNode = model.SelectedNode;
                    break;
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // GetSelectedNodes() on the control enumerates everything under the selected object,
            // which we don't want in single select mode, so cache the selected object when it
            // changes, and then access the cache instead

            model.SelectedNode = (selectedNode != null) ? selectedNode : cmoSingleSelectControl.SelectedNode;
            // The model update above raises SelectedNode, which this form's own handler pushes
            // back into the control before closing.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Displays this dialog
        /// </summary>
        /// <param name="parent">Control to use as the Owner for this dialog</param>
        /// <returns>Dialog result</returns>
        public DialogResult Display(IWin32Window parent)
        {
            // Caches and validates the initial selection before showing, since no
            // SelectedNodeChanged may arrive for a node set before the dialog opened.
            EnableOKButton();
            return ShowDialog(parent);
        }

        /// <summary>
        /// Handler for SelectedNodeChanged on the CMOSelector
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmoSingleSelectControl_SelectedNodeChanged(object sender, EventArgs e)
        {
            EnableOKButton();
        }

        /// <summary>
        /// OK is enabled only when a node is selected, its type is in CboTypes and its object is in
        /// neither exclusion list. Each call also refreshes the cache read by the OK handler.
        /// </summary>
        private void EnableOKButton()
        {
            try
            {
                selectedNode = cmoSingleSelectControl.SelectedNode;

                if (selectedNode == null)
                {
                    okButton.Enabled = false;
                    return;
                }

                // Types that are only in ContainerCboTypes can be browsed into but not chosen.
                if (!model.CboTypes.Contains(selectedNode.Cmo.CboType))
                {
                    okButton.Enabled = false;
                    return;
                }

                foreach (ICmo excludeCmo in model.ExcludeCmos)
                {
                    // Interface == compares references, so an equal but distinct object is not
                    // excluded.
                    if (selectedNode.Cmo == excludeCmo)
                    {
                        okButton.Enabled = false;
                        return;
                    }
                }

                // Check for softexclude Cmos.
                foreach (ICmo excludeCmo in model.SoftExcludeCmos)
                {
                    // Soft exclusions are not used by the tree filter, so these objects stay
                    // visible and navigable but cannot be chosen.
                    if (selectedNode.Cmo == excludeCmo)
                    {
                        okButton.Enabled = false;
                        return;
                    }
                }
                okButton.Enabled = true;
            }
            catch (ArgumentNullException)
            {
                // This can happen sometimes if you're not fully
                // initialized (we handle the event too early)

                okButton.Enabled = false;
                // Cleared so a later OK click falls back to the control's own selection.
                selectedNode = null;
            }
        }

        private void SingleSelectBrowser_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPreview lets the form see Enter first. It accepts only when OK is enabled and
            // focus is not inside a ListView, which keeps Enter for itself.
            if (e.KeyChar == '\r' && okButton.Enabled && 
                !(FindActiveControl(this) is ListView))
            {
                okButton_Click(sender, e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Follows ActiveControl down through nested containers to the focused control. Returns
        /// null when focus is outside the container.
        /// </summary>
        private static Control FindActiveControl(ContainerControl container)
        {
            if (container.Focused)
            {
                return container;
            }
            else if (container.ContainsFocus)
            {
                ContainerControl child = container.ActiveControl as ContainerControl;
                if (child != null)
                {
                    return FindActiveControl(child);
                }
                else
                {
                    return container.ActiveControl;
                }
            }
            else
            {
                return null;
            }
        }

        #endregion

    }

    /// <summary>
    /// Encapsulates the behaviors of a SingleSelectBrowser
    /// </summary>
    public class SingleSelectBrowserModel : INotifyPropertyChanged
    {
        #region Data Members

        private ICmiFramework2 m_framework;

        private string m_title;

        private CollectionOfICboType m_cboTypes = new CollectionOfICboType();

        private CollectionOfICboType m_containerCboTypes = new CollectionOfICboType();

        private CollectionOfCmoTreeNode m_rootTreeNodes = new CollectionOfCmoTreeNode();
        private CmoTreeNode m_selectedNode;
        private ExcludeCmoTreeNodeDelegate m_excludeHandler;
        private CollectionOfICmo m_excludeCmos = new CollectionOfICmo();
        /// <summary>
        /// Fixed at the minimum supported editions. No member changes it, so every candidate is
        /// checked against that feature.
        /// </summary>
        private LicensableFeature m_licensableFeature = LicensableFeature.MinimumSupportedEditions;
        private CollectionOfICmo m_softExcludeCmos = new CollectionOfICmo();

        #endregion

        #region Constructors

        /// <summary>
        /// Creates and initializes a new SingleSelectBrowserModel
        /// </summary>
        public SingleSelectBrowserModel(ICmiFramework2 framework)
        {
            m_framework = framework;

            // Created once so the selector always holds the same delegate instance.
            m_excludeHandler = new ExcludeCmoTreeNodeDelegate(ExcludeCmo);
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;


        protected virtual void OnPropertyChanged(string changedProperty)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(changedProperty));
            }
        }

        #region Properties

        /// <summary>
        /// The Obrotro framework this browser will work with
        /// </summary>
        public ICmiFramework2 Framework
        {
            get { return m_framework; }
        }

        /// <summary>
        /// Title of the dialog
        /// </summary>
        public string Title
        {
            get
            {
                return m_title;
            }
            set
            {
                if (m_title != value)
                {
                    m_title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        /// <summary>
        /// Cbo Type filter
        /// </summary>
        public CollectionOfICboType CboTypes
        {
            // Live collection: edits made on it directly raise no event, so use AddCboType and
            // RemoveCboType to update an open dialog.
            get { return m_cboTypes; }
        }

        /// <summary>
        /// Cbo Container Type filter
        /// </summary>
        public CollectionOfICboType ContainerCboTypes
        {
            // Returns null rather than an empty collection when no container types are set.
            // ExcludeCmo reads the field to avoid that null.
            get { return m_containerCboTypes.Count > 0 ? m_containerCboTypes : null; }
        }

        /// <summary>
        /// CmoTreeNodes to start the display from
        /// </summary>
        public CollectionOfCmoTreeNode RootTreeNodes
        {
            get { return m_rootTreeNodes; }
        }

        /// <summary>
        /// Add to CboTypes
        /// </summary>
        /// <param name="type"></param>
        public void AddCboType(ICboType type)
        {
            m_cboTypes.Add(type);
            OnPropertyChanged("CboTypes");
        }

        /// <summary>
        /// Remove from CboTypes
        /// </summary>
        /// <param name="type"></param>
        public void RemoveCboType(ICboType type)
        {
            m_cboTypes.Remove(type);
            OnPropertyChanged("CboTypes");
        }

        /// <summary>
        /// Add to ContainerCboTypes
        /// </summary>
        /// <param name="type"></param>
        public void AddContainerCboType(ICboType type)
        {
            m_containerCboTypes.Add(type);
            OnPropertyChanged("ContainerCboTypes");
        }

        /// <summary>
        /// Remove from ContainerCboTypes
        /// </summary>
        /// <param name="type"></param>
        public void RemoveContainerCboType(ICboType type)
        {
            m_containerCboTypes.Remove(type);
            OnPropertyChanged("ContainerCboTypes");
        }

        /// <summary>
        /// Add to RootTreeNodes
        /// </summary>
        /// <param name="root"></param>
        public void AddRootTreeNode(CmoTreeNode root)
        {
            m_rootTreeNodes.Add(root);
            OnPropertyChanged("RootTreeNodes");
        }

        /// <summary>
        /// Remove from RootTreeNodes
        /// </summary>
        /// <param name="root"></param>
        public void RemoveRootTreeNode(CmoTreeNode root)
        {
            m_rootTreeNodes.Remove(root);
            OnPropertyChanged("RootTreeNodes");
        }

        /// <summary>
        /// Currently selected CmoTreeNode
        /// </summary>
        public CmoTreeNode SelectedNode
        {
            get
            {
                return m_selectedNode;
            }
            set
            {
                if (m_selectedNode != value)
                {
                    m_selectedNode = value;
                    OnPropertyChanged("SelectedNode");
                }
            }
        }

        /// <summary>
        /// Handler for to exclude CmoTreeNodes if true is returned
        /// </summary>
        public ExcludeCmoTreeNodeDelegate ExcludeHandler
        {
            get { return m_excludeHandler; }
        }

        /// <summary>
        /// Collection of Cmos to exclude, returns true in ExcludeCmoTreeNode 
        /// when node is appropriate for exclusions 
        /// </summary>
        public CollectionOfICmo ExcludeCmos
        {
            get { return m_excludeCmos; }
        }

        /// <summary>
        /// Collection of Cmos to softExclude, returns true if any of the exclude cmos are in tree.
        /// </summary>
        public CollectionOfICmo SoftExcludeCmos
        {
            get { return m_softExcludeCmos; }
        }

        #region Private Methods
        /// <summary>
        /// A node is hidden when none of its associated objects has a filtered or container type,
        /// or when any matching one is excluded. A node with no associated objects is hidden.
        /// </summary>
        private bool ExcludeCmo(CmoTreeNode node)
        {
            ////Get all associated Cmos: the other extensions' (the framework's list), and the node's own.
            ArrayList associatedCmos = new ArrayList(Framework.GetCmosAssociatedWith(node.Cmo)) { node.Cmo };

            bool containsFilteredCmos = false;

            //Now get the filtered Cmos

            foreach (ICmo cmo in associatedCmos)
            {
                if (CboTypes.Contains(cmo.CboType) || m_containerCboTypes.Contains(cmo.CboType))
                {
                    containsFilteredCmos = true;
                    if (Exclude(cmo))
                        return true;
                }
            }
            return !containsFilteredCmos;
        }

        /// <summary>
        /// Explicit exclusions are checked first. The edition check then uses the object itself if
        /// it supports it, otherwise its farm. An object that is neither is always excluded.
        /// </summary>
        private bool Exclude(ICmo cmo)
        {
		 if (m_excludeCmos.Contains(cmo))
            {
                return true;
            }

            if (cmo is ISupportEditionChecks)
            {
                return !m_licensableFeature.IsSupportedOn(cmo as ISupportEditionChecks);
            }
            else if (cmo is ICmoInFarm)
            {
                return !m_licensableFeature.IsSupportedOn(((ICmoInFarm)cmo).Farm);
            }
            return true;
        }

        #endregion 
        #endregion
    }
}
