/*
 * Implements ICmiExtension for the report centre. The constructor records itself in a static table
 * keyed by framework, adds one Ceo and four CMO types, registers with the framework, and
 * initialises ReportProxy. The only persisted state is one boolean: Initialise reads it from a
 * stream and SavePersistentState writes it back. Many of the other interface members return null,
 * false or do nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ironring.Management.MMC;
using Ironring.Management.MMC.Serialisation;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.CMI.CmiInterface;
using System.Drawing;
using Obrotro.CMI.ReportCentreExtension.CEO;
using Obrotro.CMI.CmiLib;
using Obrotro.CMI.ReportCentreExtension.CMOTypes;
using Obrotro.CMI.ReportCentreExtension.ReportGenerator;
using System.Collections;


namespace Obrotro.CMI.ReportCentreExtension
{
	internal class RCExtension : ICmiExtension
	{
		#region CmiExtension
		public bool Alerting
		{
			get { return false; }
		}

		public WellKnownProductId ProductId
		{
			get { return WellKnownProductId.ProductIdUnset; }
		}

		public string ProductLocalisedName
		{
			get { return null; }
		}

		public string ProductFeatureLocalisedName
		{
			get { return LocalisedString.Load("ReportCentre_Global_", "$FeatureName"); }
		}

		public int Priority
		{
			get { return 1000; }
		}

		public System.Drawing.Image SmallIcon
		{
			get { return IconLibrary.GetSmallImage(IconLibrary.IconID.Extension, false); }
		}

		public System.Drawing.Image LargeIcon
		{
			get { return IconLibrary.GetLargeImage(IconLibrary.IconID.Extension, false); }
		}

		/// <summary>
		/// The 16Colors properties read the 4-bit image caches in IconLibrary.
		/// </summary>
		public System.Drawing.Image SmallIcon16Colors
		{
			get { return IconLibrary.GetSmallImage(IconLibrary.IconID.Extension, true); }
		}

		public System.Drawing.Image LargeIcon16Colors
		{
			get { return IconLibrary.GetLargeImage(IconLibrary.IconID.Extension, true); }
		}

		public CollectionOfICeo CeoCollection
		{
			get { return m_CEOs; }
		}

		public CollectionOfICannedSearch CannedSearches
		{
			get { return null; }
		}

		public CollectionOfILegacyTool LegacyTools
		{
			get { return null; }
		}

		public CollectionOfICboType CboTypes
		{
			get 
			{
				// A new collection object is built from m_CMOTypes on every read.
				CollectionOfICboType cmoTypes = new CollectionOfICboType(m_CMOTypes);
				return cmoTypes;
			}
		}

		public Guid Guid
		{
			get { return c_GUID; }
		}

		public ICmo ProductLevelExtensionCmo
		{
			get { return null; }
			set { }
		}

		public ICmiFramework Framework
		{
			get { return m_Framework; }
		}

		public Ceo RCCeo
		{
			// Index 0 is the Ceo added by the constructor; the as-cast yields null if that element
			// is not a Ceo.
			get { return this.m_CEOs[0] as Ceo; }
		}

		public CollectionOfIActiveContentTask ActiveContentTasks
		{
			get { return null; }
		}

		/// <summary>
		/// Reads exactly one boolean. An empty or short stream raises EndOfStreamException, which
		/// is an IOException, so it falls back to default data; in that case DiscoveryHasBeenRun
		/// keeps its current value.
		/// </summary>
		public void Initialise(ICmiFramework parent, Stream stream)
		{
			m_Initialised = true;

			if (stream != null)
			{
				// The reader is not disposed, so the caller's stream is not closed here.
				BinaryReader reader = new BinaryReader(stream);

				try
				{
					m_PersistentData = new PersistentData();
					m_PersistentData.DiscoveryHasBeenRun = reader.ReadBoolean();
					DiscoveryHasBeenRun = m_PersistentData.DiscoveryHasBeenRun;
				}
				catch (IOException)
				{
					m_PersistentData = new PersistentData();
				}
			}
			else
			{
				m_PersistentData = new PersistentData();
			}
		}

		/// <summary>
		/// Initialise must run first, because m_PersistentData is only created there. The method
		/// writes one byte for the flag, swallows IO errors and reports true in every case.
		/// </summary>
		public bool SavePersistentState(Stream stream)
		{
			try
			{
				m_PersistentData.DiscoveryHasBeenRun = DiscoveryHasBeenRun;

				BinaryWriter writer = new BinaryWriter(stream);
				writer.Write(m_PersistentData.DiscoveryHasBeenRun);
				writer.Flush();
			}
			catch (IOException)
			{
			}

			return true;
		}

		public CollectionOfCmoTreeNode StructuredCmoTreeNodes
		{
			get { return null; }
		}

		public bool StartDiscovery(DiscoveryProgressCallback progress, DiscoveryCallback discovered, DiscoveryCompleteCallback finished)
		{
			return false;
		}

		public bool StartFeatureDiscovery(DiscoveryProgressCallback progress, DiscoveryCallback found, DiscoveryCompleteCallback finished, string productLocalisedName, CmoTreeNode cmoTree)
		{
			return false;
		}

		public CollectionOfIActiveContentTask GetActiveContentTasks()
		{
			return null;
		}

		/// <summary>
		/// The id is prefixed with "$" and looked up with an empty group; for example, "Title"
		/// becomes "$Title".
		/// </summary>
		public string GetLocalisedStringForID(string id)
		{
			return LocalisedString.Load(string.Empty, "$" + id);
		}

		public void GetCmoTreeNodes(System.Collections.IDictionary mapGOIDToTreeNode)
		{
		}

		public void UpdateCmos(CollectionOfICmo cmos)
		{
		}
		#endregion

		public void DiscoveryCompleted(bool success)
		{
			// A failed discovery resets the flag to false.
			m_DiscoveryHasBeenRun = success;
		}

		#region Access to singleton RCExtension
		/// <summary>
		/// Returns the instance already recorded for this framework; otherwise the constructor
		/// builds one and records it itself.
		/// </summary>
		public static RCExtension Initialise(ICmiFramework framework)
		{
			if (c_Instances[framework] != null)
			{
				return (RCExtension) c_Instances[framework];
			}

			return new RCExtension(framework);
		}

		public static RCExtension GetInstance(ICmiFramework framework)
		{
			// Null when no instance has been created for this framework.
			return (RCExtension) c_Instances[framework];
		}
		#endregion

		#region public members
		public static string GetHelpFileName()
		{
			return GetLocalizedHelpFile();
		}

		public static string GetLinkedHelpFileNames()
		{
			return null;
		}

		/// <summary>
		/// Looks for the help file first in a subfolder named after the two-letter UI language (for
		/// example fr-FR gives "fr"), then directly in the install path, and otherwise returns "".
		/// </summary>
		public static string GetLocalizedHelpFile()
		{
			string installedPath = Utils.HelpFileInstallPath;

			string langPath = Path.Combine(installedPath, System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
			if (File.Exists(Path.Combine(langPath, c_HelpFile)))
			{
				return Path.Combine(langPath, c_HelpFile);
			}
			else if (File.Exists(Path.Combine(installedPath, c_HelpFile)))
			{
				return Path.Combine(installedPath, c_HelpFile);
			}

			return "";
		}

		public bool DiscoveryHasBeenRun
		{
			get
			{
				return m_DiscoveryHasBeenRun;
			}

			set
			{
				m_DiscoveryHasBeenRun = value;
			}
		}

		#endregion

		#region constructors
		/// <summary>
		/// The instance is stored in c_Instances first, replacing any earlier one for the same
		/// framework. The CEO and types are added before RegisterExtension, so they are already
		/// present if the framework reads them during registration.
		/// </summary>
		public RCExtension(ICmiFramework framework)
		{
			m_Framework = framework;
			c_Instances[framework] = this;

			m_CEOs.Add(new Ceo(this));

			m_CMOTypes.Add(CMOTypes.ReportType.CmoType.Instance);
			m_CMOTypes.Add(CMOTypes.Job.CmoType.Instance);
			m_CMOTypes.Add(CMOTypes.Spec.CmoType.Instance);
			m_CMOTypes.Add(CMOTypes.Schedule.CmoType.Instance);

			m_Framework.RegisterExtension(this);

			ReportProxy.Initialise(m_Framework);
		}	
		#endregion

		#region helpers
		internal void Unload()
		{

			if (m_Framework != null)
			{
				m_Framework.UnRegisterExtension(this);
			}
		}
		#endregion

		private const string c_HelpFile = "asc_help_pse.chm";
		private static readonly Guid c_GUID = new Guid("5783C6A8-5BD8-471A-BCD7-B9ACED21961A");

		private bool m_DiscoveryHasBeenRun;
		private ICmiFramework m_Framework;
		/// <summary>
		/// Static and shared by all instances, keyed by framework object; the Hashtable gives null
		/// for frameworks not seen yet.
		/// </summary>
		private static System.Collections.Hashtable c_Instances = new System.Collections.Hashtable();

		private CollectionOfICeo m_CEOs = new CollectionOfICeo();
		private CollectionOfICboType m_CMOTypes = new CollectionOfICboType();


		#region Serialization Members
		private bool m_Initialised;
		private PersistentData m_PersistentData;
		#endregion
	}
}
