using System;
using System.Windows.Forms;
using System.Drawing;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.CMI.ReportCentreExtension.UI.Dialogs;
using Obrotro.CMI.ReportCentre.Interface;

namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Job
{
	/// <summary>
	/// ViewAlternateFormatTask shows a simple dialog box that allows the user to select 
	/// the format in which they want to view the report from a list of available formats.
	/// </summary>
	internal class ViewAlternateFormatTask : RenderingTask, ICmiTask
	{
		#region Properties
		/// <value>A string which is used to label the task in the CMI UI.</value>
		public string LocalisedName 
		{
			get {return LocalisedString.Load("ReportCentre_Task_", "$ViewAlternativeFormatTask_Name");}
		}

		/// <value>A string which is used to show what the task does in the CMI UI.</value>
		public string LocalisedDescription
		{
			get{return LocalisedString.Load("ReportCentre_Task_", "$ViewAlternativeFormatTask_Description");}
		}

		/// <value>An Image type that points to a 32x32 icon to be used in large icon views.</value>
		public Image LargeIcon
		{
			get {return null;}
		}

		/// <value>An Image type that points to a 16x16 icon to be used in detail icon views.</value>
		public Image SmallIcon
		{
			get{return null;}
		}

		/// <value>A string which indicates where in the task menu the task should be inserted.</value>
		public string MenuLocationLocalisedName
		{
			get{return "";}
		}

        public int TaskPriority
        {
            // Below the default-format task (100) and above re-run (10).
            get { return 80; }
        }

		/// <value>A bool flag which shows whether a new MMC window should be opened to receive results (true), or the current window used (false).</value>
		public bool OpensInNewWindows
		{
			get{return true;}
		}

		/// <value>A CannedSearch object which can be used by the CMI when returning the results of this task.</value>
		public ICannedSearch SearchQuery
		{
			get{return null;}
		}

		/// <value>A bool flag indicating whether this task is accessible via the ToolV1açMST rather than just the Action menu.</value>
		public bool CommonTask
		{
			get{return true;}
		}

		/// <value>A bool flag that indicates whether the task should be enabled in the CMI when multiple CMOs are selected.</value>
		public bool MultiSelectAllowed
		{
			// Only one item may be selected, which matches Activate handling only the first.
			get{return false;}
		}

		/// <summary>Create a UserControl to display this task's results</summary>
		/// <param name="extension">The extension that creates this control.</param>
		/// <param name="cmos">A collection of CMOs for which the control will display views.</param>
		public UserControl CreateViewControl (ICmiExtension extension, CollectionOfICmo cmos)
		{
			return null;
		}

		/// <value>A string which specifies what the tasks would appear as in the MMC New menu.</value>
		public string MMCNewMenuName
		{
			get{return null;}
		}

		/// <value>An object which specifies what should be input by the user when using the task in conjunctionafter pressing the search button in the CMI.</value>
		public object SearchOperand
		{
			get{return null;}
		}
    

        /// <value>Specifies the type of CmiTask that this is..</value>
        public Obrotro.CMI.CmiInterface.TaskType TaskType 
        {
            get { return Obrotro.CMI.CmiInterface.TaskType.CmiDefault; }
        }
        #endregion

		#region Private Methods

		/// <summary>
		/// Shows the format picker modally. Any result other than OK, including cancel, returns
		/// null, and the caller then displays nothing.
		/// </summary>
		private IReportFormat GetSelectedFormat(IReportFormat[] formats) 
		{
			SelectFormatForm selectForm = new SelectFormatForm(formats);
            if(selectForm.ShowDialog() == DialogResult.OK)
				return selectForm.SelectedFormat;
            else
				return null;
		}
		#endregion

		#region ICmiTask Implementation

		/// <summary> Activate a specified instance of the ICmiTask.
		/// </summary>
		/// <param name="extension">The extension which has been asked to activate this ICmiTask.</param>
		/// <param name="cmos">The CMO's on which to activate this task.</param>
		/// <returns>An new instance of the ICmiTask, or null.</returns>
		public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo cmos)
		{
			try
			{
				IReportFormat selectedFormat;
				Cmo sourceCmo;
				// The break below runs whether or not a format was picked, so at most one item is
				// handled.
				foreach(ICmo cmo in cmos)
				{
					// An item that is not a job Cmo throws here and ends up in the handler below.
					sourceCmo = (Cmo) cmo;
					// Every format the report type offers is listed, not only the formats it was
					// published in.
					selectedFormat = GetSelectedFormat(sourceCmo.Specification.ReportType.Formats);

					if(selectedFormat != null)
						sourceCmo.Job.Display(selectedFormat);

					break;
				}
			}
			catch(Exception exception)
			{
				string messageBoxCaption = LocalisedString.Load ("ReportCentre_Global_", "$MessageDialogCaption");
				string messageBoxMessage = LocalisedString.Load ("ReportCentre_Error_", "$ViewDefaultFormatTask_Message");
				// The exception text is shown as the detail part of the message box.
				CtxMessageBox.Show(messageBoxMessage, messageBoxCaption, CtxButton.OK, CtxButton.OK, MessageBoxIcon.Error, exception.Message, false, null);
			}
			return null;
		}


		#endregion
	}
}
