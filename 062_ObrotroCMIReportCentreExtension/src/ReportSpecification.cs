/*
 * Represents a saved report specification and stores it as one .spec file per specification, in a
 * directory named after the report type's class. A file holds four consecutive binary-formatted
 * objects: the specification, then its report type, format and disseminators, which are
 * non-serialized fields written separately. Deserialize reads them back in that order. The first
 * object is bound by a helper binder. The other three use an AssemblyResolutionBinder built from
 * the assembly name recorded when the report type was set, so they can bind to an equal or higher
 * loaded version. Static helpers validate names, list and load stored specifications, and raise
 * Created after each successful save.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Collections; 
using System.Reflection; 
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Ironring.Management.MMC;
using Serialisation = Ironring.Management.MMC.Serialisation;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Configuration;
using Obrotro.CMI.ReportCentre.Dissemination;
using Exception = System.Exception;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.ReportCentreExtension
{
    /// <summary>
    /// A specification of how a report should be generated.
    /// </summary>
    [Serializable]
    public class ReportSpecification : IComparable, ISerializable, IDeserializationCallback
    {                         
        /// <summary>
        /// The event handler for new specifications being created.
        /// </summary>
        /// <param name="specification">Specification being created</param>
        /// <param name="bNewSpec">Indication that this is a new specification</param>
        public delegate void CreatedEventHandler (ReportSpecification specification, bool bNewSpec);

        /// <summary>
        /// The event handler that gets notified when a specification is
        /// created or replaced.
        /// </summary>
        private static CreatedEventHandler c_CreatedHandler = null;
        /// <summary>
        /// Guards both subscription changes and the invocation in SaveToFile, so a handler is not
        /// added or removed while the event is being raised.
        /// </summary>
        private static object c_Lock = new Object ();

        /// <summary>
        /// Make sure that the specifications root directory exists.
        /// </summary>
        static ReportSpecification ()
        {
            // Runs once before the type is first used; a failure to create the root is shown in a
            // message box and not rethrown, so type initialisation still completes.
            if (! Directory.Exists (SpecificationsRoot ()))
            {
                try
                {
                    Directory.CreateDirectory (SpecificationsRoot ());
                }
                catch (Exception e)
                {
                    CtxMessageBox.Show (
                        LocalisedString.Load (
                            "ReportCentre_Global_",
                            "$DirCreationFailureMessage", SpecificationsRoot ()),
                        LocalisedString.Load ("ReportCentre_Global_",
                                              "$MessageDialogCaption"),
                        CtxButton.OK,
                        CtxButton.OK,
                        MessageBoxIcon.Error,
                        e.Message,
                        true, null);
                }
            }
        }

        /// <summary>
        ///  Notification of new specifications being created.
        /// </summary>
        public static event CreatedEventHandler Created
        {
            add
            {
                lock (c_Lock)
                {
                    // Combining under the lock keeps concurrent add and remove calls from losing a
                    // subscriber.
                    c_CreatedHandler += value;
                }
            }

            remove
            {
                lock (c_Lock)
                {
                    c_CreatedHandler -= value;
                }
            }
        }

        /// <summary>
        /// The name of the assembly containing the report type.
        /// </summary>
        private AssemblyName m_Assembly;

        /// <summary>
        /// Binds the serialized report type to a suitable version
        /// of its assembly.
        /// </summary>
        internal sealed class AssemblyResolutionBinder : SerializationBinder
        {
            /// <summary>
            /// The name of the assembly to which we should bind.
            /// </summary>
            private AssemblyName m_Assembly;

            /// <summary>
            /// Each bound type's assembly is cached in memory for the
            /// duration of the deserialization. This cache contains
            /// one or more versions of a named assembly ordered by their
            /// version number.
            /// </summary>
            private Hashtable m_AssemblyCache = new Hashtable();

            /// <summary>
            /// Standard constructor.
            /// </summary>
            /// <param name="assName">The name of the assembly in which
            /// we are trying to resolve a particular type.</param>
            public AssemblyResolutionBinder(AssemblyName assName)
            {
                // This is the name recorded by SetReportType; BindToType compares incoming simple
                // names against it to decide whether to ask the librarian first.
                m_Assembly = assName;
            }

            /// <summary>
            /// Bind the type described in the serialized form.
            /// </summary>
            /// <param name="assemblyName">The name of the assembly to bind.
            /// </param>
            /// <param name="typeName">The fully qualified name of the 
            /// type to bind.</param>
            /// <returns></returns>
            public override Type BindToType(string assemblyName, 
                string typeName)
            {
                // Sources are tried in order: the librarian for the recorded assembly, an exact
                // cached version, an exact match among loaded assemblies, the lowest cached
                // version at or above the request, and finally Type.GetType on the full name.
                Type typeToDeserialize = null;
                Assembly ass = null; 

                char[] splitChars = { ',' };
                string[] strs = assemblyName.Split (splitChars, 3);
                string name = strs[0];
                Version ver = new Version (strs[1].Substring(
                            strs[1].IndexOf ('=') + 1)
                        );

                // First try to load from lib.
                if (name == m_Assembly.Name)
                {
                    // For the recorded report type's assembly the librarian is asked first; if it
                    // returns null, the search continues with the other sources.
                    ass = CMOTypes.ReportType.
                        Librarian.GetAssembly(m_Assembly);
                    if (ass != null)
                    {
                        return ass.GetType(typeName);
                    }
                }

                // Next, try the cache
                ass = GetFromCache (name, ver);
                // Only an exact version hit counts at this stage.
                if (ass != null)
                {
                    return ass.GetType (typeName);
                }

                // Next, look for an exact match and cache it.
                foreach (Assembly inmem in AppDomain.CurrentDomain.GetAssemblies ())
                {
                    // Every loaded assembly with this simple name and a version at or above the
                    // request is cached, not just exact matches, so the higher-version lookup
                    // below can find it; the loop returns only on an exact version.
                    if (inmem.GetName().Name == name)
                    {
                        int res = inmem.GetName().Version.CompareTo (ver);
                        if (res >= 0)
                        {
                            // We add to the cache here in case the 
                            // assembly changes after the deserialize.
                            AddToCache (inmem);
                            if (res == 0)
                            {
                                // We have an exact match, just deserialize 
                                return inmem.GetType (typeName);
                            }
                        }
                    }
                }

                // Next, look for a suitable higher version and cache it.
                ass = GetSuitableVersionFromCache (name, ver);
                // The cache holds versions in ascending order, so this yields the lowest
                // acceptable one. For example, a request for 1.0 with 1.2 and 2.0 cached binds to
                // 1.2.
                if (ass != null)
                {
                    return ass.GetType (typeName);
                }

                // Last resort: the runtime resolves the fully qualified type name; a null result
                // is traced and returned as is.
                typeToDeserialize = Type.GetType (
                    string.Format ("{0}, {1}", typeName, assemblyName)
                );
                if (typeToDeserialize==null) 
                {
                    Trace.WriteLine ("ReportSpecification:BindToType: typeToDeserialize == null :"+assemblyName+":"+typeName);
                }
                else
                {
                    Trace.WriteLine ("ReportSpecification:BindToType: typeToDeserialize == null :"+assemblyName+":"+typeName+" "+typeToDeserialize.FullName+" "+typeToDeserialize.AssemblyQualifiedName);
                }

                return typeToDeserialize;
            }

            /// <summary>
            /// Put the given assembly in the assembly cache.
            /// </summary>
            /// <param name="a">The assembly to cache.</param>
            private void AddToCache(Assembly a)
            {
                // Each simple name maps to a SortedList from version to assembly, which keeps the
                // versions in ascending order.
                string name = a.GetName().Name;
                Version ver = a.GetName().Version;
                SortedList versions = (SortedList)m_AssemblyCache[name];
                if (versions == null)
                {
                    versions = new SortedList();
                    m_AssemblyCache[name] = versions;
                }
                // The first assembly cached for a version is kept; a later one with the same
                // version is ignored.
                if (!versions.ContainsKey (ver))
                {
                    versions[ver] = a;
                }
            }

            /// <summary>
            /// Attempt to get an assembly from the cache.
            /// </summary>
            /// <param name="name">The assembly name.</param>
            /// <param name="ver">The assembly version number.</param>
            /// <returns>An assembly matching the name and version, or
            /// null if no such assembly is in the cache.</returns>
            private Assembly GetFromCache(string name, Version ver)
            {
                Assembly result;
                SortedList versions = (SortedList)m_AssemblyCache[name];
                if (versions != null)
                {
                    // The SortedList indexer yields null for a missing key, so a version that is
                    // not cached returns null.
                    result = (Assembly)versions[ver];
                }
                else
                {
                    result = null;
                }
                return result;
            }

            /// <summary>
            /// Attempt to get a higher version assembly from the cache.
            /// </summary>
            /// <param name="name">The assembly name.</param>
            /// <param name="ver">The assembly version number.</param>
            /// <returns>The lowest version of the assembly from cache whose
            /// version number matches or is higher than the request, or
            /// null if none can be found.</returns>
            private Assembly GetSuitableVersionFromCache(string name,
                Version ver)
            {
                Assembly result = null;
                SortedList versions = (SortedList)m_AssemblyCache[name];
                if (versions != null)
                {
                    // GetValueList follows ascending key order, so the first match is the lowest
                    // version not below the request.
                    foreach (Assembly a in versions.GetValueList ())
                    {
                        int res = a.GetName().Version.CompareTo (ver);
                        if (res >= 0)
                        {
                            result = a;
                            break;
                        }
                    }
                }
                return result;
            }
        }   // AssemblyResolutionBinder
       
        /// <summary>
        /// Minimal constructor to allow de-serialization.
        /// </summary>
        public ReportSpecification()
        {
        }
        
        #region Serialization
        ///////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Called to obtain data from this object.
        /// </summary>
        /// <param name="info">Private data holding information about
        /// serialized object.</param>
        /// <param name="context">Private data holding information about
        /// serialized object.</param>
        public void GetObjectData(SerializationInfo info,
                StreamingContext context)
        {
            // The helper writes this object's serializable fields; report type, format and
            // disseminators are non-serialized and are written by Serialize as separate objects.
            Serialisation.SerialisationHelper.GetObjectData(this, info, context);
        }

        /// <summary>
        /// Restore the object's data once the whole object graph has
        /// been deserialized.
        /// </summary>
        /// <param name="sender">Not used.</param>
        public void OnDeserialization (object sender)
        {
            // Fields are populated only here, once the whole graph exists, from the info kept by
            // the deserialization constructor; the info reference is then dropped.
            Serialisation.DeserialisationHelper.SetObjectData (this, m_serializationInfo, m_streamingContext);
            m_serializationInfo = null;
        }

        /// <summary>
        /// Constructor used during deserialization.
        /// </summary>
        protected ReportSpecification (SerializationInfo info, StreamingContext context)
        {
            // Only captures the data; populating the fields is deferred to OnDeserialization.
            m_serializationInfo = info;
            m_streamingContext = context;
        }
        #endregion

        [NonSerialized] private SerializationInfo m_serializationInfo;
        /// <summary>
        /// Specifies current streaming context.
        /// </summary>
        [NonSerialized] private StreamingContext m_streamingContext;

        #region SerialisationCallback

        /// <summary>
        /// Deserialize this report specification.
        /// </summary>
        /// <param name="i">The source data.</param>
        /// <returns>The object or null.</returns>
        internal static ReportSpecification Deserialize (Stream i)
        {
            BinaryFormatter bf = new BinaryFormatter ();

            // The first object is bound through the helper, which is given this assembly so that
            // it can check the versions of types defined here.
            Serialisation.DeserialisationHelper dh = new Serialisation.DeserialisationHelper ();
            bf.Binder = dh;

            //Have the deserialisation helper check the assembly
            //version of the deserialised types
            Assembly myAssembly = typeof (ReportSpecification).Assembly;
            dh.AddAssemblyMapping (myAssembly);

            object newobj = bf.Deserialize (i);

            if (newobj != null)
            {
                ReportSpecification spec = (ReportSpecification) newobj;
                // The remaining objects use a binder built from m_Assembly, which
                // OnDeserialization has restored by the time the first Deserialize call returns.
                bf.Binder = spec.GetBinder ();
                // Assigning through the property runs SetReportType, which resets Format to the
                // type's default; the next line then overwrites it with the stored format, so
                // these two steps must stay in this order.
                spec.ReportType = (IReportType) bf.Deserialize (i);
                spec.Format = (IReportFormat) bf.Deserialize (i);
                // Assigned to the field directly because Disseminators has no setter.
                spec.m_Disseminators =
                    (CollectionOfDisseminator) bf.Deserialize(i);
                return (ReportSpecification) newobj;
            }
            // Reached only when the stream's first object deserializes to null; the other three
            // objects are then not read.
            return null;
        }

        #endregion SerialisationCallback
        
        /// <summary>
        /// The last-modified date and time recorded for the file
        /// from which this specification was loaded. The value is
        /// only exposed for testing purposes only.
        /// </summary>
        private DateTime m_LastModified = new DateTime (0L);
        
        
        /// <summary>
        /// The name of the specification.
        /// </summary>
        private string m_Name;
        /// <summary>
        /// The description of the specification.
        /// </summary>
        private string m_Description;
        /// <summary>
        /// The report to be generated.
        /// </summary>
        [NonSerialized] private IReportType m_ReportType;
        /// <summary>
        /// The report type name, given role based display
        /// when we are required to un-serialize the object, we
        /// would like to know what the name of the report was
        /// when it was serialized. This was done because user interface
        /// roles interfere with the objects deserialisation. It's not nice
        /// but iprovides nice output which always matches the type of
        /// report.
        /// </summary>
        private string m_ReportTypeName;
        /// <summary>
        /// The format of the output report.
        /// Only valid if the report has some non-trivial formats.
        /// </summary>
        [NonSerialized] private IReportFormat m_Format;
        /// <summary>
        /// A flag indicating whether the generated report is to 
        /// be disseminated by email to any recipients.
        /// </summary>
        private bool m_Disseminate;
        /// <summary>
        /// The collection of dissemination targets.
        /// </summary>
        [NonSerialized] private CollectionOfDisseminator m_Disseminators =
            new CollectionOfDisseminator();

        /// <summary>
        /// The name of the specification.
        /// </summary>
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

        /// <summary>
        /// The description of the specification.
        /// </summary>
        public string Description
        {
            get
            {
                return m_Description;
            }
            set
            {
                m_Description = value;
            }
        }

        /// <summary>
        /// The report to be generated.
        /// </summary>
        public IReportType ReportType
        {
            get
            {
                return m_ReportType;
            }
            set
            {
                // Goes through SetReportType, so assigning a report type also replaces any
                // previously chosen format with that type's default.
                SetReportType (value);
            }
        }

        /// <summary>
        /// The report format to be used.
        /// </summary>
        public IReportFormat Format
        {
            get
            {
                return m_Format;
            }
            set
            {
                m_Format = value;
            }
        }

        /// <summary>
        /// Indicator whether to send output via email after generation.
        /// </summary>
        public bool Disseminate
        {
            get
            {
                return m_Disseminate;
            }
            set
            {
                m_Disseminate = value;
            }
        }

        /// <summary>
        /// The recipients of the email if <see cref="Disseminate"/>
        /// is true.
        /// </summary>
        public CollectionOfDisseminator Disseminators
        {
            get
            {
                return m_Disseminators;
            }
        }

        /// <summary>
        /// The name of the report type that was set in the specification
        /// object.
        /// This is used to restore the report type on deserialization.
        /// </summary>
        public string ReportTypeName
        {
            get
            {
                return m_ReportTypeName;
            }
        }

        /// <summary>
        /// The data type of the report type field m_ReportType.
        /// </summary>
        public string ReportTypeClassName
        {
            get
            {
                // Requires a report type to have been set; this class name also names the
                // directory the specification is stored in.
                return m_ReportType.GetType().Name;
            }
        }

        /// <summary>
        /// The last-modified date and time recorded for the file
        /// from which this specification was loaded. The value is
        /// only exposed for testing purposes only.
        /// </summary>
        public DateTime LastModified
        {
            get
            {
                return m_LastModified;
            }
        }

        /// <summary>
        /// Evidence that this instance represents the actual specification.
        /// </summary>
        /// <returns>The name of the specification.</returns>
        public override string ToString ()
        {
            return Name;
        }

        /// <summary>
        /// Set the associated report type, the default format,
        /// and the report type name.
        /// </summary>
        /// <param name="value">The report type class.</param>
        protected virtual void SetReportType (IReportType value)
        {
            // The value must not be null, because the default format, display name and assembly
            // name are all taken from it.
            m_ReportType = value;
            m_Format = m_ReportType.DefaultFormat;

            Type type = m_ReportType.GetType ();
            // The localised display name is captured now and serialized, so ReportTypeName is
            // available without rebinding the type.
            m_ReportTypeName =
                DescriptionAttribute.GetLocalisedName (type);

            // We Persist this so we can get the typename irrespective
            // of the role that we are playing on deserialisation
            m_Assembly = type.Assembly.GetName ();
        }

        /// <summary>
        /// The directory in which this specification should be
        /// stored.
        /// </summary>
        private string SpecificationDirectory
        {
            get
            {
                // Specifications are grouped by report type class, so a SalesReport specification
                // goes under the root's Specifications folder in a SalesReport subfolder.
                return Path.Combine (SpecificationsRoot (), ReportTypeClassName);
            }
        }

        /// <summary>
        /// The full path at which the serialized specification should be
        /// stored.
        /// </summary>
        private string SpecificationFullPath
        {
            get
            {
                // For example, a specification named Monthly is stored as Monthly.spec in that
                // directory.
                string filename = Name + DotFileExtension; 
                return Path.Combine (SpecificationDirectory, filename);
            }
        }

        /// <summary>
        /// Save the specification.
        /// </summary>
        /// <returns>A boolean flag indicating success or failure.</returns>
        public bool SaveToFile ()
        {
            // Records whether the file existed before this save; Created handlers receive it to
            // tell a new specification from a replaced one.
            bool bNewSpec;
            try
            {
                if (! Directory.Exists (SpecificationDirectory))
                {
                    Directory.CreateDirectory (SpecificationDirectory);
                }
                
                // Set before writing so that the save time goes into the file; Load falls back to
                // the file's write time only when the stored value is zero.
                m_LastModified = DateTime.Now;

                // Checked before the stream is opened, because FileMode.Create makes the file
                // exist and the check would then always report an existing specification.
                bNewSpec = ! File.Exists (SpecificationFullPath);
                using (FileStream fs =
                           new FileStream (SpecificationFullPath,
                               FileMode.Create,
                               FileAccess.Write,
                               FileShare.None))
                {
                    Serialize (fs, this);
                }

                // The unlocked test skips the lock when there are no subscribers; the second test
                // under the lock covers the last handler being removed in between.
                if (c_CreatedHandler != null)
                {
                    lock (c_Lock)
                    {
                        if (c_CreatedHandler != null)
                        {
                            c_CreatedHandler (this, bNewSpec);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including one thrown by a Created handler after the file was
                // written, is shown to the user and reported as false rather than rethrown.
                CtxMessageBox.Show (LocalisedString.Load 
                    ("ReportCentre_Error_",
                     "$Specification_SaveToFile",
                     e.Message),
                     LocalisedString.Load 
                         ("ReportCentre_Global_",
                         "$MessageDialogCaption"),
                         CtxButton.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Delete the file corresponding to this object, obviously.
        /// </summary>
        /// <returns>True if the file has been deleted or false otherwise.
        /// </returns>
        public bool DeleteFile()
        {
            string fileName = SpecificationFullPath;

            try
            {
                // File.Delete does not throw when the file is absent, so a missing file still
                // yields true.
                File.Delete (fileName);
                return true ;
            }
            catch (Exception e)
            {
                CtxMessageBox.Show (LocalisedString.Load 
                                       ("ReportCentre_Error_",
                                        "$Specification_Delete",
                                        e.Message),
                    LocalisedString.Load ("ReportCentre_Global_",
                                          "$MessageDialogCaption"),
                    CtxButton.OK,
                    MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// The set of characters that are invalid filename characters.
        /// </summary>
        private static string c_InvalidFilenameCharactersString;

        /// <summary>
        /// The set of characters that are invalid filename characters
        /// as an expression, with spaces between the characters.
        /// </summary>
        private static char [] c_InvalidFilenameCharacters;

        /// <summary>
        /// The CLR 1.1 maximum length of a spec path.
        /// </summary>
        private static int c_MaxSpecPathLen = 258;

        /// <summary>
        /// A textual explanation of the invalid filename surprises.
        /// </summary>
        private static string InvalidFilenameCharactersString
        {
            get
            {
                // Built once and reused. Control characters are skipped and each remaining
                // character is preceded by a space, so '*' and '?' become ' * ?'.
                if (c_InvalidFilenameCharactersString == null)
                {
                    StringBuilder  b = new StringBuilder ();
                    foreach (char ch in InvalidFilenameCharacters)
                    {
                        if (! char.IsControl (ch))
                        {
                            b.Append (' ').Append (ch);
                        }
                    }
                    c_InvalidFilenameCharactersString = b.ToString ();
                }
                return c_InvalidFilenameCharactersString;
            }
        }

        /// <summary>
        /// The set of invalid filename characters.
        /// </summary>
        private static char [] InvalidFilenameCharacters
        {
            get
            {
                // Combined once from the path separators, the volume separator, the wildcards '*'
                // and '?', and the platform's invalid path characters.
                if (c_InvalidFilenameCharacters == null)
                {
                    char [] invalids = 
                        {Path.PathSeparator, Path.DirectorySeparatorChar, 
                                        Path.AltDirectorySeparatorChar,
                                        Path.VolumeSeparatorChar, '*', '?'};
                    ArrayList tmp = new ArrayList (invalids);
                    tmp.AddRange (Path.InvalidPathChars);
                    c_InvalidFilenameCharacters = ( char [] ) 
                        tmp.ToArray (typeof (char));
                }
                return c_InvalidFilenameCharacters;
            }
        }
        
        /// <summary>
        /// Answer the proposition - does the candidate name represent
        /// a valid specification name ? if the answer is yes, then
        /// the answer is null. Otherwise the returned reply will explain
        /// otherwise.
        /// </summary>
        /// <returns>Null if the object name is valid, otherwise a
        /// string explaining why it is not.</returns>
        public string ValidateName ()
        {
            // Checks run in order: empty name, forbidden characters, path construction, total
            // length, then an existing file of the same name; the first failure's message is
            // returned.
            if (Name.Length == 0)
            {
                return LocalisedString.Load ("ReportCentre_Specification_",
                                             "$EmptyName");
            }
            // Separators are among the forbidden characters, so a name can never place its file
            // outside its report type directory.
            if (Name.IndexOfAny (InvalidFilenameCharacters) >= 0)
            {
                return LocalisedString.Load ("ReportCentre_Specification_",
                                             "$InvalidCharacter",  new object [] {InvalidFilenameCharactersString });
            }
            string fullpath;
            try
            {
                // Building the path can throw, for example when no report type is set; that case
                // is reported with the same invalid-character message.
                fullpath = this.SpecificationFullPath;
            }
            catch (Exception)
            {
                return LocalisedString.Load ("ReportCentre_Specification_",
                    "$InvalidCharacter", 
                    new object [] {InvalidFilenameCharactersString });
            }
            // The limit applies to the whole path, so the allowed name length depends on the
            // directory; MaxSpecNameLength computes that allowance.
            if (fullpath.Length > c_MaxSpecPathLen)
            {
                return LocalisedString.Load ("ReportCentre_Specification_",
                                             "$NameTooLong");
            }
            // Any existing file with this name makes the name invalid, including the file this
            // specification was itself loaded from.
            if (File.Exists (fullpath))
            {
                return LocalisedString.Load ("ReportCentre_Specification_",
                                             "$DuplicateName");
            }
            return null;
        }

        /// <summary>
        /// The maximum length that the specification name may be without
        /// the spec path length overflowing.
        /// </summary>
        internal int MaxSpecNameLength
        {
            get
            {
                // For example, a 100-character directory gives a body of 100 + 5 for '.spec' + 1
                // for the separator = 106, leaving 258 - 106 = 152 characters for the name.
                int dirlen = this.SpecificationDirectory.Length;

                int bodylen = dirlen + DotFileExtension.Length + 1;

                return c_MaxSpecPathLen - bodylen;
            }
        }

        /// <summary>
        /// Enable the collection to be sorted.
        /// </summary>
        /// <param name="obj">Await our pleasure...</param>
        /// <returns>Standard result of object comparision.</returns>
        public int CompareTo(object obj) 
        {
            // Null names sort before non-null ones, and anything that is not a
            // ReportSpecification, including null, sorts before this one.
            ReportSpecification other = (obj as ReportSpecification);
            if (other != null) 
            {
                if (Name != null) 
                {
                    // Uses the culture-sensitive string comparison of String.CompareTo.
                    if (other.Name != null)
                        return Name.CompareTo(other.Name);
                    else
                        return 1;
                } 
                else 
                {
                    if (other.Name != null)
                        return -1;
                    else
                        return 0;
                }
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Is this name acceptable to the underlying O/S ?
        /// </summary>
        /// <param name="candidate">The candidate to check.</param>
        /// <returns>True if it ok, false otherwise.</returns>
        public static bool IsValidName (string candidate)
        {
            // Unlike ValidateName, this checks only the string and never touches the file system:
            // null or empty, forbidden characters, a leading dot, and any directory part.
            if ((candidate == null) || candidate.Equals (""))
            {
                return false;
            }
            if (candidate.IndexOfAny (InvalidFilenameCharacters) >= 0)
            {
                return false;
            }
            if (candidate.StartsWith ("."))
            {
                return false;
            }
            // GetFileName drops any directory part, so a mismatch means the candidate contained
            // path structure.
            string delta = Path.GetFileName (candidate);
            if (! delta.Equals (candidate))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clone a specification to a new one.
        /// </summary>
        /// <param name="src">The original object.</param>
        /// <returns>The copy.</returns>
        public static ReportSpecification Copy (ReportSpecification src)
        {
            // DEEP copy a specification object via memory.
            MemoryStream ms = new MemoryStream ();
            // Writing all four objects and reading them back gives an independent specification
            // with its own report type, format and disseminators.
            ReportSpecification.Serialize(ms, src);
            // Rewound so that Deserialize starts at the first byte written.
            ms.Position = 0L;
            return ReportSpecification.Deserialize (ms);
        }

        /// <summary>
        /// Return the root directory of the stored specifications.
        /// </summary>
        /// <returns></returns>
        private static string SpecificationsRoot ()
        {
            // Every specification path starts here, so a storage root R gives R/Specifications.
            string  path = Settings.Instance.StorageRoot.SpecificationsRoot;
            path = Path.Combine (path, "Specifications");
            return path;
        }

        /// <summary>
        /// Load the specified specification.
        /// </summary>
        /// <param name="reportTypeName">The name of the report type. E.g.
        /// the class name of the report type for which the specification
        /// was created.</param>
        /// <param name="specName">The name of the specification.</param>
        /// <returns></returns>
        public static ReportSpecification Load (string reportTypeName, string specName)
        {
            // Resolves the same path that SaveToFile uses for a specification of this type and
            // name.
            return Load (Location (reportTypeName, specName));
        }

        /// <summary>
        /// Load a specification from the given file.
        /// </summary>
        /// <param name="fileName">The serialized form of a specification.
        /// </param>
        /// <returns>The de-serialized instance of the specification object.
        /// </returns>
        public static ReportSpecification Load (string fileName)
        {
            ReportSpecification spec = null;
            try
            {
                // Opened for shared reading, so concurrent readers do not block one another.
                using (FileStream fs = new FileStream (fileName,
                    FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    spec = ReportSpecification.Deserialize (fs);
                }
                // A tick count of zero means the file carried no save time, so the file system's
                // last-write time is used instead.
                if (spec.LastModified.Ticks == 0L)
                {
                    spec.m_LastModified = File.GetLastWriteTime(fileName);
                }
            }

            catch (IOException e)
            {
                // Only I/O failures are wrapped together with the file name; other exceptions
                // propagate unchanged.
                throw new SpecificationLoadException (fileName, e);
            }

            return spec;
        }

        /// <summary>
        /// The file extension used for the specification file.
        /// </summary>
        private static readonly string DotFileExtension = ".spec";

        /// <summary>
        /// Create a directory under jobs, in which temporary files
        /// should be created to be used for their purpose in the
        /// generation of the file.
        /// </summary>
        /// <returns>The full path of the newly created output
        /// directory.</returns>
        public static string CreateOutputDir ()
        {
            string dir;
            RNGCryptoServiceProvider randomness;
            byte [] randomBytes;

            // Yikes, Just in case the random generator is broken,
            // or generates two dirs the same, we must double check
            // for uniqueness.
            do
            {
                // Each pass draws 8 random bytes and formats them as an unsigned 64-bit value in
                // hexadecimal, so bytes giving 0x1F3A name the directory 1F3A under the jobs root.
                randomness = new RNGCryptoServiceProvider ();
                randomBytes = new byte [sizeof (ulong)];
                randomness.GetBytes (randomBytes);
                dir = BitConverter.ToUInt64 (randomBytes, 0).ToString ("X");
                dir = Path.Combine (
                        Settings.Instance.StorageRoot.JobsRoot, dir);
            }
            while (Directory.Exists (dir));

            // The loop exits only when the name is free; the directory is then created and its
            // full path returned.
            Directory.CreateDirectory (dir);

            return dir;
        }

        /// <summary>
        /// Return true iff the report has been saved together with
        /// the indicated report type.
        /// </summary>
        /// <param name="typeName">The name of the report type for
        /// which the specification was created.</param>
        /// <param name="specName">The name of the specification.
        /// </param>
        /// <returns>True if the spec exists, false otherwise.</returns>
        public static bool Exists (string typeName, string specName)
        {
            // Checks only for the file; it does not confirm that the file can be deserialized.
            string loc = Location (typeName, specName);

            return File.Exists (loc);
        }

        /// <summary>
        /// Create the storage location of a specification.
        /// </summary>
        /// <param name="typeName">The name of the report type.</param>
        /// <param name="specName">The name of the specification.</param>
        /// <returns>The location to store this specification.</returns>
        private static string Location (string typeName, string specName)
        {
            string dir = null;
            string loc = null;

            // Builds the same layout as SpecificationFullPath but from plain strings, so a file
            // can be located without a loaded specification.
            dir = Path.Combine (SpecificationsRoot (), typeName);
            loc = Path.Combine (dir, specName + DotFileExtension);

            return loc;
        }

        /// <summary>
        /// Load all of the specifications for all report types.
        /// </summary>
        /// <returns>An array of loaded specification objects.</returns>
        public static ReportSpecification [] GetSpecifications ()
        {
            ArrayList specs = new ArrayList ();

            try 
            {
                // Each subdirectory of the root is treated as a report type class name, and every
                // .spec file inside it is loaded.
                foreach (string directory in Directory.GetDirectories (
                    SpecificationsRoot ()))
                {
                    string [] specNames = Directory.GetFiles (
                        directory,
                        "*" + DotFileExtension);

                    foreach (string specName in specNames) 
                    {
                        try 
                        {
                            // Files that fail to load are skipped silently, so the result holds
                            // only specifications whose report types could be bound.
                            ReportSpecification spec = Load (
                                    Path.GetFileName (directory),
                                    Path.GetFileNameWithoutExtension (specName));
                            specs.Add (spec);
                        }
                        catch (Exception)
                        {
                            // Did not deserialize the matching report type
                        }
                    }
                }
            }
            catch (DirectoryNotFoundException )
            {
            }

            // A missing root directory leaves the list empty, so callers get an empty array rather
            // than an error.
            return (ReportSpecification []) specs.ToArray 
                    (typeof (ReportSpecification));
        }

        /// <summary>
        /// Load all of the specifications for <paramref name="reportTypeClassName"/>.
        /// </summary>
        /// <param name="reportTypeClassName">The report type whose specs are
        /// being requested.</param>
        /// <returns>An array of loaded specification objects.</returns>
        public static ReportSpecification [] GetSpecifications (
            string reportTypeClassName)
        {
            ArrayList specs = new ArrayList ();
            string fullReportTypeDir = Path.Combine (SpecificationsRoot (), 
                reportTypeClassName);

            // A report type with no directory yields an empty array.
            if (Directory.Exists (fullReportTypeDir))
            {
                string [] specNames = Directory.GetFiles (
                    fullReportTypeDir, "*" + DotFileExtension);

                foreach (string specName in specNames) {
                    try {
                        // The directory's file name is the class name passed in, so Load rebuilds
                        // the same path.
                        ReportSpecification spec = 
                            Load (Path.GetFileName (fullReportTypeDir),
                            Path.GetFileNameWithoutExtension (specName));
                        specs.Add (spec);
                    } catch ( Exception ) {
                        // Couldn't deserialize the matching report type.
                    }
                }
            }

            return specs.ToArray (typeof (ReportSpecification)) 
            as ReportSpecification [];
        }

        /// <summary>
        /// Serialize a specification to a stream.
        /// </summary>
        /// <param name="o">The stream to which output is sent.</param>
        /// <param name="spec">The object being serialized.</param>
        public static void Serialize (Stream o, ReportSpecification spec)
        {
            // The four objects are written in the order Deserialize reads them; existing files
            // depend on this order.
            BinaryFormatter bf = new BinaryFormatter ();
            bf.Serialize (o, spec);
            bf.Serialize (o, spec.ReportType);
            bf.Serialize (o, spec.Format);
            bf.Serialize (o, spec.Disseminators);
        }

        protected virtual SerializationBinder GetBinder ()
        {
            // Protected and virtual so that a subclass can supply another binder; the default
            // binds using the assembly recorded by SetReportType.
            return new AssemblyResolutionBinder (m_Assembly);
        }
    }
}
