/*
 * Wraps one COM ITask work item, exposing its settings as properties that read through the COM
 * getters and write through the setters, and saving changes through the same object's IPersistFile
 * interface. Scheduler builds instances from new or activated work items. The constructor marks
 * the item hidden at once, and every member then works on m_Task until Close releases it. String
 * getters pass the returned pointer to Utility.IntPtrToString, run times arrive as SystemTime
 * structs and become DateTime values, and Data round-trips an object through BinaryFormatter into
 * the item's private data. Edit shows the task's own property pages, and Save writes the file
 * under m_Name, reporting access problems in localised message boxes unless the caller asks for
 * exceptions.
 */
using System;
using System.IO;
using Obrotro.CMI.ReportCentreExtension.TaskScheduler.Interop;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.InteropServices;
using System.Collections;
using System.Windows.Forms;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.WinFormsControls.Forms;
										
namespace Obrotro.CMI.ReportCentreExtension.TaskScheduler
{																												
	/// <summary>
	/// Represents a scheduled task.
	/// </summary>
	internal class Task : IDisposable
	{
		/// <summary>
		/// Specifies a collection of <see cref="Task"/> pages to display in the edit window.
		/// </summary>
		[Flags]
		public enum PageTypes
		{
			/// <summary>
			/// Task property page
			/// </summary>
			Task = 0x1,
			/// <summary>
			/// Schedule property page
			/// </summary>
			Schedule = 0x2,
			/// <summary>
			/// Settings property page
			/// </summary>
			Settings = 0x4
		}

		// The name of the task
		private string m_Name;

		// The internal interface that this class wraps
		private ITask m_Task;

		// Opens a locally stored task
		public Task(string name, ITask task)
		{
			// The wrapper takes over this COM reference; Close releases it.
			m_Name = name;
			m_Task = task;

			// Mark the task as hidden
			TaskFlags	tf;
			// The current flags are read first and OR-ed with Hidden so no other flag is lost;
			// this runs for every Task built, including those opened only to be listed.
			m_Task.GetFlags(out tf);
			m_Task.SetFlags(tf | TaskFlags.Hidden);
		}																

		/// <summary>
		/// Releases all unmanaged resources used by this <see cref="Task"/>.
		/// </summary>
		public void Dispose()
		{
			Close();
		}

		/// <summary>
		/// Closes this <see cref="Task"/>.
		/// </summary>
		public void Close()
		{
			// The null check lets Close and Dispose run more than once; afterwards every property
			// that touches m_Task fails.
			if (m_Task != null)
			{
				Marshal.ReleaseComObject(m_Task);
				m_Task = null;
			}
		}

		/// <summary>
		/// Gets/sets the application name to launch when the task executes.
		/// </summary>
		public string ApplicationName
		{
			// readable
			get
			{										
				IntPtr		ptr;
				m_Task.GetApplicationName(out ptr);
				// The raw string pointer from COM is turned into a string by
				// Utility.IntPtrToString, the same path every string getter here uses.
				return Utility.IntPtrToString(ptr);
			}

			// writable
			set
			{
				// Null is rejected before it reaches COM; an empty string is passed through.
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				m_Task.SetApplicationName(value);
			}
		}

		/// <summary>
		/// Returns an array of string descriptions for the triggers of this <see cref="Task"/>.
		/// </summary>
		public string[] TriggerDescriptions
		{
			get
			{
				IntPtr		ptr;

				ushort count = 0;
				// Triggers are indexed from 0 to count-1, so a task with no triggers gives an
				// empty array.
				m_Task.GetTriggerCount(out count);
				string[] triggers = new string[count];
				for (ushort i = 0; i < count; i++)
				{
					m_Task.GetTriggerString(i, out ptr);
					triggers[i] = Utility.IntPtrToString(ptr);
				}
				return triggers;
			}
		}

		/// <summary>
		/// Gets/sets the comment for this <see cref="Task"/>.
		/// </summary>
		public string Comment
		{
			// readable
			get
			{										
				IntPtr		ptr;
				m_Task.GetComment(out ptr);
				return Utility.IntPtrToString(ptr);
			}

			// writable
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				m_Task.SetComment(value);
			}
		}

