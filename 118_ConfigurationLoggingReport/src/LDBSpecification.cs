using System;
using System.Runtime.Serialization;
using System.IO;
using System.Diagnostics;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;
using System.Data.OleDb;
using System.Text;
using Obrotro.CMI.ReportCentre.Interface;


namespace ConfigurationLoggingReport
{
	/// <summary>
	/// A specification is like an instance of an object in that it has static data
	/// </summary>
	/// <remarks>If you want to enumerate the LDB definitions, see the LDBConnectionCache class.
	/// </remarks>
	[Serializable()]
	public class LDBSpecification : IComparable
	{
		/// <summary>
		/// Static interlock, initialisation, events.
		/// </summary>
		private static CreatedEventHandler c_CreatedHandler = null;

		/// <summary>
		/// interlock for serialise access.
		/// </summary>
		private static object c_Lock = new object();		

		/// <summary>
		/// SpecificationFullPath and Location both append this, and GetSpecifications searches for
		/// "*" plus this. All three must agree.
		/// </summary>
		static private readonly string DotFileExtension = ".spec";

		private string m_Name;
		private LDBDatabaseConnection m_LDB;
		
		/// <summary>
		/// Zero ticks means no write has happened. LoadSpecFromFile replaces it with the file's
		/// write time.
		/// </summary>
		private DateTime m_LastModified = new DateTime(0L);
		/// <summary>
		/// best to use factory methods, but having the method allows serialise.
		/// </summary>
		public LDBSpecification()
		{}

		/// <summary>
		/// Runs once per process. A failure to create the folder is only traced. SaveToFile tries
		/// again before writing, and GetSpecifications treats a missing folder as empty.
		/// </summary>
		static LDBSpecification()
		{ //cache to this location
			if (!Directory.Exists(SpecificationsRoot()))
			{
				try
				{
					Directory.CreateDirectory(SpecificationsRoot());
				}
				catch (Exception ex)
				{
					string _message = ConfigurationLogging.ProgramResources.GetString("ErrorUnexpectedError") + "\n" + ex.Message;
					Trace.WriteLine("Exception in LogDBConnection.GetSchemaInfo() Source='" + ex.Source + "', Message = '" + ex.Message + "'");
				}
			}
		}

        ///<summary>
        /// The name of the database connection
        ///</summary>
        public string Name 
        {
            get 
            {
                return m_Name;
            }
            set 
            {
                m_Name = value;
            }
        }

		///<summary>
		/// The database connection to be used
		///</summary>
		public LDBDatabaseConnection LDB 
		{
			get { return m_LDB; }
			set { m_LDB = value; }
		}
	
		/// <summary>
		/// The time at which this specification was last modified. Returns DateTime(0L) if no writes have been completed. 
		/// </summary>
		public DateTime LastModified
		{
			get {return m_LastModified;}
		}
		
		/// <summary>
		/// Return the Name property.
		/// </summary>
		/// <returns>A string containing the name of the specification</returns>
		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Save this LDBSpecification to a file.
		/// </summary>
		/// <remarks>
		/// the spec is stored in a .spec file in the specification directory.
		/// A stream of the object is then created using the LDBSpecification.Serialize and stored in the file.
		/// Any exceptions are caught and traced; false is returned in that case.
		/// </remarks>
		public bool SaveToFile() 
		{
				
			try 
			{				
				//ensure the tree is present
				if (!Directory.Exists(SpecificationDirectory))
				{
					Directory.CreateDirectory(SpecificationDirectory);
				}

				// Set before writing so that the serialised stream carries it. It stays changed
				// even when the write then fails.
				m_LastModified = DateTime.Now;
				// This must be read before FileMode.Create creates the file, otherwise it would
				// always be false.
				bool newConnectionWritten = !File.Exists(SpecificationFullPath);
				// write the connection to disk.
				using (FileStream f = new FileStream(SpecificationFullPath, FileMode.Create, FileAccess.Write, FileShare.None)) 
				{
					Serialize(f, this);
				}        

                // The handler runs under c_Lock. An exception from a handler lands in the catch
                // below, so false is returned even though the file was written.
                if (c_CreatedHandler != null)
                {
                    lock (c_Lock)
                    {
                        if (c_CreatedHandler != null)
                        {
                            c_CreatedHandler(this, newConnectionWritten);
                        }
                    }
                }

                return true;
			}
			catch (Exception ex)
			{
                
				string _message = ConfigurationLogging.ProgramResources.GetString("ErrorUnexpectedError") + "\n" + ex.Message;
				Trace.WriteLine("Exception in LogDBConnection.GetSchemaInfo() Source='" + 
					ex.Source + "', Message = '" + ex.Message + "'");
                return false;

			}	

		}

