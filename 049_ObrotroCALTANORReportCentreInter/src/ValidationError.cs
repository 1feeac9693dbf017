using System.ComponentModel;

namespace Obrotro.CMI.ReportCentre.Interface
{
	/// <summary>
	/// Summary description for ValidationError.
	/// </summary>
	public class ValidationError
	{
		private PropertyDescriptor m_Property;
		private string m_Description;
		private bool m_CanContinue;

		/// <summary>
		/// Allows you to produce a new validation error given a property descriptor
		/// and a localised descriptor
		/// </summary>
		/// <param name="desc">Property Descriptor of the failing property</param>
		/// <param name="localisedDescription">The string may be different from the description attribute
		/// if you are wanting to be more specific about the problem.</param>
		public ValidationError (PropertyDescriptor desc, string localisedDescription, bool canContinue)
		{
			// Nothing is checked, so a null descriptor or description is stored as given.
			m_Property = desc;
			m_Description = localisedDescription;
			m_CanContinue = canContinue;
		}

		/// <summary>
		/// Allows you to produce a new validation error given a property descriptor
		/// and a localised descriptor
		/// </summary>
		/// <param name="desc">Property Descriptor of the failing property</param>
		/// <param name="localisedDescription">The string may be different from the description attribute
		/// if you are wanting to be more specific about the problem.</param>
		public ValidationError (PropertyDescriptor desc, string localisedDescription) : 
			this (desc, localisedDescription, false)
		{
		}

		/// <summary>
		/// The failing property, so the user can be pointed at it. This may be null.
		/// </summary>
		public System.ComponentModel.PropertyDescriptor InvalidProperty
		{
			get
			{
				return m_Property;
			}
		}

		public string Description
		{
			get
			{
				return m_Description;
			}
		}

		/// <summary>
		/// Writable after construction, so a receiver can change whether the error blocks. The
		/// two-argument constructor sets false.
		/// </summary>
		public bool CanContinue
		{
			get
			{
				return m_CanContinue;
			}
			set
			{
				m_CanContinue = value;
			}
		}

	} //End of the class
}
