using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using System.Security.Principal;
using System.Drawing;
using Obrotro.CMI.ReportCentreExtension.TaskScheduler;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.CMI.ReportCentreExtension.ReportGenerator;
using Obrotro.CMI.ReportCentreExtension.UI.Wizard;
using Obrotro.CMI.ReportCentreExtension.UI.Wizard.SchedulePages;

using Obrotro.WinFormsControls.Wizard;

namespace Obrotro.CMI.ReportCentreExtension
{
	/// <summary>
	/// Summary description for ReportSchedule.
	/// </summary>
	internal class ReportSchedule : IDisposable
	{
		/// <summary>
		/// Only instance is via Schedules, Create or Get
		/// </summary>
		/// <param name="task"></param>
        private ReportSchedule(Task task)
		{
			m_Task		   = task;
		}

		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{
			Close();
		}

		/// <summary>
		/// Close - frees underlying resources before garbage collection
		/// </summary>
		public void Close()
		{
			// Close can be called more than once. After it, m_Task is null and every other member
			// that touches the task will throw.
			if (m_Task != null)
			{
				m_Task.Close();
				m_Task = null;
			}
		}

        /// <summary>
        /// Edit - invokes Task dialog
        /// </summary>
        /// <param name="hParent"></param>
        /// <returns></returns>
        public ReportSchedule Edit(IntPtr hParent)
        {
            m_Task.EditSchedule(hParent, LocalisedString.Load("ReportCentre_Global_", "$Schedule_Dialog_Caption"));

            return this;
        }

		/// <summary>
		/// Save - writes back current state to Task
		/// </summary>
		public ReportSchedule Save()
		{
            // Account details are written only once a password has been cached this session.
            // Otherwise the task keeps whatever account it already had.
            if (c_Password != null)
            {
                m_Task.SetAccountInformation(WindowsIdentity.GetCurrent().Name, c_Password);
            }

            // Saves this task first. Only afterwards, when the shared password or launch path has
            // changed, are all other tagged schedules rewritten.
            m_Task.Save(false);

            // Ensure that if a schedule's password has changed then all of the other schedules
            // are updated to have the same password.
            if (c_updateAllSchedules)
            {
                UpdateSchedules();
            }

            return this;
		}

		/// <summary>
		/// Name - schedule name
		/// </summary>
		public string Name
		{
			get
			{
				return m_Task.Name;
			}

			set
			{
				m_Task.Name       = value;
				// The getters read the old Parameters before the new string is assigned, so type
				// and specification carry over and only the trailing name changes. With no
				// Parameters yet, both come back null and are written as empty.
				m_Task.Parameters = FormatArguments(ReportTypeClassName, SpecificationName, value);
			}
		}

		/// <summary>
		/// Trigger - execution trigger
		/// </summary>
		public string[] TriggerDescriptions
		{
			get
			{
				return m_Task.TriggerDescriptions;
			}
		}

		/// <summary>
		/// Comment - schedule description
		/// </summary>
		public string Comment
		{
			get
			{
				return m_Task.Comment;
			}

			set
			{
				m_Task.Comment = value;
			}
		}

