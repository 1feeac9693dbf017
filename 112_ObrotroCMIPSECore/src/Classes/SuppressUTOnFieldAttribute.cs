/*
 * Attribute, allowed several times on one class, that holds a UTTypes value, an optional message
 * and a member name that must not be null or empty.
 */
using System;

namespace Obrotro.CMI.PSE.Core.Classes
{
	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
	public sealed class SuppressUTOnFieldAttribute: System.Attribute
	{
		private UTTypes m_types;
		private string m_message;
		private string m_memberName;

		public SuppressUTOnFieldAttribute(UTTypes utTypes, string message, string memberName)
		{
			// An empty name is rejected the same way as a null one, with ArgumentNullException.
			if ((string.IsNullOrEmpty(memberName)))
			{
				throw new ArgumentNullException("memberName");
			}
            m_types = utTypes;
            m_message = message;
            m_memberName = memberName;
		}	// constructor

		public UTTypes UTTypes
		{
			get
			{
				return m_types;
			}
		}	//UTTypes prop

		public string Message
		{
			get
			{
				return m_message;
			}
		}//Message prop

		public string MemberName
		{
			get
			{
				return m_memberName;
			}
		}	//MemberName prop
	}	//SuppressUTOnFieldAttribute class
}	//Obrotro.CMI.PSE.Core.Classes namespace
