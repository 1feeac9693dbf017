/*
 * Moves the selected monitoring profiles into a folder the user picks. Activate refuses a
 * selection that spans more than one farm. It then asks the framework to pick one
 * MonitoringProfileFolderCmo, starting from the tree parent of the farm's top-level profile
 * folder. Clones of the profiles whose parent differs from the chosen folder are given the new
 * ParentFolderTypedKey and saved together in one MonitoringProfileCollection.
 */
using StringCollection = System.Collections.Specialized.StringCollection;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using System.Collections.Specialized;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CpsSdk;
using System;
using System.Windows.Forms;
using CtxMessageBoxButtons = Obrotro.WinFormsControls.Forms.CtxButton;
using FarmCmo = Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo;

namespace Obrotro.CMI.DWExtension.Tasks.MonitoringProfile
{
    public class MoveMpTask : CmiBasicTask
    {
        IPLVPermissions plvPermissions = new PLVPermissions(
            CpsVersion.Ohio,
            CpsVersion.Ohio,
            DWPermissions.MFPrivilegeEditMonProfiles,
            DWPermissions.None);

        static MoveMpTask s_instance;

        private MoveMpTask() :
            base(100, // Instance
                 true,
                 false,
                 "$MoveMpTaskName",
                 "$MoveMpTaskDescription")
        { }

        public override ICmiTask Activate(object context, DWCmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework3 framework)
        {
            FarmCmo theSelFarm = null;
            // The first profile sets the farm; any later profile whose FarmCmo compares unequal
            // with != stops the task before the folder picker opens.
            foreach (ICmo cmo in theObjects)
            {
                MonitoringProfileCmo mp = (MonitoringProfileCmo)cmo;
                if (theSelFarm == null)
                {
                    theSelFarm = mp.FarmCmo;
                }
                else if (theSelFarm != mp.FarmCmo)
                {
                    CtxMessageBox.Show(LocalisedString.Load("$NoCrossFarmProfileMoveText"),
                                                       LocalisedString.Load("$NoCrossFarmProfileMoveCaption"),
                                                       CtxMessageBoxButtons.OK,
                                                       MessageBoxIcon.Asterisk);
                    return null;
                }
            }

            // The picker starts at the parent of the top-level profile folder node and is limited
            // to MonitoringProfileFolderCmoType.
            MonitoringProfileFolderCmo destinationFolder = (MonitoringProfileFolderCmo)framework.SelectSingleObject(
                extension,
                context,
                theSelFarm.DiscoveredObjectsLookup.TopLevelMonitoringProfileFolderCmo.CmoTreeNode.Parent,
                new CollectionOfICboType(new ICboType[]
                {
                    MonitoringProfileFolderCmoType.Instance
                }),
                null);

            // A null result ends the task before any profile is cloned or saved.
            if (destinationFolder == null)
            {
                return null;
            }

            MonitoringProfileCollection mpsToUpdate = new MonitoringProfileCollection();
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                foreach (ICmo cmo in theObjects)
                {
                    MonitoringProfileCmo mp = (MonitoringProfileCmo)cmo;
                    try
                    {
                        // Profiles already in the destination folder are skipped, so choosing
                        // their current folder saves nothing for them.
                        if (mp.ParentKey != destinationFolder.Key)
                        {
                            // The new parent is set on a clone, and only the clones are saved;
                            // this code never assigns to the profile's own SdkObject.
                            Obrotro.CpsSdk.MonitoringProfile mpCopy = mp.SdkObject.Clone();
                            mpsToUpdate.Add(mpCopy);
                            // The destination Key is cast to the typed folder key that
                            // ParentFolderTypedKey takes.
                            mpCopy.ParentFolderTypedKey = (TypedKey<Obrotro.CpsSdk.MonitoringProfileFolder>)destinationFolder.Key;
                        }
                    }
                    catch (Exception ex)
                    {
                        extension.SDKErrorHandler.HandleSdkException(ex);
                        // An error while cloning stops the whole move, so profiles already cloned
                        // are not saved either.
                        return null;
                    }
                }

                try
                {
                    // Save runs only when at least one profile needs to move; for example, moving
                    // two profiles that are already in the target folder calls nothing.
                    if (mpsToUpdate.Count > 0)
                    {
                        mpsToUpdate.Save();
                    }
                }
                catch (Exception ex)
                {
                    extension.SDKErrorHandler.HandleSdkException(ex);
                    return null;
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

        public static MoveMpTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new MoveMpTask();
                }
                return s_instance;
            }
        }
    }
}
