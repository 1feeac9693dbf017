/*
 * Runs one report job as a console process. Main chooses how to load a report specification from
 * the argument count, then Generate drives the stages Execute, Render and Disseminate in that
 * order, stopping after any stage that leaves the shared status failed. All methods share static
 * state: c_Status gathers the stage, messages and warnings, and UpdateStatus writes it through
 * c_indicator into the output directory after each change. Messages from the report type flow back
 * into the same status through ReportMessage. Errors surface as ReportGenerationException, which
 * LogError sends to the console, the event log and the status.
 */
namespace Obrotro.CMI.ReportCentre.GenerateReport
{
	using System;
	using System.Collections;
	using System.Diagnostics;
	using System.IO;
	using System.Security;
	using Obrotro.CMI.ReportCentre.Configuration;
	using Obrotro.CMI.ReportCentre.Dissemination;
	using Obrotro.CMI.ReportCentre.GenerateReport.JobStatus;
	using Obrotro.CMI.ReportCentre.GenerateReport.Localisation;
	using Obrotro.CMI.ReportCentre.Interface;
	using Obrotro.CMI.ReportCentreExtension;

	/// <summary>
	/// GenerateReport generates and disseminates new report instances.
	/// </summary>
	internal class GenerateReport
	{
		/// <summary>
		/// Intermediate data file written into the output directory by GenerateTheReport and
		/// re-read once per rendered format.
		/// </summary>
		private const string DATASET_FILE_NAME = "Results.xml";
		
		/// <summary>
		/// Event log source, created under the Application log on first use if it does not exist.
		/// </summary>
		private const string EVENT_SOURCE      = "Genrep";
		
		/// <summary>
		/// Single status object for the whole process; Generate checks its Failed flag between
		/// stages to decide whether to go on.
		/// </summary>
		private static JobStatus.Status c_Status = new JobStatus.Status ();

		/// <summary>
		/// Stays null until an output directory is known, and UpdateStatus writes nothing while it
		/// is null, so errors raised before then reach only the console and the event log.
		/// </summary>
		private static JobStatus.Indicator c_indicator = null;

		/// <summary>
		/// These three are kept only so DisseminateReport can pass them as ambient arguments;
		/// c_Schedule stays null unless a third argument was given.
		/// </summary>
		private static string c_Specification   = null;
		private static string c_ReportType      = null;
		private static string c_Schedule        = null;

		/// <summary>
		/// Catch top level exceptions and log it to the event log. Also add entries to the
		/// job status host file. 
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
	
			// Do not interfer with other processes on porcessor
			Process.GetCurrentProcess().PriorityClass  = ProcessPriorityClass.Idle;

			// Must run before any LocalisedString.Load, including those in the catch blocks below
			// and inside the ReportGenerationException constructors.
			LocalisedString.Register();

			try
			{
				// One argument is a directory that already holds a specification; two are a report
				// type and specification name; three add a schedule name; any other count exits
				// without doing anything.
				if (args.Length == 1)
				{
					GenerateAdHocReport (args[0]);
				}
				else if (args.Length == 2)
				{
					Generate (args[0],args[1]);
				}
				else if (args.Length == 3) // added for schedule execution
				{
					c_Schedule = args[2];
					Generate (args[0],args[1]);
				}
				else return;
			}
			catch (ReportGenerationException appException)
			{
				// Already carries its own code and localised message, so it is logged as it is.
				LogError (appException);
			}
			catch (System.Exception exception)
			{
				// Any other exception is wrapped with the arguments joined by a localised
				// delimiter, so args A and B appear as A, delimiter, B in the message.
				string delimiter = LocalisedString.Load (LocalisedString.MESSAGE,"$ParameterDelimiter");
				string argText   = String.Join (delimiter,args);
				LogError (new ReportGenerationException 
					(ReportGenerationException.UNEXPECTED_EXCEPTION,exception,argText,exception.Message));
			}
			catch
			{
				// This block catches thrown objects that do not derive from System.Exception, so
				// no message exists and only the arguments are recorded.
				string delimiter = LocalisedString.Load (LocalisedString.MESSAGE,"$ParameterDelimiter");
				string argText   = String.Join (delimiter,args);
				LogError (new ReportGenerationException 
					(ReportGenerationException.UNEXPECTED_UNHANDLED_EXCEPTION,argText));
			}
		}

