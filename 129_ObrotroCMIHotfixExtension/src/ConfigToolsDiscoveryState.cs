/*
 * A cross-product discovery state that searches the direct children of the discovered tree for the
 * node whose identifier carries the configuration-tools GUID. It reports a new management node
 * against that node through the discovery callback. Discovery ends at once if the manager has
 * already aborted. The remaining interface members do nothing, and AddCmoOrTreeNode returns null.
 */
using System;
using System.Collections.Specialized;
using System.Security.Principal;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.DiscoveryManager;
using Obrotro.CMI.HotfixExtension.Cmos.Management;
using Obrotro.CMI.HotfixExtension.Cmos.SuiteConfiguration;

using Obrotro.CMI.HotfixExtension.Utils;

using Obrotro.Diagnostics;
using Microsoft.Win32;


namespace Obrotro.CMI.HotfixExtension
{
    /// <summary>
    /// Discovery state that adds the management node below the configuration tools node.
    /// </summary>

    public class ConfigToolsDiscoveryState  : ICrossProductDiscoveryState
    {
		/// <summary>
		/// This GUID is appended to the "CMIEXT:" prefix and compared case-sensitively with each
		/// node's GlobalObjectIdentifier. Guid.ToString gives the lowercase hyphenated form, so
		/// that is the form that matches.
		/// </summary>
		private static readonly Guid c_configToolsGuid = new Guid( "B7A7D03C-E556-48B6-AE45-E0B877349E4F" );
        private Extension m_extension;
        public ConfigToolsDiscoveryState(Extension extension)
        {
            m_extension = extension;
        }

        public void Discover( CrossProductDiscoveryCallback discoveryCallback, string productLocalisedName,
            CmoTreeNode cmoTree )
        {
            ObjectView.DumpTree(cmoTree);

			if (DiscoveryManager.DiscoveryAborted)
			{
				return;
			}

			// Only the immediate children are searched. The first match ends discovery, and if no
			// child matches, nothing is reported.
			foreach(CmoTreeNode node in cmoTree.Children)
			{
				//Check whether CMI Extension node is present
				if(node.Cmo.GlobalObjectIdentifier.Equals("CMIEXT:" + c_configToolsGuid))
				{
					// ManagementNode is attached under a new suite root, but only ManagementNode
					// is passed to the callback, together with the matching node.
					CmoTreeNode ReporterRoot = new CmoTreeNode(new SuiteConfigurationCmo());
					CmoTreeNode ManagementNode = new CmoTreeNode(new ManagementCmo());

                    ReporterRoot.AddChild(ManagementNode);

					discoveryCallback( node, ManagementNode, null );

					return;
				}
			}
        }

        public object AddCmoOrTreeNode( CmoTreeNode node, CmoTreeNode topLevelNode, StringCollection path )
        {
            return null;
        }

        public void DeleteStructuredCmos( CollectionOfICmo cmos )
        {
        }

        public void DeleteUnstructuredCmos( CollectionOfICmo cmos )
        {
        }

        public void Pause()
        {
        }

        public void ProcessAddedCmos( CollectionOfICmo cmos )
        {
        }

        public void ProcessMovedCmos( CollectionOfICmo cmos )
        {
        }

        public void Resume()
        {
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// The manager is fetched from the extension on every access rather than stored here.
        /// </summary>
        private CrossProductDiscoveryManager DiscoveryManager
        {
            get { return m_extension.DiscoveryManager; }
        }
	}
}
