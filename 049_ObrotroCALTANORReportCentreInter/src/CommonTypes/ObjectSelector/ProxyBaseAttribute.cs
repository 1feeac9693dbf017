using System;
using System.Reflection;

namespace Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector
{
	/// <summary>
	/// ProxyBaseAttribute specifies the class of the value
	/// for an object editor that can be applied.
	/// 
	/// It enables you to set a proxy type in place of the actual type in order that you can
	/// have serializable types which support multiple platform types.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple=true)]
	public abstract class ProxyBaseAttribute : Attribute
	{
		private string m_TypeName;
		private System.Type m_ProxyType;
		private PropertyInfo[] m_Properties;

		#region "constructor"
		/// <summary>
		/// ProxyBaseAttribute implementation
		/// </summary>
		/// <param name="type">The platform type name.</param>
		protected ProxyBaseAttribute (string type) :
			this (type, typeof (SelectedObject))
		{
		}

		/// <summary>
		/// Type.GetType gives null for a name it cannot resolve. The next constructor then rejects
		/// it as a null proxy.
		/// </summary>
		protected ProxyBaseAttribute (string type, string proxyTypeName) : 
			this (type, Type.GetType(proxyTypeName))
		{
		}

		protected ProxyBaseAttribute (string type, System.Type proxy)
		{
			// An empty name is also rejected with ArgumentNullException.
			if (type == null || type.Equals(""))
			{
				throw new ArgumentNullException("type");
			}
			m_TypeName = type;
			if (proxy == null)
			{
				throw new ArgumentNullException("proxy");
			}
			// The proxy must be SelectedObject itself or derive from it.
			if (proxy != typeof (SelectedObject) && !proxy.IsSubclassOf (typeof (SelectedObject)))
			{
				throw new ArgumentException();
			}
			m_ProxyType = proxy;
		}
		#endregion

		#region "properties"
		/// <summary>
		/// Specifies the class of the value for an object editor that can be applied.
		/// </summary>
		public string TypeName
		{
			get { return m_TypeName; }
		}

		/// <summary>
		/// Specifies the class of the value for an object editor that can be applied.
		/// </summary>
		public Type ProxyType
		{
			get { return m_ProxyType; }
		}

		/// <summary>
		/// Gets the properties for this proxy, they are cached after the first request.
		/// </summary>
		public PropertyInfo[] Properties
		{
			get
			{
                // Computed on first use and then kept for the life of the attribute.
                if (m_Properties == null)
                {
                    GetProperties();
                }

				return m_Properties;
			}
		}

		private void GetProperties()
		{
            //We get all public instance properties
			MemberInfo[] properties = m_ProxyType.FindMembers(MemberTypes.Property, BindingFlags.Instance | BindingFlags.Public, new MemberFilter(Include), null);
            //Convert into array again.
			m_Properties = (PropertyInfo[]) (new System.Collections.ArrayList (properties)).ToArray(typeof(PropertyInfo));
		}

		/// <summary>
		/// Filters that properties to include
		/// </summary>
		/// <param name="candidate">candidate</param>
		/// <param name="context">context</param>
		/// <returns>true for include, false for exclude</returns>
		private static bool Include (MemberInfo candidate, object context)
		{
			PropertyInfo property = (PropertyInfo) candidate;
			// Keeps only read-write public instance properties. One matching a SelectedObject
			// property by both name and type is left out, so a proxy yields only what it adds.
			if (!property.CanWrite || !property.CanRead)
			{
				return false;
			}
			//Ignore if its a property within the baseclass
			if (typeof (SelectedObject).GetProperty(property.Name, property.PropertyType) == null)
			{
				return true;
			}
			return false;
		}
		#endregion
	}
}
