/*
 * Wraps one SDK MonitoringProfile as a console tree node, reading its name, key and uid from the
 * SDK object. Each of those getters sends exceptions to HandleEx and returns a fallback value. The
 * static AddCmos, UpdateCmos and DeleteCmos keep the farm's DiscoveredObjectsLookup (tree nodes
 * plus the set of profile names) and the node aggregators in step with SDK changes. OnRename
 * checks a new name against that name set, saves a renamed clone, then swaps the name in the set.
 * The SDK object is not serialized, so deserialization rebuilds only base state and m_sdkObject
 * stays null until SdkObject is assigned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Serialization;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Monitoring;
using Obrotro.CpsSdk.Base;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Tasks.MonitoringProfile;
using Obrotro.CMI.DWExtension.COM;
using Obrotro.CMI.DWExtension.Tasks;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.DWExtension.CmoTypes.Config
{
    /// <summary>
    /// A use case CMO representing a MonitoringProfile.
    /// </summary>
    [Serializable]
    public class MonitoringProfileCmo : MonitoringProfileCmoBase, IExtendedInfoView, Obrotro.CMI.CmiInterface.ICmoComparable
    {
        /// <summary>
        /// Null after deserialization. Name and Key then catch the NullReferenceException and
        /// return null, and Uid returns long.MinValue.
        /// </summary>
        [NonSerialized]
        private MonitoringProfile m_sdkObject;

        internal MonitoringProfileCmo(Cmo farmCmo, MonitoringProfile profile, DWCmiExtension ext)
            : base(farmCmo, ext)
        {
            m_sdkObject = profile;

            // Sets the CMO type and icon on the base. The deserialization path repeats this
            // through the same helper.
            InitializeBaseObject();
            UpdateDetailsColumns();
        }

        #region Serialization

        protected MonitoringProfileCmo(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// This must be overridden as this is where we recover objects which can't be 
        /// serialized
        /// </summary>
        /// <param name="sender"></param>
        public override void OnDeserialization(object sender)
        {
            base.OnDeserialization(this);
            // Only a null sender triggers re-initialisation. A call with a non-null sender
            // restores nothing beyond what the base does.
            if (sender == null)
            {
                // This is called twice, believe it or not
                // We only want to handle this once
                InitializeBaseObject();
            }
        }

        #endregion

        public override bool CanBeRenamed
        {
            get
            {
                try
                {
                    // Any exception from the permission check, for example from building
                    // PLVContext when the node has no folder parent, becomes false. Renaming is
                    // then simply unavailable.
                    return PLVCheck.PermittedToEdit(s_renamePermissions, this.PLVContext);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Check if the new profile name is valid
        /// </summary>
        /// <param name="newName"></param>
        /// <param name="farmCmo"></param>
        /// <returns></returns>
        internal static bool ValidProfileName(string newName, Cmo farmCmo)
        {
            // newName must not be null, because Trim is called on it directly. Whitespace-only
            // input such as "   " trims to length 0 and is rejected. Every rejection below shows
            // its own warning box, so callers only need the bool.
            if (newName.Trim().Length == 0)
            {
                string title = LocalisedString.Load("$MonProfileCreationErrorCaption");
                string msg = LocalisedString.Load("$MonProfileCreationErrorEmptyText");
                CtxMessageBox.Show(msg, title, CtxButton.OK, MessageBoxIcon.Warning);
                return false;
            }

            // A single character from CmoBase.INVALID_NAME_CHARS anywhere in the name rejects it.
            if (newName.IndexOfAny(BaseTypes.CmoBase.INVALID_NAME_CHARS) != -1)
            {
                string title = LocalisedString.Load("$MonProfileCreationErrorCaption");
                string msg = LocalisedString.Load("$MonProfileCreationErrorInvalidCharText");
                CtxMessageBox.Show(msg, title, CtxButton.OK, MessageBoxIcon.Warning);
                return false;
            }

            // The Monitoring Profile name has to be unique within the site
            if (!farmCmo.DiscoveredObjectsLookup.ProfileNameUnique(newName))
            {
                // The uniqueness check uses the lookup's name set. AddCmos, DeleteCmos and
                // OnRename keep that set filled.
                string title = LocalisedString.Load("$MonProfilesMustBeUniqueCaption");
                string msg = LocalisedString.Load("$MonProfilesMustBeUniqueText");
                CtxMessageBox.Show(msg, title, CtxButton.OK, MessageBoxIcon.Warning);
                // Profile name already used
                return false;
            }
            return true;
        }

        /// <summary>
        /// Attempt to rename the profile
        /// </summary>
        /// <param name="newName">New profile name</param>
        /// <returns></returns>
        public override bool OnRename(string newName)
        {
            // This is an exact, case-sensitive match. An unchanged name succeeds without a save,
            // and it never reaches the uniqueness check, which would otherwise report the
            // profile's own name as taken.
            if (Name == newName)
            {
                return true;
            }

            if (ValidProfileName(newName, this.FarmCmo))
            {
                try
                {
                    // Only the clone is renamed, so the wrapped object still holds the old name.
                    // That is why SdkObject.Name below still gives the name to replace. If Save
                    // throws, neither the wrapped object nor the lookup has changed.
                    MonitoringProfile newProf = SdkObject.Clone(); // don't save anything until rename is successful
                    newProf.Name = newName;
                    newProf.Save();

                    // Runs only after Save succeeds, so a failed save leaves the old name
                    // registered as taken.
                    this.FarmCmo.DiscoveredObjectsLookup.ReplaceProfileName(SdkObject.Name, newName);

                    return true;
                }

                catch (Exception ex)
                {
                    // The failure is reported through the SDK error handler and the rename is
                    // refused.
                    Extension.SDKErrorHandler.HandleSdkException(ex);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public void UpdateDetailsColumns()
        {
        }

        internal override IPLVContext PLVContext
        {
            get
            {
                // A new context is built on each access. It depends on FolderCmo, so the node must
                // already be attached under a folder.
                return new PLVContext(this.FolderCmo, this.FarmCmo);
            }
        }

        protected override CollectionOfICmiTask FilterTasks(CollectionOfICmiTask allTasks)
        {
            return allTasks; // don't do any filtering for this type of Cmo currently
        }

        #region PublicProperties

        [CmiDetailColumn(0, 120, "NameColumn")]
        public override string Name
        {
            get
            {
                try
                {
                    // Catches the exception when m_sdkObject is null or the SDK read fails, and
                    // falls through to return null.
                    return m_sdkObject.Name;
                }
                catch (Exception e) { HandleEx(e); }
                return null;
            }
        }

        /// <summary>
        /// MonitoringProfile folder that contain this profile
        /// </summary>
        internal MonitoringProfileFolderCmo FolderCmo
        {
            get
            {
                // CmoTreeNode and its parent must be set, otherwise this throws. If the parent is
                // not a folder, the result is null. ParentUid and ParentKey dereference this
                // result directly.
                return CmoTreeNode.Parent.Cmo as MonitoringProfileFolderCmo;
            }
        }

        /// <summary>
        /// SDK Monitoring profile object
        /// </summary>
        internal override MonitoringProfile SdkObject
        {
            get
            {
                return m_sdkObject;
            }
            set
            {
                m_sdkObject = value;
            }
        }

        internal override long Uid
        {
            get
            {
                try
                {
                    return this.m_sdkObject.Uid;
                }
                catch (Exception e) { HandleEx(e); }
                // long.MinValue marks a failed read. CreateGlobalObjectIdentifier would embed it,
                // giving "<type>:-9223372036854775808:<farm>".
                return long.MinValue;
            }
        }

        /// <summary>
        /// Traverse the list of parents and find the top level MonitoringProfileFolderCmo
        /// </summary>
        internal MonitoringProfileFolderCmo TopLevelProfileFolderCmo
        {
            get
            {
                // Walks upward only while the parent is a folder. For profile → folder B (not
                // root) → folder A (root), it returns A. If a non-folder or the top is reached
                // before any root folder, it returns null.
                for (CmoTreeNode node = this.CmoTreeNode.Parent; node != null && node.Cmo is MonitoringProfileFolderCmo; node = node.Parent)
                {
                    MonitoringProfileFolderCmo folderCmo = node.Cmo as MonitoringProfileFolderCmo;
                    if (folderCmo.RootFolder)
                    {
                        return folderCmo;
                    }
                }
                return null;
            }

        }

        /// <summary>
        /// UID of the parent monitoring profile folder of this monitoring profile
        /// </summary>
        internal long ParentUid
        {
            get
            {
                return FolderCmo.Uid;
            }
        }

        public override TypedKeyBase ParentKey
        {
            get
            {
                return FolderCmo.Key;
            }
        }

        public override TypedKeyBase Key
        {
            get
            {
                try
                {
                    return m_sdkObject.TypedKey;
                }
                catch (Exception e) { HandleEx(e); }
                return null;
            }
        }

        /// <summary>
        /// Gets a collection of PerfmonMetricCmo for this profile
        /// </summary>
        internal override CollectionOfICmo PerfmonMetrics
        {
            get
            {
                CollectionOfICmo perfmons = new CollectionOfICmo();

                try
                {
                    // Each access reloads the metrics group and builds new PerfmonMetricCmo
                    // wrappers. If an exception occurs part-way, the metrics added so far are
                    // still returned.
                    m_sdkObject.LoadPropertyGroups(MonitoringProfile.GroupIds.ServerPerformanceMetrics, true);

                    foreach (ServerPerformanceMetric metric in m_sdkObject.ServerPerformanceMetrics)
                    {
                        perfmons.Add(new PerfmonMetricCmo(metric, this, Extension));
                    }
                }
                catch (Exception e) { HandleEx(e); }

                return perfmons;
            }
        }

        #endregion PublicProperties

        #region Overrides

        internal override string CreateGlobalObjectIdentifier()
        {
            // With Uid 42 and farm "Sales" this yields "<type name>:42:Sales".
            return String.Format("{0}:{1}:{2}",
                MonitoringProfileCmoType.Instance.Name,
                Uid,
                FarmCmo.Name);
        }

        #endregion

        #region Helper methods

        // This is used to initialize state which is lost during deserialization
        private void InitializeBaseObject()
        {
            InitCmoBase(MonitoringProfileCmoType.Instance, false, DWIconLibrary.IconId.MONITORING_PROFILE);
        }

        #endregion

        #region Static methods

        internal static void AddCmos(List<KeyedObject> sdkObjects, Cmo farmCmo, AddNodeAggregator addNodeAggregator)
        {
            MonitoringProfileCmo cmo;
            CmoTreeNode node;
            CmoTreeNode parentTreeNode;
            // Each element is cast to MonitoringProfile outside the try, so the list must contain
            // only profiles.
            foreach (MonitoringProfile sdkObject in sdkObjects)
            {
                // update the DC and append the node to the relevant folder
                cmo = new MonitoringProfileCmo(farmCmo, sdkObject, farmCmo.Extension);
                node = new CmoTreeNode(cmo);
                // The CMO and node are linked both ways before any lookup, because the lookup and
                // the aggregator work with the node.
                cmo.CmoTreeNode = node;

                try
                {
                    // The parent folder node is found by the profile's parent folder key. The
                    // steps after it run in order: queue the node under the parent's path, index
                    // it, then register its name.
                    parentTreeNode = farmCmo.DiscoveredObjectsLookup.GetNode(sdkObject.ParentFolderTypedKey);
                    addNodeAggregator.AddNode(farmCmo.Extension.DiscoveryManager.GetPathForNode(parentTreeNode), node);
                    farmCmo.DiscoveredObjectsLookup.AddNode(node);
                    farmCmo.DiscoveredObjectsLookup.AddProfileName(cmo.Name);
                }
                catch (Exception e)
                {
                    // A failure for one profile is reported with false as the second argument and
                    // the loop moves on. Steps after the failing call are skipped, so that
                    // profile's name may stay unregistered.
                    farmCmo.Extension.SDKErrorHandler.HandleSdkException(e, false);
                }
            }
        }

        internal static void UpdateCmos(Dictionary<ICmo, int> cmoToUpdateHint, Cmo farmCmo, ChangeNodeAggregator changeNodeAggregator)
        {
            int updatePropertyFlags;
            MonitoringProfileCmo cmo;
            bool nameChanged;
            foreach (ICmo cmoToUpdate in cmoToUpdateHint.Keys)
            {
                // The value is a bit set of MonitoringProfile.GroupIds that says which property
                // groups to reload.
                updatePropertyFlags = cmoToUpdateHint[cmoToUpdate];
                if(cmoToUpdate is MonitoringProfileCmo)
                {
                    cmo = cmoToUpdate as MonitoringProfileCmo;

                    nameChanged = false;
                    try
                    {
                        // The name is captured before the reload so a rename made elsewhere can be
                        // detected afterwards. If the load throws, nameChanged stays false but the
                        // flag branches below still run.
                        string oldName = cmo.Name;
                        cmo.SdkObject.LoadPropertyGroups(updatePropertyFlags, true);
                        nameChanged = (oldName != cmo.Name);
                    }
                    catch (Exception e)
                    {
                        cmo.Extension.SDKErrorHandler.HandleSdkException(e, false);
                    }

                    // This is a bit test. A hint that contains the ServerPerformanceMetrics bit
                    // refreshes the perfmon view for this profile, whatever other bits are set.
                    if ((updatePropertyFlags & MonitoringProfile.GroupIds.ServerPerformanceMetrics) > 0)
                    {
                        cmo.Extension.Framework.RefreshView(cmo, PerfmonMetricsTask.Instance);
                    }

                    if ((updatePropertyFlags & MonitoringProfile.GroupIds.Basic) > 0)
                    {
                        // The tree node is renamed only on a real name change. A change
                        // notification is still queued for any Basic-group update.
                        if (nameChanged)
                        {
                            cmo.Extension.DiscoveryManager.RenameNode(cmo.Path, cmo.Name);
                        }
                        changeNodeAggregator.AddCmoChange(cmo, NotificationFlags.BOTH);
                    }                
                }
                else if (cmoToUpdate is ServerDefaultMonitoringConfigCmo)
                {
                    // Default monitoring config CMOs handle their own reload. Entries of any other
                    // type are ignored.
                    ServerDefaultMonitoringConfigCmo dfltConfigCmo = cmoToUpdate as ServerDefaultMonitoringConfigCmo;
                    dfltConfigCmo.Update(updatePropertyFlags);
                }
            }
        }

        internal static void DeleteCmos(List<ICmo> cmos, Cmo farmCmo , DeleteNodeAggregator deleteNodeAggregator)
        {
            // Each entry is cast to MonitoringProfileCmo, so the list must hold only profiles. The
            // name is removed from the set so it can be reused, and the path is taken from the
            // node that is still attached.
            foreach (MonitoringProfileCmo mpCmo in cmos)
            {
                farmCmo.DiscoveredObjectsLookup.RemoveNode(mpCmo);
                farmCmo.DiscoveredObjectsLookup.RemoveProfileName(mpCmo.Name);
                deleteNodeAggregator.RemoveNode(farmCmo.Extension.DiscoveryManager.GetPathForNode(mpCmo.CmoTreeNode));
            }
        }

        #endregion

        #region IExtendedInfoView Members
        public string OnScreenHelp
        {
            get
            {
                return LocalisedString.Load("$MonitoringProfileNode_Information");
            }
        }

        public Control GetAdditionalControl(ICmiExtension extension)
        {
            return null;
        }

        public bool SupressProperties
        {
            get
            {
                // Returning true asks the view to hide properties for this node.
                return true;
            }
        }
        
        #endregion

        public int CompareToCmo(ICmo cmo)
        {
            // A profile compared with a folder returns 1, so folders sort first. Otherwise names
            // are compared with String.CompareTo, which is culture-sensitive. A null Name here
            // throws.
            if (cmo is MonitoringProfileFolderCmo)
            {
                return 1;
            }
            return this.Name.CompareTo(cmo.Name);
        }

        /// <summary>
        /// Both privilege arguments name EditMonProfiles. CanBeRenamed is its only reader.
        /// </summary>
        private static IPLVPermissions s_renamePermissions = new PLVPermissions(
            CpsVersion.Ohio,
            CpsVersion.Ohio,
            DWPermissions.MFPrivilegeEditMonProfiles,
            DWPermissions.MFPrivilegeEditMonProfiles);
    }
}
