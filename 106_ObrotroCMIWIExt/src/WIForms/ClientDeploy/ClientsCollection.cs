/*
 * Fixed set of four ClientMethod objects, one per client kind. Each is created once in the
 * constructor with its localization key and exposed both as a property and through enumeration.
 */
using System.Collections;

namespace Obrotro.CMI.WIExt.WIForms.ClientDeploy
{
	/// <summary>
	/// Summary description for ClientsCollection.
	/// </summary>
	public class ClientsCollection : IEnumerable
	{
		private	ClientMethod	m_LocalClient;
		private ClientMethod	m_EmbeddedClient;
		private ClientMethod	m_JavaClient;
        private ClientMethod    m_RdpClient;

		public ClientsCollection()
		{
			m_LocalClient = new ClientMethod("$LocalClient");
			m_EmbeddedClient = new ClientMethod("$EmbeddedClient");
			m_JavaClient = new ClientMethod("$JavaClient");
            m_RdpClient = new ClientMethod("$RdpClient");
		}

		#region Properties
		internal ClientMethod LocalClient
		{
			get { return m_LocalClient; }
		}
		internal ClientMethod EmbeddedClient
		{
			get { return m_EmbeddedClient; }
		}
		internal ClientMethod JavaClient
		{
			get { return m_JavaClient; }
		}
        internal ClientMethod RdpClient
        {
            get { return m_RdpClient; }
        }
		#endregion

		#region IEnumerable implementation
		/// <summary>
		/// Explicit implementation, so callers enumerate through IEnumerable or foreach; every pass
		/// yields the same four instances in the order local, embedded, Java, RDP.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			yield return LocalClient;
			yield return EmbeddedClient;
			yield return JavaClient;
            yield return RdpClient;
		}
		#endregion
	}
}
