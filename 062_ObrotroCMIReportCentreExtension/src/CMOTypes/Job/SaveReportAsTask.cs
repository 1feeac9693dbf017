/*
 * Implements a task that lets the user choose a format and copy destination in a disseminator
 * editor. It then hands the disseminator the directory that holds the selected report's committed
 * file. Activate handles only the first object in the collection. Cancelling, or failing to locate
 * the report, ends the task quietly, and any exception is reported in a stop message box. The
 * remaining members give fixed task metadata: no icons, priority 40, a common single-select scope
 * task.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.ReportCentreExtension;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.ReportCentre.Dissemination;
using Exception = System.Exception;
using Obrotro.CMI.ReportCentre.Dissemination.Editor;
using Obrotro.CMI.ReportCentre.Dissemination.CopyingToDirectory;
using Obrotro.WinFormsControls.Forms;
using System.IO;

namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Job
{
	/// <summary>
	/// A job task copies a report from the temp area to the file system.
	/// </summary>
	internal class SaveReportAsTask : RenderingTask, ICmiTask
	{	
		#region ICmiTask Members

		public string LocalisedName
		{
			get { return LocalisedString.Load("ReportCentre_Task_", "$SaveReportAsTask_Name"); }
		}
		public string LocalisedDescription
		{
			get { return LocalisedString.Load("ReportCentre_Task_", "$SaveReportAsTask_Description"); }
		}
		public System.Drawing.Image LargeIcon
		{
			get { return null; }
		}
		public System.Drawing.Image SmallIcon
		{
			get { return null; }
		}
		public string MenuLocationLocalisedName
		{
			get { return ""; }
		}
		public int TaskPriority
		{
			get { return 40; }
		}
		public bool OpensInNewWindows
		{
			get { return false; }
		}
		public Obrotro.CMI.CmiInterface.ICannedSearch SearchQuery
		{
			get { return null; }
		}
		public bool CommonTask
		{
			get { return true; }
		}
		public bool MultiSelectAllowed
		{
			// Single selection matches Activate, which handles only the first item anyway.
			get { return false; }
		}
		public System.Windows.Forms.UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo cmos)
		{
			return null;
		}
		public string MMCNewMenuName
		{
			get { return null; }
		}
		public object SearchOperand
		{
			get { return null; }
		}
		public TaskType TaskType
		{
			get { return TaskType.Scope; }
		}
		public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo cmos)
		{
			try
			{
				//only one at a time
				foreach (ICmo cmo in cmos)
				{
					// Every selected object is assumed to be a Cmo; any other type throws, and the
					// catch below reports it.
					Cmo rport = (Cmo)cmo;
					//get the specification from the disseminator
					CopyToDirectory method = CopyToDirectory.Instance;
					// The disseminator starts from the report's current format, with no extra
					// parameters.
					Disseminator disseminator = method.CreateDisseminator(rport.Specification.Format, null);

					// The editor offers only the formats that the report's type supports.
					DisseminatorEditor editor = new DisseminatorEditor(disseminator, rport.Specification.ReportType.Formats, 	method, null);
					editor.CustomiseLabels(
						LocalisedString.Load("ReportCentre_Task_", "$SaveReportAsTask_DialogTitle"), 
						LocalisedString.Load("ReportCentre_Task_", "$SaveReportAsTask_DialogDescription"), 
						LocalisedString.Load("ReportCentre_Task_", "$SaveReportAsTask_DialogGroupName")
						);
					
					// Cancelling leaves the loop without copying anything.
					if (editor.ShowDialog() != DialogResult.OK)
						break;
					
					// LocateReport is inherited; a null result means no committed file was found,
					// and the task stops without a message.
					string committedReportFilename = LocateReport(editor.Disseminator, rport);
					if (committedReportFilename == null)
						break;
					
					//copy to the directory where the committed file is
					editor.Disseminator.Disseminate(Path.GetDirectoryName(committedReportFilename));

					//only one at a time
					break;
				}
				
				// The task never returns a follow-on task, whether it succeeds or is cancelled.
				return null;
			}
			catch (Exception e)
			{
				string caption = LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption");
				string msg = LocalisedString.Load("ReportCentre_Error_", "$SaveReportAs_Message");
				string details = e.Message;
				// The exception text goes in the details part, below the general localised
				// message.
				CtxMessageBox.Show(
					msg,
					caption,
					CtxButton.OK, CtxButton.OK, 
					MessageBoxIcon.Stop,
					details);
 
			}
			return null;
		}
		#endregion

	}
}
