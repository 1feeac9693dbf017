namespace Obrotro.CMI.ReportCentreExtension.CEO
{
	#region

	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using CmiInterface;

	using ReportCentreExtension.Controls.InformationView;

	using Localisation;

	#endregion

	/// <summary>
	/// InformationViewTask
	/// </summary>
	[Serializable]
	internal class InformationViewTask : ICmiTask
	{
		private Ceo m_CEO = null;

		/// <summary>
		/// CreateViewControl reads m_CEO.Tasks, so the ceo passed here must be non-null by the time
		/// the pane is built.
		/// </summary>
		public InformationViewTask(Ceo ceo)
		{
			m_CEO = ceo;
		}

		public String LocalisedName
		{
			get
			{
				return LocalisedString.Load("ReportCentre_InformationViewTask_", "$Name");
			}
		}

		public String LocalisedDescription
		{
			get
			{
				return LocalisedString.Load("ReportCentre_InformationViewTask_", "$Description");
			}
		}

		/// <summary>
		/// Returns null. This task does not have a canned search.
		/// </summary>
		public object SearchOperand
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Returns the Task Priority. This is the ordering of appearance of this task.
		/// </summary>
		public int TaskPriority
		{
			get
			{
				// 1000 is the largest priority among these tasks; the next largest is 100.
				return 1000;
			}
		}

		public UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo cmos)
		{
			InformationPane informationPane = new InformationPane();

			// The collection is built from the CEO's tasks, and this task is then removed from it,
			// so the pane never lists itself.
			CollectionOfICmiTask taskscollection = new CollectionOfICmiTask(m_CEO.Tasks);
			taskscollection.Remove(this);

			informationPane.Tasks = taskscollection;
			return informationPane;
		}

		public TaskType TaskType
		{
			get
			{
				// PadTask is why CreateViewControl returns a pane while Activate does nothing.
				return TaskType.PadTask;
			}
		}

		public string MMCNewMenuName
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Returns null. This task uses the default large icon.
		/// </summary>
		public Image LargeIcon
		{
			get
			{
				// Use default large icon
				return null;
			}
		}

		/// <summary>
		/// Returns null. This task uses the default small icon.
		/// </summary>
		public Image SmallIcon
		{
			get
			{
				// Use default small icon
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
				// Not used
				return false;
			}
		}

		public ICannedSearch SearchQuery
		{
			get
			{
				// Not used
				return null;
			}
		}

		public bool CommonTask
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Does nothing; this task only provides a pad view.
		/// </summary>
		/// <returns>null.</returns>
		public ICmiTask Activate(Object context, ICmiExtension extension, CollectionOfICmo cmos)
		{
			// All of this task's behaviour is in CreateViewControl.
			return null;
		}

		public bool MultiSelectAllowed
		{
			get
			{
				return false;
			}
		}
	}
}
