/*
 * Holds one process-wide settings object, which the static constructor builds from a Config.xml in
 * the user's roaming application data folder. The file's only effect on state is the storage root
 * hint, which moves the StorageRoot location. If the file is missing or fails to load, the
 * defaults stay in place.
 */
using System;
using System.IO;
using System.Xml;

namespace Obrotro.CMI.ReportCentre.Configuration {

	public class Settings {
		//	Members
		private StorageRoot m_Root = new StorageRoot ();
		private bool m_FromFile;

		//	Statics
		private static Settings c_Config = null;
		private static Version c_CurrentVersion = new Version("1.0");
		private static string c_FileName = "Config.xml";
		private static string c_ProductDir = @"ObrotroMMC\ReportCenter";

		//	XML recognition
		private static string c_VersionAttributeName = "version";
		private static string c_HintAttributeName = "hint";
		private static string c_RoamingHint = "roaming profile";

		//	Private constructor; the single instance is created by the static constructor.
		private Settings () {}

		public StorageRoot StorageRoot 
		{
			get {
				return m_Root;
			}
		}

		public bool UserSpecified
		{
			get {
				return m_FromFile;
			}
		}

		private static string Dir 
		{
			get {
				return Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.ApplicationData), c_ProductDir);
			}
		}

		private static string FileName
		{
			get {
				return Path.Combine (Dir, c_FileName);
			}
		}

		public static Settings Instance
		{
			get {
				return c_Config;
			}
		}

		/// <summary>
		/// This runs once, before the first access to Instance, so callers such as Mail.SMTPServer
		/// always see the loaded hint.
		/// </summary>
		static Settings()
		{
			c_Config = new Settings();
			Version dv = null;
			XmlValidatingReader valReader = null;
			XmlTextReader reader = null;
			XmlDocument configDoc = new XmlDocument ();
			
			string file = FileName;
			reader = new XmlTextReader(file);
			valReader = new XmlValidatingReader(reader);
			// A null resolver stops DTDs or external entities named in the file from being
			// fetched.
			valReader.XmlResolver = null;
			try {
				// Every load failure is swallowed, including a missing folder, a missing file and
				// malformed XML. The document stays empty and the block below is skipped.
				configDoc.Load(valReader);
			}
			catch (DirectoryNotFoundException) {
				// Loading xml will not work if the directory does not exist.
			}
			catch (Exception) { }
		
			// The hint is read only when a document element was actually loaded.
			if (reader.ReadState != ReadState.Error && configDoc.DocumentElement != null) {
				XmlElement configElem = configDoc.DocumentElement;

				// Read the version number.
				XmlNode node = configElem.SelectSingleNode ("/config");
				XmlAttribute attr = node.Attributes[c_VersionAttributeName];
				try {
					// A version value that is unparsable or absent is ignored.
					dv = new Version (attr.Value);
				}
				catch (Exception) {}
		
				// Now that we have the version number processed, let's check the hints.
				node = configElem.SelectSingleNode ("/config/storage/root");
				if (node != null) {
					attr = node.Attributes[c_HintAttributeName];
					if (attr != null) {
						string hint = attr.Value;
						// Only the exact, case-sensitive "roaming profile" selects RoamingProfile;
						// any other value, including an empty one, selects StaticProfile. A
						// missing attribute leaves the default unchanged.
						if (hint != null && c_RoamingHint.Equals (hint)) {
							// Setting Hint makes StorageRoot recompute its Location at once.
							c_Config.StorageRoot.Hint = StorageRoot.HintType.RoamingProfile;
						} else {
							c_Config.StorageRoot.Hint = StorageRoot.HintType.StaticProfile;
						}
					}
				}
			}
		}
	}
}
