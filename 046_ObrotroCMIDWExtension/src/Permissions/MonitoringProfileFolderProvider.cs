/*
 * Finds the monitoring profile folders of a named farm by walking the extension's structured CMO
 * tree, and exposes each one through the IMonitoringProfileFolder interface.
 * GetMonitoringProfileFolders goes from the root nodes to the farm, then to its first monitoring
 * configuration child, then to that node's first server monitoring child. It wraps each profile
 * folder found beneath that node in a PermissionMonitoringProfileFolder. Each wrapper reads its
 * name, DN and id from the folder CMO, and builds its sub-folder wrappers from the CMO's own tree
 * node on every access.
 */
using System;
using System.Collections.Generic;


using Obrotro.CMI.DWExtension;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using FarmCmo = Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo;

namespace Obrotro.CMI.DWExtension.Permissions
{

    public class MonitoringProfileFolderProvider : IMonitoringProfileFolderProvider
    {
        /// <summary>
        /// Extension whose tree is searched and whose Guid is reported; it is set once by the
        /// constructor.
        /// </summary>
        DWCmiExtension m_extension;

        public Guid ProviderExtensionsGuid { get { return m_extension.Guid; } }

        public MonitoringProfileFolderProvider(DWCmiExtension extension)
        {
            m_extension = extension;
        }

        public object GenericCall(object arg1, object arg2)
        {
            return null;
        }

        public List<IMonitoringProfileFolder> GetMonitoringProfileFolders(string farmName)
        {

            List<IMonitoringProfileFolder> ret = new List<IMonitoringProfileFolder>();

            CmoTreeNode farmNode = null;
            // Only the first root node whose farm CMO name equals farmName is used, and the match
            // is an exact, case-sensitive string comparison.
            foreach (CmoTreeNode rootNode in m_extension.StructuredCmoTreeNodes)
            {
                if (rootNode.Cmo is FarmCmo && (rootNode.Cmo as FarmCmo).Name == farmName)
                {
                    farmNode = rootNode;
                    break;
                }
            }
            // Each missing level on the path returns the empty list rather than null, so callers
            // can iterate the result directly.
            if (farmNode == null)
                return ret;

            CmoTreeNode node = null;
            // Only the first monitoring configuration child is searched and any later ones are
            // ignored; the same first-match rule applies to the server monitoring node below.
            foreach (CmoTreeNode childNode in farmNode.Children)
            {
                if (childNode.Cmo is MonitoringConfigCmo)
                {
                    node = childNode;
                    break;
                }
            }

            if (node == null)
                return ret;

            CmoTreeNode serverMonitoringNode = null;
            foreach (CmoTreeNode childNode in node.Children)
            {
                if (childNode.Cmo is ServerMonitoringCmo)
                {
                    serverMonitoringNode = childNode;
                    break;
                }
            }
            if (serverMonitoringNode == null)
                return ret;


            // Only direct children are collected here; nested sub-folders are reached later
            // through each wrapper's ChildNodes.
            foreach (CmoTreeNode childNode in serverMonitoringNode.Children)
            {
                if (childNode.Cmo is MonitoringProfileFolderCmo)
                {
                    PermissionMonitoringProfileFolder mpf = new PermissionMonitoringProfileFolder(childNode);
                    ret.Add(mpf);
                }
            }
            return ret;
        }
    }

    public class PermissionMonitoringProfileFolder : IMonitoringProfileFolder
    {
        private MonitoringProfileFolderCmo m_folderCmo;

        public PermissionMonitoringProfileFolder(MonitoringProfileFolderCmo folderCmo)
        {
            m_folderCmo = folderCmo;
        }

        public PermissionMonitoringProfileFolder(CmoTreeNode treeNode)
        {
            // The as cast leaves m_folderCmo null when the node holds another CMO type, and the
            // property getters would then throw. Both callers in this file check the node's CMO
            // type before constructing.
            m_folderCmo = treeNode.Cmo as MonitoringProfileFolderCmo;
        }

        /// <summary>
        /// A fresh list of wrappers for the direct sub-folders is built on each read, so it
        /// reflects the tree at that moment; it is empty when the CMO has no tree node.
        /// </summary>
        public List<IMonitoringProfileFolder> ChildNodes
        {
            get
            {
                List<IMonitoringProfileFolder> ret = new List<IMonitoringProfileFolder>();

                if (m_folderCmo.CmoTreeNode == null)
                    return ret;
                foreach (CmoTreeNode childNode in m_folderCmo.CmoTreeNode.Children)
                {
                    if (childNode.Cmo is MonitoringProfileFolderCmo)
                    {
                        PermissionMonitoringProfileFolder mpf = new PermissionMonitoringProfileFolder(childNode);
                        ret.Add(mpf);
                    }
                }
                return ret;
            }
        }

        public string Name
        {
            get { return m_folderCmo.Name; }
        }

        public string FolderDN
        {
            // The DN comes from the CMO's SDK object; PLVContext reads the same value to scope
            // folder privilege checks.
            get { return m_folderCmo.SdkObject.DN; }
        }

        public long FolderId
        {
            get { return m_folderCmo.Uid; }
        }

        public object GenericCall(object arg1, object arg2)
        {
            return null;
        }

    }
}
