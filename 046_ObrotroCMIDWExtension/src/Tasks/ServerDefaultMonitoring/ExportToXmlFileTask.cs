/*
 * Exports the settings of a server default monitoring profile to an XML file the user picks. A
 * single lazily created instance serves every activation. Activate takes the first selected object
 * as the profile and shows a save dialog that asks before overwriting. It then hands the chosen
 * file name to the profile's SDK object. A static path field, shared by all activations, seeds the
 * dialog's starting folder; any failure is shown in a localized error box, and the method returns
 * null in every case.
 */
using System;
using System.Collections.Specialized;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CMI.DWExtension.Localisation;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.DWExtension.Tasks.ServerDefaultMonitoring
{
    public class ExportToXmlFileTask : CmiBasicTask
    {
        #region Static Methods/Properties

        private static ExportToXmlFileTask s_instance;

        /// <summary>
        /// Created on first access and reused afterwards, so the task's permissions object is built
        /// only once.
        /// </summary>
        public static ExportToXmlFileTask Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ExportToXmlFileTask();
                }
                return s_instance;
            }
        }

        #endregion

        #region Public Methods / Properties
        
        /// <summary>
        /// Requires only the view privilege named in plvPermissions, unlike the import task, which
        /// requires the edit privilege.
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


        public override ICmiTask Activate(object context, DWCmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework3 framework)
        {
            // The first selected object is taken as the profile; any other entries in theObjects
            // are ignored.
            ServerDefaultMonitoringConfigCmo profile = theObjects[0] as ServerDefaultMonitoringConfigCmo;

            using (System.Windows.Forms.SaveFileDialog formSaveFileDialog = new System.Windows.Forms.SaveFileDialog())
            {
                formSaveFileDialog.Title = LocalisedString.Load("$ExportDefaultConfigToFileSelectorTitle");
                formSaveFileDialog.Filter = "*.xml|*.xml";
                formSaveFileDialog.ValidateNames = true;
                formSaveFileDialog.CheckPathExists = true;
                formSaveFileDialog.ShowHelp = false;
                formSaveFileDialog.OverwritePrompt = true;
                // On the first activation the static path is still empty, so the dialog keeps its
                // own default folder.
                if (s_exportProfilePath != string.Empty)
                {
                    formSaveFileDialog.InitialDirectory = s_exportProfilePath;
                }

                DialogResult result = formSaveFileDialog.ShowDialog();

                if (result == DialogResult.OK) // The directory must be valid - only close dialog if it's OK
                {
                    try
                    {
                        s_exportProfilePath = formSaveFileDialog.InitialDirectory;
                        // The file name is read only after the user confirmed with OK, so a
                        // cancelled dialog writes nothing.
                        profile.SdkObject.ExportSettingsToXmlFile(
                            formSaveFileDialog.FileName);

                    }
                    catch (Exception)
                    {
                            // This is any exception: Unauthorized access or
                            // serialization or IO Exception.
                            string message = LocalisedString.Load("$ErrorExportingSettingsMessage", formSaveFileDialog.FileName);
                            string caption = LocalisedString.Load("$ErrorExportingSettingsCaption");                                        
                            // format strings
                            CtxMessageBox.Show(message,
                            caption,
                            CtxButton.OK,
                            MessageBoxIcon.Error);

                            //there is no need to invalidate anything, since nothing has changed
                    }
                    
                }
            }
            return null;
        }

        #endregion

        #region Private Methods/Properties

        // Holds the directory of the export dialog, to use it the next time.
        private static string s_exportProfilePath = String.Empty;

        ExportToXmlFileTask()
            : base(99, false, false, "$ExportSdToFileTask", "$ExportSdToFileDescription")
        {
        }

        /// <summary>
        /// No second privilege is named, as the fourth argument is DWPermissions.None.
        /// </summary>
        IPLVPermissions plvPermissions = new PLVPermissions(CpsVersion.Ohio, CpsVersion.Ohio, DWPermissions.MFPrivilegeViewKcAlertConfig, DWPermissions.None);
        #endregion
    }

}
