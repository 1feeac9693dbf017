/*
 * Tracks a report job's progress. The Stage enum orders the pipeline steps, then success, then
 * their failure outcomes. The serialisable Status records the current stage, a timestamp, the
 * owning process id, a warnings flag and a list of messages. Completion and failure are derived
 * from the stage's position in the enum. FailedAtStage maps a running stage to its matching
 * failure. Queued and elapsed times are not serialised and are filled in by whoever reads the
 * status back.
 */
namespace Obrotro.CMI.ReportCentre.GenerateReport.JobStatus
{
	using System;
	using System.Text;
	using System.Diagnostics;
	using System.Collections;
	using Obrotro.CMI.ReportCentre.Interface.ReportGenerator;
	

	/// <summary>
	/// Order matters. Running stages come first, then SUCCEEDED, then every failure value, because
	/// Failed tests Stage &gt;= READING_FAILED.
	/// </summary>
	public enum Stage
	{
		NOT_STARTED,
		READING,
		GENERATING_RESULTS,
		RENDERING,
		DISSEMINATING,
		SUCCEEDED,
		READING_FAILED,
		GENERATING_FAILED,
		RENDERING_FAILED,
		DISSEMINATING_FAILED,
		// The names the report generator and the console write; Failed is a failure at no known stage.
		None = NOT_STARTED, LoadReport = READING, Execute = GENERATING_RESULTS, Render = RENDERING,
		/// <summary>
		/// Failed takes the value after Finished, which equals READING_FAILED. It therefore counts
		/// as failed, and FailedAtStage returns it unchanged.
		/// </summary>
		Disseminate = DISSEMINATING, Finished = SUCCEEDED, Failed
	}

	[Serializable]
	public class Status : IStatus
	{
		private const short MAJOR_VERSION = 0x1;

		private const short MINOR_VERSION = 0x1;

		private Stage m_stage;

		private DateTime m_timeStamp;

		//These are marked non-serialisable because they are only applicable to the currently
		//running job.
		[NonSerializedAttribute()]
		private DateTime m_TimeQueued = DateTime.Now;
		
		/// <summary>
		/// Deserialisation does not run field initialisers, so after a read these fields hold
		/// default values until something sets them.
		/// </summary>
		[NonSerializedAttribute()]
		private System.TimeSpan m_ElapsedTime = System.TimeSpan.Zero;
		
		private int m_processID;
        
		private bool m_Warnings = false;

		//The messages to print in the control file.
		private ArrayList m_Messages = new System.Collections.ArrayList();

		/// <summary>
		/// A null or empty message is not stored, so a Status can start with no messages at all.
		/// </summary>
		public Status(Stage stage, string message,DateTime time,int processID)
		{
			this.m_stage = stage;
			if(message != null && !message.Equals(""))
				this.m_Messages.Add(message);  
			this.m_timeStamp = time;
			this.m_processID = processID;
		}

		/// <summary>
		/// Stamps the status with the current time and the id of the process creating it.
		/// </summary>
		public Status(Stage stage,string message) : this(stage,message,System.DateTime.Now,System.Diagnostics.Process.GetCurrentProcess().Id)
		{
		}

		public Status() : this(Stage.NOT_STARTED,"")
		{
		}

		public Stage Stage
		{
			get {return this.m_stage;}
			set {this.m_stage = value;}
		}

		public int ProcessID
		{
			get {return this.m_processID;}
			set {this.m_processID = value;}
		}

		public bool IsComplete
		{
			get {return (this.Stage == Stage.SUCCEEDED) || Failed;}
		}

		public bool Failed
		{
			get {return (this.Stage >= Stage.READING_FAILED);}
		}

		/// <summary>
		/// Set the Warnings flag
		/// </summary>
		public void SetWarning()
		{
			this.m_Warnings = true;
		}
		
		public bool HasWarnings
		{
			get {return this.m_Warnings;}
		}

		/// <summary>
		/// Returns the current array of messages
		/// </summary>
		public string[] Messages
		{
			// Copies the messages into a new string array on each call, so changing the returned
			// array does not affect the Status.
			get {return (string[])this.m_Messages.ToArray(typeof(string));}
		}
		
		/// <summary>
		/// Adds a message to the control file
		/// </summary>
		/// <param name="msg">The message to add</param>
		public void AddMessage(string msg)
		{
			// Unlike the constructor, this stores the message as given, even when it is null or
			// empty.
			this.m_Messages.Add(msg);
		}

		public DateTime TimeStamp
		{
			get { return this.m_timeStamp;}
			set { this.m_timeStamp = value;}
		}

		public DateTime TimeQueued
		{
			get {return this.m_TimeQueued;}
			set {this.m_TimeQueued = value;}
		}

		public TimeSpan ElapsedTime
		{
			get { return this.m_ElapsedTime;}
			set { this.m_ElapsedTime = value;}
		}

		/// <summary>
		/// Examples: RENDERING gives RENDERING_FAILED, NOT_STARTED gives READING_FAILED, and an
		/// existing failure value is returned unchanged. SUCCEEDED has no failure counterpart, so
		/// it throws ArgumentOutOfRangeException.
		/// </summary>
		public static Stage FailedAtStage(Stage stage)
		{
			if (stage >= Stage.READING_FAILED)
			{
				return stage;
			}
			switch(stage)
			{
				case Stage.NOT_STARTED:			return Stage.READING_FAILED;
				case Stage.READING:				return Stage.READING_FAILED;
				case Stage.GENERATING_RESULTS:	return Stage.GENERATING_FAILED;
				case Stage.RENDERING:			return Stage.RENDERING_FAILED;
				case Stage.DISSEMINATING:		return Stage.DISSEMINATING_FAILED;
				default:	throw new ArgumentOutOfRangeException("stage", stage, "Cannot fail at this stage");
			}
		}

		public override string ToString()
		{
			// Produces text such as "IsComplete: True, Failed: False, HasWarnings: False".
			StringBuilder b = new StringBuilder("IsComplete: " + this.IsComplete);
			b.Append(", Failed: " + this.Failed);
			b.Append(", HasWarnings: " + this.HasWarnings);
			return b.ToString();
		}
	}
}
