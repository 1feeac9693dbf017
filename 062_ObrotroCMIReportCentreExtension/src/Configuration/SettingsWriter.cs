/*
 * Writes the user's storage-root hint to Config.xml in a folder under the current user's roaming
 * application data. A single instance is created during static initialisation and takes the
 * StorageRoot and UserSpecified values from Settings.Instance at that moment. Save builds a
 * document with an inline DTD and a config, storage, root element chain, then overwrites the file.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Text;
using Obrotro.CMI.ReportCentreExtension.UI;
using Obrotro.CMI.ReportCentre.Configuration;

namespace Obrotro.CMI.ReportCentreExtension.Configuration
{
	/// <summary>
	/// Summary description for SettingsWriter.
	/// </summary>
	internal class SettingsWriter
	{
		private SettingsWriter()
		{
			m_FromFile = Settings.Instance.UserSpecified;
		}
		
		public StorageRoot	StorageRoot
		{
			get { return m_Root; }
		}
		
		public	bool	UserSpecified
		{
			get { return m_FromFile; }
		}


		/// <summary>
		/// Static fields initialise in textual order and this one runs first. That works because
		/// the constructor and the m_Root initialiser read Settings.Instance rather than the string
		/// fields below.
		/// </summary>
		static SettingsWriter c_Config = new SettingsWriter();
		private static Version c_CurrentVersion = new Version(1,0);
		private static string c_FileName = "Config.xml";
		private static string c_ProductDir = "ObrotroMMC\\ReportCenter";
		
		private static string c_VersionAttributeName = "version";
		private static string c_HintAttributeName = "hint";
		
		private static string c_RoamingHint = "roaming profile";
		private static string c_StaticHint = "static profile";
		

		private bool m_FromFile;
		private StorageRoot	m_Root = Settings.Instance.StorageRoot;

		
		public void Save()
		{
			XmlDocument doc = new XmlDocument();

			// Create document type
			StringBuilder sb = new StringBuilder();
			sb.Append("<!ELEMENT config (storage)>").Append(Environment.NewLine);
			sb.Append("<!ATTLIST config version CDATA #REQUIRED>").Append(Environment.NewLine);
			sb.Append("<!ELEMENT storage (root)>").Append(Environment.NewLine);
			sb.Append("<!ELEMENT root EMPTY>").Append(Environment.NewLine);
			sb.Append("<!ATTLIST root hint CDATA #REQUIRED>");

			XmlDocumentType docType = doc.CreateDocumentType("config", null, null,
				sb.ToString());
			doc.AppendChild(docType);

			XmlElement root = doc.CreateElement("root");
			doc.CreateAttribute(c_HintAttributeName);
			// Any hint other than RoamingProfile is written as the static profile.
			root.SetAttribute(c_HintAttributeName, StorageRoot.Hint == StorageRoot.HintType.RoamingProfile
				? c_RoamingHint
				: c_StaticHint);

			XmlElement storage = doc.CreateElement("storage");
			storage.AppendChild(root);

			XmlElement config = doc.CreateElement("config");
			config.SetAttribute(c_VersionAttributeName, c_CurrentVersion.ToString());
			config.AppendChild(storage);

			doc.AppendChild(config);

			// XmlDocument.Save does not create missing folders, so the directory is made first.
			if(!Directory.Exists(Dir))
				Directory.CreateDirectory(Dir);
			
			// Only XmlException is swallowed; I/O or permission failures from Save or
			// CreateDirectory reach the caller.
			try
			{
				doc.Save(FileName);
			}
			catch(XmlException)
			{}
		}

		private static string Dir
		{
			get
			{
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), c_ProductDir);
			}
		}

		private static string FileName
		{
			get
			{
				return Path.Combine(Dir, c_FileName);
			}
		}



		public static SettingsWriter Instance
		{
			get { return c_Config; }
		}
	}
}
