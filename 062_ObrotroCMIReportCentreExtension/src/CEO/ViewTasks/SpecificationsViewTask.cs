/*
 * Supplies the report specifications view task: each read of Cmos clears the shared list and fills
 * it with one new CMO for each specification that ReportSpecification.GetSpecifications returns.
 * CreateViewControl builds a SpecificationsView, returning null if its construction throws.
 */
namespace Obrotro.CMI.ReportCentreExtension.CEO.ViewTasks
{
	using System;
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.CmiLib.Types;
	using System.Windows.Forms;
	using Obrotro.CMI.ReportCentreExtension;
	using Obrotro.CMI.ReportCentreExtension.CMOTypes.Spec;
	using System.Drawing;
    using Obrotro.CMI.ReportCentreExtension.Localisation;

	[Serializable]
	internal class SpecificationsViewTask : ViewTaskBase
	{
		public
			SpecificationsViewTask( RCExtension extension )
			: base( extension )
		{
		}
		public override CollectionOfICmo Cmos
		{
			get
			{
				// Every read re-enumerates the specifications and returns the same collection
				// object with fresh contents.
				EnumerateSpecifications();
				return m_cmos;
			}
		}
		public override string LocalisedName
		{
			get
			{
				return LocalisedString.Load( "ReportCentre_Task_", "$SpecificationsViewTask_Name" );
			}
		}

		public override string LocalisedDescription
		{
			get
			{
				return LocalisedString.Load( "ReportCentre_Task_", "$SpecificationsViewTask_Description" );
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
				return 800;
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
		public void EnumerateSpecifications()
		{
			// Clearing first means that a specification which no longer exists drops out of the
			// list, and each remaining one gets a new CMO.
			m_cmos.Clear();
			foreach ( ReportSpecification spec in ReportSpecification.GetSpecifications() )
			{
				m_cmos.Add( new Cmo( spec ) );
			}
		}

		public override UserControl CreateViewControl( ICmiExtension extension, CollectionOfICmo CMOs )
		{
			try
			{
				// The `as` cast yields null for an extension that is not an RCExtension; any
				// exception from the constructor makes this method return null.
				return new SpecificationsView( this, extension as RCExtension );
			}
			catch( Exception )
			{
			}
			return null;
		}
	}
}
