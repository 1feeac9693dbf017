/*
 * Represents one application discovered in a farm. The constructor copies the name, identifier and
 * description from a source Cmo and reads a "UID" value from it by reflection. It also keeps the
 * farm Cmo, so that Delete can remove the application from the farm's lookups. The MfAppUid setter
 * must be called before Delete for that lookup entry to go; otherwise -1 is used as the key.
 */
namespace Obrotro.CMI.DWExtension.CmoTypes.Application
{
	using Farm = Obrotro.CMI.DWExtension.CmoTypes.Farm;
	using System;
	using System.Reflection;
	using Obrotro.CpsSdk;
	using Obrotro.CpsSdk.Exceptions;
	using Obrotro.CMI.CmiInterface;
	using Obrotro.CMI.CmiLib.Types;
	using Obrotro.CMI.DWExtension.Localisation;
	using Obrotro.CMI.DWExtension.Permissions;
	using Obrotro.CMI.DWExtension.Interfaces;
	using static DWIconLibrary;

	[Serializable]
	public class Cmo : CmoBase, IDiscoveryDelete
	{
		[NonSerialized]
		private const string c_CommonAppUIDPropertyName = "UID";

		private string m_Name;
		private string m_GlobalObjectIdentifier;
		private string m_LocalisedDescription;
        private long m_CommonAppUID;
        /// <summary>
        /// Stays -1 until the MfAppUid setter is called; Delete removes whatever key it holds at
        /// that time.
        /// </summary>
        private long m_MfAppUid = -1;
		[NonSerialized]
		private Farm.Cmo m_farmCmo;

		//Property info caches
		private static PropertyInfo s_CommonAppUidPropertyInfo;
		#region ctor and init methods

		public Cmo(ICmo cmo, Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo farmCmo)
			: base(CmoType.Instance)
		{
			// The PropertyInfo is cached from the first source Cmo and reused for every later one.
			// Using it on an object of an unrelated runtime type makes GetValue throw.
			if (s_CommonAppUidPropertyInfo == null)
			{
				s_CommonAppUidPropertyInfo = cmo.GetType().GetProperty(c_CommonAppUIDPropertyName);
			}

            // The cast needs the property to hold a long; the empty array passes no index
            // arguments.
            m_CommonAppUID = (long)s_CommonAppUidPropertyInfo.GetValue(cmo, new object[0]);
			m_farmCmo = farmCmo;
			m_Name = cmo.Name;
			m_GlobalObjectIdentifier = cmo.GlobalObjectIdentifier;
			m_LocalisedDescription = cmo.LocalisedDescription;
		}

		#endregion ctor and init methods

		#region Properties
		
		public long CommonAppUID
		{
			get { return m_CommonAppUID; }
		}

        public long MfAppUid
        {
            set { m_MfAppUid = value; }
        }

		public override string Name
		{
			get { return m_Name; }
		}

		public override string LocalisedDescription
		{
			get { return m_LocalisedDescription; }
		}

		public override string GlobalObjectIdentifier
		{
			get { return m_GlobalObjectIdentifier; }
		}

		public override bool CanBeRenamed
		{
			get { return true; }
		}

		#endregion Properties

		public override bool OnRename(string newName)
		{
			// Only the locally held name changes; the identifier, the description and the source
			// Cmo stay as they were.
			m_Name = newName;
			return true;
		}

		public void Delete()
		{
			// Both removals run under the FarmApplications collection's SyncRoot, so code that
			// locks the same root sees the two lookups change together.
			lock (((System.Collections.ICollection)m_farmCmo.DiscoveredObjectsLookup.FarmApplications).SyncRoot)
			{
				m_farmCmo.DiscoveredObjectsLookup.FarmApplications.Remove(m_CommonAppUID);

                m_farmCmo.DiscoveredObjectsLookup.MfAppUidLookUp.Remove(m_MfAppUid);
			}
		}
	}
}
