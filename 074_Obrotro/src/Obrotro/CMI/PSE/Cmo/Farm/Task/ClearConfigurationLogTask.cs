/*
 * Single-instance task that clears the farm's configuration log through a COM logging object.
 * ExecuteTask works on the first selected farm. Depending on the farm's
 * RequireCredentialsOnClearLog, it either collects database credentials in a dialog or just asks
 * for confirmation, and then calls ClearLog inside one ComMgr scope. Any exception goes to
 * ConfigLogExceptionHandler together with the logging object's last error message, if that object
 * was created.
 */
namespace Obrotro.CMI.PSE.Cmo.Farm.Task
{
    using Obrotro.CMI.PSE.BaseClasses;
    using Obrotro.CMI.PSE.Cmo.Farm.AuditLog;
    using Obrotro.CMI.PSE.Cmo.Farm.Dialogs;
    using Obrotro.CMI.PSE.Core.Classes;
    using Obrotro.CMI.PSE.Core.ServiceManager;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
    using MetaFrameCOM;
    using System;
    using System.Windows.Forms;

    public class ClearConfigurationLogTask : BasicTaskBase
    {
        private static ClearConfigurationLogTask s_instance;

        /// <summary>
        /// Allows a single selection only and runs on the UI thread, where the dialogs and cursor
        /// changes in ExecuteTask take place.
        /// </summary>
        private ClearConfigurationLogTask() : base(IsMultiSelectable.No, IsACommonTask.No, PSESubsystem.PropertyControl, "$ClearLog", "$ClearLogDesc", "")
        {
            base.InvokeOnUIThread = true;
            base.FailureErrorText = Services.ResString.Get(PSESubsystem.PropertyControl, "$ClearLog_Failed");
        }

        protected override void ExecuteTask(ActivateContext context)
        {
            // Only the first selected object is used, and it is cast to FarmCmo.
            FarmCmo cmo = (FarmCmo) context.Cmos[0];
            base.CurrentCmo = cmo;
            MetaFrameCOM.IMetaFrameConfigLogging logging = null;
            using (Obrotro.MfcomClient.ComMgr comMgr = new Obrotro.MfcomClient.ComMgr())
            {
                try
                {
                    MetaFrameCOM.MetaFrameCredential credentials;
                    // On the credentials path, the filled dialog supplies the credentials object.
                    // On the other path, a confirmation is asked and the credentials are left as
                    // created. Cancelling either path returns before any COM logging object is
                    // created.
                    if (cmo.RequireCredentialsOnClearLog)
                    {
                        DatabaseCredentials dialog = new DatabaseCredentials();
                        DialogResult result = dialog.ShowDialog(context.CMIExtension.MainWindow);
                        if (result != DialogResult.OK)
                        {
                            return;
                        }
                        credentials = cmo.ComFactory.CreateNewCredentials(comMgr);
                        dialog.GetCredentials(credentials);
                    }
                    else
                    {
                        if (!Services.Message.ShowConfirm(context.CMIExtension, PSESubsystem.PropertyControl, "$ClearLog_Confirm", Obrotro.WinFormsControls.Forms.CtxButton.cdsbOKCancel))
                        {
                            return;
                        }
                        credentials = cmo.ComFactory.CreateNewCredentials(comMgr);
                    }
                    Cursor.Current = Cursors.WaitCursor;
                    logging = cmo.ComFactory.CreateConfigurationLogging(comMgr);
                    logging.ClearLog(credentials);
                    Cursor.Current = Cursors.Default;
                }
                catch (Exception exception)
                {
                    // The logging object is null when the failure happens before it is created,
                    // and then errorDetails stays empty.
                    string errorDetails = string.Empty;
                    if (logging != null)
                    {
                        errorDetails = logging.LastErrorMessage;
                    }
                    ConfigLogExceptionHandler.ProcessException("$ClearLog", "$ClearLog_ErrorDesc", cmo.Extension, exception, errorDetails);
                }
            }
        }

        /// <summary>
        /// Created on first read and reused after that.
        /// </summary>
        public static ClearConfigurationLogTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ClearConfigurationLogTask();
                }
                return s_instance;
            }
        }
    }
}
