/*
 * Saves a job's Status as a binary-serialised file named Status inside a given directory and reads
 * it back, so a job and whatever watches it can share progress through the file system. Every
 * failure becomes a PermanentIndicatorException or a TemporaryIndicatorException, which tells the
 * caller whether retrying can help. Each write replaces the whole file. A read returns a fresh
 * not-started Status when no file exists yet. Otherwise the read fills in the queued and elapsed
 * times from the file's own timestamps, because those fields are not serialised.
 */
namespace Obrotro.CMI.ReportCentre.GenerateReport.JobStatus
{
	using System;
	using System.IO;
	using System.Security;
	using System.Security.Permissions;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Runtime.Serialization;
	using Ironring.Management.MMC.Serialisation;

	public class Indicator
	{
		/// <summary>
		/// Appended to the constructor's directory, so each directory holds exactly one status
		/// file.
		/// </summary>
		private const string STATUS_FILE_NAME = "Status";

		private string m_statusFilePath;

		#region Constructors

		/// <summary>
		/// Constructor for a file system status indicator.
		/// </summary>
		/// <param name="path">The path to save the status file in</param>
		/// <exception cref="ArgumentNullException">If path is <c>null</c></exception>
		public Indicator(string path)
		{
			// Path.Combine throws ArgumentNullException for a null path. The directory is not
			// checked here, so a missing one only shows up on the first read or write.
			this.m_statusFilePath = Path.Combine(path, STATUS_FILE_NAME);
		}

		#endregion

		/// <summary>
		/// Serializes a status object to the file given in the constructor.
		/// The status of the job will be set to this status.
		/// </summary>
		/// <param name="status">The status object to serialize</param>
		/// <exception cref="TemporaryIndicatorException">An error occurred but serialisation can be done later</exception>
		/// <exception cref="PermanentIndicatorException">An error occurred which will prevent serialisation</exception>
		public void WriteStatus(Status status)
		{

			FileStream writeStream = null;

			try
			{
				// FileMode.Create truncates an existing file, so every write fully replaces the
				// previous status. FileShare.None keeps readers out until the stream is closed,
				// and ReadStatus reports that sharing conflict as temporary.
				writeStream = new FileStream(this.m_statusFilePath, FileMode.Create, FileAccess.Write, FileShare.None);    
			}
			catch (SecurityException e)
			{
				// Security, access, path-format and argument problems will not change on retry, so
				// they are permanent. DirectoryNotFoundException and PathTooLongException derive
				// from IOException and must stay above its catch to be classed here.
				throw new PermanentIndicatorException("", e);
			}
			catch (UnauthorizedAccessException e)
			{
				throw new PermanentIndicatorException("", e);
			}
			catch (DirectoryNotFoundException e)
			{
				throw new PermanentIndicatorException("", e);
			}
			catch (PathTooLongException e)
			{
				throw new PermanentIndicatorException("", e);
			}
			catch (NotSupportedException e)
			{
				throw new PermanentIndicatorException("", e);
			}
			catch (ArgumentException e)
			{
                throw new PermanentIndicatorException("", e);
			}
			catch (IOException e)
			{
                //Something went wrong with opening the stream, but it might open later.
				try
				{
					//Permanent if the file is read only.
					if ((File.GetAttributes(this.m_statusFilePath) & FileAttributes.ReadOnly) != 0)
					{
						throw new PermanentIndicatorException("", e);

					}
					throw new TemporaryIndicatorException("", e);
				}
				catch (IOException)
				{
					// Only an IOException from GetAttributes lands here, such as the file not
					// existing. The Permanent and Temporary exceptions thrown just above are not
					// IOExceptions and pass straight out.
					throw new PermanentIndicatorException("", e);
				}
				
			}

			IFormatter formatter = new BinaryFormatter();

			try
			{
				formatter.Serialize(writeStream, status);
			}
			catch (SerializationException e)
			{
				// Exceptions from Serialize other than SerializationException propagate unwrapped,
				// but the finally still closes the stream.
				throw new PermanentIndicatorException("", e);
			}
			finally
			{
				if(writeStream != null)
				{
					writeStream.Close();
				}
			}
		}