		/// <summary>
		/// Gets/sets the parameters to pass to the program when the task executes.
		/// </summary>
		public string Parameters
		{
			// readable
			get
			{										
				IntPtr		ptr;
				m_Task.GetParameters(out ptr);
				return Utility.IntPtrToString(ptr);
			}

			// writable
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				m_Task.SetParameters(value);
			}
		}

		// Qualifies the exit code
		private int LastRunCode
		{
			get
			{
				uint		exitCode;
				// GetExitCode's HRESULT decides the result, not exitCode: success and the
				// not-yet-run code both give 0, the logon-failure code is returned as is, every
				// other negative HRESULT becomes the single fixed code below, and any other
				// non-negative value gives 0.
				int result = m_Task.GetExitCode(out exitCode);
				switch (result)
				{
					case 0:		// Task terminated with no errors
						return 0;
					case 0x00041303:		// Task has not yet run
						return 0;	// Not valid
					default:
						// result is an int widened to long, so the mask is non-zero exactly when
						// result is negative.
						if ((0x80000000L & result) != 0)
						{	// result is negative (an error code)
							if (result == unchecked((int)0x8007052E))	// Logon failure
							{
								return result;
							}
							else
							{
								return unchecked((int)0x80041303);
							}
						}
						else
							return 0;	// Won't be greater than 0 since bit 30 says non-zero exit code is failure!!
				}
			}
		}

		/// <summary>
		/// Returns the status code of the last time this <see cref="Task"/> was run.
		/// </summary>
		public int Status
		{
			get
			{
				// A non-zero LastRunCode takes precedence, and the scheduler's current status is
				// queried only when it is 0, so the current status is never seen while a failure
				// code is recorded.
				int 	result =  LastRunCode;
				if (result != 0)
					return result;
				m_Task.GetStatus(out result);
				return result;
			}
		}

		/// <summary>
		/// Returns/sets the name of this task.
		/// </summary>
		public string Name
		{
			get
			{
				return m_Name;
			}
			// Renaming only changes this field; Save then writes the work item to a file with the
			// new name.
			set
			{
				m_Name = value;
			}
		}

		/// <summary>
		/// Returns the name of the user who created this <see cref="Task"/>.
		/// </summary>
		public string Creator
		{										
			get 
			{
				IntPtr		ptr;
				m_Task.GetCreator(out ptr);
				return Utility.IntPtrToString(ptr);
			}
		}

		/// <summary>
		/// Gets the account name of the principal to run the task.
		/// </summary>
		public string AccountName
		{
			get
			{
				IntPtr		ptr;
				m_Task.GetAccountInformation(out ptr);
				return Utility.IntPtrToString(ptr);
			}
		}

		/// <summary>
		/// Returns the date/time that this <see cref="Task"/> was last run.  <see cref="DateTime.MinValue"/> if the task has never been run.
		/// </summary>
		public DateTime LastRunTime
		{									
			get 
			{
				SystemTime	st = new SystemTime();
				m_Task.GetMostRecentRunTime(ref st);
				// A zero year marks a task that has never run; any other value is copied field by
				// field into a DateTime.
				if (st.Year == 0)
					return DateTime.MinValue;
				else
					return new DateTime(st.Year, st.Month, st.Day, st.Hour, st.Minute, st.Second, st.Milliseconds);
			}
		}

		/// <summary>
		/// Returns the date/time of the next time the task is to be run based on the calendar properties of enabled triggers. <see cref="DateTime.MinValue"/> if there is no next run time.
		/// </summary>
		public DateTime NextRunTime
		{									
			get 
			{
				SystemTime	st = new SystemTime();
				m_Task.GetNextRunTime(ref st);
				// Same zero-year rule as LastRunTime, here meaning there is no next run.
				if (st.Year == 0)
					return DateTime.MinValue;
				else
					return new DateTime(st.Year, st.Month, st.Day, st.Hour, st.Minute, st.Second, st.Milliseconds);
			}
		}

		/// <summary>
		/// Gets/sets an opaque <see cref="Object"/> that is round-tripped throught the task scheduler in binary serialized form.
		/// </summary>
		public object Data
		{
			get
			{
				ushort	dataLen;
				IntPtr	allData;
				byte[]			b = null;
				// The callee allocates the data buffer in COM task memory, so it is freed in
				// finally whether or not the copy succeeds; FreeCoTaskMem ignores IntPtr.Zero,
				// which covers the no-data return.
				m_Task.GetWorkItemData(out dataLen, out allData);
				try
				{
					if (allData == IntPtr.Zero)
						return null;
					b = new byte[dataLen];
					Marshal.Copy(allData, b, 0, dataLen);
				}
				finally
				{
					Marshal.FreeCoTaskMem(allData);
				}

				if (b == null)
					return null;

				MemoryStream ms = new MemoryStream(b);
				BinaryFormatter bf = new BinaryFormatter();
				object obj = null;
				// Bytes that do not deserialise give null, the same as no data at all.
				try { obj = bf.Deserialize(ms); } 
				catch (SerializationException) { }
				return obj;
			}
			set
			{
				BinaryFormatter bf = new BinaryFormatter();
				MemoryStream ms = new MemoryStream();
				// Serialisation errors are rethrown before anything is written, so the work item's
				// data stays unchanged.
				try { bf.Serialize(ms, value); } 
				catch (SerializationException) { throw; }
				// GetBuffer returns the stream's whole backing array, which can be longer than the
				// data written, so the explicit length limits what is stored.
				m_Task.SetWorkItemData((ushort)ms.Length, ms.GetBuffer());
			}
		}

		/// <summary>
		/// Sets the account information of the principal under which the task is to be run.
		/// </summary>
		/// <param name="user">The name of the user account under which the task is to run.</param>
		/// <param name="password">The Password for the user account specified. Can be an empty string if no password is wanted.  NULL is not allowed.</param>
		public void SetAccountInformation(string user, string password)
		{
			m_Task.SetAccountInformation(user, password);
		}

		/// <summary>
		/// Invokes the Edit Page Dialog pre-configured with the Scheduling Page. OK makes the changes immediately and Cancel throws away the changes.
		/// </summary>
		/// <param name="hParent">Parent window of the dialog.</param>
		/// <param name="caption">The caption of the dialog.</param>
		public void EditSchedule(IntPtr hParent, string caption)
		{
			this.Edit(hParent, PageTypes.Schedule, caption);
		}

		/// <summary>
		/// Commits the task's properties and most recent error code to the Task object's persistent state.  This is the .Net version of IPersistFile::Save
		/// </summary>
		/// <param name="throwException">Whether to re-throw UnauthorizedAccessExceptions</param>
		public void Save(bool throwException)
		{
			// The same COM object implements IPersistFile, which gives access to its backing file.
			UCOMIPersistFile	pFile = (UCOMIPersistFile)m_Task;

			// Every save overwrites the creator with the current process's domain and user name
			// before the file is written.
			m_Task.SetCreator(Environment.ExpandEnvironmentVariables("%USERDOMAIN%") + @"\" + Environment.UserName);

			try {
				string	curFile;
				pFile.GetCurFile(out curFile);
				// When m_Name differs from the current file's base name, the item is saved as a
				// new file in the same folder with the same extension; Old.job with m_Name "New"
				// becomes New.job, and the remember flag makes it the current file.
				if (!Path.GetFileNameWithoutExtension(curFile).Equals(m_Name)) {
					curFile = Path.Combine(Path.GetDirectoryName(curFile), m_Name + Path.GetExtension(curFile));
					pFile.Save(curFile, true);
					pFile.SaveCompleted(curFile);
				} else {
					// IsDirty returns 0 only when there are unsaved changes, so an unchanged task
					// is not rewritten; a null name with false saves to the current file.
					if (pFile.IsDirty() == 0)
						pFile.Save(null, false);
				}
			} catch (System.UnauthorizedAccessException) {
				// With throwException false, access problems are shown to the user instead of
				// thrown, and Save returns normally.
				if (throwException)
					throw;
				string error_caption = LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption");
				string error_message = LocalisedString.Load("ReportCentre_Error_", "$SaveReportTask_AccessDenied_Message");
				CtxMessageBox.Show(error_message, error_caption,
					CtxButton.OK,
					CtxButton.OK,
					MessageBoxIcon.Error);
			} catch (Exception ex) {
				COMException cex = ex as COMException;
				// The mask widens ErrorCode to a non-negative long so it can be compared with the
				// hexadecimal literal.
				if (cex != null && ((cex.ErrorCode & 0xFFFFFFFF) == 0x8007052e))	// ERROR_LOGON_FAILURE
				{
					// A logon failure is rethrown as UnauthorizedAccessException, keeping the
					// original message and inner exception, so callers handle it like the
					// access-denied case.
					if (throwException)
						throw new UnauthorizedAccessException(ex.Message, ex.InnerException);
					string error_caption = LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption");
					string error_message = LocalisedString.Load("ReportCentre_Error_", "$SaveReportTask_AccessDenied_Message");
					CtxMessageBox.Show(error_message, error_caption,
						CtxButton.OK,
						CtxButton.OK,
						MessageBoxIcon.Error);
				} else {
					// Any other failure is never rethrown, even when throwException is true; it is
					// shown with the full exception text.
					string error_caption = LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption");
					string error_message = LocalisedString.Load("ReportCentre_Error_", "$SaveReportTask_GenericError_Message", ex.ToString());
					CtxMessageBox.Show(error_message, error_caption,
						CtxButton.OK,
						CtxButton.OK,
						MessageBoxIcon.Error);
				}
			}
		}
				
		// Edits the task properties using the specified pages
		protected void Edit(IntPtr hParent, PageTypes pages, string caption)
		{
			// The work item supplies its own property pages through IProvideTaskPage.
			IProvideTaskPage	pProvideTaskPage = (IProvideTaskPage)m_Task;

			ArrayList pageHandles = new ArrayList();
			IntPtr		hPage;
			// Pages are added in the fixed order task, schedule, settings; for example, Schedule |
			// Task gives two handles with the task page first.
			if ((pages & PageTypes.Task) != 0)
			{
				pProvideTaskPage.GetPage((ushort)_TASKPAGE.TASKPAGE_TASK, false, out hPage);
				pageHandles.Add(hPage);
			}
			if ((pages & PageTypes.Schedule) != 0)
			{
				pProvideTaskPage.GetPage((ushort)_TASKPAGE.TASKPAGE_SCHEDULE, false, out hPage);
				pageHandles.Add(hPage);
			}
			if ((pages & PageTypes.Settings) != 0)
			{
				pProvideTaskPage.GetPage((ushort)_TASKPAGE.TASKPAGE_SETTINGS, false, out hPage);
				pageHandles.Add(hPage);
			}
			this.Edit(hParent, (IntPtr[])pageHandles.ToArray(typeof(IntPtr)), caption);
		}

		// Edits the task properties using the specified array of pages
		protected void Edit(IntPtr hParent, IntPtr[] pages, string caption)
		{
			PropSheetHeader	header = new PropSheetHeader();
			// dwSize must equal the struct's marshalled size for the property sheet call to accept
			// this header.
			header.dwSize = (uint)Marshal.SizeOf(header);
			header.dwFlags = 0x80;	// PSH_NOAPPLYNOW

			header.pszCaption = caption;
			header.nPages = (uint)pages.Length;
			header.hwndParent = hParent;

			// convert the array of hPages to an IntPtr
			GCHandle			hPageArray = GCHandle.Alloc(pages, GCHandleType.Pinned);
			header.phPage = hPageArray.AddrOfPinnedObject();

			try
			{
				// PropertySheet runs modally, so the pinned array keeps a fixed address for the
				// whole call; the handle is freed in finally even if the call throws.
				int t = PropertySheetDisplay.PropertySheet(ref header);
			} 
			finally
			{
				hPageArray.Free();
			}
		}								   

	}																						
	
}