		/// <summary>
		/// File.Delete does not throw for a missing file, so a missing file also returns true.
		/// </summary>
		public bool DeleteFile() {
			string fullName = SpecificationFullPath;
			try{
				File.Delete(fullName);
                return true;
			}
			catch (Exception ex){
				string _message = ConfigurationLogging.ProgramResources.GetString("ErrorUnexpectedError") + "\n" + ex.Message;
				Trace.WriteLine("Exception in LogDBConnection.GetSchemaInfo() Source='" + 
					ex.Source + "', Message = '" + ex.Message + "'");
                return false;
			}
		}

		private string SpecificationDirectory {
			get { return LDBSpecification.SpecificationsRoot(); }
		}

		private string SpecificationFullPath {
			// For Name "Prod" this gives the folder from SpecificationsRoot plus "Prod.spec".
			get { return Path.Combine(SpecificationDirectory, Name+DotFileExtension); }
		}

		private static string c_InvalidFilenameCharactersString;
		/// <summary>
		/// Built once and cached. Control characters are left out so the message stays printable,
		/// and each character is preceded by a space.
		/// </summary>
		private static string InvalidFilenameCharactersString {
			get {
				if (c_InvalidFilenameCharactersString == null) 
				{
					StringBuilder _buffer = new StringBuilder();
					foreach (char c in InvalidFilenameCharacters) 
					{
						if (!Char.IsControl(c)) 
						{
							_buffer.Append(' ').Append(c);
						}
					}
					c_InvalidFilenameCharactersString = _buffer.ToString();
				}
				return c_InvalidFilenameCharactersString;
			}
		}

        private static char[]  c_InvalidFilenameCharacters;
		private static char[] InvalidFilenameCharacters {
			get {
				if(c_InvalidFilenameCharacters == null) 
				{
					// These join the framework's invalid path characters. The same array is used
					// by ValidateName and IsValidName.
					char[] _invalidPathChars = { Path.PathSeparator, Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, Path.VolumeSeparatorChar, '*', '?', '!' };
					ArrayList _invalidChars = new System.Collections.ArrayList(_invalidPathChars);
					_invalidChars.AddRange(Path.InvalidPathChars);
					c_InvalidFilenameCharacters = (char[]) _invalidChars.ToArray(typeof(char));
				}
				return c_InvalidFilenameCharacters;
			}
		}

		/// <summary>
		/// Validates the name of the LDB and returns a discriptive error message if the name is invalid.
		/// </summary>
		/// <returns>If the name is valid, null is returned. If name is invalid, a string containing the problem is returned.</returns>
		public string ValidateName() 
		{
			// Empty is tested first. A null Name throws NullReferenceException here.
			if (Name.Length == 0) {
				string _error = ConfigurationLogging.ProgramResources.GetString("$EmptyName");
				return _error; 
			}
            if (Name.IndexOfAny(InvalidFilenameCharacters) >= 0)
            {
                string _error = String.Format(ConfigurationLogging.ProgramResources.GetString("$InvalidCharacter"), InvalidFilenameCharactersString);
                return _error; 
            }
			String _fileName;
			// Path.Combine can throw on characters outside the list above. That case is reported
			// with the same invalid-character message.
			try {
				_fileName = SpecificationFullPath;
			}
			catch (Exception)
			{
				string _error = String.Format(ConfigurationLogging.ProgramResources.GetString("$InvalidCharacter"), InvalidFilenameCharactersString);
				return _error; 
			}
			// The limit applies to the full path, folder and extension included, so the longest
			// allowed name depends on the profile path. With a 60-character folder, the name can
			// be at most 193 characters (258 - 60 - 5).
			if (_fileName.Length > 258) {  
				string _error = ConfigurationLogging.ProgramResources.GetString("$NameTooLong");
				return _error;
			}
			// Any existing file fails the check, so this only accepts names that are not saved
			// yet.
			if (File.Exists(_fileName)) {
				string _error = ConfigurationLogging.ProgramResources.GetString("$DuplicateName");
				return _error; 
			}
			return null;
		}

