using System;

namespace Obrotro.CMI.PSE.Core.Classes
{
	/// <summary>
	/// Can be applied several times to one class, each time with its own UTTypes value and message.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
	public sealed class SuppressUTOnClassAttribute: System.Attribute
	{
		private UTTypes m_types;
		private string m_message;

		/// <summary>
		/// The message is not checked and may be null.
		/// </summary>
		public SuppressUTOnClassAttribute(UTTypes utTypes, string message)
		{
            m_types = utTypes;
            m_message = message;
		}	// constructor

		/// <summary>
		/// A suppression that gives no message.
		/// </summary>
		public SuppressUTOnClassAttribute(UTTypes utTypes) : this(utTypes, null)
		{
		}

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
	}	//SuppressUTOnClassAttribute class
}	//Obrotro.CMI.PSE.Core.Classes namespace
