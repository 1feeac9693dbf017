using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;


namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.ReportType
{
	/// <summary>
	/// Class that manages the loading of Report Types.
	/// </summary>
	public class Librarian
	{
		#region Member variables
		/// <summary>
		/// The instance is created eagerly, and its constructor performs the whole plug-in scan. A
		/// failure during the scan therefore surfaces as a TypeInitializationException the first
		/// time the class is used.
		/// </summary>
		public static readonly Librarian Instance = new Librarian();

		// The assembly loader
		private AssemblyLoader m_Loader;
		
		// List of types discovered within the assembly.
		private ArrayList m_Types = new ArrayList();
		
		// Cache of assemblies for type resolution
		private Hashtable m_AssemblyCache = new Hashtable();
		
		// Locking stuff
		private object m_Lock = new Object();
		#endregion
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		private Librarian()
		{
			// Force the creation of the reports directory if it is missing
			string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			// The Reports folder sits beside this assembly. It is created if missing so that
			// GetDirectories below has a folder to read on first use.
			dir = Path.Combine(dir, @"Reports");
			if(!Directory.Exists(dir))
			{
				Directory.CreateDirectory(dir);
			}

			// Find all reports
			Monitor.Enter(m_Lock);
			try
			{
				m_Loader = new AssemblyLoader();
				m_Types.Clear();
				m_AssemblyCache.Clear();

				try
				{
					// Only the immediate subfolders of Reports are scanned. DLLs placed directly
					// in Reports, or in deeper folders, are not loaded.
					string[] dirs = Directory.GetDirectories(dir);
					foreach (string folder in dirs)
						EnumerateAssemblies(folder);
				}
				catch(DirectoryNotFoundException)
				{
					throw;
				}
				finally
				{
					// The loader exists only for the duration of the scan. The
					// EnumerateReportTypes methods must not be called once the constructor has
					// finished.
					m_Loader = null;
				}
			}
			finally
			{
				Monitor.Exit(m_Lock);
			}
		}
		#endregion
		#region Assembly enumeration
		/// <summary>
		/// Reads all assemblies within a directory
		/// </summary>
		/// <param name="dir">Name of directory containing assemblies to check</param>
		private void EnumerateAssemblies(string dir)
		{
			string[] files = Directory.GetFiles(dir, "*.dll");
			foreach (string file in files)
				EnumerateReportTypes(file);
		}

		/// <summary>
		/// Reads all Report Types within a file
		/// </summary>
		/// <param name="file">Name of file to read</param>
		private void EnumerateReportTypes(string file)
		{
			Assembly ass = null;
			// A file that fails to load or inspect is skipped without notice, so one bad plug-in
			// does not stop the others. Types already added from that file stay in the list.
			try
			{
				ass = m_Loader.Load(file);
				EnumerateReportTypes(ass);
			}
			catch(Exception)
			{
				// Gobble gobble
			}
		}

		/// <summary>
		/// Reads all Report Types within an assembly
		/// </summary>
		/// <param name="ass">Assembly to read</param>
		private void EnumerateReportTypes(Assembly ass)
		{
			Type[] types = ass.GetExportedTypes();
			foreach (Type type in types)
			{
				if (type.IsClass)
				{
					object[] attrs = type.GetCustomAttributes(typeof(ReportTypeAttribute), false);
					// A type must carry ReportTypeAttribute directly (inherited attributes are not
					// counted) and must implement IReportType, which is matched by its full name.
					if ((attrs.Length > 0) && (type.GetInterface("Obrotro.CMI.ReportCentre.Interface.IReportType") != null))
					{
						// Load into collection & cache
						AddReportType(type);
						// This runs once for every qualifying type, so the same assembly can
						// arrive here several times. AddAssemblyToCache accepts these repeats.
						AddAssemblyToCache(ass);
					}
				}
			}
		}

		/// <summary>
		/// Adds the specified report type to the collection.
		/// </summary>
		/// <param name="type"></param>
		private void AddReportType(Type type)
		{
			m_Types.Add(type);

			// Now scan for any properties that have an ObjectSelection custom attribute
			MemberInfo[] info = type.FindMembers(MemberTypes.Property, BindingFlags.Public | BindingFlags.Instance, new MemberFilter(PropertyTypeFilter), typeof(ObjectSelection));

			// Next find proxy attributes, register CMO with native for those that disco found
			RegisterProxies(info, typeof(SelectionTypeAttribute));
			// Every proxy attribute found on those properties is passed to Register, including
			// attributes that another report type already declares.
			RegisterProxies(info, typeof(FilteredTypeAttribute));
		}

		/// <summary>
		/// Registers an array of proxies with native.
		/// </summary>
		/// <param name="members">Array of MemberInfo.</param>
		/// <param name="proxyAttributeType">AttributeType that is in the members array. Will probably
		/// all be a proxy attribute type..</param>
		private void RegisterProxies(MemberInfo[] members, Type proxyAttributeType)
		{
			foreach (MemberInfo item in members)
			{
				PropertyInfo pi = (PropertyInfo)item;
				object[] attrs = pi.GetCustomAttributes(proxyAttributeType, false);

				foreach (ProxyBaseAttribute attr in attrs)
					Generic.CmoType.Register(attr);
			}
		}

		/// <summary>
		/// Adds the assembly to the cache of assemblies for type resolution
		/// </summary>
		/// <param name="ass"></param>
		private void AddAssemblyToCache(Assembly ass)
		{
			AssemblyName name = ass.GetName();
			string assName = name.Name;

			// Check to see if we've got an assembly that might have the same
			// name but with a different version
			if (m_AssemblyCache.ContainsKey(assName))
			{
				Assembly cachedAssembly = (Assembly)m_AssemblyCache[assName];
				AssemblyName cachedName = cachedAssembly.GetName();

				if (name.Version.CompareTo(cachedName.Version) > 0)
					m_AssemblyCache[assName] = ass;
			}
			else
				m_AssemblyCache[assName] = ass;
		}

		/// <summary>
		/// Returns true if the supplied MemberInfo is a PropertyInfo and the 
		/// property type is either the type or a subclass of the type.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context">A Type, the target type.</param>
		/// <returns></returns>
		static private bool PropertyTypeFilter(MemberInfo info, object context)
		{
			Type targetType = (Type)context;
			PropertyInfo pi = (PropertyInfo)info;

			if ((pi.PropertyType == targetType) || pi.PropertyType.IsSubclassOf(targetType))
				if (pi.CanRead && pi.CanWrite)
					return true;

			return false;
		}
		#endregion
		#region Librarian Initialisation
		/// <summary>
		/// A runtime means of initialising the librarian as a means
		/// of bombing out if the scan fails for some wild reason (like
		/// file permissions).
		/// </summary>
		public static void Initialise()
		{
		}
		#endregion
		#region AssemblyResolver support
		/// <summary>
		/// Returns a cached assembly
		/// </summary>
		/// <param name="assName">Name of assembly to locate</param>
		/// <returns>The cached assembly instance or null</returns>
		public static Assembly GetAssembly(AssemblyName assName)
		{
			return GetAssembly(assName.Name);
		}

		/// <summary>
		/// Returns a cached assembly
		/// </summary>
		/// <param name="assName">Name of assembly to locate</param>
		/// <returns>The cached assembly instance or null</returns>
		public static Assembly GetAssembly(string assName)
		{
			Assembly result = null;

			Monitor.Enter(Instance.m_Lock);
			try
			{
				if (Instance.m_AssemblyCache.ContainsKey(assName))
					result = (Assembly)Instance.m_AssemblyCache[assName];
			}

			finally
			{
				Monitor.Exit(Instance.m_Lock);
			}

			return result;
		}

		#endregion
		#region Public methods & properties
		/// <summary>
		/// Returns a collection of the available reports.
		/// </summary>
		/// <returns>Array of Type objects</returns>
		public Type[] Types { get { return (Type[])m_Types.ToArray(typeof(Type)); } }
		#endregion

	}
}
