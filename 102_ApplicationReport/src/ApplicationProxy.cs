using System;
using System.Collections.Specialized;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;

namespace ApplicationReport
{
	/// <summary>
	/// An application
	/// </summary>
	[Serializable]
	internal class ApplicationProxy : SelectedObject, System.Runtime.Serialization.ISerializable {

		// name of the application as it appears in the Obrotro management console
		private string m_BrowserName;

		// application UID (not the DN)
		private long m_AppUID;

		// true if published content (i.e. document or URL rather than application)
		private bool m_IsContent = false;

		// true if it is a streamed application
		private bool m_IsStreamed = false;

		/// <summary>
		/// publishing name of the application
		/// </summary>
		private string m_AppDN = "";

		/// <summary>
		/// Used to identify versions of the report for backwards compatibility.
		/// </summary>
		private int m_Version = 3;

		public ApplicationProxy() : base() {
		}

		/// <summary>
		/// Name displayed in the management console
		/// </summary>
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

		/// <summary>
		/// Publishing name of the application
		/// </summary>
		public string AppDN
		{
			get
			{	return m_AppDN;}
			set
			{	m_AppDN = value;}
		}

		/// <summary>
		/// Application UID
		/// </summary>
		public long UID
		{
			get
			{	return m_AppUID;}

			set
			{	m_AppUID = value;}
		}

		/// <summary>
		/// Serializable version number
		/// </summary>
		public int Version
		{
			get
			{	return m_Version;}
		}

		/// <summary>
		/// Whether this application is content or a real application
		/// </summary>
		public bool IsContent
		{
			get
			{	return m_IsContent;}
			set
			{	m_IsContent = value;}
		}

		/// <summary>
		/// Whether this application is streamed or not
		/// </summary>
		public bool IsStreamed
		{
			get
			{	return m_IsStreamed;}
			set
			{	m_IsStreamed = value;}
		}

		/// <summary>
		/// checks whether this app should be filtered out
		/// </summary>
		/// <returns>True of the app should be filtered out e.g. streamed app</returns>
		public bool IsFilteredApp()
		{
			// Only streamed applications are filtered. Published content is not.
			return this.IsStreamed;
		}

		#region "ISerializable: Unique"

		/// <summary>
		/// Serializing constructor
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected ApplicationProxy (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			// The field initializers have run, so version is forced to 1 before reading. Keys are
			// read in order, and the first missing one stops the rest. Later fields keep their
			// initial values: AppDN "", IsStreamed false, IsContent false. m_AppUID is neither
			// read nor written, so UID is 0 after a round trip.
			m_Version = 1;
			try {
				m_BrowserName = info.GetString ("m_BrowserName");
				// These keys must stay exactly as GetObjectData writes them, since the base
				// members are restored only from them.
				base.TypeName = info.GetString ("SelectedObject+m_TypeName");
				base.FullID = (StringCollection)info.GetValue ("SelectedObject+m_FullID", typeof (StringCollection));
				base.Name = info.GetString ("SelectedObject+m_Name");
				base.FullName = info.GetString ("SelectedObject+m_FullName");
				m_Version = info.GetInt32 ("m_Version");
				m_AppDN = info.GetString ("m_AppDN");
				m_IsStreamed = info.GetBoolean("m_IsStreamed");
				m_IsContent = info.GetBoolean("m_IsContent");
			} catch (System.Runtime.Serialization.SerializationException) { // old values will be missing.
			}
		}

		/// <summary>
		/// Populates a SerializationInfo with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The SerializationInfo to populate with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		public void GetObjectData (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			info.AddValue ("m_BrowserName", this.m_BrowserName);
			info.AddValue ("SelectedObject+m_TypeName", base.TypeName);
			info.AddValue ("SelectedObject+m_FullID", base.FullID);
			info.AddValue ("SelectedObject+m_Name", base.Name);
			info.AddValue ("SelectedObject+m_FullName", base.FullName);
			// Writes the version as held, so an object loaded as version 1 is saved as version 1.
			info.AddValue ("m_Version", m_Version);
			info.AddValue ("m_AppDN", m_AppDN);
			info.AddValue ("m_IsStreamed", m_IsStreamed);
			info.AddValue ("m_IsContent", m_IsContent);
		}
		#endregion
	}
}
