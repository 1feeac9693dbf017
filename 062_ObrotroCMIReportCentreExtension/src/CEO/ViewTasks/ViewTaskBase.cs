namespace Obrotro.CMI.ReportCentreExtension.CEO.ViewTasks
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Obrotro.CMI.CmiInterface;
	using Obrotro.CMI.CmiLib.CustomControls.InformationView;

	/// <summary>
	/// A view task of the report centre: the console lists it under the extension and shows
	/// its objects in the result pane through the control it creates.
	/// </summary>
	[Serializable]
	internal abstract class ViewTaskBase : ICmiTask, IActivatable
	{
		[NonSerialized] private RCExtension m_extension;

		protected ViewTaskBase( RCExtension extension )
		{
			m_extension = extension;
		}

		/// <summary>
		/// The objects the view shows, read again on every call.
		/// </summary>
		public abstract CollectionOfICmo Cmos { get; }

		public abstract string LocalisedName { get; }
		public abstract string LocalisedDescription { get; }
		public abstract int TaskPriority { get; }
		public abstract Image SmallIcon { get; }
		public abstract Image LargeIcon { get; }
		public abstract UserControl CreateViewControl( ICmiExtension extension, CollectionOfICmo cmos );

		public virtual string MenuLocationLocalisedName { get { return null; } }
		public virtual string MMCNewMenuName { get { return null; } }
		public virtual bool MultiSelectAllowed { get { return false; } }
		public virtual bool CommonTask { get { return false; } }
		public virtual TaskType TaskType { get { return TaskType.View; } }
		public virtual bool OpensInNewWindows { get { return false; } }
		public virtual ICannedSearch SearchQuery { get { return null; } }
		public virtual object SearchOperand { get { return null; } }

		/// <summary>
		/// A view task is shown rather than run: activating it hands it back to the console.
		/// </summary>
		public virtual ICmiTask Activate( object context, ICmiExtension extension, CollectionOfICmo cmos )
		{
			return this;
		}

		/// <summary>
		/// Asks the console to show this view.
		/// </summary>
		public void ActivateTask()
		{
			if ( m_extension != null && m_extension.Framework != null )
			{
				m_extension.Framework.ExecuteICmiTask( this );
			}
		}

		/// <summary>
		/// A click on the view's link in the report centre's information view shows it.
		/// </summary>
		void IActivatable.Activate()
		{
			ActivateTask();
		}
	}
}
