/*
 * Shows a hotfix comparison as up to three explorer lists: the configurations, the hotfixes
 * missing from servers and the extra hotfixes found on servers. The constructor stores the three
 * collections and fills the configuration list. When there are missing or extra entries, it also
 * builds two dictionaries that map each server name to its hotfix names, then shows the by-hotfix
 * view. The two radio buttons switch between UpdateHotfixView and UpdateServersView, which both
 * rebuild the missing and extra lists from the same stored fields. The export link writes the
 * configurations plus the data of the view now selected to a file the user picks.
 */
namespace Obrotro.CMI.HotfixExtension.Views
{
    /// <summary>
    /// The control's only direct child is panel1, which stacks the configuration, display-mode,
    /// missing and extra controls with padding panels between them.
    /// </summary>
    public class Results : System.Windows.Forms.UserControl
    {
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Shows one item per configuration. It fills the whole control when the constructor gets
		/// incomplete input.
		/// </summary>
		private Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorer m_cmoExplorerConfiguration;
		/// <summary>
		/// Holds the two radio buttons, the export link and a label. It is hidden on both early
		/// returns in the constructor, so switching view and exporting are only possible when there
		/// is missing or extra data.
		/// </summary>
		private System.Windows.Forms.Panel m_panelDisplayMode;

		private Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorer m_cmoExplorerMissing;
		private System.Windows.Forms.Panel m_panelPadding;
		private Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorer m_cmoExplorerExtra;
		private System.Windows.Forms.Panel m_panelPadding2;
		private Obrotro.WinFormsControls.Forms.TLabel tLabel1;
		private System.Windows.Forms.RadioButton m_rdoBttnByHotfix;
		private System.Windows.Forms.RadioButton m_rdoBttnByServer;
		private System.Windows.Forms.LinkLabel m_linkExportResult;
		/// <summary>
		/// These three fields are assigned only in the constructor, so the counts the view methods
		/// test never change while the control exists. Any of them may be null, but only on the
		/// early return that hides every control that reads them.
		/// </summary>
		private Obrotro.CMI.HotfixExtension.HotfixLibraryWorker.CollectionOfHotfixConfiguration m_hotfixConfigurations;
		private Obrotro.CMI.HotfixExtension.HotfixLibraryWorker.CollectionOfMissingHotfixConfiguration m_missingHotfixes;
		private Obrotro.CMI.HotfixInterface.Data.CollectionOfHotfix m_extraHotfixes;
		private System.Windows.Forms.SaveFileDialog m_saveFileDialog;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Maps server name to a StringCollection of hotfix names. HybridDictionary is
		/// case-sensitive by default, so server names that differ only in case get separate
		/// entries.
		/// </summary>
		private System.Collections.Specialized.HybridDictionary m_extraServersDictionary = 
			new System.Collections.Specialized.HybridDictionary();
		private System.Collections.Specialized.HybridDictionary m_missingServersDictionary = 
			new System.Collections.Specialized.HybridDictionary();

