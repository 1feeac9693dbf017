using System;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CpsSdk.Monitoring;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.CmiLib.CustomControls.CmoSelector;
using Obrotro.CMI.DWExtension.CmoTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Server;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Forms;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Forms.Server
{
    public partial class SetMonitoringConfiguration : Form
    {
        public SetMonitoringConfiguration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The selector offers only monitoring profiles, rooted at the farm's top-level profile
        /// folder. If that folder or the server default config has not been discovered, the
        /// matching option is disabled. The designer default then decides the starting choice.
        /// </summary>
        public SetMonitoringConfiguration(Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farmCmo, CollectionOfICmo serverCmos)
            : this()
        {
            m_farmCmo = farmCmo;
            // The selector needs ICmiFramework2, so the extension's framework must implement it or
            // the cast throws.
            u_profileSelector.Framework = farmCmo.Extension.Framework;
            // setup the profile selector
            if (m_farmCmo.DiscoveredObjectsLookup.TopLevelMonitoringProfileFolderCmo != null)
            {
                u_profileSelector.CboTypes = new CollectionOfICboType(new ICboType[] { MonitoringProfileCmoType.Instance });
                CollectionOfCmoTreeNode nodes = new CollectionOfCmoTreeNode();
                nodes.Add(farmCmo.DiscoveredObjectsLookup.TopLevelMonitoringProfileFolderCmo.CmoTreeNode);
                u_profileSelector.RootNodes = nodes;
            }
            else
            {
                // disable the user options for selecting a profile
                u_useProfileRadio.Enabled = false;
                u_profileSelector.Enabled = false;
            }

            // disable server defaults radio button if there are no Server Default Config Cmo's
            if (m_farmCmo.DiscoveredObjectsLookup.ServerDefaultConfigCmo == null)
            {
                u_useServerDefaultRadio.Enabled = false;
            }

            // establish the initial radio button selection by seeing if all selected servers
            // are using the same profile
            SetInitialState(serverCmos);
        }

        /// <summary>
        /// Server defaults are picked only when every server shares one config. Otherwise the
        /// designer default stays checked, and that also holds for an empty collection. Every item
        /// must be a server Cmo or the cast throws.
        /// </summary>
        private void SetInitialState(CollectionOfICmo serverCmos)
        {
            ICmo currentProfileCmo = null;
            foreach (ICmo serverObj in serverCmos)
            {
                Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo serverCmo = (Obrotro.CMI.DWExtension.CmoTypes.Server.Cmo)serverObj;
                if (currentProfileCmo == null)
                {
                    currentProfileCmo = serverCmo.AssociatedProfileCmo;
                }
                else
                {
                    // This is a reference comparison, so two separate CMOs for the same profile
                    // count as different.
                    if (currentProfileCmo != serverCmo.AssociatedProfileCmo)
                    {
                        currentProfileCmo = null;
                        break;
                    }
                }
            }

            if (currentProfileCmo != null)
            {
                if (currentProfileCmo is ServerDefaultMonitoringConfigCmo)
                {
                    u_useServerDefaultRadio.Checked = true;
                }
                else
                {
                    u_useProfileRadio.Checked = true;
                    // The selected node is set so the selector opens on the shared profile.
                    u_profileSelector.SelectedNode = ((MonitoringProfileCmo)currentProfileCmo).CmoTreeNode;
                }
            }
        }

        public bool UseServerDefaults
        {
            get { return u_useServerDefaultRadio.Checked; }
        }

        /// <summary>
        /// This is null when server defaults are chosen, when nothing is selected, or when the
        /// selection is a folder rather than a profile.
        /// </summary>
        public MonitoringProfileCmo SelectedMonitoringProfile
        {
            get
            {
                if (!u_useServerDefaultRadio.Checked)
                {
                    if (u_profileSelector.SelectedNode != null)
                    {
                        if (u_profileSelector.SelectedNode.Cmo is MonitoringProfileCmo)
                        {
                            return (MonitoringProfileCmo)u_profileSelector.SelectedNode.Cmo;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Only this radio is wired, but it fires whenever the choice flips between the two radios,
        /// which is enough to keep the selector in step.
        /// </summary>
        private void u_useServerDefaultRadio_CheckedChanged(object sender, EventArgs e)
        {
            u_profileSelector.Enabled = u_useProfileRadio.Checked;
        }

        private void u_ok_Click(object sender, EventArgs e)
        {
            // A folder cannot be assigned to servers, so it is rejected here.
            if (!UseServerDefaults && (u_profileSelector.SelectedNode.Cmo is MonitoringProfileFolderCmo))
            {
                string message = LocalisedString.Load("$SelectProfileText");
                string caption = LocalisedString.Load("$SelectProfileCaption");
                CtxMessageBox.Show(message, caption, CtxButton.OK, MessageBoxIcon.Information);
            }
            else
            {
                // Only a valid choice closes the dialog, so the user can pick a profile after the message.
                this.DialogResult = DialogResult.OK;
            }
        }

        private void SetMonitoringConfiguration_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Help is shown only when the farm has an extension with a framework.
            if (m_farmCmo.Extension != null && (m_farmCmo.Extension.Framework != null))
            {
                m_farmCmo.Extension.Framework.ShowHelp(DWCmiExtension.GetHelpTopic());
            }
        }

        private Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo m_farmCmo;
    }
}