		/// <summary>
		/// Deserializes a status object from the file given in the constructor.
		/// </summary>
		/// <returns>The object deserialized</returns>
		/// <exception cref="TemporaryIndicatorException">An error occurred, but the deserialisation may be able to be suceed later</exception>
		/// <exception cref="PermanentIndicatorException">An error occurred, preventing deserialisation</exception>
		public Status ReadStatus()
		{			
			FileStream readStream = null;
			Status returnStatus = null;

			// Unlike WriteStatus, there is no separate catch for DirectoryNotFoundException, so it
			// reaches the IOException branch and is reported as temporary. A sharing violation
			// while a writer holds the file is reported the same way.
			try
			{
				readStream = new FileStream(this.m_statusFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
			}
			catch (FileNotFoundException)
			{
                // A missing file means nothing has been written yet, so a default NOT_STARTED
                // Status is returned instead of an error. SetTimes is not applied, so its queued
                // time is the moment of construction.
                return new Status();
			}
			catch (SecurityException e)
			{
				throw new PermanentIndicatorException("", e);
			}
			catch (UnauthorizedAccessException e)
			{
				throw new PermanentIndicatorException("", e);
			}
			catch (PathTooLongException e)
			{
				throw new PermanentIndicatorException("", e);
			}
			catch (NotSupportedException e)
			{
				throw new PermanentIndicatorException("", e);
			}
			catch (ArgumentException e)
			{
                throw new PermanentIndicatorException("", e);
			}
			catch (System.IO.IOException e)
			{
				//The process still has the file open, but might release this at some time.
                throw new TemporaryIndicatorException("", e);
			}

			IFormatter formatter = new BinaryFormatter();

			DeserialisationHelper helper = new DeserialisationHelper();

			helper.AddAssemblyMapping(typeof(Indicator).Assembly);

			// The binder must be set before Deserialize, so that every type lookup in the stream
			// goes through the helper that was given this assembly.
			formatter.Binder = helper;
				

			try
			{
				returnStatus = (Status) formatter.Deserialize(readStream);
			}
			catch (SerializationException e)
			{
                throw new PermanentIndicatorException("", e);
			}
			catch (Exception e)
			{
				// Any other failure, including the cast of the deserialised object to Status, is
				// treated as permanent.
				throw new PermanentIndicatorException("", e);
			}
			finally
			{
				if(readStream != null)
				{
					readStream.Close();
				}				
			}

			if (returnStatus != null)
			{
				// Runs after the stream is closed, because the times come from the file's own
				// timestamps and not from the stream contents.
				SetTimes(returnStatus);
			}
			return returnStatus;
		}

		/// <summary>
		/// Rebuilds the non-serialised timing fields. TimeQueued is the file's creation time.
		/// ElapsedTime runs to the last write for a completed job, or to now otherwise. Example:
		/// created at 10:00:00, last written at 10:02:05.800, complete, gives ElapsedTime 00:02:05.
		/// </summary>
		private void SetTimes(Status status)
		{
			System.IO.File.GetAttributes(this.m_statusFilePath);
			status.TimeQueued = System.IO.File.GetCreationTime(this.m_statusFilePath);
			System.TimeSpan elapsedTime;
			if( status != null)
			{
				if(status.IsComplete)
				{
					DateTime finishTime = System.IO.File.GetLastWriteTime(this.m_statusFilePath);
					elapsedTime = finishTime.Subtract(status.TimeQueued);
				}
				else
				{
					DateTime finishTime = DateTime.Now;
					elapsedTime = finishTime.Subtract(status.TimeQueued);
				}
			}
			else
			{
				elapsedTime = System.IO.File.GetLastWriteTime(this.m_statusFilePath).Subtract(status.TimeQueued);
			}
			// Drops milliseconds and keeps days, so the span is whole seconds.
			status.ElapsedTime = new System.TimeSpan(elapsedTime.Days, elapsedTime.Hours,elapsedTime.Minutes, elapsedTime.Seconds, 0);
		}
	}
}
