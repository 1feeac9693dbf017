/*
 * Imports server default monitoring settings from an XML file the user picks into the selected
 * profile and saves them. Activate follows one path: a file dialog, then a warning confirmation
 * with OK and Cancel. After that it fetches a fresh SDK MonitoringProfile from the farm by the
 * profile's typed key, loads the file into it and calls Save. SDK exceptions go to the extension's
 * error handler, while IO, serialization and access errors each get their own localized message
 * naming the file. A static path field, shared by all activations of the single instance, seeds
 * the dialog's starting folder.
 */
using System;
using System.Collections.Specialized;


using System.Windows.Forms;
using System.Runtime.Serialization;

using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CMI.DWExtension.Forms;
using Obrotro.CMI.DWExtension.Controls;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.DWExtension.Controls.PropertyPages;

using Obrotro.WinFormsControls.Forms;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Exceptions;

namespace Obrotro.CMI.DWExtension.Tasks.ServerDefaultMonitoring
{
    public class ImportFromXmlFileTask : CmiBasicTask
    {
        #region Static Methods/Properties

        // Holds the directory of the import dialog, to use it the next time.
        private static string s_exportProfilePath = String.Empty;

        private static ImportFromXmlFileTask s_instance;

        /// <summary>
        /// Lazily created on first access and reused for every activation.
        /// </summary>
        public static ImportFromXmlFileTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ImportFromXmlFileTask();
                }
                return s_instance;
            }
        }

        #endregion

        #region Public Methods / Properties

        /// <summary>
        /// Gated by the edit privilege in plvPermissions; a confirmed import ends in Save, which
        /// changes the stored profile.
        /// </summary>
        public override IPLVPermissions Permissions
        {
            get
            {
                return plvPermissions;
            }
        }

        #endregion

        #region Protected Methods / Properties


        public override ICmiTask Activate(object context, DWCmiExtension extension, CollectionOfICmo theObjects, System.Collections.Specialized.StringCollection path, ICmiFramework3 framework)
        {
            // Only the first selected object is used; its farm and typed key are what the import
            // works on.
            ServerDefaultMonitoringConfigCmo profile = theObjects[0] as ServerDefaultMonitoringConfigCmo;

            using (OpenFileDialog formOpenFileDialog = new OpenFileDialog())
            {
                formOpenFileDialog.Title = LocalisedString.Load("$ImportDefaultConfigFromFileSelectorTitle");
                formOpenFileDialog.Filter = "*.xml|*.xml";
                formOpenFileDialog.ValidateNames = true;
                formOpenFileDialog.CheckPathExists = true;
                formOpenFileDialog.ShowHelp = false;
                if (s_exportProfilePath != string.Empty)
                {
                    formOpenFileDialog.InitialDirectory = s_exportProfilePath;
                }

                DialogResult result = formOpenFileDialog.ShowDialog();

                // Cancelling the file dialog ends the task with no prompt and no change.
                if (result == DialogResult.OK)
                {
                    CtxButton response = CtxMessageBox.Show(LocalisedString.Load("$ImportServerDefaultsVerificationMessage"), 
                        LocalisedString.Load("$ImportServerDefaultsVerificationCaption"), CtxButton.OKCancel,  
                        MessageBoxIcon.Warning);

                    // Any answer other than OK leaves the profile untouched.
                    if (response == CtxButton.OK)
                    {
                        try
                        {
                            // Set inside the try so the finally block always puts the cursor back,
                            // even when an exception escapes unhandled.
                            System.Windows.Forms.Cursor.Current =
                                Cursors.WaitCursor;

                            s_exportProfilePath =
                                formOpenFileDialog.InitialDirectory;
                            // The import and the Save both act on this object, fetched from the
                            // farm's SDK object by TypedKey, not on profile.SdkObject itself.
                            Obrotro.CpsSdk.MonitoringProfile sdkProfileObj = 
                                profile.FarmCmo.SdkObject.GetObject<Obrotro.CpsSdk.MonitoringProfile>(
                                    profile.SdkObject.TypedKey);

                            sdkProfileObj.ImportSettingsFromXmlFile(
                                formOpenFileDialog.FileName);

                            // Save runs only if the import returned without throwing, so a file
                            // that fails to load never reaches Save.
                            sdkProfileObj.Save();
                        }
                        catch (ConnectionException ex)
                        {
                            // All three SDK exception types go to the extension's shared error
                            // handler instead of a local message box.
                            extension.SDKErrorHandler.HandleSdkException(ex);
                        }
                        catch (ServerException ex)
                        {
                            extension.SDKErrorHandler.HandleSdkException(ex);
                        }
                        catch (ImaException ex)
                        {
                            extension.SDKErrorHandler.HandleSdkException(ex);                           
                        }
                        // the ImaException and its derivatives are derived from System.Exception,
                        // so they have to be handled prior to them.
                        catch (System.IO.IOException)
                        {
                            // The localized IO message takes the file name as its format argument;
                            // the caption key is shared by all three local error boxes.
                            string message;
                            string caption;

                            message = LocalisedString.Load("$IOErrorImportingSettingsMessage", 
                                formOpenFileDialog.FileName); // format strings

                            caption = LocalisedString.Load("$ErrorImportingSettingsCaption");
                                            
                            CtxMessageBox.Show(message,
                            caption,
                            CtxButton.OK,
                            MessageBoxIcon.Error);
                        }
                        catch (SerializationException)
                        {
                            // Thrown when the file's content cannot be deserialised into settings;
                            // the message names the file as well.
                            string message;
                            string caption;

                            message = LocalisedString.Load("$DeserialiseErrorImportingSettingsMessage", 
                                formOpenFileDialog.FileName); // format strings

                            caption = LocalisedString.Load("$ErrorImportingSettingsCaption");
                                            
                            CtxMessageBox.Show(message,
                            caption,
                            CtxButton.OK,
                            MessageBoxIcon.Error);
                        }
                        catch (UnauthorizedAccessException)
                        {
                            // this could happen when the file is readonly
                            string message;
                            string caption;

                            // Same layout as the other two local handlers; only the message key
                            // differs.
                            message = LocalisedString.Load("$AccessDeniedErrorImportingSettingsMessage", 
                                formOpenFileDialog.FileName); // format strings

                            caption = LocalisedString.Load("$ErrorImportingSettingsCaption");
                                            
                            CtxMessageBox.Show(message,
                            caption,
                            CtxButton.OK,
                            MessageBoxIcon.Error);
                        }
                        finally
                        {
                            // Runs after success, after a handled error, and also when an
                            // exception of a type not caught here leaves the method.
                            Cursor.Current = Cursors.Default;
                        }
                    }
                }
            }
            // There's no need to notify that we need to 
            // invalidate the tree.
            return null;
        }
        #endregion

        #region Private Methods/Properties

        /// <summary>
        /// The edit privilege is required, and no further privilege is named, as the last argument
        /// is DWPermissions.None.
        /// </summary>
        IPLVPermissions plvPermissions = new PLVPermissions(CpsVersion.Ohio, CpsVersion.Ohio, DWPermissions.MFPrivilegeEditKcAlertConfig, DWPermissions.None);

        /// <summary>
        /// Private, so the Instance property is the only way to obtain the task.
        /// </summary>
        ImportFromXmlFileTask()
            : base(99, false, false, "$ImportSdFromFileTask", "$ImportSdFromFileDescription")
        {
        }

        #endregion
    }

}