		/// <summary>
		/// Methods to support the sorting of lists of LDBSpecifications based on name.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>1 if obj is not a LDBSpecification</returns>
		public int CompareTo(object obj) 
		{
			// Null names sort before non-null ones. A non-specification argument makes this
			// instance compare as greater. Non-null names use culture-sensitive string comparison.
			LDBSpecification _other = obj as LDBSpecification;
			if (_other != null) {
				if(Name != null) {
					if(_other.Name != null) {		
						return Name.CompareTo(_other.Name);		
					} 
					else 
					{
						return 1;
					}
				} 
				else 
				{
					if(_other.Name != null) {
						return -1;
					} 
					else 
					{
						return 0;
					}
				}
			} 
			else 
			{
				return 1;
			}
		}

		/// <summary>
		/// Determines if the string given as a parameter is compliant with the Windows file system naming restrictions.
		/// </summary>
		/// <param name="candidate">The LDBSpecification name to validate.</param>
		/// <returns>False if the name is not a valid file name.</returns>
		public static bool IsValidName(string candidate) 
		{
			// Unlike ValidateName, this also rejects a leading '.'. It does not check length or
			// whether the file exists, and it needs no instance.
			if (candidate == null || candidate.Equals("")) 
			{ 
				return false; 
			}
			if (candidate.IndexOfAny(LDBSpecification.InvalidFilenameCharacters) >= 0) 
			{  
				return false; 
			}
			if (candidate.StartsWith(".")) 
			{  
				return false; 
			}
			if (!Path.GetFileName(candidate).Equals(candidate)) 
			{  
				return false; 
			}
			return true;
		}

		/// <summary>
		/// Copy contructor for spec objects.
		/// </summary>
		/// <returns>a new spec object that has been deep copied and serialised so 
		/// will have new object ids for its members</returns>
		public static LDBSpecification Copy(LDBSpecification src) 
		{
			// The round trip gives new instances for the specification and its connection. Because
			// the connection is serialised, the OnSerialise event fires, and the cache picks up
			// the copy under its name.
			MemoryStream _memStream = new MemoryStream();
			Serialize(_memStream, src);
			_memStream.Position = 0;
			return Deserialize(_memStream);
		}

		/// <summary>
		/// The directory that holds the specification files.
		/// </summary>
		/// <returns></returns>
		private static string SpecificationsRoot()
		{			
			// root2 starts and ends with a separator. Location relies on the trailing one to
			// append the file name directly.
			string root1 = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			String root2 = "\\Obrotro\\ReportCenter\\LDBSettings\\";
			return root1 + root2;
		}

		/// <summary>
		/// Load a specification from local disk. 
		/// </summary>
		/// <param name="specName">The name of the specification to load</param>
		/// <returns>A LDBSpecification instance that has been deserialised from a file</returns>
		public static LDBSpecification Load(string specName) 
		{
			// specName is concatenated into the path without validation.
			return LoadSpecFromFile(Location(specName));
		}

