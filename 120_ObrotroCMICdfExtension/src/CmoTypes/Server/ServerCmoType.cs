using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CdfExtension.CFC.Tasks;
using Obrotro.CMI.CdfExtension.Resources;

namespace Obrotro.CMI.CdfExtension.CmoTypes.Server
{
	/// <summary>
	/// The CBO type of a server found in a farm: every task a ServerCmo can offer.
	/// </summary>
	public class ServerCmoType : ICboType
	{
		private static ServerCmoType c_instance = new ServerCmoType("SERVER", "$ServerType");

		public static ServerCmoType Instance { get { return c_instance; } }

		private string m_name;
		private string m_localisedNameId;
		private CollectionOfICmiTask m_tasks = new CollectionOfICmiTask();

		protected ServerCmoType(string name, string localisedNameId)
		{
			m_name = name;
			m_localisedNameId = localisedNameId;
			m_tasks.Add(StartTraceSession.Instance);
			m_tasks.Add(CollectSystemInfo.Instance);
			m_tasks.Add(PackageCollectedInfo.Instance);
			m_tasks.Add(ListTraceSession.Instance);
		}

		public string Name { get { return m_name; } }
		public string LocalisedName { get { return Localizer.Load("CDF_CMO_TYPE_", m_localisedNameId); } }
		public bool IsCollection { get { return false; } }
		public CollectionOfICmiTask Tasks { get { return m_tasks; } }
		public Type Type { get { return typeof(ServerCmo); } }
	}

	/// <summary>
	/// The CBO type of a server found by the MSAM extension.
	/// </summary>
	public class MsamServerCmoType : ServerCmoType
	{
		private static MsamServerCmoType c_instance = new MsamServerCmoType();

		public static new MsamServerCmoType Instance { get { return c_instance; } }

		private MsamServerCmoType() : base("MSAM:Server", "$MsamServerType") {}
	}
}
