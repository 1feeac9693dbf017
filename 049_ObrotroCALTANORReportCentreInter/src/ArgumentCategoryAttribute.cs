/*
 * Marks a property with a category type and reads it back from a PropertyInfo by reflection. The
 * type is fixed at construction, where null is rejected.
 */
using System;
using System.Reflection;

namespace Obrotro.CMI.ReportCentre.Interface
{
	/// <summary>
	/// Summary description for ArgumentCategoryAttribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property,AllowMultiple=false)]
	public class ArgumentCategoryAttribute : Attribute
	{
		private Type m_Type;
		public ArgumentCategoryAttribute(Type type)
		{
			if (type == null)
			{
				throw new ArgumentNullException();
			}
			m_Type = type;
		}

		public Type Category
		{
			get
			{
				return m_Type;
			}
		}

		static public Type GetCategoryType(PropertyInfo property)
		{
			// Only attributes declared directly on the property are read, since inherit is false.
			// AllowMultiple is false, so the array holds at most one entry.
			ArgumentCategoryAttribute[] categories = (property.GetCustomAttributes(typeof (ArgumentCategoryAttribute), false)) as ArgumentCategoryAttribute[];
			if (categories.Length == 0)
			{
				//When missing the attribute we use the default category
				return null;
			}
			return categories[0].Category;
		}

	}
}
