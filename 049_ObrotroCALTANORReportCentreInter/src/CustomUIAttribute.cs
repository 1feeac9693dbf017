/*
 * Names, for a class or property, a custom UI type that must derive from UserControl. The
 * constructor rejects null and any other type.
 */
using System;
using System.Windows.Forms;

namespace Obrotro.CMI.ReportCentre.Interface
{
	/// <summary>
	/// Summary description for CustomUIAttribute.
	/// </summary>
	[AttributeUsage(
		 AttributeTargets.Class | AttributeTargets.Property, AllowMultiple=false
		 )]
	public class CustomUIAttribute : Attribute
	{
		private Type m_UIType;
		public CustomUIAttribute(Type type)
		{
			if (type == null)
			{
				throw new ArgumentNullException();
			}

			// UserControl itself is rejected too, because IsSubclassOf is false for a type
			// compared with itself.
			if (!type.IsSubclassOf(typeof (UserControl)))
			{
				throw new ArgumentException();
			}
			m_UIType = type;
		}

		public Type UIType
		{
			get
			{
				return m_UIType;
			}
		}
	}
}
