using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CpsSdk.Exceptions;
using System;
using System.IO;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;


namespace Obrotro.CMI.DWExtension.Tasks.MonitoringProfile
{
    /// <summary>
    /// Top-menu task that saves the first selected monitoring profile's settings to an XML file the
    /// user picks. It needs the view monitoring profiles privilege.
    /// </summary>
    public class ExportToXmlFileTask : CmiBasicTask
	{
		private static ExportToXmlFileTask s_instance;
        /// <summary>
        /// Folder of the last export, kept in a static field so it lasts for the life of the
        /// process. Empty means no export yet, so the dialog opens in its own default folder.
        /// </summary>
        private static string s_exportProfilePath = string.Empty;

		private IPLVPermissions plvPermissions = new PLVPermissions(CpsVersion.Ohio,
            CpsVersion.Ohio, 
            DWPermissions.MFPrivilegeViewMonProfiles, 
            DWPermissions.None); 

        /// <summary>
		/// Initializes a new instance of the ExportToXmlFileTask class.
		/// </summary>
		private ExportToXmlFileTask()
            : base( MMCMenus.TOP, false, 
                false, 
                "$ExportMpToFileTask", 
                "$ExportMpToFileDescription" )
		{
        }

        /// <summary>
        /// Performs the task - displays the select MP file dialog and invokes the export to file action.
        /// </summary>
        /// <param name="context">should be an MMCFrameworkContext parameter object</param>
        /// <param name="extension">the DW CMI extension</param>
        /// <param name="theObjects">the objects </param>
        /// <param name="path">the navigation path</param>
        /// <param name="framework">the CMI framework interface instance</param>
        /// <returns>the task being activated - always null here</returns>
        public override ICmiTask Activate(object context, DWCmiExtension extension, 
            CollectionOfICmo theObjects, 
            System.Collections.Specialized.StringCollection path, 
            ICmiFramework3 framework)
        {
            // Only the first selected object is exported, even when several are selected.
            MonitoringProfileCmo mp = (theObjects[0] as MonitoringProfileCmo);
            using (SaveFileDialog exportDlg = new SaveFileDialog()) 
            {
                exportDlg.Title = LocalisedString.Load("$ExportMpToFileSelectorTitle");

                exportDlg.Filter = "*.xml|*.xml";
                exportDlg.ValidateNames = true;
                exportDlg.CheckPathExists = true;
                exportDlg.ShowHelp = false;
                exportDlg.OverwritePrompt = true;

                if (s_exportProfilePath != string.Empty)
                {
                    exportDlg.InitialDirectory = s_exportProfilePath;
                }

                DialogResult result = exportDlg.ShowDialog();
                if (result == DialogResult.OK)
                {
                    try
                    {
                        // The folder is stored before the export runs, so it is remembered even if
                        // the export fails. GetDirectoryName returns null for a root path, and ??
                        // keeps the field non-null for the string.Empty test above.
                        s_exportProfilePath = Path.GetDirectoryName(exportDlg.FileName) ?? string.Empty;
                        mp.SdkObject.ExportSettingsToXmlFile(exportDlg.FileName);
                    }
                    catch (ConnectionException sdkEx)
                    {
                        // Connection failures go to the shared SDK handler. Any other failure
                        // shows one generic error that names the chosen file.
                        extension.SDKErrorHandler.HandleSdkException(sdkEx);
                    }
                    catch (Exception)
                    {
                        string caption = LocalisedString.Load("$ErrorExportingSettingsMessage", exportDlg.FileName);
                        string message = LocalisedString.Load("$ErrorExportingSettingsCaption");

                        CtxMessageBox.Show(
                            caption, 
                            message, 
                            CtxButton.Ok, 
                            MessageBoxIcon.Error);
                    }
                }
            }
            // No child task is launched, so this always returns null.
            return null;
        }

		/// <summary>
		/// Gets the PLV permissions for this task
		/// </summary>
		public override IPLVPermissions Permissions
		{
			get { return plvPermissions; }
		}

		/// <summary>
		/// Singleton instance retrieval
		/// </summary>
		public static ExportToXmlFileTask Instance
		{
			get
			{
				// Created on first use, and the same instance is then returned each time.
				if (s_instance == null)
				{
					s_instance = new ExportToXmlFileTask ();
				}
				return s_instance;
			}
		}


	}
}
