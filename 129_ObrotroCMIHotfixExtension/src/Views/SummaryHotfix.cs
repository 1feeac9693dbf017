/*
 * A Windows Forms view lists hotfix summary objects in an explorer control, with options to hide
 * entries that have zero hotfixes, filter through a dialog, and export to a file. The constructor
 * and OnRefresh split the summaries into those with hotfixes and those without. The apply-filter
 * handler and the filtered path of OnRefresh build a second, parallel pair of lists from the
 * dialog's result. The checkbox and clear-filter handlers rebuild the explorer from whichever pair
 * matches m_bFilteredView. Each rebuild clears the explorer and reloads it between BeginUpdate and
 * EndUpdate, and the hosting framework drives refresh through IExtensionView.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.HotfixInterface;
using Obrotro.CMI.HotfixInterface.Data;
using Obrotro.CMI.HotfixExtension;
using Obrotro.CMI.HotfixExtension.Cmos.HotfixSummary;
using Obrotro.CMI.HotfixExtension.Localisation;
using Obrotro.CMI.HotfixExtension.Dialogs;
using Obrotro.CMI.HotfixExtension.Export;

using Obrotro.CMI.CmiLib;
using Obrotro.CMI.CmiLib.CustomControls.Explorer;
using Obrotro.CMI.CmiLib.CustomControls.CmiExplorer;

using Obrotro.Diagnostics;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.HotfixExtension.Views
{
	/// <summary>
	/// Summary description for SummaryHotfix.
	/// </summary>
	public class SummaryHotfix : System.Windows.Forms.UserControl,
		IExtensionView
	{
		private System.Windows.Forms.Panel panel1;
		private Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorer m_expSummary;
        private System.Windows.Forms.Panel panel2;
        private TLinkLabel m_lnkApplyFilter;
        private TLinkLabel m_lnkClearFilter;
        private TLinkLabel m_lnkExport;
        private CheckBox m_chckBxShowZeroHotfix;

        /// <summary>
        /// Tree nodes handed to the hotfix library on every refresh, both to refresh and to fetch
        /// the summaries.
        /// </summary>
        private CollectionOfCmoTreeNode m_treeNodes = null;
        /// <summary>
        /// Unfiltered split of the current summaries: this list holds those with a nonzero
        /// HotfixCount, and m_zeroHotfixCmos holds the rest.
        /// </summary>
        private CollectionOfICmo m_oneOrMoreHotfixCmos = null;
        private CollectionOfICmo m_zeroHotfixCmos = null;
        /// <summary>
        /// Filtered counterparts, filled only by an applied filter, so they stay null until the
        /// first successful Apply; code reads them only while m_bFilteredView is true.
        /// </summary>
        private CollectionOfICmo m_filteredOneOrMoreHotfixCmos = null;
        private CollectionOfICmo m_filteredZeroHotfixCmos = null;
        /// <summary>
        /// Full unfiltered set, used as the filter dialog's input and as the export source when no
        /// filter is active.
        /// </summary>
        private CollectionOfICmo m_hotfixCmos = null;
        private bool m_bFilteredView = false;
        private SaveFileDialog m_saveFileDialog;
        /// <summary>
        /// Kept across clicks so the dialog keeps its state until Clear Filter replaces it with a
        /// new instance.
        /// </summary>
        private ApplyFiltersSummary m_filterDlg = null;
        /// <summary>
        /// Holds the explorer's default empty legend, so a refresh can restore it after a
        /// discovery-in-progress message has replaced it.
        /// </summary>
        private string m_emptyCmoString = "";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Every element of cmos must be a HotfixSummaryCmo, because the loop casts each one and an
		/// invalid cast throws. While discovery runs, nothing is loaded and the explorer shows the
		/// discovery message instead.
		/// </summary>
		public SummaryHotfix(CollectionOfCmoTreeNode treeNodes,
			CollectionOfICmo cmos,
            bool bDiscoveryRunning)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            ButtonHandler.HookAllButtons(this);

            // Captured before the discovery branch below can overwrite EmptyLegend.
            m_emptyCmoString = m_expSummary.EmptyLegend;
            m_filterDlg = new ApplyFiltersSummary();
            m_bFilteredView = false;

			m_treeNodes = treeNodes;
			m_hotfixCmos = cmos;
            
            m_oneOrMoreHotfixCmos = new CollectionOfICmo();
            m_zeroHotfixCmos = new CollectionOfICmo();
            
            if (bDiscoveryRunning)
            {
                m_expSummary.EmptyLegend =
                    LocalisedString.Load("Hotfix_Cmo_",
                                         "$DiscoveryInProgress");
            }
			else if (cmos.Count > 0)
			{
                // All summaries are loaded here in their original order, zero-hotfix ones
                // included, which matches the checkbox's designer default of Checked.
                ArrayList items = new ArrayList(cmos.Count);

				foreach (ICmo cmo in cmos)
				{
                    HotfixSummaryCmo hsCmo = (HotfixSummaryCmo)cmo;

                    if (hsCmo.HotfixCount != 0)
                    {
                        m_oneOrMoreHotfixCmos.Add(cmo);
                    }
                    else
                    {
                        m_zeroHotfixCmos.Add(cmo);
                    }

					items.Add(new AssociatedCmoExplorerItem(cmo,
						HotfixExtension.Framework));
				}
				m_expSummary.BeginUpdate();
                m_expSummary.LoadViewWithCmoExplorerItems(items);
                m_expSummary.EndUpdate();
            }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummaryHotfix));
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_chckBxShowZeroHotfix = new System.Windows.Forms.CheckBox();
            this.m_expSummary = new Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorer();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_lnkApplyFilter = new Obrotro.WinFormsControls.Forms.TLinkLabel();
            this.m_lnkClearFilter = new Obrotro.WinFormsControls.Forms.TLinkLabel();
            this.m_lnkExport = new Obrotro.WinFormsControls.Forms.TLinkLabel();
            this.m_saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_chckBxShowZeroHotfix);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // m_chckBxShowZeroHotfix
            // 
            resources.ApplyResources(this.m_chckBxShowZeroHotfix, "m_chckBxShowZeroHotfix");
            this.m_chckBxShowZeroHotfix.Checked = true;
            this.m_chckBxShowZeroHotfix.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_chckBxShowZeroHotfix.Name = "m_chckBxShowZeroHotfix";
            this.m_chckBxShowZeroHotfix.UseMnemonic = false;
            this.m_chckBxShowZeroHotfix.CheckedChanged += new System.EventHandler(this.m_chckBxShowZeroHotfix_CheckedChanged);
            // 
            // m_expSummary
            // 
            this.m_expSummary.AllowDrop = true;
            this.m_expSummary.AutoArrangeOnDisplay = false;
            this.m_expSummary.AutoSort = false;
            this.m_expSummary.CanBeDeleted = false;
            this.m_expSummary.CanBePrinted = false;
            this.m_expSummary.CanBeRefreshed = true;
            this.m_expSummary.CanCopy = true;
            this.m_expSummary.CmoExplorerViewType = Obrotro.CMI.CmiInterface.ICmoExplorerView.Graphical;
            resources.ApplyResources(this.m_expSummary, "m_expSummary");
            this.m_expSummary.DrawCustomFocusRectangle = false;
            this.m_expSummary.ExplorerGraphicalViewBackgroundImageOrigin = new System.Drawing.Point(0, 0);
            this.m_expSummary.ExplorerGraphicalViewBackgroundImagePath = null;
            this.m_expSummary.ExplorerGraphicalViewIconSize = Obrotro.CMI.CmiInterface.ExplorerGraphicalViewIconSize.Large;
            this.m_expSummary.ExplorerGraphicalViewShowCustomControls = true;
            this.m_expSummary.ExplorerGraphicalViewShowLabels = true;
            this.m_expSummary.ExplorerViewType = Obrotro.CMI.CmiInterface.ExplorerView.Details;
            this.m_expSummary.Name = "m_expSummary";
            this.m_expSummary.ToolTip = null;
            this.m_expSummary.CMIRefresh += new System.EventHandler(this.m_expSummary_CMIRefresh);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_lnkApplyFilter);
            this.panel2.Controls.Add(this.m_lnkClearFilter);
            this.panel2.Controls.Add(this.m_lnkExport);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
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
            // m_saveFileDialog
            // 
            resources.ApplyResources(this.m_saveFileDialog, "m_saveFileDialog");
            // 
            // SummaryHotfix
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_expSummary);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "SummaryHotfix";
            this.Enter += new System.EventHandler(this.SummaryHotfix_Enter);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The dialog is reset to the full unfiltered set each time, so filters always apply to all
        /// summaries rather than stacking on an earlier filtered result. Cancel leaves the view and
        /// mode unchanged.
        /// </summary>
        private void m_lnkApplyFilter_LinkClicked(object sender, 
            LinkLabelLinkClickedEventArgs e)
        {
            m_filterDlg.ResetInitialCmos(m_hotfixCmos);
            DialogResult res = m_filterDlg.ShowDialog();
            if (res == DialogResult.OK)
            {
                m_bFilteredView = true;
                m_expSummary.BeginUpdate();
                // Cleared before the count check, so a filter matching nothing leaves the explorer
                // empty and showing its empty legend.
                m_expSummary.Items.Clear();
                CollectionOfICmo filteredCmos = m_filterDlg.FilteredCmos;

                m_filteredOneOrMoreHotfixCmos = new CollectionOfICmo();
                m_filteredZeroHotfixCmos = new CollectionOfICmo();

                if (filteredCmos.Count > 0)
                {
                    ArrayList items = new ArrayList(filteredCmos.Count);
                    foreach (ICmo cmo in filteredCmos)
                    {
                        HotfixSummaryCmo hsCmo = (HotfixSummaryCmo)cmo;

                        // Matches with hotfixes are always shown. Zero-hotfix matches are always
                        // recorded but displayed only when the checkbox is ticked, so toggling
                        // later needs no new filter pass.
                        if (hsCmo.HotfixCount != 0)
                        {
                            m_filteredOneOrMoreHotfixCmos.Add(cmo);
                            items.Add(new AssociatedCmoExplorerItem(cmo,
                                HotfixExtension.Framework));
                        }
                        else
                        {
                            m_filteredZeroHotfixCmos.Add(cmo);
                            if (m_chckBxShowZeroHotfix.Checked)
                            {
                                items.Add(new AssociatedCmoExplorerItem(cmo,
                                    HotfixExtension.Framework));
                            }
                        }                       
                    }
                    m_expSummary.BeginUpdate();
                    m_expSummary.LoadViewWithCmoExplorerItems(items);
                    m_expSummary.EndUpdate();
                }
                m_expSummary.EndUpdate();
            }
        }

        /// <summary>
        /// Export passes ExportWorker a list with one element: the whole collection, not its
        /// individual items. A filtered export takes the dialog's full result, zero-hotfix entries
        /// included, whatever the checkbox state.
        /// </summary>
        private void m_lnkExport_LinkClicked(object sender, 
            LinkLabelLinkClickedEventArgs e)
        {
            DialogResult res = m_saveFileDialog.ShowDialog();
            if (res == DialogResult.OK)
            {            
                ArrayList cmos = new ArrayList();
                if (m_bFilteredView)
                {
                    cmos.Add(m_filterDlg.FilteredCmos);
                }
                else
                {
                    cmos.Add(m_hotfixCmos);
                }                

                ExportWorker worker = new ExportWorker(m_saveFileDialog.FileName,
                    LocalisedString.Load("SnapinGlobal_", "$HotfixSummary"), cmos);
                worker.Export();
            }
        }

		#region IExtensionView Members

		public void AddMenusAndVerbsChangeCallback(MenuAndVerbsChangedCallback menuChangeCallback)
		{
		}

		public void OnDelete()
		{
		}

		public void OnRefresh()
		{
			HotfixExtension.Trace.TraceEntryExit("Summary View Refresh");
            // Everything below runs only when the library reports a successful refresh; otherwise
            // the view and all lists keep their previous contents.
            if (HotfixExtension.Extension.HotfixLibrary.Refresh(m_treeNodes))
            {
                m_expSummary.BeginUpdate();
                m_expSummary.Items.Clear();
                bool bDiscoveryRunning;
                CollectionOfHotfixSummary hotfixSummaries =
                    HotfixExtension.Extension.HotfixLibrary.GetHotfixSummaries(
                    m_treeNodes, out bDiscoveryRunning);
                // The full set is rebuilt from fresh summary objects, and the two unfiltered lists
                // are emptied in place. While discovery is running they stay empty, and so does
                // the explorer.
                m_hotfixCmos = new CollectionOfICmo();
                m_oneOrMoreHotfixCmos.Clear();
                m_zeroHotfixCmos.Clear();

                if (bDiscoveryRunning)
                {
                    m_expSummary.EmptyLegend = 
                        LocalisedString.Load("Hotfix_Cmo_",
                        "$DiscoveryInProgress");
                }
                else
                {
                    // Restores the legend captured in the constructor, replacing any discovery
                    // message left from an earlier refresh.
                    m_expSummary.EmptyLegend = m_emptyCmoString;

                    foreach (HotfixSummary summary in hotfixSummaries)
                    {
                        HotfixSummaryCmo hotfixSummaryCmo = 
                            new HotfixSummaryCmo(summary);
                        // Same split as in the constructor, but tested as HotfixCount > 0 on the
                        // summary rather than != 0 on the cmo.
                        if (summary.HotfixCount > 0)
                        {
                            m_oneOrMoreHotfixCmos.Add(hotfixSummaryCmo);
                        }
                        else
                        {
                            m_zeroHotfixCmos.Add(hotfixSummaryCmo);
                        }
                        m_hotfixCmos.Add(hotfixSummaryCmo);
                    }
                    // In filtered mode the dialog is fed the new set and its FilteredCmos is read
                    // back, so the filtered lists are rebuilt against fresh objects without
                    // reopening the dialog.
                    if (m_bFilteredView)
                    {
                        m_filterDlg.ResetInitialCmos(m_hotfixCmos);
                        CollectionOfICmo filteredCmos = m_filterDlg.FilteredCmos;
                        m_filteredOneOrMoreHotfixCmos = new CollectionOfICmo();
                        m_filteredZeroHotfixCmos = new CollectionOfICmo();
                        if (filteredCmos.Count > 0)
                        {
                            ArrayList items = 
                                new ArrayList(filteredCmos.Count);
                            foreach (ICmo cmo in filteredCmos)
                            {
                                HotfixSummaryCmo hsCmo = (HotfixSummaryCmo)cmo;

                                // Same show/record rule as in the apply-filter handler:
                                // zero-hotfix matches are stored but shown only when the checkbox
                                // is ticked.
                                if (hsCmo.HotfixCount != 0)
                                {
                                    m_filteredOneOrMoreHotfixCmos.Add(cmo);
                                    items.Add(new AssociatedCmoExplorerItem(cmo,
                                        HotfixExtension.Framework));
                                }
                                else
                                {
                                    m_filteredZeroHotfixCmos.Add(cmo);
                                    if (m_chckBxShowZeroHotfix.Checked)
                                    {
                                        items.Add(new AssociatedCmoExplorerItem(cmo,
                                            HotfixExtension.Framework));
                                    }
                                }
                            }
                            m_expSummary.BeginUpdate();
                            m_expSummary.LoadViewWithCmoExplorerItems(items);
                            m_expSummary.EndUpdate();
                        }
                    }
                    else if (m_chckBxShowZeroHotfix.Checked)
                    {
                        // Unlike the constructor, this path groups the items: all summaries with
                        // hotfixes come first, then the zero-hotfix ones. For example, with 3 of
                        // each the first 3 rows are the ones with hotfixes.
                        int len =
                            m_oneOrMoreHotfixCmos.Count + m_zeroHotfixCmos.Count;
                        ArrayList items = new ArrayList(len);
                        foreach (ICmo cmo in m_oneOrMoreHotfixCmos)
                        {
                            items.Add(new AssociatedCmoExplorerItem(cmo,
                                HotfixExtension.Framework));
                        }
                        foreach (ICmo cmo in m_zeroHotfixCmos)
                        {
                            items.Add(new AssociatedCmoExplorerItem(cmo,
                                HotfixExtension.Framework));
                        }
                        m_expSummary.LoadViewWithCmoExplorerItems(items);
                    }
                    else
                    {
                        // With the checkbox cleared, only summaries with hotfixes are loaded. The
                        // zero-hotfix list is still filled, so ticking the box later can show them
                        // without a refresh.
                        int len = m_oneOrMoreHotfixCmos.Count;
                        ArrayList items = new ArrayList(len);
                        foreach (ICmo cmo in m_oneOrMoreHotfixCmos)
                        {                           
                            items.Add(new AssociatedCmoExplorerItem(cmo,
                                HotfixExtension.Framework));                            
                        }
                        m_expSummary.LoadViewWithCmoExplorerItems(items);
                    }                    
                }
                m_expSummary.EndUpdate();
            }
		}

		public void OnPrint()
		{
		}

		/// <summary>
		/// The explorer's own refresh request takes the same path as a framework-driven OnRefresh.
		/// </summary>
		private void m_expSummary_CMIRefresh(object sender, EventArgs e)
		{
			HotfixExtension.Trace.TraceEntryExit("CMI Refresh Summary view");
			OnRefresh();
		}

		/// <summary>
		/// The setter ignores assigned values, so this always reports false; CanBePrinted and
		/// CanBeRefreshed below follow the same pattern with their own fixed values.
		/// </summary>
		public bool CanBeDeleted
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		public bool CanBePrinted
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		/// <summary>
		/// A new, empty collection is returned on every read, so this view offers no action tasks.
		/// </summary>
		public CollectionOfICmiTask ActionTasks
		{
			get
			{
				return new CollectionOfICmiTask();
			}
		}

		public bool CanBeRefreshed
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

        public void OnCmosModified(
            Obrotro.CMI.CmiInterface.CollectionOfICmo changedCmos,
            Obrotro.CMI.CmiInterface.NotificationFlags notificationFlags)
        {
        }

		#endregion

        /// <summary>
        /// Rebuilds the explorer from the stored lists rather than reloading data. The lists come
        /// from the filtered pair when a filter is active and from the unfiltered pair otherwise.
        /// For example, with 3 summaries that have hotfixes and 2 that do not, ticking the box
        /// shows 5 rows (the 3 first) and clearing it shows 3.
        /// </summary>
        private void m_chckBxShowZeroHotfix_CheckedChanged(object sender, 
            EventArgs e)
        {
            CollectionOfICmo oneOrMoreHotfixCmosToProcess;
            CollectionOfICmo zeroHotfixesCmosToProcess;
            if (!m_bFilteredView)
            {
                oneOrMoreHotfixCmosToProcess = m_oneOrMoreHotfixCmos;
                zeroHotfixesCmosToProcess = m_zeroHotfixCmos;
            }
            else
            {
                oneOrMoreHotfixCmosToProcess = m_filteredOneOrMoreHotfixCmos;
                zeroHotfixesCmosToProcess = m_filteredZeroHotfixCmos;
            }
            m_expSummary.BeginUpdate();
            if (m_chckBxShowZeroHotfix.Checked)
            {
                m_expSummary.Items.Clear();
                int len = zeroHotfixesCmosToProcess.Count + 
                    oneOrMoreHotfixCmosToProcess.Count;
                // When both lists are empty the explorer stays cleared and shows its empty legend.
                if (len > 0)
                {
                    ArrayList items = new ArrayList(len);
                    foreach (ICmo cmo in oneOrMoreHotfixCmosToProcess)
                    {
                        items.Add(new AssociatedCmoExplorerItem(cmo,
                            HotfixExtension.Framework));
                    }
                    foreach (ICmo cmo in zeroHotfixesCmosToProcess)
                    {
                        items.Add(new AssociatedCmoExplorerItem(cmo,
                            HotfixExtension.Framework));
                    }
                    m_expSummary.LoadViewWithCmoExplorerItems(items);
                }
            }
            else
            {
                m_expSummary.Items.Clear();
                if (oneOrMoreHotfixCmosToProcess.Count > 0)
                {
                    ArrayList items = 
                        new ArrayList(oneOrMoreHotfixCmosToProcess.Count);
                    foreach (ICmo cmo in oneOrMoreHotfixCmosToProcess)
                    {
                        items.Add(new AssociatedCmoExplorerItem(cmo,
                            HotfixExtension.Framework));
                    }
                    m_expSummary.LoadViewWithCmoExplorerItems(items);
                }
            }
            m_expSummary.EndUpdate();
        }

        /// <summary>
        /// Does nothing unless a filter is active. It restores the unfiltered lists under the
        /// current checkbox state, without calling the library again.
        /// </summary>
        private void m_lnkClearFilter_LinkClicked(object sender, 
            LinkLabelLinkClickedEventArgs e)
        {
            if (m_bFilteredView)
            {
                m_bFilteredView = false;
                m_expSummary.BeginUpdate();
                if (m_chckBxShowZeroHotfix.Checked)
                {
                    m_expSummary.Items.Clear();
                    int len = 
                        m_zeroHotfixCmos.Count +
                        m_oneOrMoreHotfixCmos.Count;
                    if (len > 0)
                    {
                        ArrayList items = new ArrayList(len);
                        foreach (ICmo cmo in m_oneOrMoreHotfixCmos)
                        {
                            items.Add(new AssociatedCmoExplorerItem(cmo,
                                HotfixExtension.Framework));
                        }
                        foreach (ICmo cmo in m_zeroHotfixCmos)
                        {
                            items.Add(new AssociatedCmoExplorerItem(cmo,
                                HotfixExtension.Framework));
                        }
                        m_expSummary.LoadViewWithCmoExplorerItems(items);
                    }
                }
                else
                {
                    m_expSummary.Items.Clear();
                    if (m_oneOrMoreHotfixCmos.Count > 0)
                    {
                        ArrayList items = 
                            new ArrayList(m_oneOrMoreHotfixCmos.Count);
                        foreach (ICmo cmo in m_oneOrMoreHotfixCmos)
                        {
                            items.Add(new AssociatedCmoExplorerItem(cmo,
                                HotfixExtension.Framework));
                        }
                        m_expSummary.LoadViewWithCmoExplorerItems(items);
                    }
                }
                m_expSummary.EndUpdate();
                // A new dialog instance is created, so the next Apply Filter starts from the
                // dialog's initial state instead of the previous filter settings.
                m_filterDlg = new ApplyFiltersSummary();
            }
        }

        /// <summary>
        /// Whenever the view gains focus, focus moves to the show-zero-hotfix checkbox.
        /// </summary>
        private void SummaryHotfix_Enter(object sender, EventArgs e)
        {
            m_chckBxShowZeroHotfix.Focus();
        }
	}
}
