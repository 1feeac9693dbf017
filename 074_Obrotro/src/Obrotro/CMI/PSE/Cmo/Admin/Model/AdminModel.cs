/*
 * Holds editable copies of one administrator's settings for a farm: email, SMS number and gateway,
 * enabled flag and privilege type. Initialize copies them in from an AdminCmo, and WriteOutCmo
 * writes the same values to one or more AdminCmo objects and saves each one. For custom admins,
 * the permissions come from a tree rooted at RootFolder. GetLeafTasks walks that tree, going
 * through folder nodes and their PermissionNode children, and collects the checked leaves into a
 * PermissionDictionary. Subclasses supply DefaultCustomPrivs and call Initialize themselves.
 */
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CpsSdk.Common;
using System.Collections.Generic;
using System;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.Cmo.Admin.Model
{
    /// <summary>
    /// Common model for Admin model object. Doesn't worry about host-specific properties.
    /// </summary>
    public abstract class AdminModel : IAdminModel
    {
        private FarmCmo m_farm;
        /// <summary>
        /// Until Initialize runs, the model holds empty strings, enabled = true and ViewOnly.
        /// </summary>
        private string m_email = "";
        private string m_smsNumber = "";
        private string m_smsGateway = "";
        private ReadOnlyCollection<string> m_allGateways = new ReadOnlyCollection<string>(new string[] { });
        private bool m_enabled = true;
        private PrivilegeType m_type = PrivilegeType.ViewOnly;
        /// <summary>
        /// WriteOutCmo reads this when PermissionType is CustomAdmin, so it must be set, with a Tag
        /// holding PermissionNode items, before a custom admin is written.
        /// </summary>
        private TreeNode m_rootFolder;
        protected AdminModel(FarmCmo farm)
        {
            m_farm = farm;
        }

        public FarmCmo Farm { get { return m_farm; } }

        // helper function to copy values into this model
        protected void Initialize(AdminCmo admin)
        {
            // A null admin throws ArgumentNullException before any property is changed.
            if (admin == null)
            {
                throw new ArgumentNullException("admin");
            }
            Email = admin.Email;
            SmsNumber = admin.SmsNumber;
            SmsGateway = admin.SmsGateway;
            AdminEnabled = admin.Enabled;
            PermissionType = admin.PermissionType;
        }
        public string Email 
        { 
            get { return m_email; } 
            set { m_email = value; }
        }

        public string SmsNumber 
        { 
            get { return m_smsNumber; }
            set { m_smsNumber = value; }
        }

        public string SmsGateway
        {
            get { return m_smsGateway; }
            set { 
                m_smsGateway = value; }
        }

        /// <summary>
        /// Allows enumeration of all the supported gateways.
        /// </summary>
        public ReadOnlyCollection<string> AllGateways
        {
            get { return m_allGateways; }
        }

        public abstract PermissionDictionary DefaultCustomPrivs { get; }

        public bool AdminEnabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        public PrivilegeType PermissionType
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public TreeNode RootFolder
        {
            get { return m_rootFolder; }
            set { m_rootFolder = value; }
        }

        /// <summary>
        /// Write the properties shared by the admin model to the given cmos and save them.
        /// For custom admins, the permissions are taken from the permission tree.
        /// </summary>
        protected virtual void WriteOutCmo(params AdminCmo[] cmos)
        {
            // If it's custom, read the checked tasks from the permission tree
            PermissionDictionary tasks = new PermissionDictionary();
            // The values are read once before the loop, so every cmo passed in receives the same
            // snapshot.
            PrivilegeType administratorType = PermissionType;
            if (administratorType == PrivilegeType.CustomAdmin)
            {
                // For any type other than CustomAdmin, tasks stays empty and the cmo's existing
                // permissions are not passed to MakeEquivalent.
                GetLeafTasks(this.RootFolder, tasks);
            }
            string email = Email;
            string sms = SmsNumber;
            string gate = SmsGateway;
            bool enabled = AdminEnabled;

            foreach (AdminCmo cmo in cmos)
            {
                cmo.Email = email;
                cmo.SmsNumber = sms;
                cmo.SmsGateway = gate;
                cmo.Enabled = enabled;
                if (administratorType == PrivilegeType.CustomAdmin)
                {
                    cmo.Permissions.MakeEquivalent(tasks);
                }
                // The permission type is written after the permissions, and Save runs per cmo, so
                // an exception in one Save leaves later cmos unsaved.
                cmo.PermissionType = administratorType;
                cmo.Save();
            }
        }

        public static void GetLeafTasks(TreeNode treeNode, PermissionDictionary tasks)
        {
            // The folder's own permission nodes are visited first, then its child folders
            // recursively, so all folders under treeNode contribute.
            IEnumerable<PermissionNode> privileges = treeNode.Tag as IEnumerable<PermissionNode>;
            foreach (PermissionNode privilege in privileges)
            {
                GetLeafTasks(privilege, tasks);
            }
            foreach (TreeNode child in treeNode.Nodes)
            {
                GetLeafTasks(child, tasks);
            }
        }

        /// <summary>
        /// Only leaves count. A node with children is never added, even when checked. For example,
        /// a parent with two leaf children, one checked, adds one entry keyed by that leaf's
        /// FolderDN.
        /// </summary>
        static void GetLeafTasks(PermissionNode treeNode, PermissionDictionary tasks)
        {
            if (treeNode.Nodes.Count == 0)
            {
                if (treeNode.Checked)
                {
                    tasks.Add(treeNode.FolderDN, treeNode.Priv);
                }
            }
            else
            {
                foreach (PermissionNode child in treeNode.Nodes)
                {
                    GetLeafTasks(child, tasks);
                }
            }
        }
    }
}
