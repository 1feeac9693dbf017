using System;
using System.Collections.Specialized;
using System.Runtime.Serialization;

namespace Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector
{
	/// <summary>
	/// Summary description for SelectableObject.
	/// </summary>
	[Serializable]
	public class SelectedObject
	{
		string m_TypeName;
		/// <summary>
		/// Streams without this field still deserialise, but then it is null rather than empty,
		/// since field initialisers do not run during deserialisation.
		/// </summary>
		[OptionalField]
		string m_LocalisedName="";
		/// <summary>
		/// Null until set.
		/// </summary>
		StringCollection m_FullID;
		string m_Name;
		string m_FullName;

		public SelectedObject()
		{
		}

		/// <summary>
		/// Gets or sets the type name.
		/// </summary>
		/// <value>The type name.</value>
		public string TypeName
		{
			get
			{
				return m_TypeName;
			}
			set
			{
				m_TypeName = value;
			}
		}

		/// <summary>
		/// Gets or sets the full ID
		/// </summary>
		/// <value>The full ID.</value>
		public System.Collections.Specialized.StringCollection FullID
		{
			get
			{
				return m_FullID;
			}
			set
			{
				m_FullID = value;
			}
		}

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

		/// <summary>
		/// Gets or sets the full name.
		/// </summary>
		/// <value>The full name.</value>
		public string FullName
		{
			// ObjectSelection.Scope compares this to decide whether the scope changed.
			get
			{
				return m_FullName;
			}
			set
			{
				m_FullName = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the localised.
		/// </summary>
		/// <value>The name of the localised.</value>
		public string LocalisedName
		{
			get
			{
				return m_LocalisedName;
			}
			set
			{
				m_LocalisedName = value;
			}
		}

	}
}
