using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.CMI.ReportCentreExtension.UI;
using Obrotro.CMI.ReportCentreExtension.ReportGenerator;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;

namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Job
{
	/// <summary>
	/// Task that runs again the specification behind each selected job. One confirmation covers all
	/// of them.
	/// </summary>
	public class ReRunTask : ICmiTask
	{

		#region Properties
		/// <value>A string which is used to label the task in the CMI UI.</value>
		public string LocalisedName 
		{
			get {return LocalisedString.Load("ReportCentre_Task_", "$ReRunTask_Name");}
		}

		/// <value>A string which is used to show what the task does in the CMI UI.</value>
		public string LocalisedDescription
		{
			get{return LocalisedString.Load("ReportCentre_Task_", "$ReRunTask_Description");}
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
            get { return 10; }
        }

		/// <value>A bool flag which shows whether a new MMC window should be opened to receive results (true), or the current window used (false).</value>
		public bool OpensInNewWindows
		{
			// Runs in the current window, since nothing new is opened.
			get{return false;}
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
			// Several jobs may be selected; each one is run in turn after the single prompt.
			get{return true;}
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

		#region ICmiTask Implementation

		/// <summary> Activate a specified instance of the ICmiTask.
		/// </summary>
		/// <param name="extension">The extension which has been asked to activate this ICmiTask.</param>
		/// <param name="cmos">The CMO's on which to activate this task.</param>
		/// <returns>An new instance of the ICmiTask, or null.</returns>
		public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo cmos)
		{
			CtxButton choice;

			// Prompt wording depends on the count. Any count other than one, zero included, gets
			// the multiple-jobs wording.
			if(cmos.Count == 1)
				choice = CtxMessageBox.Show(LocalisedString.Load ("ReportCentre_Task_", "$ReRunTask_SingleJobPrompt"), LocalisedString.Load ("ReportCentre_Global_", "$MessageDialogCaption"), CtxButton.Yes | CtxButton.No, MessageBoxIcon.Exclamation);
			else
				choice = CtxMessageBox.Show(LocalisedString.Load ("ReportCentre_Task_", "$ReRunTask_MultipleJobsPrompt"), LocalisedString.Load ("ReportCentre_Global_", "$MessageDialogCaption"), CtxButton.Yes | CtxButton.No, MessageBoxIcon.Exclamation);

			// Any answer other than Yes, closing the box included, runs nothing.
			if(choice == CtxButton.Yes)
			{
				Cmo cmo;
				foreach(ICmo currentCmo in cmos)
				{
					// A non-job item throws InvalidCastException here, outside the per-job try, so
					// it leaves Activate.
					cmo = (Cmo)currentCmo;
					// Each run has its own try. A failing job shows one error box and the loop
					// goes on to the remaining jobs.
					try
					{
						ReportGenerator.Job.Run(cmo.Specification);
					}
					catch(Exception exception)
					{
						CtxMessageBox.Show(LocalisedString.Load ("ReportCentre_Error_", "$Specification_RunNow", exception.Message), Obrotro.CMI.ReportCentreExtension.Localisation.LocalisedString.Load ("ReportCentre_Global_", "$MessageDialogCaption"), CtxButton.OK, MessageBoxIcon.Error);
					}
				}
			}
			return null;
		}


		#endregion
 
	}

  
}
