/*
 * Changes the edition of every selected server from one dialog. The dialog starts at the first
 * server's edition and has its Platinum choice turned off if any server reports a CPS version
 * below LicensableFeature.PLT_40.Version. After OK, only servers whose edition differs are updated
 * in memory and gathered into one ServerCollection that is saved in a single call, followed by a
 * reboot warning on success. If saving fails, the changed ServerCmo objects get their old editions
 * back; the unsupported-edition-change error is reported and swallowed, and any other
 * ServerException is rethrown.
 */
using System;
using System.Collections.Generic;
using Obrotro.CMI.PSE.Cmo;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Cmo.Server;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CpsSdk;
using Obrotro.CMI.PSE.Cmo.Server.Dialog;
using System.Windows.Forms;
using Obrotro.CpsSdk.Exceptions;

namespace Obrotro.CMI.PSE.Cmo.Server.Task
{
    /// <summary>
    /// Set the edition of the selected servers.
    /// </summary>
    public class SetEditionTask : Obrotro.CMI.PSE.BaseClasses.BasicTaskBase
    {

        
        private SetEditionTask():
            base( Obrotro.CMI.PSE.BaseClasses.IsMultiSelectable.Yes,
                Obrotro.CMI.PSE.BaseClasses.IsACommonTask.No,
                PSESubsystem.OtherTasks, 
                "$SetEditionTaskName",
                "$SetEditionTaskDesc", string.Empty)
        {
        }

        private static SetEditionTask s_instance;
        /// <summary>
        /// Get instance of this task
        /// </summary>
        public static SetEditionTask Instance
        {
            get {
                // Created on first access and reused; the private constructor leaves this as the
                // only source of instances.
                if (s_instance == null)
                {
                    s_instance = new SetEditionTask();
                }
                return s_instance;
            }
        }
        

        /// <summary>
        /// Task execution method.
        /// </summary>
        /// <param name="context">Current activate context</param>
        protected override void ExecuteTask(Core.Classes.ActivateContext context)
        {
            // The first selection supplies the dialog's starting edition; a selection that isn't a
            // ServerCmo throws InvalidCastException here or in the loops below.
            ServerCmo cmo = (Obrotro.CMI.PSE.Cmo.Server.ServerCmo) context.Cmos[0];
            string oldEdition = cmo.Edition;
            SetEditionDialog setEditionDlg = new SetEditionDialog();
            setEditionDlg.Edition = oldEdition;

            //Loop through cmos and check if Platinum is available
            foreach( Obrotro.CMI.CmiInterface.ICmo curCmo in context.Cmos )
            {
                ServerCmo serverCmo = (ServerCmo) curCmo;                

                //Determine if CPS connection for this server is version 4.0 or earlier. If so, disable Platinum radio button
                System.Version cpsVersion = new System.Version(serverCmo.CpsServer.ServerInfo.Version);
                // One server below the threshold is enough: e.g. with three servers where the
                // second is older, Platinum is disabled and the third is never checked.
                // System.Version throws if the reported version string can't be parsed.
                if (cpsVersion < Utils.LicensableFeature.PLT_40.Version)
                {
                    setEditionDlg.EnablePlatinum = false;
                    break;
                }
            }

            // Cancelling or closing the dialog leaves every server untouched.
            if (DialogResult.OK == setEditionDlg.ShowDialog(context.CMIExtension.MainWindow))
            {
                Obrotro.CpsSdk.ServerCollection updateCpsCollection = new ServerCollection();
                Dictionary<ServerCmo, string> previousEditions = new Dictionary<ServerCmo, string>();
                bool saved = false;
                foreach (Obrotro.CMI.CmiInterface.ICmo curcmo in context.Cmos)
                {

                    ServerCmo serverCmo = (Obrotro.CMI.PSE.Cmo.Server.ServerCmo)curcmo;
                    // Servers already at the chosen edition are skipped; e.g. choosing the edition
                    // that two of three servers already have sends only one server to Save.
                    if (serverCmo.Edition != setEditionDlg.Edition)
                    {
                        // The new edition is set on the cmo before Save; the previous edition is
                        // restored if Save throws.
                        previousEditions[serverCmo] = serverCmo.Edition;
                        serverCmo.Edition = setEditionDlg.Edition;
                        updateCpsCollection.Add(serverCmo.CpsServer);                        
                    }
                }

                // With nothing changed, neither Save nor the reboot warning happens.
                if (updateCpsCollection.Count > 0)
                {
                    
                    //Now let the farm know of the update. Grab possible exception and rethrow for the Task refreshed.
                    try
                    {                       
                        updateCpsCollection.Save();
                        // Set only after Save returns, so the finally block restores editions on
                        // every failure path, the swallowed one and the rethrown one alike.
                        saved = true;
                        Core.ServiceManager.Services.Message.ShowWarning(context.CMIExtension, PSESubsystem.OtherTasks, "$ServersMustBeRebootedText", "$ServersMustBeRebootedTitle");

                    }
                    catch (ServerException sex)
                    {
                        bool unsupportedEditionDowngradeError = false;

                        // ObjectExceptions pairs objects with exceptions; when it is null no match
                        // can be found and the exception is rethrown below.
                        if (sex.ObjectExceptions != null)
                        {
                            //Cycle through the exceptions to see if it's the unsupported edition change error (-2147483590 / 0x8000003A)
                            foreach (System.Collections.Generic.KeyValuePair<object, System.Exception> curException in sex.ObjectExceptions)
                            {
                                Obrotro.CpsSdk.Exceptions.ImaException cpsImaError = curException.Value as Obrotro.CpsSdk.Exceptions.ImaException;
                                // The search stops at the first matching ImaException; exceptions
                                // of other types in the map are ignored.
                                if (cpsImaError != null && cpsImaError.ErrorCode == unchecked((int)0x8000003A))
                                {
                                    unsupportedEditionDowngradeError = true;
                                    break;
                                }
                            }
                        }

                        //Special error if edition downgrade
                        if (unsupportedEditionDowngradeError)
                        {
                            // FailureErrorTitle comes from the base class; after the message the
                            // exception goes to DumpException and is not rethrown, so the task
                            // ends normally.
                            Core.ServiceManager.Services.Message.ShowError(context.CMIExtension, PSESubsystem.OtherTasks, "$SetEdition_NotSupported", FailureErrorTitle);
                            Core.ServiceManager.Services.Exception.DumpException(sex);

                        }
                        else
                        {
                            //Otherwise pass through to higher level
                            throw;
                        }
                    }
                    finally
                    {
                        if (!saved)
                        {
                            // Puts back the edition recorded for each changed ServerCmo; servers
                            // that were skipped have no entry and are untouched.
                            foreach (KeyValuePair<ServerCmo, string> entry in previousEditions)
                            {
                                entry.Key.Edition = entry.Value;
                            }
                        }
                    }
                }
            }
        }
    }
}
