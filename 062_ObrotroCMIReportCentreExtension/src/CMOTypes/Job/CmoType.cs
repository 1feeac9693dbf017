/*
 * Defines the report-centre job object type as a serializable singleton that offers task lists
 * based on a job's status, along with the delete, cancel and report-rendering tasks those lists
 * use. A static constructor fills four shared task collections once, and GetTasks picks the
 * failed, complete or running list for a given Cmo. The delete and cancel tasks first ask the user
 * to confirm in a yes/no dialog, then act on each selected item cast to Cmo, reporting failures in
 * error dialogs. Serializing the type writes only a helper type, and that helper resolves back to
 * the single instance when read. RenderingTask lets subclasses render a job into a report format,
 * showing an error and returning null if a file is missing.
 */
using System;

using Obrotro.CMI;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.ReportCentreExtension.Localisation;

namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Job
{
	[Serializable()]
	internal class CmoType : ICboType, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// The only instance; the private constructor stops other code from creating more, so
		/// Instance and deserialization both yield this object.
		/// </summary>
		private static CmoType c_Instance = new CmoType();

		/// <summary>
		/// Holds the completed tasks followed by the cancel task; the error list is not added, but
		/// its delete and rerun entries are the same objects already in the completed list.
		/// </summary>
		private static CollectionOfICmiTask c_allTasks = new CollectionOfICmiTask();	
		private static CollectionOfICmiTask c_RunningTasks = new CollectionOfICmiTask();
		private static CollectionOfICmiTask c_ErrorTasks = new CollectionOfICmiTask();
		private static CollectionOfICmiTask c_CompletedTasks = new CollectionOfICmiTask();
		
		private CmoType() {}

		internal static CmoType Instance { get { return c_Instance; } }
						
		#region ICboType methods and properties

		public string Name { get { return "RCJOB"; } }
		public string LocalisedName { get { return LocalisedString.Load("ReportCentre_Global_", "$JobName"); } }
		public bool IsCollection { get { return false; } }
 
		public CollectionOfICmiTask Tasks { get { return c_allTasks; } }
		
		/// <summary>
		/// Failed is checked first, so a job that is both failed and complete gets the error tasks
		/// (delete, rerun) rather than the four view/save/send tasks plus delete and rerun.
		/// </summary>
		public CollectionOfICmiTask GetTasks(Cmo cmo) 
		{ 
			if (cmo.Status.Failed) return c_ErrorTasks;
			return cmo.Status.IsComplete ? c_CompletedTasks : c_RunningTasks;	
		}

		public Type Type { get { return typeof(Cmo); } }

		#endregion ICboType methods and properties

		/// <summary>
		/// Runs once before the static collections are first used; delete and rerun are single
		/// shared instances placed in both the completed and error lists.
		/// </summary>
		static CmoType() 
		{
			c_CompletedTasks.Add(new ViewDefaultFormatTask());
			c_CompletedTasks.Add(new ViewAlternateFormatTask());
			c_CompletedTasks.Add(new SaveReportAsTask());
			c_CompletedTasks.Add(new SendReportToTask());
			DeleteReportTask deleteTask = new DeleteReportTask();
			ReRunTask rerunTask = new ReRunTask();
			
			c_CompletedTasks.Add(deleteTask);
			c_CompletedTasks.Add(rerunTask);
			
			c_ErrorTasks.Add(deleteTask);
			c_ErrorTasks.Add(rerunTask);

			c_RunningTasks.Add(new CancelReportTask());
			
			// Order matters for the combined list: six completed tasks, then cancel, giving seven
			// entries with no duplicates.
			c_allTasks.AddRange(c_CompletedTasks);
			c_allTasks.AddRange(c_RunningTasks);
		}

		#region ISerializable methods

		/// <summary>
		/// Only a type is written and no instance state, so reading it back creates a
		/// SerialisationHelper instead of a CmoType.
		/// </summary>
		void System.Runtime.Serialization.ISerializable.GetObjectData( System.Runtime.Serialization.SerializationInfo info, 
																		System.Runtime.Serialization.StreamingContext ctx )
		{
			info.SetType( typeof( SerialisationHelper ) );
		}

		[Serializable()]
		private class SerialisationHelper : System.Runtime.Serialization.IObjectReference
		{
			/// <summary>
			/// Hands back the singleton, so a deserialized reference points to the same object as
			/// Instance.
			/// </summary>
			public object GetRealObject( System.Runtime.Serialization.StreamingContext ctx )
			{
				return CmoType.Instance;
			}
		}

		#endregion ISerializable methods

	}	
	public class DeleteReportTask : ICmiTask
	{
		public string LocalisedName { get { return LocalisedString.Load("ReportCentre_Task_", "$DeleteReportTask_Name"); } }
		public string LocalisedDescription { get { return LocalisedString.Load("ReportCentre_Task_", "$DeleteReportTask_Description"); } }
		public System.Drawing.Image LargeIcon { get { return null; } }
		public System.Drawing.Image SmallIcon { get { return null; } }
		public string MenuLocationLocalisedName { get { return ""; } }
		public int TaskPriority { get { return 5; } }
		public bool OpensInNewWindows { get { return false; } }
		public Obrotro.CMI.CmiInterface.ICannedSearch SearchQuery { get { return null; } }
		
		public bool CommonTask { get { return true; } }
		public bool MultiSelectAllowed { get { return true; } }
		public System.Windows.Forms.UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo cmos) { return null;}
		public string MMCNewMenuName { get { return null; } }
		public object SearchOperand { get { return null; } }
		public Obrotro.CMI.CmiInterface.TaskType TaskType { get { return Obrotro.CMI.CmiInterface.TaskType.Generic; } }

		public ICmiTask Activate(Object context, ICmiExtension extension, Obrotro.CMI.CmiInterface.CollectionOfICmo cmos)
		{
			Obrotro.WinFormsControls.Forms.CtxButton result;
			// One selected item shows its name in the prompt; any other count, including zero,
			// uses the plural prompt with the count as text.
			if (cmos.Count == 1)
			{
				string messageText = string.Format(LocalisedString.Load("ReportCentre_Task_", "$DeleteOneJobPrompt"), cmos[0].Name);
				result = Obrotro.WinFormsControls.Forms.CtxMessageBox.Show(
					messageText, 
					LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"), 
					Obrotro.WinFormsControls.Forms.CtxButton.YesNo, 
					System.Windows.Forms.MessageBoxIcon.Warning);
			}
			else
			{
				string messageText = string.Format(LocalisedString.Load("ReportCentre_Task_", "$DeleteManyJobsPrompt"), cmos.Count.ToString());
				result = Obrotro.WinFormsControls.Forms.CtxMessageBox.Show(
					messageText, 
					LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"), 
					Obrotro.WinFormsControls.Forms.CtxButton.YesNo, 
					System.Windows.Forms.MessageBoxIcon.Warning);
			}
			if (result == Obrotro.WinFormsControls.Forms.CtxButton.Yes)
			{
				try
				{
					// Gathers only items whose Delete succeeded, so the change notice leaves out
					// failures.
					CollectionOfICmo deletedCmos = new CollectionOfICmo();
					foreach( ICmo c in cmos )
					{
						Cmo cmo = (Cmo) c;
						// Each delete has its own try, so one failure shows a dialog with the
						// exception message and the loop moves on to the next item.
						try
						{
							cmo.Job.Delete();
							deletedCmos.Add(cmo);
						}
						catch (Exception e)
						{
							string captionText = LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption");
							string messageText = LocalisedString.Load("ReportCentre_Error_", "$DeleteReport_Message", cmo.Name);
							string detailsText = e.Message;
							
							Obrotro.WinFormsControls.Forms.CtxMessageBox.Show(
								messageText,
								captionText,
								Obrotro.WinFormsControls.Forms.CtxButton.OK,
								Obrotro.WinFormsControls.Forms.CtxButton.OK,
								System.Windows.Forms.MessageBoxIcon.Error,
								detailsText);
						}
					}
			
					// The framework is told only when something was removed; this relies on the
					// extension being an RCExtension.
					if (deletedCmos.Count > 0)
					{
						((ReportCentreExtension.RCExtension)extension).Framework.NoteCmosChanged(deletedCmos, NotificationFlags.JobRemoved);
					}
				}
				catch (Exception)
				{
				}
			}

			// No follow-up task is returned, whatever the user chose.
			return null;
		}
	}

	public class CancelReportTask : ICmiTask
	{
		public string LocalisedName { get { return LocalisedString.Load("ReportCentre_Task_", "$CancelReportTask_Name"); } }
		public string LocalisedDescription { get { return LocalisedString.Load("ReportCentre_Task_", "$CancelReportTask_Description"); } }
		public System.Drawing.Image LargeIcon { get { return null; } }
		public System.Drawing.Image SmallIcon { get { return null; } }
		public string MenuLocationLocalisedName { get { return ""; } }
		public int TaskPriority { get { return 5; } }
		public bool OpensInNewWindows { get { return false; } }
		public Obrotro.CMI.CmiInterface.ICannedSearch SearchQuery { get { return null; } }
		
		public bool CommonTask { get { return true; } }
		public bool MultiSelectAllowed { get { return true; } }
		public System.Windows.Forms.UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo cmos) { return null;}
		public string MMCNewMenuName { get { return null; } }
		public object SearchOperand { get { return null; } }
		public Obrotro.CMI.CmiInterface.TaskType TaskType { get { return Obrotro.CMI.CmiInterface.TaskType.Generic; } }

		/// <summary>
		/// Makes up to three Refresh attempts, waiting 100 ms after each
		/// TemporaryIndicatorException, at most about 300 ms in all. If all three fail it returns
		/// quietly with the status not refreshed. Other exceptions go up to the caller.
		/// </summary>
		private static void UpdateStatus(Cmo jobCmo)
		{
			// The status file may be temporarily unavailable since we're
			// racing with the status file updater.  Retry the update a few
			// times (which will open the file).

			for (int attempt = 0; attempt < 3; attempt++)
			{
				try
				{
					jobCmo.Refresh();
				
					break;
				}
				catch (Obrotro.CMI.ReportCentre.GenerateReport.JobStatus.TemporaryIndicatorException)
				{
					System.Threading.Thread.Sleep(100);
				}
			}
		}

		public ICmiTask Activate(Object context, ICmiExtension extension, Obrotro.CMI.CmiInterface.CollectionOfICmo cmos)
		{
			Obrotro.WinFormsControls.Forms.CtxButton result;
			if (cmos.Count == 1)
			{
				string messageText = string.Format(LocalisedString.Load("ReportCentre_Task_", "$CancelOneJobPrompt"), cmos[0].Name);
				result = Obrotro.WinFormsControls.Forms.CtxMessageBox.Show(
					messageText, 
					LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"), 
					Obrotro.WinFormsControls.Forms.CtxButton.YesNo, 
					System.Windows.Forms.MessageBoxIcon.Warning);
			}
			else
			{
				string messageText = string.Format(LocalisedString.Load("ReportCentre_Task_", "$CancelManyJobsPrompt"), cmos.Count.ToString());
				result = Obrotro.WinFormsControls.Forms.CtxMessageBox.Show(
					messageText, 
					LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"), 
					Obrotro.WinFormsControls.Forms.CtxButton.YesNo, 
					System.Windows.Forms.MessageBoxIcon.Warning);
			}
			if (result == Obrotro.WinFormsControls.Forms.CtxButton.Yes)
			{
				try
				{
					foreach(ICmo c in cmos)
					{
						Cmo jobCmo = (Cmo) c;

						UpdateStatus(jobCmo);
						// A null status after the refresh means the status could not be read; the
						// error is shown and the loop goes on to the next job.
						if (jobCmo.Job.Status == null)
						{
							string captionText = LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption");
							string messageText = LocalisedString.Load("ReportCentre_Error_", "$CancelReportTask_CannotReadStatusFile");
			
							Obrotro.WinFormsControls.Forms.CtxMessageBox.Show(
								messageText,
								captionText,
								Obrotro.WinFormsControls.Forms.CtxButton.OK,
								System.Windows.Forms.MessageBoxIcon.Error);
						}
						else
						{
							try
							{
								jobCmo.Job.Cancel();
							}
							catch (Obrotro.CMI.ReportCentre.ReportGenerator.JobCancelException jobCancelException)
							{
								string captionText = LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption");

								// Each known cancel reason maps to its own message; any other
								// reason shows no dialog before returning.
								if (jobCancelException.Cause == Obrotro.CMI.ReportCentre.ReportGenerator.JobCancelException.Reason.StatusReadError)
								{
									string messageText = LocalisedString.Load("ReportCentre_Error_", "$CancelReportTask_CannotReadStatusFile");
								
									Obrotro.WinFormsControls.Forms.CtxMessageBox.Show(
										messageText,
										captionText,
										Obrotro.WinFormsControls.Forms.CtxButton.OK,
										System.Windows.Forms.MessageBoxIcon.Error);
								}
								else if (jobCancelException.Cause == Obrotro.CMI.ReportCentre.ReportGenerator.JobCancelException.Reason.JobComplete)
								{
									string messageText = LocalisedString.Load("ReportCentre_Error_", "$CancelReportTask_JobCompleted");
								
									Obrotro.WinFormsControls.Forms.CtxMessageBox.Show(
										messageText,
										captionText,
										Obrotro.WinFormsControls.Forms.CtxButton.OK,
										System.Windows.Forms.MessageBoxIcon.Error);
								}
								else if (jobCancelException.Cause == Obrotro.CMI.ReportCentre.ReportGenerator.JobCancelException.Reason.ReportDeleteError)
								{
									string messageText = LocalisedString.Load("ReportCentre_Error_", "$DeleteReport_Message", jobCmo.Name);
									// For a delete failure the dialog details come from the inner
									// exception's message.
									string detailsText = jobCancelException.InnerException.Message;
			
									Obrotro.WinFormsControls.Forms.CtxMessageBox.Show(
										messageText,
										captionText,
										Obrotro.WinFormsControls.Forms.CtxButton.OK,
										Obrotro.WinFormsControls.Forms.CtxButton.OK,
										System.Windows.Forms.MessageBoxIcon.Error,
										detailsText);
								}
					
								// Returning here stops at the first job whose cancel threw, so
								// later selected jobs are not cancelled, unlike the null-status
								// case above.
								return null;
							}
						}
					}
				}
				catch (Exception e)
				{
					// Any other exception, such as a failed cast or an error from Refresh, ends
					// the whole loop and shows a general cancel error with the exception message
					// as details.
					string captionText = LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption");
					string messageText = LocalisedString.Load("ReportCentre_Error_", "$CancelReportTask_Message");
					string detailsText = e.Message;
				
					Obrotro.WinFormsControls.Forms.CtxMessageBox.Show(
						messageText,
						captionText,
						Obrotro.WinFormsControls.Forms.CtxButton.OK,
						Obrotro.WinFormsControls.Forms.CtxButton.OK,
						System.Windows.Forms.MessageBoxIcon.Error,
						detailsText);
				}
			}
			return null;
		}
	}

	/// <summary>
	/// Gives rendering tasks a shared way to get a rendered report; both overloads are virtual so
	/// subclasses can replace them.
	/// </summary>
	internal abstract class RenderingTask
	{
		protected virtual string LocateReport(Obrotro.CMI.ReportCentre.Dissemination.Disseminator disseminator, Cmo cmo)
		{
			// A disseminator is resolved by its Format, so both overloads end up in the same
			// Render call and error handling.
			return LocateReport(disseminator.Format, cmo);
		}

		protected virtual string LocateReport(Obrotro.CMI.ReportCentre.Interface.IReportFormat format, Cmo cmo)
		{
			try
			{
				// Whatever Render returns goes straight back to the caller.
				return cmo.Job.Render(format);
			}
			catch (System.IO.FileNotFoundException fnfe)
			{
				string captionText = LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption");
				// The missing file's name is put into the message so the user can see which file
				// was absent.
				string messageText = LocalisedString.Load("ReportCentre_Error_", "$ViewDefaultFormatTask_FileNotFound", fnfe.FileName);
				
				Obrotro.WinFormsControls.Forms.CtxMessageBox.Show(
					messageText,
					captionText,
					Obrotro.WinFormsControls.Forms.CtxButton.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
			}
			// Null tells callers that no report was found after the error was shown; only
			// FileNotFoundException is handled here, and other exceptions propagate.
			return null;
		}
	}
}
