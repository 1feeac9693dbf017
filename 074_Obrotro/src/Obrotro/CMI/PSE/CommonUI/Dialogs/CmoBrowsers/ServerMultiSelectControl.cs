/*
 * Sets up a multi-select browser that lists server objects, lets the user navigate through server
 * folders, and hides servers through a chain of filters. The constructor loads localized labels
 * into u_strings, and one of the Initialize overloads must then be called, because each filter
 * reads its label text from that dictionary when it is built. The operating-system and name
 * filters are always added, the enterprise filter only when a filter type is given, and a
 * licensing predicate is added last. The OS and enterprise filters ask the framework for each
 * node's associated objects and judge the servers among them.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.CmoSelector;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Cmo.ServerFolder;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.CmoBrowsers
{
    [SuppressUTOnClassAttribute(UTTypes.FramworkControlBugs, "Contains framework controls that have bugs")]
    public class ServerMultiSelectControl : CmoMultiSelectControl
    {
        private EnterpriseAndPlatinumOnlyFilter m_imFilter;
        private WindowsOSFilter m_osFilter;
        private ContainsFilter m_containsFilter;
        private LicensableFeature m_licensableFeature;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Filled with localized labels by InitializeComponent and handed to every filter
        /// constructor, so it must be populated before Initialize runs.
        /// </summary>
        private StringDictionary u_strings;

        public ServerMultiSelectControl()
        {
            InitializeComponent();
            ButtonHandler.HookAllButtons(this);
        }

        public void Initialize(ICmiFramework2 framework, EnterpriseFilterType enterpriseFilterType, FilterSelectMode enterpriseFilterMode)
        {
            // Passes a null feature, so the licensing check falls back to
            // LicensableFeature.MinimumSupportedEditions.
            Initialize(framework, enterpriseFilterType, enterpriseFilterMode, null);
        }

        public void Initialize(ICmiFramework2 framework, LicensableFeature feature)
        {
            // Passes EnterpriseFilterType.None, so no enterprise filter is created and only the
            // licensing feature narrows the list.
            Initialize(framework, EnterpriseFilterType.None, FilterSelectMode.ForceOff, feature);
        }

        private void Initialize(ICmiFramework2 framework, EnterpriseFilterType enterpriseFilterType, FilterSelectMode enterpriseFilterMode, LicensableFeature feature)
        {
            // The selectable types are servers and server details, while server folders are the
            // containers the user can browse through.
            Framework = framework;

            // Configure the cmo boundary
            CollectionOfICboType boundaryCbos = new CollectionOfICboType();
            boundaryCbos.Add(ServerCmoType.Instance);
            boundaryCbos.Add(ServerDetailsCmoType.Instance);
            CboTypes = boundaryCbos;

            // configure the containingCbos
            CollectionOfICboType containerCbos = new CollectionOfICboType();
            containerCbos.Add(ServerFolderCmoType.Instance);
            ContainerCboTypes = containerCbos;

            // Configure enterprise filter if required.
            if (enterpriseFilterType != EnterpriseFilterType.None)
            {
                m_imFilter = new EnterpriseAndPlatinumOnlyFilter(framework, enterpriseFilterType, enterpriseFilterMode, u_strings);
                AddGuiFilter(m_imFilter);
            }

            // Do default 'gui' filter creation
            m_osFilter = new WindowsOSFilter(framework, u_strings);
            m_containsFilter = new ContainsFilter(this, u_strings);
            m_licensableFeature = feature ?? LicensableFeature.MinimumSupportedEditions;
            AddGuiFilter(m_osFilter);
            AddGuiFilter(m_containsFilter);

            // Unlike the GUI filters above, this predicate has no menu entry and is passed in as a
            // method delegate.
            AddFilter(LicensableFeatureFilter);
        }

        /// <summary>
        /// Returns true when the node's object does not support m_licensableFeature. Objects with
        /// their own edition checks are tested first; objects that belong to a farm are judged by
        /// that farm; any other object also returns true.
        /// </summary>
        private bool LicensableFeatureFilter(CmoTreeNode target)
        {
            if (target.Cmo is ISupportEditionChecks)
            {
                return !m_licensableFeature.IsSupportedOn(target.Cmo as ISupportEditionChecks);
            }
            if (target.Cmo is ICmoInFarm)
            {
                return !m_licensableFeature.IsSupportedOn(((ICmoInFarm)target.Cmo).Farm);
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, if there is one, before the base control is torn
            // down.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each dictionary key matches its resource name. The filter classes look up these same
        /// keys, so a renamed key must be changed in both places.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerMultiSelectControl));
            this.u_strings = new StringDictionary();

            this.SuspendLayout();
			u_strings["InstallationManagement"] = resources.GetString("InstallationManagement");
            u_strings["EnterpriseAndPlatinumOnly"] = resources.GetString("EnterpriseAndPlatinumOnly");
            u_strings["WINDOWS_SER_2003"] = resources.GetString("WINDOWS_SER_2003");
            u_strings["WINDOWS_SER_2003x64"] = resources.GetString("WINDOWS_SER_2003x64");
            u_strings["WINDOWS_LONGHORN"] = resources.GetString("WINDOWS_LONGHORN");
            u_strings["WINDOWS_LONGHORNx64"] = resources.GetString("WINDOWS_LONGHORNx64");
            u_strings["ServerContains"] = resources.GetString("ServerContains");
            u_strings["ServerContainsTitle"] = resources.GetString("ServerContainsTitle");
            u_strings["ServerContainsPrompt"] = resources.GetString("ServerContainsPrompt");
            resources.ApplyResources(this, "$this");
            this.Name = "ServerMultiSelectControl";
            this.ResumeLayout(false);

        }

        // ---------------------------------------------------------------------
        // A connection filter for selecting servers that 'contain' a given name
        // ---------------------------------------------------------------------
        private class ContainsFilter : CmoSingleGuiFilterBase, IDisposable
        {
            private IWin32Window m_parent;
            private TextEntryBox m_dialog;
            private string m_dialogTitle;
            private string m_dialogText;
            /// <summary>
            /// Starts empty so that Exclude can run before the dialog has ever been shown; an empty
            /// search text is found in every name, so nothing is excluded.
            /// </summary>
            private string m_filterString = "";

            public ContainsFilter(IWin32Window parent, StringDictionary strings)
            {
                m_parent = parent;
                Initialize(strings["ServerContains"]);
                m_dialogTitle = strings["ServerContainsTitle"];
                m_dialogText = strings["ServerContainsPrompt"];

            }

            public override bool Activated(int menuItemIndex)
            {

                // The dialog is created on first use and reused afterwards, so it shows the text
                // entered last time; it is released in Dispose.
                if (m_dialog == null)
                {
                    m_dialog = new TextEntryBox(m_dialogText, m_dialogTitle);
                }
                if (m_dialog.Display(m_parent) == DialogResult.OK)
                {
                    // When the dialog is cancelled, the previous search text stays in force. Text
                    // that is only whitespace trims to empty, which turns filtering off.
                    m_filterString = m_dialog.NewText.Trim();
                }
                // For example, entering " web " keeps the text "web", filtering turns on, and a
                // server named "WebSrv01" is kept because the match ignores case.
                m_bFiltering = (m_filterString.Length > 0);
                return m_bFiltering;
            }

            public override void ResetFilter()
            {
                m_filterString = "";
                m_bFiltering = false;
            }

            /// <summary>
            /// The actual filtering code. This is where the filter is performed.
            /// </summary>
            public override bool Exclude(CmoTreeNode node)
            {
                if (node == null)
                {
                    throw new ArgumentNullException("node");
                }
                // A node is excluded when its name does not contain the search text, using the
                // current culture and ignoring case.
                return (node.Cmo.Name.IndexOf(m_filterString, StringComparison.CurrentCultureIgnoreCase) < 0);
            }

            protected virtual void Dispose(bool disposing)
            {
                // The finalizer reaches this method with false, so the dialog is released only
                // through an explicit Dispose call.
                if (disposing)
                {
                    if (m_dialog != null)
                        m_dialog.Dispose();
                }
            }

            #region IDisposable Members

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            #endregion

            ~ContainsFilter()
            {
                Dispose(false);
            }

        }

        // ---------------------------------------------------------------------------------------
        // A gui filter for filtering out servers that don't support 
        // enterprise (and platinum) only and servers that support IM.
        // ---------------------------------------------------------------------------------------
        private class EnterpriseAndPlatinumOnlyFilter : CmoSingleGuiFilterBase
        {
            private ICmiFramework framework;
            private FilterSelectMode filterMode;
            private EnterpriseFilterType filterType;

            /// <summary>
            /// The base constructor receives true only for FilterSelectMode.ForceOn.
            /// </summary>
            public EnterpriseAndPlatinumOnlyFilter(ICmiFramework framework, EnterpriseFilterType filterType, FilterSelectMode filterMode, StringDictionary strings)
                : base(filterMode == FilterSelectMode.ForceOn)
            {
                // The SupportsIM type gets the "InstallationManagement" label; every other type
                // gets the "EnterpriseAndPlatinumOnly" label.
                string filterText = strings[(filterType == EnterpriseFilterType.SupportsIM) ? "InstallationManagement" : "EnterpriseAndPlatinumOnly"];
                Initialize(filterText);

                this.framework = framework;
                this.filterMode = filterMode;
                this.filterType = filterType;
            }

            /// <summary>
            /// The actual filtering code. This is where the filter is performed.
            /// </summary>
            public override bool Exclude(CmoTreeNode node)
            {
                if (node == null)
                {
                    throw new ArgumentNullException("node");
                }

                // Note: BTU11 - this is a linear search and will not scale well.
                CollectionOfICmo cmos = framework.GetCmosAssociatedWith(node.Cmo);
                // The node is excluded as soon as one associated object fails the edition test. An
                // empty collection, or one with no servers, keeps the node.
                foreach (ICmo cmo in cmos)
                {
                    if (Exclude(cmo))
                    {
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// Only servers can cause exclusion. A server is kept when it supports either the ENT
            /// or the PLT edition, and excluded when it supports neither.
            /// </summary>
            private static bool Exclude(ICmo cmo)
            {
                ServerCmo server = cmo as ServerCmo;
                if (server == null)
                {
                    return false;
                }

                if (server.SupportsEdition(LicensableFeature.ENT))
                {
                    return false;
                }

                if (server.SupportsEdition(LicensableFeature.PLT))
                {
                    return false;
                }

                return true;
            }

            public override bool IsDisabled
            {
                get
                {
                    // The menu entry can be toggled only in UserSelectable mode; ForceOn and
                    // ForceOff leave it fixed.
                    return !(filterMode == FilterSelectMode.UserSelectable);
                }
            }

            public override void ResetFilter()
            {
                // In forced modes the reset is skipped, so a filter that was set on or off stays
                // that way after the other filters are cleared.
                if (filterMode == FilterSelectMode.UserSelectable)
                {
                    base.ResetFilter();
                }
            }
        }


        private class WindowsOSFilter : CmoMultiGuiFilterBase
        {
            /// <summary>
            /// These indexes must match the order of the labels in filterConfig below, because
            /// FilterOn looks entries up by position.
            /// </summary>
            private const int WINDOWS_2003 = 0;
            private const int WINDOWS_2003x64 = 1;
            private const int WINDOWS_LONGHORN = 2;
            private const int WINDOWS_LONGHORNx64 = 3;

            private ICmiFramework framework;

            public WindowsOSFilter(ICmiFramework framework, StringDictionary strings)
            {
                string[] filterConfig = 
                {
                 strings["WINDOWS_SER_2003"],
                 strings["WINDOWS_SER_2003x64"],
                 strings["WINDOWS_LONGHORN"],
                 strings["WINDOWS_LONGHORNx64"]
                };
                Initialize(filterConfig);

                this.framework = framework;
            }

            /// <summary>
            /// The actual filtering code. This is where the filter is performed.
            /// </summary>
            public override bool Exclude(CmoTreeNode node)
            {
                if (node == null)
                {
                    throw new ArgumentNullException("node");
                }

                // Note: BTU11 - this is a linear search and will not scale well.
                CollectionOfICmo cmos = framework.GetCmosAssociatedWith(node.Cmo);
                // Same rule as the enterprise filter: one failing associated server excludes the
                // node, and a node with no associated servers is kept.
                foreach (ICmo cmo in cmos)
                {
                    if (Exclude(cmo))
                    {
                        return true;
                    }
                }

                return false;
            }

            private bool Exclude(ICmo cmo)
            {
                // Starts as excluded, so an OS value that has no case below, and therefore no menu
                // entry, is hidden.
                bool exclude = true;

                ServerCmo server = cmo as ServerCmo;
                if (server == null)
                {
                    return false;
                }

                switch (server.OSType)
                {
                    // A server whose OS is unknown is always kept, whatever entries are selected.
                    case OsType.Windows_Unknown:
                        exclude = false;
                        break;
                    case OsType.Windows_2003:
                        // A server on a listed OS is kept only when FilterOn reports true for its
                        // index; for example, a Windows_2003x64 server is hidden when FilterOn(1)
                        // is false.
                        if (FilterOn(WINDOWS_2003))
                        {
                            exclude = false;
                        }
                        break;
                    case OsType.Windows_2003x64:
                        if (FilterOn(WINDOWS_2003x64))
                        {
                            exclude = false;
                        }
                        break;
                    case OsType.Windows_Longhorn:
                        if (FilterOn(WINDOWS_LONGHORN))
                        {
                            exclude = false;
                        }
                        break;
                    case OsType.Windows_Longhornx64:
                        if (FilterOn(WINDOWS_LONGHORNx64))
                        {
                            exclude = false;
                        }
                        break;
                    default:
                        break;
                }

                return exclude;
            }
        }

    }
}
