using System;
using System.Runtime.Serialization;

using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.ReportCentreExtension.Localisation;


namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Schedule
{
	/// <summary>
	/// Type of a ScheduleCmo
	/// </summary>
	[Serializable()]
	public class CmoType : ICboType, ISerializable
	{
		#region Non-serializable stuff
		/// <summary>
		/// The single instance of this type. Schedule Cmo objects pass it to their base class.
		/// </summary>
		private static readonly CmoType c_Instance = new CmoType();
		
		// Serialisation class to ensure the Instance variable remains singleton.
		[Serializable()]
		private class SerialisationHelper : IObjectReference
		{
			/// <summary>
			/// On deserialisation the helper is replaced by the existing instance, so every
			/// deserialised reference is the same object as Instance.
			/// </summary>
			public object GetRealObject(StreamingContext ctx)
			{
				return CmoType.Instance;
			}
		}
		
		// Default constructor is private to ensure that the type is a singleton
		private CmoType()
		{}
		#endregion
		#region Static constructor
		static CmoType()
		{
			// The task list is built once and shared by every schedule CMO. Delete is added before
			// Edit.
			c_tasks = new CollectionOfICmiTask();
			c_tasks.Add(new DeleteScheduleTask());
			c_tasks.Add(new EditScheduleTask());
		}
		#endregion
		#region Accessor
		/// <summary>
		/// Returns an instance of the ScheduleCmoType
		/// </summary>
		static internal CmoType Instance { get { return c_Instance; } }
		#endregion

		#region ICboType
		/// <summary>
		/// Name of the CMO type
		/// </summary>
		public String Name
		{
			// Must match the prefix used in Cmo.GlobalObjectIdentifier.
			get { return "RCSCH"; }
		}
		
		/// <summary>
		/// Localised name of the CMO type
		/// </summary>
		public String LocalisedName
		{
			get { return LocalisedString.Load("ReportCentre_Global_", "$ScheduleName"); }
		}

		/// <summary>
		/// Whether this CMO type is a collection or not
		/// </summary>
		public bool IsCollection
		{
			get { return false; }
		}

		/// <summary>
		/// Mo type specific tasks
		/// </summary>
		static private CollectionOfICmiTask c_tasks;

		/// <summary>
		/// Mo type specific tasks
		/// </summary>
		public CollectionOfICmiTask Tasks
		{
			get { return c_tasks; }
		}

		/// <summary>
		/// Return the Type of the Cmo subclass to use.
		/// </summary>
		public System.Type Type
		{
			get { return typeof(Cmo); }
		}

		/// <summary>
		/// Makes use of the SerialisationHelper helper class to ensure
		/// instance variable remains a singleton on deserialisation.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="ctx"></param>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctx)
		{
			// No state is written; only the helper type is recorded, and GetRealObject swaps it
			// back for Instance.
			info.SetType(typeof(SerialisationHelper));
		}
		#endregion
	}
}
