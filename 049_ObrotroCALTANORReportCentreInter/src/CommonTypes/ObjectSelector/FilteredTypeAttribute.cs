using System;

namespace Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector
{
	/// <summary>
	/// FilteredTypeAttribute derives from ProxyBaseAttribute and specifies the class of the value and type
	/// associated with the Filtered value
	/// 
	/// It enables you to set a proxy type in place of the actual type in order that you can
	/// have serializable types which support multiple platform types.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple=true)]
	public class FilteredTypeAttribute : ProxyBaseAttribute
	{
		/// <summary>
		/// FilteredTypeAttribute implementation
		/// </summary>
		/// <param name="type">The platform type name.</param>
		public FilteredTypeAttribute (string type) : base (type)
		{
		}

		/// <summary>
		/// FilteredTypeAttribute implementation
		/// </summary>
		/// <param name="type">The platform type name.</param>
		/// <param name="proxyTypeName">The name of the proxy type.</param>
		public FilteredTypeAttribute (string type, string proxyTypeName) : base (type, proxyTypeName)
		{
		}

		/// <summary>
		/// FilteredTypeAttribute implementation
		/// </summary>
		/// <param name="type">The platform type name.</param>
		/// <param name="proxy">The proxy type.</param>
		public FilteredTypeAttribute (string type, Type proxy) : base (type, proxy)
		{
		}
	}
}
