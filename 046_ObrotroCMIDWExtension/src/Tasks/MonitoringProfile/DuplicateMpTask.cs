/*
 * Duplicates the first selected monitoring profile as a new profile in the same folder. The copy's
 * name comes from the localised $DuplicateProfileFormat applied to the source name, then passed
 * through the farm's DiscoveredObjectsLookup to get a unique name. SDK failures while building or
 * saving the copy go to the extension's error handler, and the cursor is reset in finally.
 */
using StringCollection = System.Collections.Specialized.StringCollection;
using System;
using System.Windows.Forms;
using System.Collections.Specialized;
using Obrotro.CpsSdk;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;


namespace Obrotro.CMI.DWExtension.Tasks.MonitoringProfile
{
    public class DuplicateMpTask : CmiBasicTask
    {
        IPLVPermissions plvPermissions = new PLVPermissions(
            CpsVersion.Ohio,
            CpsVersion.Ohio,
            DWPermissions.MFPrivilegeEditMonProfiles,
            DWPermissions.None);

        static DuplicateMpTask s_instance;

        private DuplicateMpTask()
            : base(0, // Instance
                 false,
                 true,
                 "$DuplicateMpTaskName",
                 "$DuplicateMpTaskDescription")
        { }

        public override ICmiTask Activate(object context, DWCmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework3 framework)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                MonitoringProfileCmo mp = (MonitoringProfileCmo)(theObjects[0]);
                MonitoringProfileFolderCmo parentMPFolder = mp.TopLevelProfileFolderCmo;
                // The copy goes into the folder that holds the source in the tree, read from the
                // tree node's parent Cmo, rather than into TopLevelProfileFolderCmo.
                MonitoringProfileFolderCmo sourceFolder = (MonitoringProfileFolderCmo)(mp.CmoTreeNode.Parent.Cmo);

                string copyName = string.Format(LocalisedString.Load("$DuplicateProfileFormat"), mp.Name);
                // The formatted name is passed through the farm lookup's GetUniqueProfileName, and
                // the name that call returns is the one the copy receives.
                copyName = mp.FarmCmo.DiscoveredObjectsLookup.GetUniqueProfileName(copyName);

                try
                {
                    // create the copy object fresh and copy the column values from the source object
                    Obrotro.CpsSdk.MonitoringProfile newMP = mp.FarmCmo.SdkObject.CreateObject<Obrotro.CpsSdk.MonitoringProfile>();
                    // ServerPerformanceMetrics on the new object is cleared before CopyFrom runs,
                    // so only what CopyFrom brings across ends up there.
                    newMP.ServerPerformanceMetrics.Clear();
                    newMP.CopyFrom(mp.SdkObject);

                    // Name and parent key are set after CopyFrom, so these two values replace
                    // whatever CopyFrom copied from the source.
                    newMP.Name = copyName;
                    newMP.ParentFolderTypedKey = sourceFolder.SdkObject.TypedKey;

                    newMP.Save();
                }
                catch (Exception sdke)
                {
                    extension.SDKErrorHandler.HandleSdkException(sdke);
                }
            }

            finally
            {
                Cursor.Current = Cursors.Default;
            }

            return null;
        }

        public override IPLVPermissions Permissions
        {
            get
            {
                return plvPermissions; ;
            }
        }

        public static DuplicateMpTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new DuplicateMpTask();
                }
                return s_instance;
            }
        }
    }
}
