/*
 * Replaces a monitoring profile's settings with those read from an XML file the user picks.
 * Activate runs a fixed sequence: choose a file, confirm the overwrite, fetch a fresh copy of the
 * profile from the farm by its typed key, import the file into that copy and save it. SDK
 * connection, server and IMA exceptions go to the extension's shared SDK error handler. File,
 * deserialisation and access failures each show their own localised error naming the file, and any
 * other exception type is not caught by Activate. The class is a lazily created singleton reached
 * through Instance.
 */
using System;
using System.Runtime.Serialization;
using System.IO;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.BaseTypes;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CMI.DWExtension.Permissions;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.WinFormsControls.Forms;


namespace Obrotro.CMI.DWExtension.Tasks.MonitoringProfile
{
    public class ImportFromXmlFileTask : CmiBasicTask
	{
		private static ImportFromXmlFileTask s_instance;
        /// <summary>
        /// Folder of the last file chosen, kept for the whole process because it is static. It is
        /// private to this class, so the export task's field of the same name holds a separate
        /// value. Empty means no file has been chosen yet, and the dialog then opens at its default
        /// location.
        /// </summary>
        private static string s_exportProfilePath = string.Empty;

		/// <summary>
		/// Requires the edit-monitoring-profiles privilege rather than the view privilege the
		/// export task uses, because this task writes stored settings.
		/// </summary>
		private IPLVPermissions plvPermissions = new PLVPermissions(CpsVersion.Ohio, 
            CpsVersion.Ohio, 
            DWPermissions.MFPrivilegeEditMonProfiles, 
            DWPermissions.None); 

        /// <summary>
		/// Initializes a new instance of the ImportFromXmlFileTask class.
		/// </summary>
		private ImportFromXmlFileTask()
            : base( MMCMenus.TOP, false, false, 
                "$ImportMpFromFileTask", 
                "$ImportMpFromFileDescription" )
		{
        }

        /// <summary>
        /// Performs the task - displays the select MP file dialog and invokes the import from file action.
        /// </summary>
        /// <param name="context">the MMCFrameworkContext parameter object</param>
        /// <param name="extension">the DW CMI extension</param>
        /// <param name="theObjects">the objects selected</param>
        /// <param name="path">the navigation path</param>
        /// <param name="framework">the CMI framework interface instance</param>
        /// <returns>the launched task - always null here</returns>
        public override ICmiTask Activate(object context, DWCmiExtension extension, 
            CollectionOfICmo theObjects, 
            System.Collections.Specialized.StringCollection path, 
            ICmiFramework3 framework)
        {
            // Only the first selected object is used; any others in the selection are ignored.
            MonitoringProfileCmo mp = (theObjects[0] as MonitoringProfileCmo);

            using (OpenFileDialog importDlg = new OpenFileDialog())
            {
                importDlg.Title = LocalisedString.Load("$ImportMpFromFileSelectorTitle");

                importDlg.Filter = "*.xml|*.xml";
                importDlg.ValidateNames = true;
                importDlg.CheckPathExists = true;
                importDlg.ShowHelp = false;

                // Reopens in the folder used last time, so repeated imports start where the user
                // left off.
                if (s_exportProfilePath != string.Empty)
                {
                    importDlg.InitialDirectory = s_exportProfilePath;
                }

                DialogResult result = importDlg.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Cancelling the file dialog or answering anything but Yes here leaves the
                    // profile untouched and falls through to the null return.
                    CtxButton returnVal = CtxMessageBox.Show(LocalisedString.Load("$ImportMonitoringProfileVerificationMessage"),
                        LocalisedString.Load("$ImportServerDefaultsVerificationCaption"),
                        CtxButton.Yes | CtxButton.No,
                        MessageBoxIcon.Warning);

                    if (returnVal == CtxButton.Yes)
                    {
                        try
                        {
                            Cursor.Current = Cursors.WaitCursor;

                            // Stored before the import runs, so the folder is remembered even if
                            // the import then fails. For example, choosing C:\profiles\mp.xml
                            // stores C:\profiles, and a null directory is turned into empty.
                            s_exportProfilePath = Path.GetDirectoryName(importDlg.FileName) ?? string.Empty;

                            // reload the latest profile
                            Obrotro.CpsSdk.MonitoringProfile newProfile = mp.FarmCmo.SdkObject.GetObject<Obrotro.CpsSdk.MonitoringProfile>
                                    (mp.SdkObject.TypedKey);

                            // Import and save act on the freshly fetched object rather than
                            // mp.SdkObject, so the write starts from the farm's current state;
                            // Save is reached only if the import did not throw.
                            newProfile.ImportSettingsFromXmlFile(importDlg.FileName);
                            newProfile.Save();
                        }
                        catch (ConnectionException sdkEx)
                        {
                            extension.SDKErrorHandler.HandleSdkException(sdkEx);
                        }
                        catch (ServerException sdkEx)
                        {
                            extension.SDKErrorHandler.HandleSdkException(sdkEx);
                        }
                        catch (ImaException sdkEx)
                        {
                            extension.SDKErrorHandler.HandleSdkException(sdkEx);
                        }
                        catch (IOException)
                        {
                            // A failure reading the file gets a message that includes the chosen
                            // file name.
                            string caption = LocalisedString.Load("$IOErrorImportingSettingsMessage", importDlg.FileName);
                            string message = LocalisedString.Load("$ErrorImportingSettingsCaption");

                            CtxMessageBox.Show(caption,
                                message,
                                CtxButton.Ok,
                                MessageBoxIcon.Error);
                        }
                        catch (SerializationException)
                        {
                            // Raised when the file's content cannot be deserialised into profile
                            // settings.
                            string caption = LocalisedString.Load("$DeserialiseErrorImportingSettingsMessage", importDlg.FileName);
                            string message = LocalisedString.Load("$ErrorImportingSettingsCaption");

                            CtxMessageBox.Show(caption,
                                message,
                                CtxButton.Ok,
                                MessageBoxIcon.Error);
                        }
                        catch (UnauthorizedAccessException)
                        {
                            // Raised when the file cannot be opened with the current account's
                            // rights.
                            string caption = LocalisedString.Load("$AccessDeniedErrorImportingSettingsMessage", importDlg.FileName);
                            string message = LocalisedString.Load("$ErrorImportingSettingsCaption");

                            CtxMessageBox.Show(caption,
                                message,
                                CtxButton.Ok,
                                MessageBoxIcon.Error);
                        }
                        finally
                        {
                            // Runs on every exit from the try, whether it ends normally or by a
                            // handled or unhandled exception, so the wait cursor never stays set.
                            Cursor.Current = Cursors.Default;

                        }
                    }
                }
            }

            // Nothing is chained after the import, so no follow-on task is returned.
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
		public static ImportFromXmlFileTask Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new ImportFromXmlFileTask ();
				}
				return s_instance;
			}
		}
	}
}
