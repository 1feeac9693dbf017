/*
 * Holds the name and type of a reflected property so they can be kept and compared without holding
 * the PropertyInfo itself.
 */
namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Generic
{
	using System;
	using System.Reflection;
	[Serializable]
	internal class PropertyDetail
	{
		private string m_Name;
		private Type m_PropertyType;

		public
			PropertyDetail( PropertyInfo info )
		{
			m_Name = info.Name;
			m_PropertyType = info.PropertyType;
		}

		/// <summary>
		/// A PropertyInfo counts as equal when both its name and its type match; any other object
		/// falls back to reference equality.
		/// </summary>
		public override bool Equals(object obj)
		{
			if ( obj is PropertyInfo )
			{
				PropertyInfo otherInfo = (PropertyInfo) obj;
				return Name.Equals( otherInfo.Name ) && PropertyType.Equals( otherInfo.PropertyType );
			}
			return base.Equals(obj);

		}
		public string Name
		{
			get
			{
				return m_Name;
			}
		}
		public Type PropertyType
		{
			get
			{
				return m_PropertyType;
			}
		}
	}
}
