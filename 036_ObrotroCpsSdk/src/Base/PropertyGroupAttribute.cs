using System;
using Obrotro.CpsSdk;
using Obrotro.CpsSdk.Framework;

namespace Obrotro.CpsSdk.Base
{
	/// <summary>
	/// A <see cref="PropertyGroupAttribute"/> is used to mark public read/write properties of
	/// <see cref="KeyedObject"/>s that can be loaded and saved as a group.<p/> An attribute
	/// contains a priority number that determines which group has precedence when reading a
	/// property that occurs in more than one group. Higher numbers have priority over lower
	/// numbers. This assumes that the default ACL string that is applied to new ADC objects
	/// starts with rw-.  If the ACL's not configured like this all bets are off about
	/// which value gets written, and where, for properties that span more than one group.
	/// That's down to the user to fix.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple=true)]
    [System.Runtime.InteropServices.ComVisible(false)]
	public sealed class PropertyGroupAttribute : Attribute
	{
	    int m_groupId;
		/// <summary>
		/// Default stays false unless the attribute usage sets it. AllowMultiple lets one property
		/// carry several of these attributes, one for each group id.
		/// </summary>
		bool m_default;

		/// <summary>
		/// Constructor of the attribute.
		/// </summary>
		/// <param name="groupId">Group id that has this property.</param>
		public PropertyGroupAttribute(int groupId)
		{
		    // The group id is stored as given, with no range check.
		    m_groupId = groupId;
		}

		/// <summary>
		/// The <see cref="GroupId"/> of the property group.
		/// </summary>
		public int GroupId
		{
			get { return m_groupId; }
		}

		/// <summary>
		/// Whether or not this group should be loaded by default when the
		/// <see cref="KeyedObject.Read()"/> method is called. If this is set to <c>false</c>
		/// the group will only be loaded if explicitly requested via the
		/// <see cref="GroupLoader"/> class.
		/// </summary>
		public bool Default
		{
			get { return m_default; }
            set { m_default = value; }
		}
	}
}
