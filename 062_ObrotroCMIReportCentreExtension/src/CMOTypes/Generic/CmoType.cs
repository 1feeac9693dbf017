/*
 * Keeps a static registry of CMO type descriptions, keyed by the TypeName of a ProxyBaseAttribute.
 * Register looks up or creates the entry and merges the attribute's properties into it. A property
 * name may be registered any number of times with the same type but throws with a different one.
 * AddCMO records a localised name and a collection flag from the first CMO passed to it only. The
 * static constructor creates the registry and then initialises the ReportType Librarian.
 */
namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Generic
{
    using System;
    using System.Reflection;
    using System.Collections;
    using System.Xml.Serialization;
    using System.Security.Permissions;
    using System.Security;
    using System.Runtime.Serialization.Formatters;
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.CmiLib.Types;
    using System.Windows.Forms;
    using Obrotro.CMI.ReportCentreExtension;
    using Obrotro.CMI.ReportCentreExtension.Localisation;
    using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
    using Obrotro.CMI.CmiLib.CustomControls.CmiExplorer;

	[Serializable]
    internal class CmoType
	{
		/// <summary>
		/// Holds PropertyDetail entries in the order they were added, with at most one entry for
		/// each property name.
		/// </summary>
		private ArrayList m_Properties = new ArrayList();
		private bool m_Initialised;
		private string m_TypeName;
		private string m_LocalisedName;
		private bool m_Collection;

		/// <summary>
		/// Registered CMO types, keyed by the TypeName value passed to the
		/// ProxyBaseAttribute.
		/// </summary>
		private static NamedObjectCollection c_RegisteredTypes;

        public CmoType(string cmoName)
		{

			// A null or empty name is rejected, so every registered type has a non-empty key.
			if ( cmoName == null )
				throw new ArgumentNullException();

			if ( cmoName.Equals( "" ) )
				throw new ArgumentException();

			m_TypeName = cmoName;
		}

		public string Name
		{
			get
            { 
				return m_TypeName;
            }
		}
		public PropertyDetail[] Properties
		{
			get
			{
				// Returns a new array each time, so callers cannot change the stored list through
				// it.
				return (PropertyDetail[]) m_Properties.ToArray( typeof (PropertyDetail));
			}
		}

        public void Add( PropertyInfo property )
		{
			foreach ( PropertyDetail detail in m_Properties )
			{
				// Example: if "Size" is already registered as Int32, adding another Int32 "Size"
				// is ignored, while adding an Int64 "Size" throws.
				if ( detail.Name.Equals( property.Name ) )
				{
					if ( detail.PropertyType.Equals( property.PropertyType ) ) 
						return;
					string error = string.Format("An attempt has been made to register a duplicate property name with a different type for a CMO.  The CMO type is {0} and the property name is {1}.  This was first registered with type {2} and an attempt has been made to register it with type {3}.\\n\\nThis probably means that proxy classes for selected objects in Report Types have the same property for a CMO type but different types.\\n",  Name, property.Name, detail.PropertyType.Name, property.PropertyType.Name );
					throw new InvalidOperationException( error );
				}
			}
			m_Properties.Add( new PropertyDetail(property) );
		}
        public void Add( PropertyInfo[] properties )
		{
			foreach ( PropertyInfo property in properties )
			{
				Add( property );
			}
		}

		public void AddCMO( ICmo cmo )
		{
			// Only the first CMO seen sets the localised name and the collection flag; later calls
			// change nothing.
			if ( m_Initialised ) 
				return;
			m_LocalisedName = cmo.CboType.LocalisedName;
            
			m_Collection = cmo.CboType.IsCollection;
			m_Initialised = true;
		}

		static CmoType()
        {
			c_RegisteredTypes = new NamedObjectCollection();

            // This initialisation runs the first time CmoType is used, and only after the registry
            // exists.
            Obrotro.CMI.ReportCentreExtension.CMOTypes.ReportType.Librarian.Initialise();
        }

        public static Generic.CmoType Register( ProxyBaseAttribute attr )
		{
			// The indexer returns null for an unknown key, which makes this call create and store
			// a new type.
			Generic.CmoType type = (Generic.CmoType) c_RegisteredTypes[attr.TypeName];
			if ( type == null )
			{
				type = new Generic.CmoType( attr.TypeName );
				c_RegisteredTypes[attr.TypeName] = type;
			}
			// Properties are merged on every call, even for a type that is already registered. A
			// type conflict throws here, after the type has been stored in the registry.
			type.Add( attr.Properties );
			return type;
		}


	}
}
