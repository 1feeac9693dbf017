namespace Obrotro.CMI.ReportCentreExtension.CEO.ViewTasks
{
	using System.Windows.Forms;
	using Obrotro.CMI.ReportCentreExtension.Localisation;

	/// <summary>
	/// Panel shown in place of the schedule list when the schedules cannot be read.
	/// </summary>
	internal class InaccessibleSchedulesView : UserControl
	{
		public InaccessibleSchedulesView()
		{
			Label message = new Label();
			message.Dock = DockStyle.Fill;
			message.Text = LocalisedString.Load( "ReportCentre_Error_", "$SchedulesInaccessible" );
			Controls.Add( message );
		}
	}
}
