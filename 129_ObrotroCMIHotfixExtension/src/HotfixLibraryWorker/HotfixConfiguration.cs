/*
 * Holds one expected hotfix setting (hotfix name, product, OS platform, optional architecture flag
 * and language LCID) and moves lists of these settings between three places: the hotfix details
 * recorded for a server, an XML file read with XmlSerializer, and an XML file written back.
 * RootHotfixConfiguration is the XML root that wraps the array together with a file version.
 * CollectionOfHotfixConfiguration is a typed CollectionBase with its own enumerator. Read and
 * write failures are traced and shown in a localised message box, and the method then returns an
 * empty collection or false instead of throwing.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.HotfixInterface.Data;
using Obrotro.CMI.HotfixExtension.Localisation;

namespace Obrotro.CMI.HotfixExtension.HotfixLibraryWorker
{
	public class HotfixConfiguration 
	{
		/// <summary>
		/// XmlSerializer needs this parameterless constructor to rebuild objects from XML.
		/// </summary>
		public HotfixConfiguration()
		{
		}
		
		/// <summary>
		/// Only the language's LCID is kept, so a null language throws here. The architecture flag
		/// is stored as given, including null.
		/// </summary>
		public HotfixConfiguration(string hotfixName, string productName, string oSPlatform, bool? is64Bit, System.Globalization.CultureInfo language)
		{
			HotfixName = hotfixName;
			ProductName = productName;
			LCID = language.LCID;
			OSPlatform = oSPlatform;
			Is64Bit = is64Bit;
		}

        /// <summary>
        /// Marked XmlIgnore so that only LCID is written. Each read builds a new CultureInfo from
        /// LCID, and an LCID the platform does not know makes this getter throw.
        /// </summary>
        [XmlIgnore]
		public System.Globalization.CultureInfo Language
		{
			get 
			{
				return new System.Globalization.CultureInfo(LCID);
			}
		}
		
		/// <summary>
		/// These public fields are what XmlSerializer writes and reads as child elements of each
		/// HotfixConfiguration element.
		/// </summary>
		public string HotfixName;
		public string ProductName;
		public string OSPlatform;
		public bool? Is64Bit;
		public int LCID;

		
		/// <summary>
		/// Builds one configuration from each hotfix recorded for the server. Any exception is
		/// traced and swallowed, and the entries added so far are returned. For example, if the
		/// third hotfix fails, the first two are still returned.
		/// </summary>
		public static CollectionOfHotfixConfiguration GetHotfixConfiguration(string serverName) 
		{
			CollectionOfHotfixConfiguration collection = new CollectionOfHotfixConfiguration();
			try
			{
				CollectionOfHotfix hotfixes;
				hotfixes = RegistryHelper.GetHotfixDetails(serverName);

				foreach(Hotfix hotfix in hotfixes)
				{
					collection.Add(new HotfixConfiguration(
						hotfix.Name, 
						hotfix.TargetProduct.Name, 
						hotfix.OSPlatform, 
                        hotfix.Is64Bit,
						hotfix.Language));
				}
			}
			catch(Exception exp)
			{
				HotfixLibrary.Tracer.TraceErr("Exception occured {0}", exp.ToString());
			}
			return collection;
		}

		public static CollectionOfHotfixConfiguration GetHotfixConfigurationFromFile(string configurationFile)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(RootHotfixConfiguration));
			
			// Unknown elements and attributes in the file are only traced, so extra content does
			// not stop the read.
			serializer.UnknownNode += new XmlNodeEventHandler(serializer_UnknownNode);
			serializer.UnknownAttribute += new XmlAttributeEventHandler(serializer_UnknownAttribute);
			
			FileStream fileStream = null;
			RootHotfixConfiguration hotfixConfiguration;
		
			try
			{
				// FileMode.Open throws if the file does not exist, and the catch below handles it.
				fileStream = new FileStream(configurationFile, FileMode.Open, FileAccess.Read);
				hotfixConfiguration = (RootHotfixConfiguration)serializer.Deserialize(fileStream);
			}
			catch(Exception exp)
			{
				HotfixLibrary.Tracer.LogErrMsg(exp.ToString());
				string title = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
				string message = LocalisedString.Load("Hotfix_Global_", "$ErrorReadingConfigurationFromFile");
				CtxMessageBox.Show(message, title, CtxButton.BT_OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return new CollectionOfHotfixConfiguration();
			}
			finally
			{
				// This runs after both the normal path and the return in the catch, so the file is
				// closed either way.
				if  (fileStream != null)
				{
					fileStream.Close();
				}
			}
			
			CollectionOfHotfixConfiguration collection =  new CollectionOfHotfixConfiguration(hotfixConfiguration.HotfixConfigurations);
			
			return collection;
		}
	
		protected static void serializer_UnknownNode (object sender, XmlNodeEventArgs e)
		{
			HotfixLibrary.Tracer.TraceMsg("Unknown Node: {0}  {1}", e.Name, e.Text);
		}

		protected static void serializer_UnknownAttribute(object sender, XmlAttributeEventArgs e)
		{
			HotfixLibrary.Tracer.TraceMsg("Unknown attribute {0}='{1}'", e.Attr.Name,  e.Attr.Value);
		}


		/// <summary>
		/// Returns false after telling the user when the file cannot be opened for writing. An
		/// access-denied error gets its own message, and every other error gets a general one.
		/// Returns true once the XML has been written.
		/// </summary>
		public static bool SaveHotfixConfiguration(String path, CollectionOfHotfixConfiguration configurations)
		{
			XmlSerializer s = new XmlSerializer(typeof(RootHotfixConfiguration));
			TextWriter writer;
			try
			{
				// StreamWriter creates the file, or overwrites it if it already exists.
				writer = new StreamWriter(path);
			}
			catch(UnauthorizedAccessException exp)
			{
				HotfixLibrary.Tracer.LogErrMsg(exp.ToString());
				string title = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
				string message = LocalisedString.Load("Hotfix_Global_", "$ErrorConfigFileCreateAccess");
				CtxMessageBox.Show(message, title, CtxButton.BT_OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return false;
			}
			catch(Exception exp)
			{
				HotfixLibrary.Tracer.LogErrMsg(exp.ToString());
				string title = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
				string message = LocalisedString.Load("Hotfix_Global_", "$ErrorConfigFileCreateGeneral");
				CtxMessageBox.Show(message, title, CtxButton.BT_OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return false;
			}

			RootHotfixConfiguration root = new RootHotfixConfiguration();
			// Files written here always carry version 1.
			root.FileVersion = 1;
			// The array is sized to Count so the whole collection is copied starting at index 0.
			HotfixConfiguration[] hotfixConfigurations = new HotfixConfiguration[configurations.Count];
			configurations.CopyTo(hotfixConfigurations, 0);
			root.HotfixConfigurations = hotfixConfigurations;

			s.Serialize(writer, root);
			writer.Close();
			
			return true;
		}
	}
	
	/// <summary>
	/// With IsNullable false, the root element HotfixConfigurationFile never carries an xsi:nil
	/// marker. Its public fields become child elements.
	/// </summary>
	[XmlRoot("HotfixConfigurationFile", IsNullable=false)]
	public class RootHotfixConfiguration
	{
		public RootHotfixConfiguration()
		{}
		
		public int FileVersion;
		public HotfixConfiguration[] HotfixConfigurations;
	}
	
	/// <summary>
	/// A typed wrapper over CollectionBase's inner List. The indexer casts each item back to
	/// HotfixConfiguration.
	/// </summary>
	[Serializable]
	public class CollectionOfHotfixConfiguration : System.Collections.CollectionBase
	{
		// Default constructor 
		public CollectionOfHotfixConfiguration()
		{}

		// construct from another collection
		public CollectionOfHotfixConfiguration(CollectionOfHotfixConfiguration source)
		{
			for (int i=0; i<source.Count; i++) List.Add(source[i]);
		}

		// construct from an ICollection-compatible array
		public CollectionOfHotfixConfiguration(HotfixConfiguration[] source)
		{
			for (int i=0; i<source.Length; i++) List.Add(source[i]);
		}
	
		public HotfixConfiguration this[int index]
		{
			get { return ((HotfixConfiguration)(List[index])); }
			set { List[index] = value; }
		}

		public virtual int Add(HotfixConfiguration item)
		{
			return List.Add(item);
		}

		public virtual void AddRange(HotfixConfiguration[] item)
		{
			for (int i=0; i<item.Length; i++) Add(item[i]);
		}

		public virtual void AddRange(CollectionOfHotfixConfiguration item)
		{
			for (int i=0; i<item.Count; i++) Add(item[i]);
		}
	
		public virtual void Insert(int index, HotfixConfiguration item)
		{
			List.Insert(index, item);
		}

		public virtual void Remove(HotfixConfiguration item)
		{
			List.Remove(item);
		}
	
		public bool Contains(HotfixConfiguration item)
		{
			return (List.Contains(item));
		}

		public int IndexOf(HotfixConfiguration item)
		{
			return(List.IndexOf(item));
		}

		public void CopyTo(HotfixConfiguration[] array, int index)
		{
			List.CopyTo(array, index);
		}

		// STRONGLY TYPED ENUMERATOR 
		// Visual Basic and C# should use it by default: foreach (MyInt x in myIntCollection)
		// Works but is unnecessary in JScript: for (x in myIntCollection)
		public EnumeratorOfHotfixConfiguration GetEnumerator()
		{
			return new EnumeratorOfHotfixConfiguration(this);
		}

		// IMPLEMENTATION; TYPE-SAFE ENUMERATOR
		public class EnumeratorOfHotfixConfiguration : System.Collections.IEnumerator
		{
			/// <summary>
			/// The base collection's enumerator. All moves and resets are passed straight to it.
			/// </summary>
			private System.Collections.IEnumerator m_enum;
			
			// construct from a strongly typed collection.
			public EnumeratorOfHotfixConfiguration(CollectionOfHotfixConfiguration coll) 
			{
				m_enum = ((System.Collections.IEnumerable)coll).GetEnumerator();
			}

			public HotfixConfiguration Current
			{
				get { return (HotfixConfiguration)(m_enum.Current); }
			}

			object System.Collections.IEnumerator.Current
			{
				get { return(m_enum.Current); }
			}

			public bool MoveNext()
			{
				return(m_enum.MoveNext());
			}

			bool System.Collections.IEnumerator.MoveNext()
			{
				return(m_enum.MoveNext());
			}

			public void Reset()
			{
				m_enum.Reset();
			}

			void System.Collections.IEnumerator.Reset()
			{
				m_enum.Reset();
			}
		}
	}
}