		/// <summary>
		/// Handles log events raised by the report type, and is also called directly by
		/// DisseminateReport to turn dissemination errors into warnings. An error marks the status
		/// failed at the current stage, which makes Generate skip the remaining stages; a warning
		/// sets the warning flag but keeps the stage.
		/// </summary>
		private static void ReportMessage (object sender,Interface.ReportLog.LogMessageArgs args)
		{
			if (args.Status == Interface.ReportLog.Status.Error)
			{
				string messageText = LocalisedString.Load (LocalisedString.MESSAGE,"$ErrorFormat",args.Message);
				UpdateStatus (JobStatus.Status.FailedAtStage(c_Status.Stage),messageText);
			}
			else
			{
				string messageText;
				if (args.Status == Interface.ReportLog.Status.Warning)
				{
					c_Status.SetWarning();
					messageText = LocalisedString.Load (LocalisedString.MESSAGE,"$WarningFormat",args.Message);
				}
				else
				{
					messageText = LocalisedString.Load (LocalisedString.MESSAGE,"$SuccessFormat",args.Message);
				}

				c_Status.AddMessage (messageText);
				UpdateStatus();
			}
		}

		/// <summary>
		/// Writes to the console first so the message survives even when the event log cannot be
		/// used; security and argument errors from the event log are swallowed.
		/// </summary>
		private static void LogError (ReportGenerationException e)
		{
			Console.Error.WriteLine (e.Message);
			
			string formattedMessage = e.Message;

			try
			{
				if (EventLog.SourceExists (EVENT_SOURCE) == false)
				{
					try
					{
						// Creating a source needs administrative rights; if it fails, WriteEntry
						// below is still attempted.
						EventLog.CreateEventSource (EVENT_SOURCE,@"Application");
					}
					catch (System.ApplicationException)
					{
						// rely on default logging			
					}
				}

				// The event id is the exception's code, or -1 when it was built without one.
				EventLog.WriteEntry (EVENT_SOURCE,formattedMessage,
									 EventLogEntryType.Error,e.EventLogID); 
			}
			catch (SecurityException)
			{
			}
			catch (ArgumentException)
			{
			}

			// Recorded last, so the status file shows failure at whichever stage the job had
			// reached.
			string messageText = LocalisedString.Load (LocalisedString.MESSAGE,"$ErrorFormat",formattedMessage);
			UpdateStatus (JobStatus.Status.FailedAtStage(c_Status.Stage),messageText);
		}

		/// <summary>
		/// The given directory serves both as the place the specification is read from and as the
		/// output directory.
		/// </summary>
		private static void GenerateAdHocReport (
			string reportPath)
		{
			c_indicator = new JobStatus.Indicator (reportPath);
			UpdateStatus (JobStatus.Stage.LoadReport);

			// Unlike the named-specification path, load failures here are not translated and reach
			// Main as they are.
			ReportSpecification theSpecification = ReportSpecification.Load (Path.Combine (reportPath,StorageRoot.SpecificationFileName)); 
		
			Generate (theSpecification,reportPath);
		}

		private static void Generate (
			string reportType,
			string specName)
		{
			// The output directory is created before the indicator so that every later status
			// update can be written into it.
			string outputDir = ReportSpecification.CreateOutputDir();
			c_indicator = new JobStatus.Indicator (outputDir);
			UpdateStatus (JobStatus.Stage.LoadReport);

			ReportSpecification theSpecification = null;

			try
			{
				theSpecification = ReportSpecification.Load (reportType,specName);

				// Saves the loaded specification under the same file name GenerateAdHocReport
				// reads, so the output directory holds its own copy.
				using (FileStream specFileStream = 
						   new FileStream (Path.Combine (outputDir,StorageRoot.SpecificationFileName),
										   FileMode.Create,FileAccess.Write,FileShare.None))
				{
					ReportSpecification.Serialize (specFileStream,theSpecification);
				}
			}
			catch (SpecificationLoadException sle)
			{
				System.Exception inner = sle.InnerException;
				if (inner == null)
				{
					throw;
				}
				
				// Types are matched exactly, so subclasses such as FileNotFoundException, which
				// derives from IOException, are not translated and fall through to the rethrow at
				// the end.
				if (inner.GetType().Equals(typeof(IOException)))
				{
					throw new ReportGenerationException 
						(ReportGenerationException.SPEC_FILE_IO_ERROR,inner,
						 new string[] {sle.FileName,inner.Message});					
				}

				if (inner.GetType().Equals(typeof(SecurityException)))
				{
					throw new ReportGenerationException 
						(ReportGenerationException.SPEC_FILE_NOT_ACCESSIBLE,inner,
						 new string[] {sle.FileName,inner.Message});					
				}

				if (inner.GetType().Equals(typeof(UnauthorizedAccessException)))
				{
					throw new ReportGenerationException 
						(ReportGenerationException.SPEC_FILE_UNAUTHORISED_ACCESS,inner,
						 new string[] {sle.FileName,inner.Message});					
				}

				throw;
			}

			Generate (theSpecification,outputDir);
		}
	