        /// <summary>
        /// SpecificationName - name of report specification being run on schedule
        /// </summary>
        public string SpecificationName
        {
            get
            {
                string param = m_Task.Parameters;
                if (param != null && param != "")
                {
                    // Relies on the layout written by FormatArguments: splitting on double quotes
                    // puts the specification name at index 1. For example, Classic "Monthly"
                    // "Weekly run" splits to [Classic , Monthly, space, Weekly run, empty], giving
                    // Monthly.
                    return param.Split('"')[1];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// ReportTypeClassName - Class name of report type e.g. Classic, Powerpack
        /// </summary>
        public string ReportTypeClassName
        {
            get
            {
                string param = m_Task.Parameters;
                if (param != null && param != "")
                {
                    // Index 0 is the unquoted report type plus its trailing space, which Trim
                    // removes, so Classic "Monthly" "Weekly run" gives Classic.
                    return param.Split('"')[0].Trim();
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// SpecificationDescription
        /// </summary>
        public string SpecificationDescription
        {
            get
            {
                try
                {
                    ReportSpecification spec = ReportSpecification.Load(ReportTypeClassName, SpecificationName);
                    return spec.Description;
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// FormatArguments - Add the correct quoting.
        /// </summary>
        /// <param name="reportType"></param>
        /// <param name="reportSpecification"></param>
        /// <param name="scheduleName"></param>
        /// <returns></returns>
        private string FormatArguments(string reportType, string reportSpecification, string scheduleName)
        {
            // SpecificationName and ReportTypeClassName parse this string by splitting on double
            // quotes, so the field order and quoting must stay as they are.
            return String.Format("{0} \"{1}\" \"{2}\"", reportType, reportSpecification, scheduleName);
        }

		/// <summary>
		/// Job - associated job
		/// </summary>
		public Job Job
		{
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}

                // Keeps the current schedule Name as the third argument, so setting a Job never
                // renames the schedule.
                m_Task.Parameters = FormatArguments(value.Specification.ReportType.GetType().Name, value.Specification.Name, Name);
				value.Attach(this);
			}
		}

		/// <summary>
		/// ApplicationName - genrep.exe
		/// </summary>
		public string ApplicationName
		{
			set
			{
				m_Task.ApplicationName = value;
			}
		}

		/// <summary>
		/// Status - last terminated code
		/// </summary>
		public int Status
		{
			get
			{
				return m_Task.Status;
			}
		}

		/// <summary>
		/// LastRunTime - None if none yet
		/// </summary>
		public DateTime LastRunTime
		{
			get
			{
				return m_Task.LastRunTime;
			}
		}

		/// <summary>
		/// NextRunTime - Next execute time of this task
		/// </summary>
		public DateTime NextRunTime
		{
			get
			{
				return m_Task.NextRunTime;
			}
		}

        /// <summary>
        /// CreateInstance - Return new ReportSchedule
        /// </summary>
        /// <param name="name">if null use a phoney name then clear it</param>
        /// <returns></returns>
		public static ReportSchedule CreateInstance(string name)
		{
            // A null name means a new, still unnamed schedule. A random temporary name reserves a
            // task, and up to ten attempts are made in case a name is taken.
            if (name == null)
            {
                // Catch the case that there is a race condition on the schedule name.
                Random rand = new Random();
                for (int i = 0; i < 10; i++)
                {
                    // Random.Next excludes the upper bound, so the suffix runs from 1000 to 99999.
                    ReportSchedule schedule = CreateInstance("Obrotro Report Centre - temporary schedule " + rand.Next(1000, 100000).ToString());
                    // CreateInstance returns null when the scheduler cannot create the named task,
                    // which here means try another random name.
                    if (schedule != null)
                    {
                        // Clears the temporary name. Through the Name setter this also rewrites
                        // Parameters with an empty schedule name.
                        schedule.Name = "";
                        return schedule;
                    }
                }
                throw new Exception("Unable to create a new schedule");
            }

			Task task = Scheduler.Instance.CreateTask(name);
			if (task == null)
			{
				return null;
			}

			// The tag is what TaskFilter looks for, so without it the new schedule would never
			// show up in Schedules or Find.
			task.Data = c_Tag;
			
			if (task != null)
			{
				return new ReportSchedule(task);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Delete
		/// </summary>
		/// <param name="name"></param>
		public static void Delete(string name)
		{
			Scheduler.Instance.DeleteTask(name);
		}

		/// <summary>
		/// Delete
		/// </summary>
		/// <param name="task"></param>
		public static void Delete(Task task)
		{
			Scheduler.Instance.Delete(task);
		}

		/// <summary>
		/// Schedules - returns list of all registered schedules
		/// </summary>
		public static ReportSchedule[] Schedules
		{
			get
			{
				ArrayList list = new ArrayList();

				foreach (Task task in Scheduler.Instance.GetTasks(new Scheduler.TaskFilter(TaskFilter)))
				{
                    ReportSchedule schedule = new ReportSchedule(task);

                    // If the schedule's spec is still in the system then return it otherwise delete it.
                    if (ReportSpecification.Exists(schedule.ReportTypeClassName, schedule.SpecificationName))
                    {
					    // Each returned schedule holds an open task, which the caller releases
					    // through Close or Dispose.
					    list.Add(schedule);
                    }
                    else
                    {
                        // Reading this list has a side effect: tagged schedules whose
                        // specification no longer exists are deleted from the scheduler.
                        Delete(task);
                    }
				}

				// copy back to array
				return (ReportSchedule[])list.ToArray(typeof(ReportSchedule));
			}
		}

		/// <summary>
		/// Find - find named schedule, or null if not found
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static ReportSchedule Find(string name)
		{
			Task task = Scheduler.Instance.OpenTask(name);
			if (task == null)
			{
				return null;
			}
			else if (!TaskFilter(task))
			{
				// A task that exists but is untagged, or belongs to another user, is closed and
				// reported as not found.
				task.Close();
				task = null;
			}

			if (task != null)
			{
				return new ReportSchedule(task);
			}
			else
			{
				return null;
			}
		}

        // update the password and application names for all current report schedules
        // if either of these has changed
        internal static void UpdateSchedules()
        {
            string launchAppPath = JobState.LaunchApp.ToLower();
            // Cleared before the loop, so one call does the update. If an exception stops the loop
            // part-way, the rest are not retried.
            c_updateAllSchedules = false;    // clear this so that it only does one update
            try
            {
                foreach (Task task in Scheduler.Instance.GetTasks(new Scheduler.TaskFilter(ReportSchedule.TaskFilter)))
                {
                    // update of password/name only applies to scheduled reports which use genrep.exe
                    string taskPath = task.ApplicationName.ToLower();
                    // Comparisons use lower-case copies because Windows paths are
                    // case-insensitive. Only tasks launching genrep.exe get the new path and
                    // password.
                    if (taskPath.EndsWith("\\genrep.exe"))
                    {
                        if (!taskPath.Equals(launchAppPath))
                        {
                            // update path for genrep.exe because it may have changed if this is a pass thru. installation
                            task.ApplicationName = JobState.LaunchApp;
                        }

                        task.SetAccountInformation(WindowsIdentity.GetCurrent().Name, Password);
                        // Runs after the calling schedule has saved its own task, so that task is
                        // also rewritten here if it launches genrep.exe.
                        task.Save(true);    // save without rechecking parse errors as well as updating the password/name
                    }
                }
            }
            catch (Exception)
            {
                // ignore all exceptions in background
            }
        }

		/// <summary>
		/// TaskFilter
		/// </summary>
		/// <param name="candidate"></param>
		/// <returns></returns>
		private static bool TaskFilter(Task candidate)
		{
			object data = candidate.Data;
			// Both type and value must match the tag, so tasks whose Data is some other object are
			// rejected.
			if (data != null && data.GetType().Equals(c_Tag.GetType()) && data.Equals(c_Tag))
			{
				// Check the user
				string[] creator = candidate.Creator.Split('\\');
				int length		 = creator.GetLength(0);
				// The creator must be either a bare user name or exactly one domain and a user
				// name. Any other form is rejected. Comparisons are case-sensitive.
				if (length < 1 || length > 2)
				{
					return false;
				}
				else if (length == 1)
				{
					return creator[0].Equals(Environment.UserName);
				}
				else
				{
					return (creator[0].Equals(Environment.ExpandEnvironmentVariables("%UserDomain%"))	&&
                            creator[1].Equals(Environment.UserName)); 
				}
			}

			return false;
		}

		/// <summary>
		/// Summarize
		/// </summary>
		/// <param name="rtf"></param>
		public void Summarize(RichTextBox rtf)
		{
			const int BulletWidth		= 40;
			const int SectionWidth		= 20; // Allow sticky-out BOLD headers

			Graphics  graphics			= rtf.CreateGraphics();

			string	  scheduleDetails			= LocalisedString.Load("ReportCentre_Schedule_", "$Summary_Schedule_Details");
			string	  scheduleNameHeader		= LocalisedString.Load("ReportCentre_Schedule_", "$Summary_Name");
			string	  scheduleDescriptionHeader = LocalisedString.Load("ReportCentre_Schedule_", "$Summary_Description");
			string	  schedulePeriod			= LocalisedString.Load("ReportCentre_Schedule_", "$Summary_Period");
            string    schedulePasswordHeader    = LocalisedString.Load("ReportCentre_Schedule_", "$Summary_Password");
			string	  specificationDetails		= LocalisedString.Load("ReportCentre_Schedule_", "$Summary_Specification_Details");
			string	  noDescription				= LocalisedString.Load("ReportCentre_Schedule_", "$Summary_NoDescription");
			string	  passwordPresent			= LocalisedString.Load("ReportCentre_Schedule_", "$Summary_PasswordSet");
			string	  noPasswordPresent			= LocalisedString.Load("ReportCentre_Schedule_", "$Summary_NoPasswordSet");

			// Bold to check column widths
			rtf.SelectionFont = new Font(rtf.Font, FontStyle.Bold);

			// Find the section attribute width
			int max = BulletWidth;
			// The schedule name and description headers are drawn indented by BulletWidth, so
			// their widths include it. The others start at the margin. For example, a widest bold
			// header of 150 pixels makes max 150 + 20 = 170.
			max = Math.Max(max, (int)graphics.MeasureString(scheduleDetails,		  rtf.SelectionFont).Width);
			max = Math.Max(max, BulletWidth + (int)graphics.MeasureString(scheduleNameHeader,		rtf.SelectionFont).Width);
			max = Math.Max(max, BulletWidth + (int)graphics.MeasureString(scheduleDescriptionHeader,rtf.SelectionFont).Width);
			max = Math.Max(max, (int)graphics.MeasureString(schedulePeriod,			  rtf.SelectionFont).Width);
            max = Math.Max(max, (int)graphics.MeasureString(schedulePasswordHeader,   rtf.SelectionFont).Width);
			max = Math.Max(max, (int)graphics.MeasureString(specificationDetails,	  rtf.SelectionFont).Width);
			max = max + SectionWidth;

			// Find the bullet value width (assume attribute width is greater)
			int indent = 0;
			rtf.SelectionFont = new Font(rtf.Font, FontStyle.Regular);
			for (int i = 0; i < TriggerDescriptions.Length; i++)
			{
				indent	= Math.Max(indent, (int)graphics.MeasureString(Convert.ToString(i + 1) + ". ", rtf.SelectionFont).Width);
			}
			// Second tab stop for numbered trigger lines. With max 170 and "9. " measuring 14
			// pixels, numbered text starts at 184.
			indent = max + indent;

            // Clear the formatting and calculate tabbing
            rtf.SelectionTabs		= new int[0];
            rtf.SelectionIndent		= 0;

            // Generate Schedule header
            rtf.SelectionFont		= new Font(rtf.Font, FontStyle.Bold);
			rtf.SelectedText		= scheduleDetails + "\r\n";
			rtf.SelectionIndent		= 0;
			rtf.SelectedText		= "\r\n";

			// Generate remaining sections
			rtf.SelectionTabs		= new int[] { max };
			rtf.SelectionIndent		= BulletWidth;
			// Wrapped lines of a value then line up under the tab stop at max rather than under
			// the header.
			rtf.SelectionHangingIndent= max - BulletWidth;
			rtf.SelectionFont		= new Font(rtf.Font, FontStyle.Regular);
			rtf.SelectedText		= scheduleNameHeader + "\t" + Name + "\r\n";

			rtf.SelectionTabs		= new int[] { max };
			rtf.SelectionIndent		= BulletWidth;
			rtf.SelectionHangingIndent= max - BulletWidth;
			rtf.SelectionFont		= new Font(rtf.Font, FontStyle.Regular);
			if (Comment == "")
            {
				rtf.SelectedText	= scheduleDescriptionHeader + "\t" + noDescription + "\r\n";
            }
            else
            {
                // Splits only on CRLF. The first line follows the header after the tab, and later
                // lines are indented to the value column.
                string[] lines = Regex.Split(Comment, "\r\n");
				rtf.SelectedText    = scheduleDescriptionHeader + "\t" + lines[0] + "\r\n";
				rtf.SelectionIndent = max;
				rtf.SelectionHangingIndent = 0;
                for (int i = 1; i < lines.Length; i++)
                {
				    rtf.SelectedText = lines[i] + "\r\n";
                }
            }

            // Refresh tabs and indent
            rtf.SelectionIndent     = 0;
			rtf.SelectedText		= "\r\n";
			rtf.SelectionTabs		= new int[] { max, indent };
            rtf.SelectionIndent     = 0;
			rtf.SelectionFont		= new Font(rtf.Font, FontStyle.Bold);
			rtf.SelectedText		= schedulePeriod;
			rtf.SelectionFont		= new Font(rtf.Font, FontStyle.Regular);
			// A single trigger is shown without numbering. Two or more are numbered from 1, and
			// the hanging indent aligns wrapped text with the second tab stop.
			if (TriggerDescriptions.Length == 1)
			{
				rtf.SelectionHangingIndent	= max;
				rtf.SelectedText	= "\t" + TriggerDescriptions[0] + "\r\n";
			}
			else
			{
				int i;
				rtf.SelectionHangingIndent	= indent;
				i							= 0;
				foreach (string item in TriggerDescriptions)
				{
					rtf.SelectedText	= "\t" + (++i) + ".\t" + item + "\r\n";
				}
			}

            rtf.SelectionIndent     = 0;
			rtf.SelectedText		= "\r\n";
			rtf.SelectionTabs		= new int[] { max };
            rtf.SelectionIndent     = 0;
            rtf.SelectionHangingIndent = max;

            rtf.SelectionFont = new Font(rtf.Font, FontStyle.Bold);
            rtf.SelectedText = schedulePasswordHeader;
            rtf.SelectionFont = new Font(rtf.Font, FontStyle.Regular);
            // Only states whether a password is cached; the password itself is never written into
            // the summary.
            if (PasswordPresent)
            {
                rtf.SelectedText = "\t" + passwordPresent + "\r\n";
            }
            else
            {
                rtf.SelectedText = "\t" + noPasswordPresent + "\r\n";
            }

            rtf.SelectionIndent     = 0;
			rtf.SelectedText		= "\r\n";
            rtf.SelectionTabs		= new int[0];

            rtf.SelectionIndent     = 0;
			rtf.SelectionFont		= new Font(rtf.Font, FontStyle.Bold);
			rtf.SelectedText		= specificationDetails + "\r\n";
			rtf.SelectionIndent     = 0;
			rtf.SelectedText		= "\r\n";

            // Refresh tabs and indent
			rtf.SelectionTabs		    = new int[] { max };
			rtf.SelectionIndent			= BulletWidth;
			rtf.SelectionHangingIndent = max - BulletWidth;
			rtf.SelectionFont			= new Font(rtf.Font, FontStyle.Regular);
            rtf.SelectedText            = scheduleNameHeader + "\t" + SpecificationName + "\r\n";

			rtf.SelectionTabs		    = new int[] { max };
			rtf.SelectionIndent			= BulletWidth;
            rtf.SelectionHangingIndent = max - BulletWidth;
			rtf.SelectionFont			= new Font(rtf.Font, FontStyle.Regular);
			// SpecificationDescription returns an empty string when the specification cannot be
			// loaded, so a missing specification shows as having no description.
			if (SpecificationDescription == "")
            {
				rtf.SelectedText		= scheduleDescriptionHeader + "\t" + noDescription + "\r\n";
            }
            else
            {
                string[] lines = Regex.Split(SpecificationDescription, "\r\n");
				rtf.SelectedText		= scheduleDescriptionHeader + "\t" + lines[0] + "\r\n";
                rtf.SelectionIndent = max;
				rtf.SelectionHangingIndent = 0;
                for (int i = 1; i < lines.Length; i++)
                {
				    rtf.SelectedText = lines[i] + "\r\n";
                }
            }

			// Revert to normal
    		rtf.SelectionIndent		= 0;
			rtf.SelectedText		= "\r\n";
		}


		#region Wizards

		/// <summary>
		/// Edit
		/// </summary>
		/// <param name="context"></param>
		/// <param name="NameChanged"/>
		public void Edit(Context context, out bool NameChanged)
		{
			NameChanged						= false;
			Cursor.Current					= Cursors.WaitCursor;
			TabEditor editor				= new TabEditor();
			// Captured before editing because the name page may change Name.
			string	  oldName				= Name;
			ScheduleContext localContext	= new ScheduleContext(context.FrameworkContext, context.Extension, this);
			localContext.Schedule			= this;
			localContext.Specifications		= new ArrayList();
			localContext.Specifications.AddRange(ReportSpecification.GetSpecifications());
			editor.Text						= LocalisedString.Load("ReportCentre_Global_", "$Schedule_Editor_Title", Name);
			editor.Size						= new Size(400,480);

			editor.AddPage(new SelectSpecification(localContext));		// pages 0
			editor.AddPage(new SchedulePeriod(localContext));			// page 1
			editor.AddPage(new Password(localContext));					// page 2
			editor.AddPage(new ScheduleName(localContext));				// page 3
			editor.AddPage(new Summary(localContext));					// page 4

			Cursor.Current					= Cursors.Default;

			if (editor.ShowDialog() == DialogResult.OK)
			{
				// Saved first, so the schedule exists under its new name before the task under the
				// old name is removed.
				Save();

				if (oldName != Name)
				{
					Delete(oldName);
					// Reported only when the old task was deleted, so callers can refresh
					// listings.
					NameChanged				= true;
				}
			}
		}

		/// <summary>
		/// RunWizard
		/// </summary>
		/// <param name="context"></param>
		/// <param name="spec"></param>
		public void RunWizard(Context context, ReportSpecification spec)
		{
			Cursor.Current					= Cursors.WaitCursor;

			WizardBase wizard				= new WizardBase();
			ScheduleContext localContext	= new ScheduleContext(context.FrameworkContext, context.Extension, this);
			localContext.Schedule			= this;
			wizard.Title					= LocalisedString.Load("ReportCentre_Global_", "$Schedule_Wizard_Title");
			wizard.ShowHelp					= false;
			wizard.ControlBox				= false;
			wizard.WizardSize				= WizardSize.Normal;
			
			if (spec == null)
			{
				// Get contextual information
				localContext.Specifications = new ArrayList();
				localContext.Specifications.AddRange(ReportSpecification.GetSpecifications());
				// With no specifications there is nothing to schedule, so the user is warned and
				// the wizard is never shown.
				if (localContext.Specifications.Count == 0)
				{
					string caption = LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption");
					string text = LocalisedString.Load("ReportCentre_Error_", "$NoSpecAvailable");
					Obrotro.WinFormsControls.Forms.CtxMessageBox.Show(text, caption, Obrotro.WinFormsControls.Forms.CtxButton.OK, MessageBoxIcon.Warning);
					return;
				}
				wizard.AddWizardPage(new UI.Wizard.WizardPage(new SelectSpecification(localContext)));			// pages 0
			}
			else
			{
				// A given specification skips the selection page. Setting Job writes the report
				// type and specification into the task arguments.
				localContext.Schedule.Job	= new Job(spec);
			}

			wizard.AddWizardPage(new UI.Wizard.WizardPage(new SchedulePeriod(localContext)));			// page 1
			wizard.AddWizardPage(new UI.Wizard.WizardPage(new Password(localContext)));					// page 2
			wizard.AddWizardPage(new UI.Wizard.WizardPage(new ScheduleName(localContext)));				// page 3
			wizard.AddWizardPage(new UI.Wizard.WizardPage(new Summary(localContext)));					// page 4

			Cursor.Current					= Cursors.Default;

			if (wizard.ShowDialog() == DialogResult.OK)
			{
				Save();
                context.Extension.RCCeo.SchedulesViewTask.ActivateTask();
			}
		}

		#endregion

		#region Password Storage

		/// <summary>
		/// Password - Common for all schedules
		/// </summary>
		public static string Password
		{
			set
            {
                // Only a real change marks every schedule for rewriting on the next Save.
                // Re-entering the same password does not.
                if (c_Password != value)
                {
                    c_updateAllSchedules = true;
                }
                // Static and shared by all schedules for the life of the process; it is never
                // written to disk here.
                c_Password = value;
            }
			get
			{
				return c_Password;
			}
		}

		/// <summary>
		/// PasswordPresent - true if password cached
		/// </summary>
		public static bool PasswordPresent
		{
			get
			{
				// Any non-null value counts as present, including an empty one.
				return (c_Password != null);
			}
		}

		#endregion

		#region Filename validation

		/// <summary>
		/// InvalidFilenameCharactersString - writable representation
		/// </summary>
		public static string InvalidFilenameCharactersString
		{
			get
			{
				if (c_InvalidFilenameCharactersString == null)
				{
					StringBuilder builder	= new StringBuilder();
					foreach (char c in InvalidFilenameCharacters)
					{
						// Control characters are left out because they cannot be shown in a
						// message. Each remaining character gets a leading space, as in " * ? .".
						if (!Char.IsControl(c))
						{
							builder.Append(' ').Append(c);
						}
					}

					// Built once and cached for the rest of the process.
					c_InvalidFilenameCharactersString = builder.ToString();
				}

				return c_InvalidFilenameCharactersString;
			}
		}

		/// <summary>
		/// InvalidFilenameCharacters - add path to system list
		/// </summary>
		public static char[] InvalidFilenameCharacters
		{
			get
			{
				if (c_InvalidFilenameCharacters == null)
				{
					char[] added = new char[] {
                        Path.PathSeparator,
						Path.DirectorySeparatorChar,
						Path.AltDirectorySeparatorChar,
						Path.VolumeSeparatorChar,
						'*',
						'?',
						'.'
					};

					ArrayList list = new ArrayList(added);
					// Duplicates with the added characters may occur, which does not affect
					// IndexOfAny.
					list.AddRange(Path.InvalidPathChars);
					// Built once and cached. Callers share the same array instance.
					c_InvalidFilenameCharacters = (char[])list.ToArray(typeof(char));
				}

				return c_InvalidFilenameCharacters;
			}
		}

		/// <summary>
		/// ValidateName
		/// </summary>
		/// <param name="candidate"></param>
		/// <returns></returns>
		public static string ValidateName(string candidate)
		{
			string error	= null;
			if (candidate == "")
			{
				error		= LocalisedString.Load("ReportCentre_Global_", "$Schedule_EmptyName");
			}
			else if (candidate.IndexOfAny(InvalidFilenameCharacters) >= 0)
			{
				error		= LocalisedString.Load("ReportCentre_Global_", "$ScheduleName_InvalidChars", InvalidFilenameCharactersString);
			}
			else if (candidate.StartsWith("."))
			{
				error		= LocalisedString.Load("ReportCentre_Global_", "$ScheduleName_InvalidStart");
			}
			else if (Find(candidate) != null)
			{
				error		= LocalisedString.Load("ReportCentre_Global_", "$ScheduleNameClash");
			}
            else if (Scheduler.TasksFolder.Length + candidate.Length + 5 > 259)
            {
                error       = LocalisedString.Load("ReportCentre_Global_", "$ScheduleName_InvalidLength", 259 - Scheduler.TasksFolder.Length - 5);
            }
			else
			{
				Task task	= Scheduler.Instance.OpenTask(candidate);
				if (task != null)
				{
					error	= LocalisedString.Load("ReportCentre_Global_", "$ScheduleNameClash2");
				}
			}				

			return error;
		}

		#endregion
		#region Private members
		
		private Task			m_Task;
		private static object	c_Tag					= "Obrotro Report Schedule";
		private static string	c_Password				= null;			// cache password for duration of session
		private static string	c_InvalidFilenameCharactersString;		// cached
		private static char[]	c_InvalidFilenameCharacters;			// cached
        private static bool     c_updateAllSchedules = false;           // indicate that password or genrep.exe path has changed and the schedules need to be updated
		#endregion
	}

    /// <summary>
    /// Specification Load Exception
    /// </summary>
    [Serializable]
    public class SpecificationLoadException : ApplicationException
    {
        private string m_FileName;
        /// <summary>
        /// Keeps the IOException as inner exception and reuses its message, adding the file that
        /// failed to load.
        /// </summary>
        internal SpecificationLoadException (string file, IOException e) : 
            base (e.Message, e)
        {
            m_FileName  = file;
        }
        /// <summary>
        /// FileName
        /// </summary>
        public string FileName
        {
            get
            {
                return m_FileName;
            }
        }
    }

}
