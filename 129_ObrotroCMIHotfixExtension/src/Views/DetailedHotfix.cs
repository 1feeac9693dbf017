/*
 * A WinForms user control that lists hotfix CMOs in a CmoExplorer detailed list and lets the user
 * filter them, clear the filter and export them. The constructor and OnRefresh both wrap CMOs in
 * AssociatedCmoExplorerItem objects and load them between BeginUpdate and EndUpdate. While a
 * discovery is running, the list stays empty and the empty legend shows a localised in-progress
 * text. m_hotfixCmos holds the full set, and m_bFilteredView says whether the explorer shows that
 * set or the ApplyFilters dialog's FilteredCmos; refresh and export both follow that flag.
 * Refreshes arrive through OnRefresh directly or through the explorer's CMIRefresh event.
 */
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.CmiExplorer;
using Obrotro.CMI.CmiLib.CustomControls.Explorer;
using Obrotro.CMI.HotfixExtension.Cmos.Hotfix;
using Obrotro.CMI.HotfixExtension.Dialogs;
using Obrotro.CMI.HotfixExtension.Export;
using Obrotro.CMI.HotfixExtension.Localisation;
using Obrotro.CMI.HotfixInterface.Data;
using Obrotro.WinFormsControls.Forms;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Obrotro.CMI.HotfixExtension.Views
{
    public class DetailedHotfix : System.Windows.Forms.UserControl, IExtensionView
    {
        private CmoExplorer m_expDetails;
        private TLinkLabel m_lnkApplyFilter;
        private TLinkLabel m_lnkClearFilter;
        private TLinkLabel m_lnkExport;
        private Panel panel2;
        /// <summary>
        /// Passed to HotfixLibrary.Refresh and GetHotfixDetails on every refresh.
        /// </summary>
        private CollectionOfCmoTreeNode m_treeNodes;
        private CollectionOfICmo m_hotfixCmos;
        /// <summary>
        /// True from an accepted filter dialog until Clear Filter; decides whether refresh and
        /// export use the filtered CMOs or the full set.
        /// </summary>
        private bool m_bFilteredView;
        private SaveFileDialog m_saveFileDialog;
        /// <summary>
        /// Keeps the last accepted filter so a refresh can reapply it; replaced with a new instance
        /// on Clear Filter.
        /// </summary>
        private ApplyFilters m_filterDlg;
        /// <summary>
        /// The explorer's designer-set empty legend, saved so OnRefresh can restore it after a
        /// discovery legend was shown.
        /// </summary>
        private string m_emptyCmoString;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public DetailedHotfix( CollectionOfCmoTreeNode treeNodes,
                                            CollectionOfICmo cmos, bool bDiscoveryRunning)
        {
            InitializeComponent();

            m_bFilteredView = false;
            m_filterDlg = new ApplyFilters();

            m_treeNodes = treeNodes;
            m_hotfixCmos = cmos;
            // Captured before the discovery legend below can overwrite it.
            m_emptyCmoString = m_expDetails.EmptyLegend;

            if (bDiscoveryRunning)
            {
                m_expDetails.EmptyLegend = LocalisedString.Load( "Hotfix_Cmo_", "$DiscoveryInProgress" );
            }
            else
            {
                // With no CMOs nothing is loaded, and the explorer keeps its empty legend.
                int count = m_hotfixCmos.Count;
                if ( count > 0 )
                {
                    ArrayList cmoExplorerItems = new ArrayList(count);
                    foreach ( ICmo iCmo in m_hotfixCmos )
                    {
                        cmoExplorerItems.Add( new AssociatedCmoExplorerItem(iCmo, HotfixExtension.Framework ));
                    }

                    m_expDetails.BeginUpdate();
                    m_expDetails.LoadViewWithCmoExplorerItems( cmoExplorerItems );
                    m_expDetails.EndUpdate();
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only when called through Dispose, not from a
            // finalizer.
            if ( disposing )
            {
                if ( components != null ) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetailedHotfix));
            this.m_expDetails = new CmoExplorer();
            this.m_lnkApplyFilter = new TLinkLabel();
            this.m_lnkClearFilter = new TLinkLabel();
            this.m_lnkExport = new TLinkLabel();
            this.panel2 = new Panel();
            this.m_saveFileDialog = new SaveFileDialog();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            //
            // m_expDetails
            //
            this.m_expDetails.AllowDrop = true;
            this.m_expDetails.AutoArrangeOnDisplay = true;
            this.m_expDetails.AutoSort = false;
            this.m_expDetails.CanBeDeleted = false;
            this.m_expDetails.CanBePrinted = false;
            this.m_expDetails.CanBeRefreshed = true;
            this.m_expDetails.CanCopy = true;
            this.m_expDetails.CmoExplorerViewType = Obrotro.CMI.CmiInterface.ICmoExplorerView.ModernTaskView;
            resources.ApplyResources(this.m_expDetails, "m_expDetails");
            this.m_expDetails.DrawCustomFocusRectangle = false;
            this.m_expDetails.ExplorerGraphicalViewBackgroundImageOrigin = new System.Drawing.Point(0, 0);
            this.m_expDetails.ExplorerGraphicalViewBackgroundImagePath = null;
            this.m_expDetails.ExplorerGraphicalViewIconSize = ((Obrotro.CMI.CmiInterface.ExplorerGraphicalViewIconSize)(Obrotro.CMI.CmiInterface.ExplorerGraphicalViewIconSize.Medium));
            this.m_expDetails.ExplorerGraphicalViewShowCustomControls = true;
            this.m_expDetails.ExplorerGraphicalViewShowLabels = true;
            this.m_expDetails.ExplorerViewType = Obrotro.CMI.CmiInterface.ExplorerView.DetailedList;
            this.m_expDetails.Name = "m_expDetails";
            this.m_expDetails.ToolTip = null;
            this.m_expDetails.CMIRefresh += new System.EventHandler(this.m_expDetails_CMIRefresh);
            //
            // m_lnkApplyFilter
            //
            resources.ApplyResources(this.m_lnkApplyFilter, "m_lnkApplyFilter");
            this.m_lnkApplyFilter.AccessibleRole = System.Windows.Forms.AccessibleRole.Link;
            this.m_lnkApplyFilter.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.m_lnkApplyFilter.Name = "m_lnkApplyFilter";
            this.m_lnkApplyFilter.ShowTruncatedTextToolTip = true;
            this.m_lnkApplyFilter.TabStop = true;
            this.m_lnkApplyFilter.ToolTip = null;
            this.m_lnkApplyFilter.TruncatedToolTipText = null;
            this.m_lnkApplyFilter.UnTruncatedToolTipText = null;
            this.m_lnkApplyFilter.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_lnkApplyFilter_LinkClicked);
            //
            // m_lnkClearFilter
            //
            resources.ApplyResources(this.m_lnkClearFilter, "m_lnkClearFilter");
            this.m_lnkClearFilter.AccessibleRole = System.Windows.Forms.AccessibleRole.Link;
            this.m_lnkClearFilter.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.m_lnkClearFilter.Name = "m_lnkClearFilter";
            this.m_lnkClearFilter.ShowTruncatedTextToolTip = true;
            this.m_lnkClearFilter.TabStop = true;
            this.m_lnkClearFilter.ToolTip = null;
            this.m_lnkClearFilter.TruncatedToolTipText = null;
            this.m_lnkClearFilter.UnTruncatedToolTipText = null;
            this.m_lnkClearFilter.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_lnkClearFilter_LinkClicked);
            //
            // m_lnkExport
            //
            resources.ApplyResources(this.m_lnkExport, "m_lnkExport");
            this.m_lnkExport.AccessibleRole = System.Windows.Forms.AccessibleRole.Link;
            this.m_lnkExport.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.m_lnkExport.Name = "m_lnkExport";
            this.m_lnkExport.ShowTruncatedTextToolTip = true;
            this.m_lnkExport.TabStop = true;
            this.m_lnkExport.ToolTip = null;
            this.m_lnkExport.TruncatedToolTipText = null;
            this.m_lnkExport.UnTruncatedToolTipText = null;
            this.m_lnkExport.UseCompatibleTextRendering = true;
            this.m_lnkExport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_lnkExport_LinkClicked);
            //
            // panel2
            //
            this.panel2.Controls.Add(this.m_lnkApplyFilter);
            this.panel2.Controls.Add(this.m_lnkClearFilter);
            this.panel2.Controls.Add(this.m_lnkExport);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            //
            // m_saveFileDialog
            //
            resources.ApplyResources(this.m_saveFileDialog, "m_saveFileDialog");
            //
            // DetailedHotfix
            //
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_expDetails);
            this.Controls.Add(this.panel2);
            this.Name = "DetailedHotfix";
            this.panel2.ResumeLayout( false );
            this.ResumeLayout( false );
        }
        #endregion

        /// <summary>
        /// Adds the menus and verbs change callback.
        /// </summary>
        /// <param name="menuChangeCallback">The menu change callback.</param>
        /// <permission cref="MenuAndVerbsChangedCallback">Public.</permission>
        public void AddMenusAndVerbsChangeCallback(MenuAndVerbsChangedCallback menuChangeCallback)
        {
            // No callback is stored, so menu and verb changes are never reported through it.
            return;
        }

        /// <summary>
        /// Performs the delete operation.
        /// </summary>
        public void OnDelete()
        {
            return;
        }

        /// <summary>
        /// Performs the refresh operation.
        /// </summary>
        public void OnRefresh()
        {
            HotfixExtension.Trace.TraceEntryExit( "DetailedHotfix Refresh called" );

            bool bDedupeDiscoveryInProgress;

            // Nothing changes when the library's Refresh returns false; otherwise the explorer and
            // m_hotfixCmos are emptied before the new details are loaded.
            if ( HotfixExtension.Extension.HotfixLibrary.Refresh( m_treeNodes ) )
            {
                m_expDetails.BeginUpdate();
                m_expDetails.Items.Clear();
                // m_hotfixCmos is the collection object passed to the constructor, cleared and
                // refilled in place.
                m_hotfixCmos.Clear();

                Obrotro.CMI.HotfixInterface.Data.CollectionOfHotfix hotfixes = HotfixExtension.Extension.HotfixLibrary.GetHotfixDetails( m_treeNodes, out bDedupeDiscoveryInProgress );

                // During discovery the cleared list is left empty and only the legend changes, so
                // m_hotfixCmos stays empty until a later refresh.
                if ( bDedupeDiscoveryInProgress )
                {
                    m_expDetails.EmptyLegend = LocalisedString.Load( "Hotfix_Cmo_", "$DiscoveryInProgress" );
                }
                else
                {
                    m_expDetails.EmptyLegend = m_emptyCmoString;

                    // Each Hotfix is wrapped in a new HotfixCmo, and the explorer later wraps
                    // these again in AssociatedCmoExplorerItem objects.
                    foreach ( Hotfix hotfix in hotfixes )                    
                    {
                        m_hotfixCmos.Add( new HotfixCmo( hotfix ) );
                    }

                    // A filtered view reruns the stored filter over the fresh CMOs, so the filter
                    // survives a refresh.
                    if ( m_bFilteredView )
                    {
                        m_filterDlg.ResetInitialCmos( m_hotfixCmos );
                        CollectionOfICmo cmos = m_filterDlg.FilteredCmos;
                        int cmoCount = cmos.Count;
                        if ( cmoCount > 0 )
                        {
                            ArrayList cmoExplorerItems = new ArrayList( cmoCount );
                            foreach ( ICmo iCmo in cmos )
                            {
                                cmoExplorerItems.Add( new AssociatedCmoExplorerItem( iCmo, HotfixExtension.Framework ) );
                            }
                            m_expDetails.LoadViewWithCmoExplorerItems( cmoExplorerItems );
                        }
                    }
                    else
                    {
                        int count = m_hotfixCmos.Count;
                        if ( count > 0 )
                        {
                            ArrayList cmoExplorerItems = new ArrayList( count );
                            foreach ( ICmo iCmo in m_hotfixCmos )
                            {
                                cmoExplorerItems.Add( new AssociatedCmoExplorerItem( iCmo, HotfixExtension.Framework ) );
                            }
                            m_expDetails.LoadViewWithCmoExplorerItems( cmoExplorerItems );
                        }
                    }
                }
                // Pairs with the BeginUpdate above on every path inside the if, including the
                // discovery path.
                m_expDetails.EndUpdate();
            }
        }

        /// <summary>
        /// Performs the print operation.
        /// </summary>
        public void OnPrint()
        {
            return;
        }

        private void m_lnkApplyFilter_LinkClicked( object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e )
        {
            // The dialog gets the current full set each time, so it filters the latest refreshed
            // CMOs; Cancel leaves the view and the flag unchanged.
            m_filterDlg.ResetInitialCmos( m_hotfixCmos );
            DialogResult res = m_filterDlg.ShowDialog();
            if ( res == DialogResult.OK )
            {
                // Set before loading so later refreshes and exports use the filtered set.
                m_bFilteredView = true;
                m_expDetails.BeginUpdate();
                m_expDetails.Items.Clear();
                // Get filtered CMOs
                CollectionOfICmo cmos = m_filterDlg.FilteredCmos;
                int cmoCount = cmos.Count;
                if ( cmoCount > 0 )
                {
                    ArrayList cmoExplorerItems = new ArrayList( cmoCount );
                    foreach ( ICmo iCmo in cmos )
                    {
                        cmoExplorerItems.Add( new AssociatedCmoExplorerItem( iCmo, HotfixExtension.Framework ) );
                    }
                    m_expDetails.LoadViewWithCmoExplorerItems( cmoExplorerItems );
                }
                m_expDetails.EndUpdate();
            }
        }

        private void m_lnkExport_LinkClicked( object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e )
        {
            DialogResult res = m_saveFileDialog.ShowDialog();
            if ( res == DialogResult.OK )
            {
                ArrayList lstCmos = new ArrayList();
                if ( m_bFilteredView )
                {
                    // The list holds one element, the whole collection, not the individual CMOs;
                    // the filtered set is exported only while a filter is active.
                    lstCmos.Add( m_filterDlg.FilteredCmos );
                }
                else
                {
                    lstCmos.Add( m_hotfixCmos );
                }
                // Export runs within this call, after the user has picked a file; the title passed
                // is a localised detailed-view name.
                ExportWorker worker = new ExportWorker( m_saveFileDialog.FileName, LocalisedString.Load( "Hotfix_Cmo_", "$Detailed_View" ), lstCmos );
                worker.Export();
            }
        }

        /// <summary>
        /// Wired to the explorer's CMIRefresh event in InitializeComponent.
        /// </summary>
        private void m_expDetails_CMIRefresh( object sender, System.EventArgs e )
        {
            HotfixExtension.Trace.TraceEntryExit( "CMI Refresh called" );
            OnRefresh();
        }

        private void m_lnkClearFilter_LinkClicked( object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e )
        {
            // Does nothing unless a filter is active.
            if ( m_bFilteredView )
            {
                m_bFilteredView = false;
                m_expDetails.BeginUpdate();
                m_expDetails.Items.Clear();
                CollectionOfICmo cmos = m_hotfixCmos;
                int cmoCount = cmos.Count;
                if ( cmoCount > 0 )
                {
                    ArrayList cmoExplorerItems = new ArrayList( cmoCount );
                    foreach ( ICmo iCmo in cmos )
                    {
                        cmoExplorerItems.Add( new AssociatedCmoExplorerItem( iCmo, HotfixExtension.Framework ) );
                    }
                    m_expDetails.LoadViewWithCmoExplorerItems( cmoExplorerItems );
                }
                m_expDetails.EndUpdate();
                // A new dialog drops the previous filter settings, so the next Apply Filter does
                // not start from the cleared filter.
                m_filterDlg = new ApplyFilters();
            }
        }
        #region Implementation of IExtensionView

        /// <summary>
        /// Both setters ignore their value; deleting and printing are reported as unsupported, and
        /// OnDelete and OnPrint do nothing.
        /// </summary>
        public bool CanBeDeleted { get{ return false; } set{} }
        public bool CanBePrinted { get { return false; } set { } }

        /// <summary>
        /// Gets an empty list of action tasks.
        /// </summary>
        /// <permission cref="CollectionOfICmiTask">Public.</permission>
        /// <returns>
        /// An empty list of action tasks.
        /// </returns>
        /// <remarks>
        /// <para><b>Note:</b> An action task cannot be supplied for an extension view. </para>
        /// </remarks>
        public CollectionOfICmiTask ActionTasks {
            get {
                // A new empty collection is returned on every get.
                return new CollectionOfICmiTask();
            }
        }

        /// <summary>
        /// Always true, matching CanBeRefreshed set on the explorer in InitializeComponent; the
        /// setter ignores its value.
        /// </summary>
        public bool CanBeRefreshed { get{ return true; } set{ } }

        /// <summary>
        /// Tells the view that the CMOs were modified in the current resource view.
        /// </summary>
        /// <param name="changedCmos">The list of CMOs that are modified.</param>
        /// <remarks>
        /// <para><b>Note:</b> This event is not handled by detailed views.</para>
        /// </remarks>
        public void OnCmosModified(Obrotro.CMI.CmiInterface.CollectionOfICmo changedCmos, Obrotro.CMI.CmiInterface.NotificationFlags notificationFlags)
        {
            return;
        }
        #endregion
    }
}