		private static void Generate(
			ReportSpecification specification,
			string outputDir)
		{
			c_Specification = specification.Name;
			c_ReportType    = specification.ReportTypeName;

			// Report type messages update the status only while this handler is attached; it is
			// removed after the stages finish.
			specification.ReportType.LogMessage += new Interface.ReportLog.LogMessage (ReportMessage);

			UpdateStatus (JobStatus.Stage.Execute);
			// The report type reports failure through LogMessage rather than by throwing, so
			// success is judged from c_Status.Failed afterwards.
			Stream dataSet = GenerateTheReport (specification,outputDir);
	
			if (!c_Status.Failed)
			{
				UpdateStatus (JobStatus.Stage.Render);
				Hashtable availableFormats = RenderReport (specification,dataSet,outputDir);

				if (!c_Status.Failed)
				{
					// The Disseminate stage is set even when dissemination is turned off, so such
					// a report still passes through it to Finished.
					UpdateStatus (JobStatus.Stage.Disseminate);
					if (specification.Disseminate)
					{
						DisseminateReport (specification,outputDir,availableFormats);
					}
					
					if (!c_Status.Failed)
					{
						UpdateStatus (JobStatus.Stage.Finished);
					}
				}
			}

			// Runs whether or not a stage failed; the dataset file opened by GenerateTheReport is
			// closed here.
			specification.ReportType.LogMessage -= new Interface.ReportLog.LogMessage (ReportMessage);
			dataSet.Close();
		}

		/// <summary>
		/// The three UpdateStatus overloads chain: add a message, set the stage, then stamp the
		/// time and write the status.
		/// </summary>
		private static void UpdateStatus (JobStatus.Stage stage,string message)
		{
			c_Status.AddMessage (message);
			UpdateStatus (stage);
		}

		private static void UpdateStatus (JobStatus.Stage stage)
		{
			c_Status.Stage = stage;
			UpdateStatus ();
		}

		private static void UpdateStatus ()
		{
			// A failed status write raises IndicatorException, which is ignored so status
			// reporting can never stop the job.
			try
			{
				c_Status.TimeStamp = DateTime.Now;
				if (c_indicator != null)
				{
					c_indicator.WriteStatus (c_Status);
				}
			}
			catch (IndicatorException)
			{}
		}
	
		private static Stream GenerateTheReport (
			ReportSpecification specification,
			string reportPath)
		{
			string dataSetPath = Path.Combine(reportPath,DATASET_FILE_NAME);
			// FileMode.Create replaces any earlier dataset; ReadWrite lets rendering read back the
			// same stream, which the caller must close.
			FileStream dataSetStream = new FileStream (dataSetPath,FileMode.Create,FileAccess.ReadWrite,FileShare.None);

			specification.ReportType.Generate (dataSetStream);
			
			return dataSetStream;
		}