		/// <summary>
		/// The caller passes all three collections for a full result. Passing null for any one of
		/// them gives an empty configuration view.
		/// </summary>
		public Results(Obrotro.CMI.HotfixExtension.HotfixLibraryWorker.CollectionOfHotfixConfiguration hotfixConfigurations, 
			Obrotro.CMI.HotfixExtension.HotfixLibraryWorker.CollectionOfMissingHotfixConfiguration missingHotfixes,
			Obrotro.CMI.HotfixInterface.Data.CollectionOfHotfix extraHotfixes)
		{
			InitializeComponent();

			ButtonHandler.HookAllButtons(this);
			
			m_hotfixConfigurations = hotfixConfigurations;
			m_missingHotfixes = missingHotfixes;
			m_extraHotfixes = extraHotfixes;

			// If nothing was passed in, then show only the configuration explorer
			if(hotfixConfigurations == null || missingHotfixes == null || extraHotfixes == null)
            {
				// This runs before the configuration explorer is loaded. If any argument is null,
				// it stays visible but has no items, and Fill docking lets it take all of panel1.
				m_panelDisplayMode.Visible = false;
				m_cmoExplorerMissing.Visible = false;
				m_panelPadding.Visible = false;
				m_cmoExplorerExtra.Visible = false;
				m_panelPadding2.Visible = false;
				m_cmoExplorerConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;

				return;
            }

			// Setup the Hotfix Configuration view
			System.Collections.ArrayList hotfixConfigurationExplorerItems = 
				new System.Collections.ArrayList(hotfixConfigurations.Count);
			// Each configuration is wrapped first in a HotfixConfigurationCmo and then in an
			// explorer item tied to the extension's Framework. The same Cmo type is used again for
			// export.
			foreach(Obrotro.CMI.HotfixExtension.HotfixLibraryWorker.HotfixConfiguration hotfixConfiguration
				in hotfixConfigurations)
            {
				hotfixConfigurationExplorerItems.Add(new Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.AssociatedCmoExplorerItem(
					new Obrotro.CMI.HotfixExtension.Cmos.HotfixConfiguration.HotfixConfigurationCmo(hotfixConfiguration),
					Obrotro.CMI.HotfixExtension.HotfixExtension.Framework));
            }
			m_cmoExplorerConfiguration.EnableSingleExplorerCollapse = true;
			// BeginUpdate and EndUpdate bracket the load, so the explorer takes in the whole list
			// in one update.
			m_cmoExplorerConfiguration.BeginUpdate();
			m_cmoExplorerConfiguration.LoadViewWithCmoExplorerItems(hotfixConfigurationExplorerItems);
			m_cmoExplorerConfiguration.EndUpdate();

			// If nothing is missing, then don't show the others for missing/extra
			if(missingHotfixes.Count == 0 && extraHotfixes.Count == 0)
            {
				// Both collections are empty here, so the server dictionaries are never built and
				// stay empty.
				m_panelDisplayMode.Visible = false;
				m_cmoExplorerMissing.Visible = false;
				m_panelPadding.Visible = false;
				m_cmoExplorerExtra.Visible = false;
				m_panelPadding2.Visible = false;

				// Expand and contract the configuration explorer to force a vertical resize
				m_cmoExplorerConfiguration.SingleExplorerCollapsed = true;
				m_cmoExplorerConfiguration.SingleExplorerCollapsed = false;

				return;
            }


			// Set up the dictionaries which are used to display by server
			m_cmoExplorerConfiguration.SingleExplorerCollapsed = true;
			m_extraServersDictionary = new System.Collections.Specialized.HybridDictionary();
			m_missingServersDictionary = new System.Collections.Specialized.HybridDictionary();
			foreach(Obrotro.CMI.HotfixExtension.HotfixLibraryWorker.MissingHotfixConfiguration missingHotfix
				in missingHotfixes)
            {
				// For example, missing entries (SrvA, HF1), (SrvA, HF2) and (SrvB, HF1) give SrvA
				// to [HF1, HF2] and SrvB to [HF1]. The indexer returns null for a server not yet
				// added, and that null starts a new collection.
				System.Collections.Specialized.StringCollection hotfixes = 
					(System.Collections.Specialized.StringCollection)m_missingServersDictionary[missingHotfix.ServerName];

				// Don't have this server yet, add it
				if(hotfixes == null)
                {
					hotfixes = new System.Collections.Specialized.StringCollection();
					m_missingServersDictionary[missingHotfix.ServerName] = hotfixes;
				}
				// This line will add multiple of the same hotfix configuration, but the ExplorerItem
				// type handles discarding that (requires a valid key to use)
				hotfixes.Add(missingHotfix.HotfixConfiguration.HotfixName);
            }

			// Setup the server list for the extra hotfixes
			foreach(Obrotro.CMI.HotfixInterface.Data.Hotfix extraHotfix
				in extraHotfixes)
            {
				// This mirrors the missing-hotfix grouping, but it reads ServerName and Name
				// straight from each Hotfix.
				System.Collections.Specialized.StringCollection hotfixes =
					(System.Collections.Specialized.StringCollection)m_extraServersDictionary[extraHotfix.ServerName];

				// Don't have this server yet, add it
				if (hotfixes == null)
				{
					hotfixes = new System.Collections.Specialized.StringCollection();
					m_extraServersDictionary[extraHotfix.ServerName] = hotfixes;
				}
				// This line will add multiple of the same hotfix, but the ExplorerItem
				// type handles discarding that (requires a valid key to use)
				hotfixes.Add(extraHotfix.Name);
			}

			// Make sure the explorers are in single explorer mode
			m_cmoExplorerMissing.EnableSingleExplorerCollapse = true;
			m_cmoExplorerExtra.EnableSingleExplorerCollapse = true;
			// Force a resize by updating the hotfix view
			UpdateHotfixView();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here. The child controls in Controls are
			// handled by the base Dispose.
			if( disposing && components != null )
            {
				components.Dispose();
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
				   components = new System.ComponentModel.Container();
				   System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Results));
				   this.panel1 = new System.Windows.Forms.Panel();
				   this.m_panelPadding2 = new System.Windows.Forms.Panel();
				   this.m_cmoExplorerExtra = new Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorer();
				   this.m_panelPadding = new System.Windows.Forms.Panel();
				   this.m_cmoExplorerMissing = new Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorer();
				   this.m_panelDisplayMode = new System.Windows.Forms.Panel();
				   this.m_linkExportResult = new System.Windows.Forms.LinkLabel();
				   this.m_rdoBttnByServer = new System.Windows.Forms.RadioButton();
				   this.m_rdoBttnByHotfix = new System.Windows.Forms.RadioButton();
				   this.tLabel1 = new Obrotro.WinFormsControls.Forms.TLabel();
				   this.m_cmoExplorerConfiguration = new Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorer();
				   this.m_saveFileDialog = new System.Windows.Forms.SaveFileDialog();
				   this.panel1.SuspendLayout();
				   this.m_panelDisplayMode.SuspendLayout();
				   this.SuspendLayout();
				   resources.ApplyResources(this.panel1, "panel1");
				   this.panel1.Controls.Add(this.m_panelPadding2);
				   this.panel1.Controls.Add(this.m_cmoExplorerExtra);
				   this.panel1.Controls.Add(this.m_panelPadding);
				   this.panel1.Controls.Add(this.m_cmoExplorerMissing);
				   this.panel1.Controls.Add(this.m_panelDisplayMode);
				   this.panel1.Controls.Add(this.m_cmoExplorerConfiguration);
				   this.panel1.Name = "panel1";
				   resources.ApplyResources(this.m_panelPadding2, "m_panelPadding2");
				   this.m_panelPadding2.Name = "m_panelPadding2";
				   this.m_cmoExplorerExtra.AllowDrop = true;
				   this.m_cmoExplorerExtra.AutoArrangeOnDisplay = true;
				   this.m_cmoExplorerExtra.AutoSort = false;
				   this.m_cmoExplorerExtra.CanBeDeleted = false;
				   this.m_cmoExplorerExtra.CanBePrinted = false;
				   this.m_cmoExplorerExtra.CanBeRefreshed = false;
				   this.m_cmoExplorerExtra.CanCopy = true;
				   this.m_cmoExplorerExtra.CmoExplorerViewType = Obrotro.CMI.CmiInterface.ICmoExplorerView.List;
				   resources.ApplyResources(this.m_cmoExplorerExtra, "m_cmoExplorerExtra");
				   this.m_cmoExplorerExtra.DrawCustomFocusRectangle = false;
				   this.m_cmoExplorerExtra.ExplorerGraphicalViewBackgroundImageOrigin = new System.Drawing.Point(0, 0);
				   this.m_cmoExplorerExtra.ExplorerGraphicalViewBackgroundImagePath = null;
				   this.m_cmoExplorerExtra.ExplorerGraphicalViewIconSize = Obrotro.CMI.CmiInterface.ExplorerGraphicalViewIconSize.TwentyFour;
				   this.m_cmoExplorerExtra.ExplorerGraphicalViewShowCustomControls = true;
				   this.m_cmoExplorerExtra.ExplorerGraphicalViewShowLabels = true;
				   this.m_cmoExplorerExtra.ExplorerViewType = Obrotro.CMI.CmiInterface.ExplorerView.XPExplorerView;
				   this.m_cmoExplorerExtra.Name = "m_cmoExplorerExtra";
				   this.m_cmoExplorerExtra.ToolTip = null;
				   resources.ApplyResources(this.m_panelPadding, "m_panelPadding");
				   this.m_panelPadding.Name = "m_panelPadding";
				   this.m_cmoExplorerMissing.AllowDrop = true;
				   this.m_cmoExplorerMissing.AutoArrangeOnDisplay = true;
				   this.m_cmoExplorerMissing.AutoSort = false;
				   this.m_cmoExplorerMissing.CanBeDeleted = false;
				   this.m_cmoExplorerMissing.CanBePrinted = false;
				   this.m_cmoExplorerMissing.CanBeRefreshed = false;
				   this.m_cmoExplorerMissing.CanCopy = true;
				   this.m_cmoExplorerMissing.CmoExplorerViewType = Obrotro.CMI.CmiInterface.ICmoExplorerView.List;
				   resources.ApplyResources(this.m_cmoExplorerMissing, "m_cmoExplorerMissing");
				   this.m_cmoExplorerMissing.DrawCustomFocusRectangle = false;
				   this.m_cmoExplorerMissing.ExplorerGraphicalViewBackgroundImageOrigin = new System.Drawing.Point(0, 0);
				   this.m_cmoExplorerMissing.ExplorerGraphicalViewBackgroundImagePath = null;
				   this.m_cmoExplorerMissing.ExplorerGraphicalViewIconSize = Obrotro.CMI.CmiInterface.ExplorerGraphicalViewIconSize.TwentyFour;
				   this.m_cmoExplorerMissing.ExplorerGraphicalViewShowCustomControls = true;
				   this.m_cmoExplorerMissing.ExplorerGraphicalViewShowLabels = true;
				   this.m_cmoExplorerMissing.ExplorerViewType = Obrotro.CMI.CmiInterface.ExplorerView.XPExplorerView;
				   this.m_cmoExplorerMissing.Name = "m_cmoExplorerMissing";
				   this.m_cmoExplorerMissing.ToolTip = null;
				   this.m_panelDisplayMode.Controls.Add(this.m_linkExportResult);
				   this.m_panelDisplayMode.Controls.Add(this.m_rdoBttnByServer);
				   this.m_panelDisplayMode.Controls.Add(this.m_rdoBttnByHotfix);
				   this.m_panelDisplayMode.Controls.Add(this.tLabel1);
				   resources.ApplyResources(this.m_panelDisplayMode, "m_panelDisplayMode");
				   this.m_panelDisplayMode.Name = "m_panelDisplayMode";
				   resources.ApplyResources(this.m_linkExportResult, "m_linkExportResult");
				   this.m_linkExportResult.Name = "m_linkExportResult";
				   this.m_linkExportResult.TabStop = true;
				   this.m_linkExportResult.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_linkExportResult_LinkClicked);
				   resources.ApplyResources(this.m_rdoBttnByServer, "m_rdoBttnByServer");
				   this.m_rdoBttnByServer.Name = "m_rdoBttnByServer";
				   this.m_rdoBttnByServer.CheckedChanged += new System.EventHandler(this.m_rdoBttnByServer_CheckedChanged);
				   resources.ApplyResources(this.m_rdoBttnByHotfix, "m_rdoBttnByHotfix");
				   this.m_rdoBttnByHotfix.Checked = true;
				   this.m_rdoBttnByHotfix.Name = "m_rdoBttnByHotfix";
				   this.m_rdoBttnByHotfix.TabStop = true;
				   this.m_rdoBttnByHotfix.CheckedChanged += new System.EventHandler(this.m_rdoBttnByHotfix_CheckedChanged);
				   this.tLabel1.AccessibleName = null;
				   this.tLabel1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
				   this.tLabel1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
				   resources.ApplyResources(this.tLabel1, "tLabel1");
				   this.tLabel1.Name = "tLabel1";
				   this.tLabel1.TruncatedToolTipText = null;
				   this.tLabel1.UnTruncatedToolTipText = null;
				   this.m_cmoExplorerConfiguration.AllowDrop = true;
				   this.m_cmoExplorerConfiguration.AutoArrangeOnDisplay = true;
				   this.m_cmoExplorerConfiguration.AutoSort = false;
				   this.m_cmoExplorerConfiguration.CanBeDeleted = false;
				   this.m_cmoExplorerConfiguration.CanBePrinted = false;
				   this.m_cmoExplorerConfiguration.CanBeRefreshed = false;
				   this.m_cmoExplorerConfiguration.CanCopy = true;
				   this.m_cmoExplorerConfiguration.CmoExplorerViewType = Obrotro.CMI.CmiInterface.ICmoExplorerView.List;
				   resources.ApplyResources(this.m_cmoExplorerConfiguration, "m_cmoExplorerConfiguration");
				   this.m_cmoExplorerConfiguration.DrawCustomFocusRectangle = false;
				   this.m_cmoExplorerConfiguration.ExplorerGraphicalViewBackgroundImageOrigin = new System.Drawing.Point(0, 0);
				   this.m_cmoExplorerConfiguration.ExplorerGraphicalViewBackgroundImagePath = null;
				   this.m_cmoExplorerConfiguration.ExplorerGraphicalViewIconSize = Obrotro.CMI.CmiInterface.ExplorerGraphicalViewIconSize.TwentyFour;
				   this.m_cmoExplorerConfiguration.ExplorerGraphicalViewShowCustomControls = true;
				   this.m_cmoExplorerConfiguration.ExplorerGraphicalViewShowLabels = true;
				   this.m_cmoExplorerConfiguration.ExplorerViewType = Obrotro.CMI.CmiInterface.ExplorerView.XPExplorerView;
				   this.m_cmoExplorerConfiguration.Name = "m_cmoExplorerConfiguration";
				   this.m_cmoExplorerConfiguration.ToolTip = null;
				   resources.ApplyResources(this.m_saveFileDialog, "m_saveFileDialog");
				   resources.ApplyResources(this, "$this");
				   this.Controls.Add(this.panel1);
				   this.Name = "Results";
				   this.panel1.ResumeLayout(false);
				   this.m_panelDisplayMode.ResumeLayout(false);
				   this.ResumeLayout(false);
		}
		#endregion

		private void m_rdoBttnByHotfix_CheckedChanged(object sender, System.EventArgs e)
        {
			// CheckedChanged fires on both radio buttons when the selection moves. The Checked
			// test makes only the newly selected button rebuild, so each switch rebuilds once.
			if(m_rdoBttnByHotfix.Checked == true)
            {
				UpdateHotfixView();
			}
		}

		private void m_rdoBttnByServer_CheckedChanged(object sender, System.EventArgs e)
        {
			if(m_rdoBttnByServer.Checked == true)
            {
				UpdateServersView();
			}
		}

		/// <summary>
		/// Shows one item per missing configuration and one per extra hotfix, with no grouping.
		/// Entries for the same hotfix on different servers therefore appear as separate items.
		/// </summary>
		private void UpdateHotfixView()
        {
			// Setup the Missing Hotfixes view
			
			if(m_missingHotfixes.Count > 0)
            {
				System.Collections.ArrayList missingHotfixConfigurationExplorerItems =
					new System.Collections.ArrayList(m_missingHotfixes.Count);
				foreach (Obrotro.CMI.HotfixExtension.HotfixLibraryWorker.MissingHotfixConfiguration missingHotfixConfiguration
					in m_missingHotfixes)
				{
					missingHotfixConfigurationExplorerItems.Add(new Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.AssociatedCmoExplorerItem(
						new Obrotro.CMI.HotfixExtension.Cmos.HotfixMissing.HotfixMissingCmo(missingHotfixConfiguration),
						Obrotro.CMI.HotfixExtension.HotfixExtension.Framework));
				}

				// Make sure the explorer is shown
				m_cmoExplorerMissing.SingleExplorerCollapsed = false;

				// Fill the explorer
				m_cmoExplorerMissing.BeginUpdate();
				// Both views load the same two explorers, so the earlier items are cleared before
				// the new list is loaded.
				m_cmoExplorerMissing.Items.Clear();
				m_cmoExplorerMissing.LoadViewWithCmoExplorerItems(missingHotfixConfigurationExplorerItems);
				m_cmoExplorerMissing.EndUpdate();
			}
			// Nothing missing, so hide the explorer and its header
			else
            {
				// The padding panel is hidden together with the missing list. Nothing here shows
				// them again, which is consistent because the count cannot change later.
				m_cmoExplorerMissing.Visible = false;
				m_panelPadding.Visible = false;
			}


			// Setup the Extra Hotfixes view
			if (m_extraHotfixes.Count > 0)
			{
				System.Collections.ArrayList extraHotfixConfigurationExplorerItems =
					new System.Collections.ArrayList(m_extraHotfixes.Count);
				foreach (Obrotro.CMI.HotfixInterface.Data.Hotfix extraHotfixConfiguration
					in m_extraHotfixes)
				{
					extraHotfixConfigurationExplorerItems.Add(new Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.AssociatedCmoExplorerItem(
						new Obrotro.CMI.HotfixExtension.Cmos.HotfixExtra.HotfixExtraCmo(extraHotfixConfiguration),
						Obrotro.CMI.HotfixExtension.HotfixExtension.Framework));
				}

				// Make sure the explorer is shown
				m_cmoExplorerExtra.SingleExplorerCollapsed = false;

				m_cmoExplorerExtra.BeginUpdate();
				m_cmoExplorerExtra.Items.Clear();
				m_cmoExplorerExtra.LoadViewWithCmoExplorerItems(extraHotfixConfigurationExplorerItems);
				m_cmoExplorerExtra.EndUpdate();
			}
			// Nothing extra, so hide the explorer
			else
            {
				m_cmoExplorerExtra.Visible = false;
			}

			// Toggle the single explorer state to refresh the divider
			m_cmoExplorerMissing.SingleExplorerCollapsed = true;
			m_cmoExplorerExtra.SingleExplorerCollapsed = true;
			m_cmoExplorerMissing.SingleExplorerCollapsed = false;
			m_cmoExplorerExtra.SingleExplorerCollapsed = false;
		}

		/// <summary>
		/// Shows one item per server, holding all of that server's hotfix names. It tests the
		/// collection counts, not the dictionary counts. The two agree, because every collection
		/// entry adds or reuses a key, so a non-empty collection always gives a non-empty
		/// dictionary.
		/// </summary>
		private void UpdateServersView()
        {
			// Setup the Missing Hotfixes view

			if (m_missingHotfixes.Count > 0)
			{
				System.Collections.ArrayList missingServersExplorerItems =
					new System.Collections.ArrayList(m_missingServersDictionary.Count);
				// Items come out in the dictionary's enumeration order, which is not sorted by
				// server name.
				foreach(System.Collections.DictionaryEntry missingServer in m_missingServersDictionary)
                {
					string serverName = (string)missingServer.Key;
					System.Collections.Specialized.StringCollection missingHotfixes =
						(System.Collections.Specialized.StringCollection)missingServer.Value;
					missingServersExplorerItems.Add(new Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.AssociatedCmoExplorerItem(
						new Obrotro.CMI.HotfixExtension.Cmos.ServerHotfixes.MissingServerHotfixesCmo(serverName, missingHotfixes),
						Obrotro.CMI.HotfixExtension.HotfixExtension.Framework)
						);
				}
				// Make sure the explorer is shown
				m_cmoExplorerMissing.SingleExplorerCollapsed = false;

				// Fill the explorer
				m_cmoExplorerMissing.BeginUpdate();
				// Clearing first stops the by-hotfix items from staying next to the per-server
				// items.
				m_cmoExplorerMissing.Items.Clear();
				m_cmoExplorerMissing.LoadViewWithCmoExplorerItems(missingServersExplorerItems);
				m_cmoExplorerMissing.EndUpdate();
			}
			// Nothing missing, so hide the explorer and its header
			else
			{
				// Hidden for the same reason as in UpdateHotfixView. With a fixed count, both
				// views agree on which lists are visible.
				m_cmoExplorerMissing.Visible = false;
				m_panelPadding.Visible = false;
			}

			// Setup the Extra Hotfixes view
			if (m_extraHotfixes.Count > 0)
			{
				System.Collections.ArrayList extraServersExplorerItems =
					new System.Collections.ArrayList(m_extraServersDictionary.Count);
				foreach (System.Collections.DictionaryEntry extraServer in m_extraServersDictionary)
				{
					string serverName = (string)extraServer.Key;
					System.Collections.Specialized.StringCollection extraHotfixes =
						(System.Collections.Specialized.StringCollection)extraServer.Value;
					extraServersExplorerItems.Add(new Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.AssociatedCmoExplorerItem(
						new Obrotro.CMI.HotfixExtension.Cmos.ServerHotfixes.ExtraServerHotfixesCmo(serverName, extraHotfixes),
						Obrotro.CMI.HotfixExtension.HotfixExtension.Framework)
						);
				}
				// Make sure the explorer is shown
				m_cmoExplorerExtra.SingleExplorerCollapsed = false;

				// Fill the explorer
				m_cmoExplorerExtra.BeginUpdate();
				m_cmoExplorerExtra.Items.Clear();
				m_cmoExplorerExtra.LoadViewWithCmoExplorerItems(extraServersExplorerItems);
				m_cmoExplorerExtra.EndUpdate();
			}
			// Nothing extra, so hide the explorer
			else
			{
				m_cmoExplorerExtra.Visible = false;
			}

			// Toggle the single explorer state to refresh the divider
			m_cmoExplorerMissing.SingleExplorerCollapsed = true;
			m_cmoExplorerExtra.SingleExplorerCollapsed = true;
			m_cmoExplorerMissing.SingleExplorerCollapsed = false;
			m_cmoExplorerExtra.SingleExplorerCollapsed = false;
		}

		/// <summary>
		/// Nothing is built or written unless the user confirms the save dialog. A cancel returns
		/// without doing anything.
		/// </summary>
		private void m_linkExportResult_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
			System.Windows.Forms.DialogResult dlgResult = m_saveFileDialog.ShowDialog();

			if(dlgResult == System.Windows.Forms.DialogResult.OK)
			{
				// Each element is one CollectionOfICmo. The order is always configurations, then
				// missing, then extra, whichever view is selected.
				System.Collections.ArrayList collectionOfCollectionsOfICmo = 
					new System.Collections.ArrayList();

				// Add the configurations
				Obrotro.CMI.CmiInterface.CollectionOfICmo hotfixConfigurations = 
					new Obrotro.CMI.CmiInterface.CollectionOfICmo();
				// m_hotfixConfigurations is non-null here, because the link sits in
				// m_panelDisplayMode, which is hidden when any argument was null.
				foreach (Obrotro.CMI.HotfixExtension.HotfixLibraryWorker.HotfixConfiguration hotfixConfiguration
					in m_hotfixConfigurations)
				{
					hotfixConfigurations.Add(
						new Obrotro.CMI.HotfixExtension.Cmos.HotfixConfiguration.HotfixConfigurationCmo(hotfixConfiguration));
				}
				collectionOfCollectionsOfICmo.Add(hotfixConfigurations);

				// The radio button's state at click time decides which kind of missing and extra
				// data is written, so the export matches what the user sees.
				if(m_rdoBttnByHotfix.Checked == true)
                {
					// Add the by hotfix view data
					Obrotro.CMI.CmiInterface.CollectionOfICmo missingHotfixConfigurations = 
						new Obrotro.CMI.CmiInterface.CollectionOfICmo();
					foreach (Obrotro.CMI.HotfixExtension.HotfixLibraryWorker.MissingHotfixConfiguration missingHotfixConfiguration
						in m_missingHotfixes)
					{
						missingHotfixConfigurations.Add(
							new Obrotro.CMI.HotfixExtension.Cmos.HotfixMissing.HotfixMissingCmo(missingHotfixConfiguration));
					}

					// Both collections are built even when they are empty, so the export always
					// gets three collections.
					Obrotro.CMI.CmiInterface.CollectionOfICmo extraHotfixConfigurations = new Obrotro.CMI.CmiInterface.CollectionOfICmo();
					foreach (Obrotro.CMI.HotfixInterface.Data.Hotfix extraHotfixConfiguration
						in m_extraHotfixes)
					{
						extraHotfixConfigurations.Add(
							new Obrotro.CMI.HotfixExtension.Cmos.HotfixExtra.HotfixExtraCmo(extraHotfixConfiguration));
					}
					collectionOfCollectionsOfICmo.Add(missingHotfixConfigurations);
					collectionOfCollectionsOfICmo.Add(extraHotfixConfigurations);
				}
				else
                {
					// Add the by server view data
					Obrotro.CMI.CmiInterface.CollectionOfICmo missingServersHotfixConfigurations = 
						new Obrotro.CMI.CmiInterface.CollectionOfICmo();
					// Rebuilds the per-server Cmos from the same dictionaries that
					// UpdateServersView uses, so the export shows the same grouping as the view.
					foreach (System.Collections.DictionaryEntry missingServer
						in m_missingServersDictionary)
					{
						string serverName = (string)missingServer.Key;
						System.Collections.Specialized.StringCollection missingHotfixes =
							(System.Collections.Specialized.StringCollection)missingServer.Value;
						missingServersHotfixConfigurations.Add(
							new Obrotro.CMI.HotfixExtension.Cmos.ServerHotfixes.MissingServerHotfixesCmo(serverName, missingHotfixes));
					}

					Obrotro.CMI.CmiInterface.CollectionOfICmo extraServersHotfixConfigurations = 
						new Obrotro.CMI.CmiInterface.CollectionOfICmo();
					foreach (System.Collections.DictionaryEntry extraServer
						in m_extraServersDictionary)
					{
						string serverName = (string)extraServer.Key;
						System.Collections.Specialized.StringCollection extraHotfixes =
							(System.Collections.Specialized.StringCollection)extraServer.Value;
						extraServersHotfixConfigurations.Add(
							new Obrotro.CMI.HotfixExtension.Cmos.ServerHotfixes.ExtraServerHotfixesCmo(serverName, extraHotfixes));
					}
					collectionOfCollectionsOfICmo.Add(missingServersHotfixConfigurations);
					collectionOfCollectionsOfICmo.Add(extraServersHotfixConfigurations);
				}

				// Add the actual calls
				Obrotro.CMI.HotfixExtension.Export.ExportWorker exportWorker = 
					new Obrotro.CMI.HotfixExtension.Export.ExportWorker(
					m_saveFileDialog.FileName, 
					Obrotro.CMI.HotfixExtension.Localisation.LocalisedString.Load("Hotfix_Cmo_", "$Comparison_Result_View"),
					collectionOfCollectionsOfICmo);
				exportWorker.Export();
			}
        }
    }
}
