using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.CmoSelector;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Types;

namespace Obrotro.CMI.DWExtension.Forms
{
    /// <summary>
    /// Summary description for SelectSingleObjectDialog.
    /// </summary>
    internal class SelectSingleObjectDialog : Form
    {
        /// <summary>
        /// Null when the parameterless constructor was used; help requests then do nothing.
        /// </summary>
        private DWCmiExtension m_extension;

        #region Designer generated code
        private IContainer components;
        private CmoSingleSelectControl u_cmoSelector;
        private System.Windows.Forms.Button u_cancel;
        private System.Windows.Forms.Button u_ok;
        #endregion

        /// <summary>
        /// Guards both the handler list and the raise of SelectedNodeChanged.
        /// </summary>
        private object m_lock = new object();

        /// <summary>
        /// Constructs an instance of the SelectSingleObjectDialog class.
        /// </summary>
        internal SelectSingleObjectDialog()
        {
            //
            // Required for Windows Form Designer support.
            //
            InitializeComponent();
        }

        /// <summary>
        /// extension must not be null, since its Framework is read here.
        /// </summary>
        internal SelectSingleObjectDialog(DWCmiExtension extension, CollectionOfCmoTreeNode rootNodes, CollectionOfICboType cmoTypes)
        {
            //
            // Required for Windows Form Designer support.
            //
            InitializeComponent();

            //
            // Dialog specific initialisation
            //
            m_extension = extension;
            // Becomes null if the framework does not implement ICmiFramework2.
            u_cmoSelector.Framework = extension.Framework;
            u_cmoSelector.RootNodes = rootNodes;
            u_cmoSelector.CboTypes = cmoTypes;
            // Selector changes are relayed through this dialog's own SelectedNodeChanged event.
            u_cmoSelector.SelectedNodeChanged += new EventHandler(u_cmoSelector_OnSelectedNodeChanged);
            this.Text = GetTitleText(cmoTypes);
        }

        #region Properties

        internal CollectionOfCmoTreeNode RootNodes
        {
            set { u_cmoSelector.RootNodes = value; }
        }

        internal CollectionOfICboType CboTypes
        {
            set { u_cmoSelector.CboTypes = value; }
        }

        public CollectionOfICboType ContainerCboTypes
        {
            set { u_cmoSelector.ContainerCboTypes = value; }
        }

        /// <summary>
        /// Callers check this for null after OK, as SelectMetricDialog does.
        /// </summary>
        internal CmoTreeNode SelectedNode
        {
            get { return u_cmoSelector.SelectedNode; }
        }

        public bool ShowFlatCmoList
        {
            get { return u_cmoSelector.ShowFlatCmoList; }
            set { u_cmoSelector.ShowFlatCmoList = value; }
        }

        public bool ApplyFiltersToFolderCmos
        {
            get { return u_cmoSelector.ApplyFiltersToFolderCmos; }
            set { u_cmoSelector.ApplyFiltersToFolderCmos = value; }
        }

        /// <summary>
        /// Nothing here ties OK to the selection; callers may toggle it themselves.
        /// </summary>
        public bool OKButtonEnabled
        {
            get { return u_ok.Enabled; }
            set { u_ok.Enabled = value; }
        }

        #endregion

        #region Event handlers

        private void u_cmoSelector_OnSelectedNodeChanged(object sender, EventArgs args)
        {
            OnSelectedNodeChanged(args);
        }

        /// <summary>
        /// <para>Occurs when the user changes the selected node in the CMO tree view.</para>
        /// <para>Serialises the setting and removing of a handler so that multiple threads
        /// accessing this class don't lead to lost notifications.</para>
        /// </summary>
        private event EventHandler e_selectedNodeChanged = null;

        /// <summary>
        /// <para>Occurs when the user changes the selected node in the CMO tree view.</para>
        /// <para>Serialises a call to local event so that multiple threads accessing this class
        /// don't lead to lost notifications.</para>
        /// </summary>
        public event EventHandler SelectedNodeChanged
        {
            add
            {
                lock (m_lock)
                {
                    e_selectedNodeChanged += value;
                }
            }
            remove
            {
                lock (m_lock)
                {
                    e_selectedNodeChanged -= value;
                }
            }
        }

        /// <summary>
        /// <para>Raises the selected node changed event on the local class.</para>
        /// <para>Serialises a call to local event so that multiple threads accessing this class
        /// don't lead to lost notifications.</para>
        /// </summary>
        /// <param name="args">
        /// The arg
        /// </param>
        protected virtual void OnSelectedNodeChanged(EventArgs args)
        {
            // Handlers run while the lock is held, so an add or remove on another thread waits
            // until the raise has finished.
            lock (m_lock)
            {
                if (e_selectedNodeChanged != null)
                {
                    e_selectedNodeChanged(this, args);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A delegate that returns true hides the node.
        /// </summary>
        internal void AddFilter(ExcludeCmoTreeNodeDelegate excludeDelegate)
        {
            u_cmoSelector.AddFilter(excludeDelegate);
        }

        internal void RemoveFilter(ExcludeCmoTreeNodeDelegate excludeDelegate)
        {
            u_cmoSelector.RemoveFilter(excludeDelegate);
        }

        /// <summary>
        /// A null collection gives the no-types title; an empty one gives the plain title. Types A,
        /// B and C give the title followed by " A, B, C".
        /// </summary>
        private string GetTitleText(CollectionOfICboType types)
        {
            if (types == null)
            {
                return LocalisedString.Load("$SingleObjectSelector_NoTypes_Title");
            }

            string titleText = LocalisedString.Load("$SingleObjectSelector_Title");

            int count = types.Count;
            for (int i = 0; i < count; i++)
            {
                titleText = titleText + " " + types[i].LocalisedName;
                // Adds a comma after every name except the last.
                if (i < count - 1)
                {
                    titleText = titleText + ",";
                }
            }
            return titleText;
        }

        #endregion

        private void SelectSingleObjectDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (m_extension != null)
            {
                m_extension.Framework.ShowHelp(DWCmiExtension.GetHelpTopic());
            }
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

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectSingleObjectDialog));
            this.u_cmoSelector = new Obrotro.CMI.CmiLib.CustomControls.CmoSelector.CmoSingleSelectControl();
            this.u_cancel = new System.Windows.Forms.Button();
            this.u_ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // u_cmoSelector
            // 
            resources.ApplyResources(this.u_cmoSelector, "u_cmoSelector");
            this.u_cmoSelector.ApplyFiltersToFolderCmos = false;
            this.u_cmoSelector.Name = "u_cmoSelector";
            this.u_cmoSelector.ShowFlatCmoList = false;
            // 
            // u_cancel
            // 
            resources.ApplyResources(this.u_cancel, "u_cancel");
            this.u_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_cancel.Name = "u_cancel";
            this.u_cancel.UseVisualStyleBackColor = true;
            // 
            // u_ok
            // 
            resources.ApplyResources(this.u_ok, "u_ok");
            this.u_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.u_ok.Name = "u_ok";
            this.u_ok.UseVisualStyleBackColor = true;
            // 
            // SelectSingleObjectDialog
            // 
            this.AcceptButton = this.u_ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.u_cancel;
            this.Controls.Add(this.u_ok);
            this.Controls.Add(this.u_cancel);
            this.Controls.Add(this.u_cmoSelector);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectSingleObjectDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SelectSingleObjectDialog_HelpRequested);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