		private static Hashtable RenderReport (
			ReportSpecification specification,
			Stream dataSetStream,
			string reportPath)
		{
			// Used as a set with null values: the default format is always rendered, and each
			// disseminator's format is added once, so a default A with disseminators A, B and A
			// renders A and B once each.
			Hashtable requiredFormats = new Hashtable();
			requiredFormats.Add (specification.ReportType.DefaultFormat,null);

			foreach (Obrotro.CMI.ReportCentre.Dissemination.Disseminator disseminator in specification.Disseminators)
			{
				if (!requiredFormats.Contains (disseminator.Format))
				{
					requiredFormats.Add (disseminator.Format,null);
				}
			}

			Hashtable availableFormats = new Hashtable();

			foreach (IReportFormat format in requiredFormats.Keys)
			{
				try
				{
					try
					{
						// A directory failure is recorded and rethrown only to reach the outer
						// catch, which skips this format; later formats are still rendered, but
						// the status is now failed, so Generate stops before dissemination.
						CreateOutputDirectory (reportPath,format);
					}
					catch (ReportGenerationException rge)
					{
						string messageText = LocalisedString.Load (LocalisedString.MESSAGE,"$ErrorFormat",rge.Message);
						UpdateStatus (JobStatus.Status.FailedAtStage(c_Status.Stage),messageText);
						throw;
					}
					// Rewinds because generation or the previous render leaves the position past
					// the start.
					dataSetStream.Seek (0L,SeekOrigin.Begin);
					specification.ReportType.Render(dataSetStream,reportPath,format);
					// Only formats whose render returned normally are listed; other exception
					// types from Render propagate to Main.
					availableFormats.Add (format,null);
				}
				catch (ReportGenerationException)
				{
					// The renderer for the format failed.
					// The state would already have been updated.
				}
			}

			return availableFormats;
		}


		/// <summary>
		/// Turns file system errors into coded exceptions. PathTooLongException derives from
		/// IOException, so its handler must stay ahead of the IOException one, or such errors would
		/// be reported as general IO errors.
		/// </summary>
		private static void CreateOutputDirectory (
			string reportPath,
			IReportFormat format)
		{
			string outputDir = Path.Combine (reportPath,format.DirectoryName);

			try
			{
				if (Directory.Exists(outputDir) == false)
				{
					Directory.CreateDirectory (outputDir);
				}
			}
			catch (PathTooLongException ptle) 
			{
				// Path too long (throws IOException which we don't want)
				throw new ReportGenerationException (
					ReportGenerationException.OUTPUT_DIR_PATH_TOO_LONG,ptle,new string[] {outputDir});
			}
			catch (NotSupportedException nse)  
			{
				// Badly formed path
				throw new ReportGenerationException (
					ReportGenerationException.OUTPUT_DIR_BAD_PATH,nse,new string[] {outputDir});
			}
			catch (ArgumentException ae)
			{
				// Badly formed path
				throw new ReportGenerationException (
					ReportGenerationException.OUTPUT_DIR_BAD_PATH,ae,new string[] {outputDir});
			}
			catch (UnauthorizedAccessException uae)
			{
				throw new ReportGenerationException (
					ReportGenerationException.OUTPUT_DIR_PERMISSION_DENIED,uae,new string[] {outputDir,uae.Message});
			}
			catch (SecurityException se)
			{
				throw new ReportGenerationException (
					ReportGenerationException.OUTPUT_DIR_PERMISSION_DENIED,se,new string[] {outputDir,se.Message});
			}
			catch (IOException ioe) 
			{
				// Catch rump OS errors.
				throw new ReportGenerationException (
					ReportGenerationException.OUTPUT_DIR_IO_ERROR,ioe,new string[] {outputDir,ioe.Message});
			}
		}


		private static void DisseminateReport (
			ReportSpecification specification,
			string reportPath, 
			Hashtable availableFormats)
		{
			// One ambience object is shared by all disseminators.
			AmbientArgs ambience = new AmbientArgs();
			ambience.ReportType      = c_ReportType;
			ambience.ScheduleName    = c_Schedule;
			ambience.SpecificationName = c_Specification;
			
			foreach (Disseminator disseminator in specification.Disseminators)
			{
				try
				{
					// A disseminator whose format failed to render is skipped with a warning flag
					// but no message.
					if (availableFormats.Contains(disseminator.Format))
					{
						disseminator.Ambience = ambience;
						disseminator.Disseminate (Path.Combine(reportPath,disseminator.Format.DirectoryName));
					}
					else 
					{
						c_Status.SetWarning();
						UpdateStatus();
					}
				}
				catch (Obrotro.CMI.ReportCentre.Dissemination.Exception de)
				{
					// A dissemination error becomes a warning, so the remaining disseminators
					// still run and the job can still reach Finished.
					ReportMessage (null,new Interface.ReportLog.LogMessageArgs (de.Message,Interface.ReportLog.Status.Warning));
				}
			}
		}
	}
}
