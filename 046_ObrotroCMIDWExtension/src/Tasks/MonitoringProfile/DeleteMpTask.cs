/*
 * Deletes the selected monitoring profiles only after two checks pass: no profile may have
 * servers, and the user must answer Yes to a confirmation. Each profile is marked
 * AlarmState.Unknown, and all of them go into one MonitoringProfileCollection for a single Delete
 * call. If the server throws a ServerException, the profiles it names are set back to NotAlarmed
 * and the framework is notified before the error is reported. The wait cursor is restored in
 * finally on every path.
 */
using StringCollection = System.Collections.Specialized.StringCollection;
using System;
using System.Windows.Forms;
using System.Collections.Specialized;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;
using CtxMessageBoxButtons = Obrotro.WinFormsControls.Forms.CtxButton;

namespace Obrotro.CMI.DWExtension.Tasks.MonitoringProfile
{
    public class DeleteMpTask : CmiBasicTask
    {
        /// <summary>
        /// Deletion needs MFPrivilegeEditMonProfiles, the same privilege the move and duplicate
        /// tasks name.
        /// </summary>
        IPLVPermissions plvPermissions = new PLVPermissions(
            CpsVersion.Ohio,
            CpsVersion.Ohio,
            DWPermissions.MFPrivilegeEditMonProfiles,
            DWPermissions.None);

        static DeleteMpTask s_instance;

        private DeleteMpTask()
            : base(0, // Instance
                 true,
                 false,
                 "$DeleteMpTaskName",
                 "$DeleteMpTaskDescription")
        { }

        public override ICmiTask Activate(object context, DWCmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework3 framework)
        {
            // check that none of the mps to be deleted have any objects assigned.
            // although this may be a client bug, it's confusing behaviour so we'll block deletion if any mp has servers.
            foreach (ICmo cmo in theObjects)
            {
                MonitoringProfileCmo mp = (MonitoringProfileCmo)cmo;
                // The first profile found with servers stops the whole operation, so nothing is
                // deleted even if the other profiles are empty. For example, selecting three
                // profiles where only the second has a server shows the multi-delete message and
                // returns.
                if (mp.Servers.Count > 0)
                {
                    // The wording depends on how many profiles are selected, not on how many of
                    // them have servers.
                    if (theObjects.Count == 1)
                    {
                        CtxMessageBox.Show(LocalisedString.Load("$MPCannotDeleteProfileHasServersMessage"),
                                                           LocalisedString.Load("$GlobalMessageDialogCaption"),
                                                           CtxMessageBoxButtons.OK,
                                                           MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        CtxMessageBox.Show(LocalisedString.Load("$MPCannotMultiDeleteProfileHasServersMessage"),
                                                           LocalisedString.Load("$GlobalMessageDialogCaption"),
                                                           CtxMessageBoxButtons.OK,
                                                           MessageBoxIcon.Exclamation);
                    }
                    // Object has associated objects. Cancel.
                    return null;
                }
            }

            // All mps have no servers so we can delete.

            // check before deleting.
            CtxButton response = CtxMessageBox.Show(LocalisedString.Load("$ProfileConfirmDeleteMessage"),
                                               LocalisedString.Load("$GlobalMessageDialogCaption"),
                                               CtxMessageBoxButtons.YesNo,
                                               MessageBoxIcon.Question);
            // Only go ahead if user affirms deletion.
            if (response != CtxButton.Yes)
            {
                // Any answer other than Yes cancels before any profile state is changed.
                return null;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                MonitoringProfileCollection profilesToDelete = new MonitoringProfileCollection();
                foreach (ICmo cmo in theObjects)
                {
                    MonitoringProfileCmo mp = (MonitoringProfileCmo)cmo;
                    // AlarmState is set to Unknown before Delete runs; the ServerException handler
                    // below moves the profiles the server rejected back to NotAlarmed.
                    mp.AlarmState = AlarmState.Unknown;
                    profilesToDelete.Add(mp.SdkObject);
                }

                try
                {
                    // One Delete call covers the whole batch. On failure, the handler below reads
                    // ServerException.ObjectExceptions to find the affected profiles.
                    profilesToDelete.Delete();
                }
                catch(ServerException se)
                {
                    // With one profile, the failed profile must be theObjects[0], so it is reset
                    // directly without searching ObjectExceptions.
                    if (profilesToDelete.Count == 1)
                    {
                        MonitoringProfileCmo mp = theObjects[0] as MonitoringProfileCmo;
                        mp.AlarmState = AlarmState.NotAlarmed;
                        extension.Framework.NoteCmoChanged(mp,NotificationFlags.ChildDataMask);
                    }
                    else
                    { 
                        CollectionOfICmo modifiedMPs = new CollectionOfICmo();
                        // Each SDK profile keyed in ObjectExceptions is matched to its Cmo by
                        // comparing SdkObject with ==. The break stops at the first match, and
                        // profiles not in the keys keep AlarmState.Unknown.
                        foreach (Obrotro.CpsSdk.MonitoringProfile monitoringProfile in se.ObjectExceptions.Keys)
                        {
                            foreach (ICmo cmo in theObjects)
                            {
                                MonitoringProfileCmo mpCmo = (MonitoringProfileCmo)cmo;
                                if (mpCmo.SdkObject == monitoringProfile)
                                {
                                    mpCmo.AlarmState = AlarmState.NotAlarmed;
                                    modifiedMPs.Add(mpCmo);
                                    break;
                                }
                            }
                        }
                        // One NoteCmosChanged call refreshes all reset profiles together, using
                        // ChildDataMask like the single-profile branch.
                        extension.Framework.NoteCmosChanged(modifiedMPs, NotificationFlags.ChildDataMask);
                    }

                    // The error is reported only after alarm states are reset and change
                    // notifications are sent.
                    extension.SDKErrorHandler.HandleSdkException(se);
                }
                catch (Exception me)
                {
                    // Any other exception goes to the same handler but leaves every profile at
                    // AlarmState.Unknown.
                    extension.SDKErrorHandler.HandleSdkException(me);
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

        public static DeleteMpTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new DeleteMpTask();
                }
                return s_instance;
            }
        }
    }
}
