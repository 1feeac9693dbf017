namespace Obrotro.CMI.ReportCentreExtension.CEO.ViewTasks
{
	using Obrotro.CMI.CmiInterface;
	using Obrotro.CMI.ReportCentreExtension.CMOTypes.Job;

	/// <summary>
	/// Code for the report jobs view.
	/// </summary>
	internal class JobsView : LabelledView
	{
		public JobsView( ViewTaskBase viewTaskBase, RCExtension extension )
			: base( viewTaskBase, extension )
		{
		}

		/// <summary>
		/// Deletion is delegated to a new DeleteReportTask, as the jobs' own delete task does.
		/// </summary>
		public override void OnDelete( ICmiExtension extension, CollectionOfICmo cmosToDelete )
		{
			DeleteReportTask deleteTask = new DeleteReportTask();
			deleteTask.Activate( null, extension, cmosToDelete );
		}
	}
}
