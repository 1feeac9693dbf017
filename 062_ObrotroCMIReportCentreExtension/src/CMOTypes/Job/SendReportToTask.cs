/*
 * Implements a task that mails one selected report through a disseminator editor. It first refuses
 * to run if mailing is not supported. It then asks for an SMTP server if none is set and gives up
 * if the user still leaves it unset. For the first selected report, it fills a subject parameter
 * and ambient values from the specification. It then shows the editor and passes the disseminator
 * the directory holding the committed report file. Exceptions are shown in a stop message box, and
 * the task always returns null.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.ReportCentreExtension;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.ReportCentre.Dissemination;
using Exception = System.Exception;
using Obrotro.CMI.ReportCentre.Dissemination.Editor;
using System.IO;
using Obrotro.CMI.ReportCentre.Dissemination.MailingTo;
using Obrotro.CMI.ReportCentre.Configuration;
using Obrotro.CMI.ReportCentreExtension.UI.Dialogs;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Job
{
	/// <summary>
	/// A job task that mails a report from the temp area.
	/// </summary>
	internal class SendReportToTask : RenderingTask, ICmiTask
	{	
		#region ICmiTask Members

		public string LocalisedName
		{
			get { return LocalisedString.Load("ReportCentre_Task_", "$SendReportToTask_Name"); }
		}
		public string LocalisedDescription
		{
			get { return LocalisedString.Load("ReportCentre_Task_", "$SendReportToTask_Description"); }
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
			get { return 20; }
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
			#region Mailing support
			//dont do anything unless the console is configured to mail
			if (!Mail.MailingSupported)
			{
				CtxMessageBox.Show(
					Localisation.LocalisedString.Load("ReportCentre_Global_", "$MailNotEnabled"), 
					Localisation.LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"),
					CtxButton.OK, MessageBoxIcon.Exclamation);
				return null;
			}
			//if not set then get the mail server from the user.
			if (Mail.SMTPServer == null)
			{
				// Prompts the user for the server; Mail.SMTPServer is read again afterwards
				// because the user may cancel.
				SmtpConfiguration.Configure();
				if (Mail.SMTPServer == null) return null;
			}
			#endregion
			try
			{
				//only one at a time.
				foreach (ICmo cmo in cmos)
				{
					Cmo rport = (Cmo)cmo;

					MailTo mailer = MailTo.Instance;
					// The same table goes to both CreateDisseminator and the editor, so both start
					// from the same values; for a report type named "Sales" the subject starts as
					// "Sales".
					Hashtable parameters = new Hashtable();
					//make title up from report type name
					parameters["subject"] = (rport.Specification.ReportTypeName);
					// The ambient values carry the report type and specification name alongside
					// the disseminator.
					AmbientArgs ambience = new AmbientArgs();
					ambience.ReportType = rport.Specification.ReportTypeName;
					ambience.SpecificationName = rport.Specification.Name;
					Disseminator disseminator = mailer.CreateDisseminator(rport.Specification.Format, parameters);
					disseminator.Ambience = ambience;

					// The editor offers only the formats that the report's type supports.
					DisseminatorEditor rdc = new DisseminatorEditor(disseminator, rport.Specification.ReportType.Formats, mailer, parameters);
					rdc.CustomiseLabels(
						LocalisedString.Load("ReportCentre_Task_", "$SendReportToTask_DialogTitle"), LocalisedString.Load("ReportCentre_Task_", "$SendReportToTask_DialogDescription"), LocalisedString.Load("ReportCentre_Task_", "$SendReportToTask_DialogGroupName"));
					// Cancelling ends the task without sending anything.
					if (rdc.ShowDialog() != DialogResult.OK)
						break;

					string committedReportFilename = LocateReport(rdc.Disseminator, rport);
					// A null result from the inherited LocateReport means no committed file was
					// found, so nothing is mailed.
					if (committedReportFilename == null)
						break;
					rdc.Disseminator.Disseminate(Path.GetDirectoryName(committedReportFilename));
					// Only the first selected report is processed.
					break;
				}
				return null;
			}
			catch (Exception e)
			{
				string caption = LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption");
				string msg = LocalisedString.Load("ReportCentre_Error_", "$SendReportTo_Message");
				string details = e.Message;
				// The exception message appears as details under the localised send-failure text.
				CtxMessageBox.Show(
					msg,
					caption, CtxButton.OK, CtxButton.OK, 
					MessageBoxIcon.Stop, details);


			}						
			return null;
		}
		#endregion
	}
}
