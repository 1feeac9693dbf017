/*
 * Exposes a CMI task that opens a job CMO's output in its default format by calling Job.Display()
 * on the selected Cmo. Its descriptive properties are fixed values: no icons, priority 100, opens
 * in a new window, and not offered when several CMOs are selected. Activate works on the first CMO
 * only. A missing file produces a localised message naming the file's directory. Other failures
 * produce a generic error message with the exception text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Principal;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.Types;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.CMI.ReportCentreExtension.UI;
using Obrotro.CMI.ReportCentre.Interface;
using System.IO;

namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Job
{
	public class ViewDefaultFormatTask : ICmiTask
	{
		public string LocalisedName 
		{
			get {return LocalisedString.Load("ReportCentre_Task_", "$ViewDefaultFormatTask_Name");}
		}

		public string LocalisedDescription
		{
			get{return LocalisedString.Load("ReportCentre_Task_", "$ViewDefaultFormatTask_Description");}
		}

		public Image LargeIcon
		{
			get {return null;}
		}

		public Image SmallIcon
		{
			get{return null;}
		}

		public string MenuLocationLocalisedName
		{
			get{return "";}
		}

        public int TaskPriority
        {
            get { return 100; }
        }

		public bool OpensInNewWindows
		{
			get{return true;}
		}

		public ICannedSearch SearchQuery
		{
			get{return null;}
		}

		public bool CommonTask
		{
			get{return true;}
		}

		public bool MultiSelectAllowed
		{
			get{return false;}
		}

		public UserControl CreateViewControl (ICmiExtension extension, CollectionOfICmo cmos)
		{
            return null;
		}

		public string MMCNewMenuName
		{
			get{return null;}
		}

		public object SearchOperand
		{
			get{return null;}
		}
    
        public TaskType TaskType 
        {
            get { return TaskType.CmiDefault; }
        }

		/// <summary>
		/// Returns null on every path, so no follow-up task is handed back. An empty collection
		/// skips the loop and shows nothing.
		/// </summary>
		public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo cmos)
		{
            try
            {
                // in reality, cmos should only ever contain one element!
                foreach(ICmo cmo in cmos)
                {
                    // A CMO of another type makes this cast throw InvalidCastException, which the
                    // outer catch reports as a generic error.
                    Cmo jobCmo = (Cmo)cmo;
                    try
                    {
						jobCmo.Job.Display();
                        // Breaking after the first successful display limits the task to one CMO,
                        // even if several are passed in.
                        break;
                    }
					catch (FileNotFoundException fileEx)
					{
						string messageBoxCaption = LocalisedString.Load ("ReportCentre_Global_", "$MessageDialogCaption");
						// Only the directory part of the missing file's path goes into the
						// message.
						string messageBoxMessage = LocalisedString.Load ("ReportCentre_Error_", "$ViewDefaultFormatTask_FileNotFound", Path.GetDirectoryName(fileEx.FileName));
						CtxMessageBox.Show(messageBoxMessage, messageBoxCaption, CtxButton.OK, MessageBoxIcon.Error);
                        // Also stops after the error, so the user sees at most one message per
                        // activation.
                        break;
                    }
                }
            }
			catch(Exception exc)
			{
				// Handles any exception other than FileNotFoundException, whether it comes from
				// Display or from the cast.
				string messageBoxCaption = LocalisedString.Load ("ReportCentre_Global_", "$MessageDialogCaption");
				CtxMessageBox.Show(LocalisedString.Load ("ReportCentre_Error_", "$ViewDefaultFormatTask_Message"), messageBoxCaption, CtxButton.OK, CtxButton.OK, MessageBoxIcon.Error, exc.Message, false, null);
			}
			return null;
		}
	}	
}
