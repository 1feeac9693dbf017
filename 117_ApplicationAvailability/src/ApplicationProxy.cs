/*
 * Holds one selected application's browser name, identifier and content and streamed flags, so the
 * availability report can cast each filtered selection entry to this type and split applications
 * into content, streamed or regular ones.
 */
using System;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;

namespace ApplicationAvailability
{
	/// <summary>
	/// ApplicationProxy
	/// </summary>
	[Serializable]
	class ApplicationProxy : SelectedObject
	{
		string				m_BrowserName;
		long				m_UID;		
		bool				m_IsContent;
		bool				m_IsStreamed;

		/// <summary>
		/// Default Class Constructor
		/// </summary>
		public ApplicationProxy()
		{}

		public string BrowserName
		{
			get
			{
				return m_BrowserName;
			}
			set
			{
				m_BrowserName = value;
			}
		}
		public long UID
		{
			get
			{
				return m_UID;
			}
			set
			{
				m_UID = value;
			}
		}
		public bool IsContent
		{
			get
			{
				return m_IsContent;
			}
			set
			{
				m_IsContent = value;
			}
		}
		public bool IsStreamed
		{
			get
			{
				return m_IsStreamed;
			}
			set
			{
				m_IsStreamed = value;
			}
		}

		/// <summary>
		/// Returns true when either flag is set, so an app marked both content and streamed counts
		/// once.
		/// </summary>
		public bool IsFilteredApp()
		{
			return IsStreamed||IsContent;
		}
	}
}
