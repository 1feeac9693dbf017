using System;
using System.Reflection;

namespace Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector
{
	/// <summary>
	/// Summary description for SelectionTypeAttribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property,AllowMultiple=true)]
	public class SelectionTypeAttribute : ProxyBaseAttribute
	{
		/// <summary>
		/// SelectedTypeAttribute implementation
		/// </summary>
		/// <param name="type">The platform type name.</param>
		public SelectionTypeAttribute (string type) : base (type)
		{
		}

		public SelectionTypeAttribute (string type, string proxyTypeName) : base (type, proxyTypeName)
		{
		}

		public SelectionTypeAttribute (string type, System.Type proxy) : base (type, proxy)
		{
		}

		/// <summary>
		/// Gets whether the class with this type has a property with a SelectionType attribute.
		/// </summary>
		/// <param name="type">TypeOfClass</param>
		/// <returns>HasSelectionType</returns>
		public static bool HasSelectionTypeAttribute(Type type)
		{
			// Covers public instance properties, including inherited ones. Inherit is false for
			// the attribute lookup. Stops at the first property that carries the attribute.
			MemberInfo[] properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
			foreach (MemberInfo member in properties)
			{
				SelectionTypeAttribute[] attr = (member.GetCustomAttributes(typeof(SelectionTypeAttribute), false)) as SelectionTypeAttribute[];
				if (attr.Length != 0)
				{
					return true;
				}
			}
			return false;
		}
	}
}
