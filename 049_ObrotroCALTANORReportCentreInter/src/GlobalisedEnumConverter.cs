/*
 * Converts enum values to and from their localised names. It builds a name-to-value table once in
 * the constructor and falls back to EnumConverter when a value is not in the table.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;

namespace Obrotro.CMI.ReportCentre.Interface
{
	/// <summary>
	/// Summary description for GlobalisedEnumConverter.
	/// </summary>
	public class GlobalisedEnumConverter : EnumConverter
	{
		private ListDictionary m_Lookup;

		public GlobalisedEnumConverter(Type type) : base (type)
		{
			m_Lookup = new ListDictionary();
			FieldInfo[] fields = type.GetFields();
			foreach (FieldInfo field in fields)
			{
				// Selects only the enum's named constants. The value__ backing field is an
				// instance field, so it is excluded.
				if (field.IsLiteral && !field.IsSpecialName && field.IsStatic)
				{
					// If two fields share a localised name, the later field's value replaces the
					// earlier one under that key.
					m_Lookup[DescriptionAttribute.GetLocalisedName(field)] = Enum.Parse(type, field.Name);
				}
			}
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			object returnValue = m_Lookup[value];
			
			if (returnValue != null)
			{
				return returnValue;
			}
			return base.ConvertFrom (context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			foreach (DictionaryEntry entry in m_Lookup)
			{
				// This is a linear search, so the first entry that holds the value wins.
				if (entry.Value.Equals(value))
				{
					return entry.Key;
				}
			}
			return base.ConvertTo (context, culture, value, destinationType);
			
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// The values keep insertion order, which is field order.
			return new StandardValuesCollection(m_Lookup.Values);
		}
	}
}