		/// <summary>
		/// Used to load a LDBSpecification from a file path.
		/// </summary>
		/// <param name="fileName">The file from which the new LDBSpecification should be created</param>
		/// <returns>A LDBSpecification instance that has been deserialised from a file</returns>
		public static LDBSpecification LoadSpecFromFile(string fileName) 
		{
			Trace.WriteLine("LoadSpecFromFile: "+fileName);
			LDBSpecification _spec = null;
			// read the connection from disk.
			try 
			{
				// FileShare.Read lets other readers in. A SaveToFile on the same file while this
				// is open fails, because it asks for FileShare.None.
				using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read)) 
				{
					_spec = Deserialize(fileStream);
				}
				if (_spec.m_LastModified.Ticks == 0L)  // no timestamp from the file - old format so use the file write time
				{    
					_spec.m_LastModified = File.GetLastWriteTime (fileName);
				}
			}
			catch (IOException _e) 
			{
				throw new SpecificationLoadException(fileName, _e);
			}
			return _spec;
		}


		/// <summary>
		/// Check existence of a file 
		/// </summary>
		/// <param name="specName"></param>
		/// <returns></returns>
		public static bool Exists(string specName) 
		{
			return File.Exists(Location(specName));
		}

		private static string Location(string specName) 
		{
			return SpecificationsRoot() + specName + DotFileExtension;
		}
      
		/// <summary>
		/// Enumerate the specifications installed.
		/// </summary>
		/// <returns></returns>
		public static LDBSpecification[] GetSpecifications() 
		{
			ArrayList _specs = new ArrayList();
			try 
			{
				Trace.WriteLine("GETTING LDB SPECS");
				string _rootDir = SpecificationsRoot();
				// Only the top folder is searched. A file that fails to load is traced and
				// skipped, so one bad file does not hide the others.
				string[] files = Directory.GetFiles(_rootDir, "*" + DotFileExtension);
				foreach (string file in files) 
				{
					try 
					{
						LDBSpecification _spec = LoadSpecFromFile(file);
						_specs.Add(_spec);
					} 
					catch (Exception _e) 
					{
						Trace.WriteLine("EnumerateSpecifications:failed to load: " + file);
						Trace.WriteLine("Exception raised: " + _e.Message);
					}
				}
			} 
			catch (DirectoryNotFoundException) 
			{
				// doesn't exist, so no specification either
			}
			return (LDBSpecification[]) _specs.ToArray(typeof(LDBSpecification)); 
		}

		/// <summary>
		/// fires an event indicating a new or changed spec has been written
		/// </summary>
		public static event CreatedEventHandler Created 
		{
			add 
			{
				//ensure event firing is thread safe
				lock (c_Lock) 
				{		
					c_CreatedHandler += value;
				}			
			}
			remove {
				//ensure event firing is thread safe
				lock (c_Lock) 
				{		
					c_CreatedHandler -= value;
				}			
			}
		}

		/// <summary>
		/// Member used to create a binary serialisation stream from the spec instance.
		/// </summary>
		public static void Serialize(Stream o, LDBSpecification spec)
		{
			// Serialise the class
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter =
				new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            // The stream holds four objects in this order, and Deserialize reads them back in the
            // same order. The first object already carries the name, connection and timestamp as
            // fields, and the next three overwrite them on load. The connection is serialised
            // twice, so OnSerialise fires twice per save.
            formatter.Serialize(o, spec);
            formatter.Serialize(o, spec.Name);
            formatter.Serialize(o, spec.LDB);
			formatter.Serialize(o, spec.LastModified);
		}

		/// <summary>
		/// Member used to create a spec object from the binary serialised object passed.
		/// </summary>
        internal static LDBSpecification Deserialize(Stream i)
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            // The binder limits which types the stream may create.
            formatter.Binder = new AssemblyResolutionBinder();
            Object retValue = formatter.Deserialize(i);
            if (retValue != null)
            {
                LDBSpecification spec = (LDBSpecification)retValue;
                spec.m_Name = (string)formatter.Deserialize(i);
                spec.m_LDB = (LDBDatabaseConnection)formatter.Deserialize(i);
                spec.m_LastModified = (DateTime)formatter.Deserialize(i);
                // This is the same instance as spec, with the three separately stored values
                // applied.
                return (LDBSpecification)retValue;
            }
            return null;
        }

        /// <summary>
        /// Binder class that helps the deserializing of versioned spec objects
        /// </summary>
        internal sealed class AssemblyResolutionBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// A new binder is made for every Deserialize call, so this cache lasts for one stream.
            /// It maps an assembly name to a SortedList keyed by Version.
            /// </summary>
            private Hashtable m_AssemblyCache = new Hashtable();

            /// <summary>
            /// Permitted compares Type objects, so only these types as loaded in this process pass.
            /// A same-named type from another loaded assembly is rejected.
            /// </summary>
            private static readonly Type[] c_PermittedTypes = { typeof(LDBSpecification), typeof(LDBDatabaseConnection), typeof(string), typeof(DateTime) };

            public AssemblyResolutionBinder()
            {
            }

            /// <summary>
            /// true if the type name is one of the types that make up a specification stream
            /// </summary>
            private static bool IsPermittedTypeName(string typeName)
            {
                foreach (Type t in c_PermittedTypes)
                {
                    if (t.FullName == typeName)
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// returns the type if it is one of the types that make up a specification stream
            /// </summary>
            private static Type Permitted(Type type)
            {
                if (type == null || Array.IndexOf(c_PermittedTypes, type) >= 0)
                {
                    return type;
                }
                throw new SerializationException("Unexpected type in specification stream: " + type.AssemblyQualifiedName);
            }

            /// <summary>
            /// Looks up in AppDomain.CurrentDomain.GetAssemblies()
            /// if the assembly name and version in assemblyName are found.
            /// If true, then in the found assembly the type is looked up
            /// otherwise a version later than the one used during serialisation is searched
            /// If even this is not found, the type is resolved from its assembly qualified name
            /// if that fails too, then return null, which deserialises to null.
            /// Only the types that make up a specification are bound.
            /// </summary>
            /// <param name="assemblyName"></param>
            /// <param name="typeName"></param>
            /// <returns></returns>
            public override Type BindToType(string assemblyName, string typeName)
            {

                Trace.WriteLine("BindToType: assemblyName=" + assemblyName + " typeName =" + typeName);
                // Checked before any assembly lookup, so an unlisted type name is refused without
                // loading anything.
                if (!IsPermittedTypeName(typeName))
                {
                    throw new SerializationException("Unexpected type in specification stream: " + typeName);
                }
                Type typeToDeserialize = null;
                Assembly requestedassembly = null;
                // The second comma field must be the version, for example "Version=a.b.c.d". The
                // text after '=' is parsed. A name without that field throws
                // IndexOutOfRangeException.
                string[] spl = assemblyName.Split(',');
                string name = spl[0];
                Version ver = new Version(spl[1].Substring(spl[1].IndexOf('=') + 1));

                requestedassembly = GetFromCache(name, ver);
                if (requestedassembly != null)
                {
                    return Permitted(requestedassembly.GetType(typeName));
                }

                // Every loaded assembly with this name and a version at least as new is cached. An
                // exact version returns at once, and newer ones are left for the lookup below.
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (assembly.GetName().Name == name)
                    {
                        int assver = assembly.GetName().Version.CompareTo(ver);
                        if (assver >= 0)
                        {
                            AddToCache(assembly);
                            if (assver == 0)
                            {
                                return Permitted(assembly.GetType(typeName));
                            }
                        }
                    }
                }

                // SortedList orders versions ascending, so this picks the oldest loaded version
                // that is not older than the requested one.
                requestedassembly = GetSuitableVersionFromCache(name, ver);
                if (requestedassembly != null)
                {
                    Trace.WriteLine("found a later version");
                    return Permitted(requestedassembly.GetType(typeName));
                }

                // Last resort. Type.GetType may load the assembly from disk, and the result still
                // goes through Permitted.
                typeToDeserialize = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
                if (typeToDeserialize == null)
                {
                    Trace.WriteLine(
                    "ReportSpecification:BindToType: typeToDeserialize == null :" + assemblyName + ":" + typeName);
                }
                else
                {
                    Trace.WriteLine(
                    "ReportSpecification:BindToType: typeToDeserialize == null :" + assemblyName + ":" + typeName + " " + typeToDeserialize.FullName + " " + typeToDeserialize.AssemblyQualifiedName);
                }
                return Permitted(typeToDeserialize);
            }

            /// <summary>
            /// add an assembly to a local cache. If there is already an assembly with the same version then it is not added 
            /// </summary>
            /// <param name="a"></param>
            private void AddToCache(Assembly a)
            {
                string name = a.GetName().Name;
                Version ver = a.GetName().Version;
                SortedList sl = (SortedList)m_AssemblyCache[name];
                if (sl == null)
                {
                    sl = new SortedList();
                    m_AssemblyCache[name] = sl;
                }

                // The first assembly seen for a version is kept.
                if (!sl.ContainsKey(ver))
                {
                    sl[ver] = a;
                }
            }

            /// <summary>
            /// look for an exact match to the name and version in the cache
            /// </summary>
            /// <param name="name"></param>
            /// <param name="ver"></param>
            /// <returns></returns>
            private Assembly GetFromCache(string name, Version ver)
            {
                SortedList vertable = m_AssemblyCache[name] as SortedList;
                if (vertable != null)
                {
                    return vertable[ver] as Assembly;
                }
                return null;
            }

            /// <summary>
            /// look for a version equal to or newer than the supplied name and version.
            /// </summary>
            /// <param name="name"></param>
            /// <param name="ver"></param>
            /// <returns></returns>
            private Assembly GetSuitableVersionFromCache(string name, Version ver)
            {
                SortedList vertable = m_AssemblyCache[name] as SortedList;
                if (vertable != null)
                {
                    foreach (Assembly ass in vertable.GetValueList())
                    {
                        if (ass.GetName().Version.CompareTo(ver) >= 0)
                        {
                            return ass;
                        }
                    }
                }
                return null;
            }
        }
		/// <summary>
		/// Type of handlers for newly written specs events
		/// </summary>
		public delegate void CreatedEventHandler(LDBSpecification specification, bool bNewSpec);
	}
}
