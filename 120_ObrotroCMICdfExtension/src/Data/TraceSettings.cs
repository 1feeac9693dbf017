using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace Obrotro.CMI.CdfExtension.Data
{
	/// <summary>
	/// The settings of a trace session: log file mode and size, and the trace providers keyed by
	/// name, each with its class flags and level. A settings file holds the same values as XML.
	/// </summary>
	public class TraceSettings
	{
		public enum LogFileModeEnum
		{
			Sequential,
			Circular
		}

		/// <summary>
		/// One trace provider: flags 0 means the provider is not traced.
		/// </summary>
		public class TraceProvider
		{
			public string m_name;
			public Guid m_guid;
			public int m_flags;
			public int m_level;
			public bool m_enabled;

			public TraceProvider(string name, Guid guid, UInt32 flags, UInt32 level, bool enabled)
			{
				m_name = name;
				m_guid = guid;
				m_flags = (int)flags;
				m_level = (int)level;
				m_enabled = enabled;
			}
		}

		/// <summary>Name of the session the console starts on a server.</summary>
		public const string SessionName = "CdfConsoleTraceSession";

		/// <summary>Open-file filter for settings files.</summary>
		public const string Filter = "Trace settings (*.ctl)|*.ctl|All files (*.*)|*.*";

		private static TraceSettings s_globalTraceProviders = new TraceSettings();

		/// <summary>
		/// Every provider reported by any server so far; only these are sent to a server.
		/// </summary>
		public static TraceSettings GlobalTraceProviders
		{
			get { return s_globalTraceProviders; }
		}

		private SortedList m_providers = new SortedList(StringComparer.OrdinalIgnoreCase);
		private LogFileModeEnum m_logFileMode = LogFileModeEnum.Sequential;
		private int m_logFileSize = 50;
		private string m_settingFile = "";

		public LogFileModeEnum LogFileMode
		{
			get { return m_logFileMode; }
			set { m_logFileMode = value; }
		}

		/// <summary>Maximum log file size in MB.</summary>
		public int LogFileSize
		{
			get { return m_logFileSize; }
			set { m_logFileSize = value; }
		}

		/// <summary>The file the settings were read from, empty when none.</summary>
		public string SettingFile
		{
			get { return m_settingFile; }
			set { m_settingFile = value; }
		}

		/// <summary>Name to TraceProvider, sorted by name.</summary>
		public IDictionary TraceProviders
		{
			get { return m_providers; }
		}

		public TraceProvider FindProvider(string name)
		{
			return name == null ? null : (TraceProvider)m_providers[name];
		}

		public void AddProvider(TraceProvider provider)
		{
			m_providers[provider.m_name] = provider;
		}

		/// <summary>
		/// Adds a copy of each provider of settings not yet known here; known ones keep their values.
		/// </summary>
		public void MergeProvidersFromSettings(TraceSettings settings)
		{
			lock (settings.m_providers.SyncRoot)
			{
				foreach (TraceProvider p in settings.m_providers.Values)
				{
					if (FindProvider(p.m_name) == null)
						AddProvider(new TraceProvider(p.m_name, p.m_guid, (UInt32)p.m_flags, (UInt32)p.m_level, p.m_enabled));
				}
			}
		}

		/// <summary>Turns every provider off: flags and level 0.</summary>
		public void ClearAllProvidersSettings()
		{
			foreach (TraceProvider p in m_providers.Values)
			{
				p.m_flags = 0;
				p.m_level = 0;
			}
		}

		/// <summary>
		/// Reads a settings file: the log settings, and flags and level for each provider it
		/// names. Providers not yet known are added.
		/// </summary>
		public void Load(string fileName)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(fileName);
			XmlElement root = doc.DocumentElement;
			m_logFileMode = (LogFileModeEnum)Enum.Parse(typeof(LogFileModeEnum), root.GetAttribute("LogFileMode"), true);
			m_logFileSize = Int32.Parse(root.GetAttribute("LogFileSize"));
			foreach (XmlElement e in root.GetElementsByTagName("Provider"))
			{
				string name = e.GetAttribute("Name");
				int flags = Convert.ToInt32(e.GetAttribute("Flags"), 16);
				int level = Int32.Parse(e.GetAttribute("Level"));
				TraceProvider p = FindProvider(name);
				if (p == null)
				{
					p = new TraceProvider(name, new Guid(e.GetAttribute("Guid")), 0, 0, true);
					AddProvider(p);
				}
				p.m_flags = flags;
				p.m_level = level;
			}
			m_settingFile = Path.GetFileName(fileName);
		}
	}
}
