/*
 * Marks a property with an integer ordinal and reads it back from a PropertyInfo by reflection,
 * returning 0 when the attribute is absent.
 */
using System;
using System.Reflection;

namespace Obrotro.CMI.ReportCentre.Interface
{
	/// <summary>
	/// Summary description for ArgumentOrdinalAttribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property,AllowMultiple=false)]
	public class ArgumentOrdinalAttribute : Attribute
	{
		private int m_Order;
		public ArgumentOrdinalAttribute(int order)
		{
			m_Order = order;
		}

		public int Ordinal
		{
			get
			{
				return m_Order;
			}
		}

		static public int GetOrdinal(PropertyInfo property)
		{
			ArgumentOrdinalAttribute[] ordinals = (property.GetCustomAttributes(typeof (ArgumentOrdinalAttribute), false)) as ArgumentOrdinalAttribute[];
			// An absent attribute and an explicit ordinal of 0 give the same result, so callers
			// cannot tell them apart.
			if (ordinals.Length == 0)
			{
                return 0;
			}
			return ordinals[0].Ordinal;
		}

	}
}
