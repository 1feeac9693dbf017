/*
 * Action task that opens the critical-update web address, read from localised resources, by
 * starting a process with it as the file name. It shows no view and returns no task. Most members
 * return null, false or empty values. Priority is 2500 and it opens in a new window.
 */
namespace Obrotro.CMI.HotfixExtension.Cmos.Management.Task
{
	using System;
    using System.Diagnostics;
    using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;
    using System.Collections.Specialized;
	using Obrotro.CMI.CmiInterface;
	using Obrotro.CMI.HotfixExtension.Localisation;

	/// <summary>
	/// Task to Launch the latest patches
	/// </summary>
	public class LaunchCriticalUpdateWeb : ICmiTask2
	{
		public LaunchCriticalUpdateWeb()
		{
		}

		static LaunchCriticalUpdateWeb s_instance;
		public static LaunchCriticalUpdateWeb Instance
		{
			get
			{
				if(s_instance == null)
				{
					s_instance = new LaunchCriticalUpdateWeb();
				}

				return s_instance;
			}
		}


		#region ICmiTask Members



		/// <summary>
		/// Only this five-argument overload does any work; the older ICmiTask overload below
		/// returns null without launching.
		/// </summary>
		public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework)
		{
			// Launch the web site URL
			try
			{
				System.Diagnostics.Process webSite = new System.Diagnostics.Process();
				// The target comes from the resource string, so it can differ by language.
				webSite.StartInfo.FileName = LocalisedString.Load("Hotfix_Cmo_","$CriticalUpdateURL");
				webSite.Start();
			}
			catch(Win32Exception e)
			{
				HotfixExtension.Trace.LogErrMsg("URL launch failed: " + e.ToString());
			}

			// Returns null in every case, success or failure, so the framework gets no follow-up
			// task.
			return null;
		}

		public string LocalisedName
		{
			get
			{
				return LocalisedString.Load("Hotfix_Cmo_","$CriticalUpdateTask");
			}
		}

		public object SearchOperand
		{
			get
			{
				return null;
			}
		}

		public string LocalisedDescription
		{
			get
			{
				return LocalisedString.Load("Hotfix_Cmo_","$CriticalUpdateTask_Description");
			}
		}

		/// <summary>
		/// Fixed priority value 2500 used by the framework for this task.
		/// </summary>
		public int TaskPriority
		{
			get
			{
                return 2500;
			}
		}

		public System.Windows.Forms.UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo theCmos)
		{
			return null;
		}

		public TaskType TaskType
		{
			get
			{
				return TaskType.Action;
			}
		}

		public string MMCNewMenuName
		{
			get
			{
				return null;
			}
		}

		public Image LargeIcon
		{
			get
			{
                return null;
			}
		}

		public string MenuLocationLocalisedName
		{
			get
			{
				return "";
			}
		}

		public bool OpensInNewWindows
		{
			get
			{
				return true;
			}
		}

		public Obrotro.CMI.CmiInterface.ICannedSearch SearchQuery
		{
			get
			{
				return null;
			}
		}

		public bool CommonTask
		{
			get
			{
				return false;
			}
		}

		public bool MultiSelectAllowed
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Explicit implementation of the base interface method; it returns null and starts
		/// nothing.
		/// </summary>
		ICmiTask ICmiTask.Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects)
		{
			return null;
		}
		#endregion

        #region ICmiTask2 Members

        public Image SmallIcon
        {
            get
            {
                return null;
            }
        }

        #endregion
    }
}
