/*
 * Supplies the report schedules view task: each read of Cmos rebuilds the list with one new CMO
 * for each schedule in ReportSchedule.Schedules, and CreateViewControl builds the matching view.
 * An UnauthorizedAccessException while building the view gives a placeholder control instead of a
 * schedule list. Any other failure gives null.
 */
namespace Obrotro.CMI.ReportCentreExtension.CEO.ViewTasks
{
	using System;
	using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.CmiLib.Types;
	using System.Windows.Forms;
	using Obrotro.CMI.ReportCentreExtension;
	using Obrotro.CMI.ReportCentreExtension.CMOTypes.Schedule;
	using System.Drawing;
    using Obrotro.CMI.ReportCentreExtension.Localisation;
    [Serializable]
	internal class SchedulesViewTask : ViewTaskBase
	{
		public
			SchedulesViewTask( RCExtension extension )
			: base( extension )
		{
		}

		public override UserControl CreateViewControl( ICmiExtension extension, CollectionOfICmo CMOs )
		{
			try
			{
				// The `as` cast yields null for an extension that is not an RCExtension.
				return new SchedulesView( this, extension as RCExtension );
			}
			catch ( UnauthorizedAccessException ) 
			{
				// Lack of access to the schedules is shown through a separate inaccessible view
				// instead of an empty or missing control.
				return new InaccessibleSchedulesView();
			}
			catch ( Exception ) 
			{	
			}
			return null;
		}

		public override CollectionOfICmo Cmos
		{
			get
			{
				// Every read rebuilds the list, so schedules added or removed since the last read
				// are picked up.
				EnumerateSchedules();
				return m_cmos;
			}
		}
		public override string LocalisedName
		{
			get
			{
				return LocalisedString.Load( "ReportCentre_Task_", "$SchedulesViewTask_Name" );
			}
		}

		public override string LocalisedDescription
		{
			get
			{
				return LocalisedString.Load( "ReportCentre_Task_", "$SchedulesViewTask_Description" );
			}
		}
		#region View Task properties

		/// <summary>
		/// Priorities for sorting in lists (specified in range 0-1000)
		/// </summary>
		public override int TaskPriority
		{
			get
			{
				return 700;
			}
		}
		public override Image LargeIcon
		{
			get
			{
				return null;

			}
		}

		public override Image SmallIcon
		{
			get
			{
				return null;
			}
		}
		#endregion

		CollectionOfICmo m_cmos = new CollectionOfICmo();
		public void EnumerateSchedules()
		{
			// Nothing is reused: each read creates new CMO objects, so they never keep their
			// identity from one read to the next.
			m_cmos.Clear();
			foreach ( ReportSchedule schedule in ReportSchedule.Schedules )
			{
				m_cmos.Add( new Cmo( schedule ) );
			}
		}
	}
}
