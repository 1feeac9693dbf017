/*
 * Supplies the report types view task: each read of Cmos rebuilds a list holding one ReportType
 * CMO for each type that the Librarian singleton knows. Its view is a LabelledView, and
 * CreateViewControl returns null if that view cannot be built.
 */
namespace Obrotro.CMI.ReportCentreExtension.CEO.ViewTasks
{
	using System;
	using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.CmiLib.Types;
	using System.Windows.Forms;
	using Obrotro.CMI.ReportCentreExtension;
	using Obrotro.CMI.ReportCentreExtension.CMOTypes;
	using System.Drawing;
    using Obrotro.CMI.ReportCentreExtension.Localisation;

	[Serializable]
	internal class TypesViewTask : ViewTaskBase
	{
		public
			TypesViewTask( RCExtension extension )
			: base( extension )
		{
		}
		public override UserControl CreateViewControl( ICmiExtension extension, CollectionOfICmo CMOs )
		{
			try
			{
				// The `as` cast yields null for an extension that is not an RCExtension; any
				// exception from the constructor makes this method return null.
				return new LabelledView( this, extension as RCExtension );
			}
			catch( Exception )
			{
			}
			return null;
		}
		CollectionOfICmo m_CMOs = new CollectionOfICmo();

		public override CollectionOfICmo Cmos
		{
			get
			{
				// The list is cleared and refilled on every read, so the caller always gets the
				// Librarian's current types as new CMO objects.
				m_CMOs.Clear();
				// Entries come from the Librarian's Types collection as Type objects, each wrapped
				// in the ReportType namespace's Cmo.
				foreach( Type type in Obrotro.CMI.ReportCentreExtension.CMOTypes.ReportType.Librarian.Instance.Types )
				{
					m_CMOs.Add( new Obrotro.CMI.ReportCentreExtension.CMOTypes.ReportType.Cmo( type ) );
				}
				return m_CMOs;
			}
		}
		public override string LocalisedName
		{
			get
			{
				return LocalisedString.Load( "ReportCentre_Task_", "$TypesViewTask_Name" );
			}
		}

		public override string LocalisedDescription
		{
			get
			{
				return LocalisedString.Load( "ReportCentre_Task_", "$TypesViewTask_Description" );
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
				return 900;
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
	}
}
