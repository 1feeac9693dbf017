/*
 * Models a workflow designer project that is saved as XML to a .wfsp file. Settings such as output
 * name and path, language, workflow type and Guid are plain properties serialized by
 * XmlSerializer. Files, Name, Status, Creator and the two dirty flags are WPF dependency
 * properties. Files holds a tree of ProjectEntry items, which the Get*Files methods walk, and the
 * reference helpers work on the top-level References folder. Any change to the project's IsDirty,
 * or to the IsDirty of a direct child of Files, raises IsDirtySinceDBSave.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using System.Xml.Serialization;
using Obrotro.WorkflowStudio.Helpers;

namespace WFSDesignerLibrary
{
    [XmlRoot("WorkflowProject")]
    public class WorkflowProject : DependencyObject
    {
        string projectDirectory;
        string projectFile;
        string outputFileName;
        string outputFilePath;
        string rootNamespace;
        CodeLanguageEnum language;
        string guid;
        WorkflowTypeEnum workflowType;
        CodeTypeEnum codeType;
        string databaseVersion;
        List<WorkflowParameter> workflowParameters;
        string certificateThumbprint;

        #region Dependency Properties

        /// <summary>
        /// Backs Files with a dependency property so bindings see when the whole collection is
        /// replaced. Changes inside the collection are reported by the collection itself.
        /// </summary>
        public static readonly DependencyProperty FilesProperty = DependencyProperty.Register("Files",
                                                                                    typeof(ObservableCollection<ProjectEntry>),
                                                                                    typeof(WorkflowProject));

        [XmlArray("Files")]
        public ObservableCollection<ProjectEntry> Files
        {
            get { return (ObservableCollection<ProjectEntry>)GetValue(FilesProperty); }
            set { SetValue(FilesProperty, value); }
        }

        public static readonly DependencyProperty NameProperty = DependencyProperty.Register("Name",
                                                                                    typeof(string),
                                                                                    typeof(WorkflowProject));

        [XmlAttribute("Name")]
        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        public static readonly DependencyProperty StatusProperty = DependencyProperty.Register("Status",
                                                                                    typeof(string),
                                                                                    typeof(WorkflowProject));

        [XmlAttribute("Status")]
        public string Status
        {
            get { return (string)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        public static readonly DependencyProperty CreatorProperty = DependencyProperty.Register("Creator",
                                                                                    typeof(string),
                                                                                    typeof(WorkflowProject));

        [XmlAttribute("Creator")]
        public string Creator
        {
            get { return (string)GetValue(CreatorProperty); }
            set { SetValue(CreatorProperty, value); }
        }

        #endregion Dependency Properties

        public WorkflowProject()
        {
            this.projectDirectory = "";
            this.projectFile = "";
            this.outputFileName = "";
            // Default relative output folder, resolved against ProjectDirectory in
            // OutputAssemblyFullPath.
            this.outputFilePath = "bin";
            this.rootNamespace = "";
            // Placeholder only: the constructor overwrites it with a new Guid a few lines below.
            this.guid = System.Guid.Empty.ToString("B");
            this.databaseVersion = "";
            this.workflowParameters = new List<WorkflowParameter>();
            this.certificateThumbprint = "";

            Files = new ObservableCollection<ProjectEntry>();
            // Dirty tracking of entries is attached to this collection instance. A collection
            // assigned later through the Files setter gets no handler from this constructor.
            Files.CollectionChanged += new NotifyCollectionChangedEventHandler(Files_CollectionChanged);

            // Every new project, including one created by XmlSerializer before it reads the file,
            // gets a fresh braced Guid. A Guid element in the file then replaces it.
            Guid = System.Guid.NewGuid().ToString("B");
            // Both flags are set before the IsDirty watcher below is attached, so construction
            // itself doesn't mark the project as dirty since its last database save.
            IsDirty = false;
            IsDirtySinceDBSave = false;

            #region Source tree dirtiness setup

            DependencyPropertyDescriptor projectIsDirtyDescriptor = DependencyPropertyDescriptor.FromProperty(WorkflowProject.IsDirtyProperty, typeof(WorkflowProject));
            // Watches the project's own IsDirty. The handler fires on any change, so IsDirty going
            // from true to false also sets IsDirtySinceDBSave.
            projectIsDirtyDescriptor.AddValueChanged(this, new EventHandler(ProjectEntryIsDirtyChanged));

            #endregion

            Initialize();
        }

        void Files_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Remove are handled. Replace, Move and Reset attach or detach no
            // watchers. Only direct children of Files are watched here, not entries nested in
            // folders.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (ProjectEntry entry in e.NewItems)
                {
                    DependencyPropertyDescriptor descriptor = DependencyPropertyDescriptor.FromProperty(ProjectEntry.IsDirtyProperty, typeof(ProjectEntry));
                    descriptor.AddValueChanged(entry, new EventHandler(ProjectEntryIsDirtyChanged));
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (ProjectEntry entry in e.OldItems)
                {
                    DependencyPropertyDescriptor descriptor = DependencyPropertyDescriptor.FromProperty(ProjectEntry.IsDirtyProperty, typeof(ProjectEntry));
                    // Removal works with a new delegate because delegates compare equal by target
                    // and method, so this matches the handler added in the Add branch.
                    descriptor.RemoveValueChanged(entry, new EventHandler(ProjectEntryIsDirtyChanged));
                }
            }
        }

        /// <summary>
        /// Event of this class gets triggered because we have set up a
        /// DependencyPropertyDescripter in the constructor for it
        /// We do this because we want to set the IsDirtySinceDBSave property
        /// when the project as a whole becomes dirty. This property doesn't get
        /// auto set when the project entry dirty flag gets set
        /// </summary>
        void ProjectEntryIsDirtyChanged(object sender, EventArgs e)
        {
            // The guard skips a redundant SetValue once the flag is already true. The flag is only
            // ever raised here; clearing it is up to callers.
            if (!IsDirtySinceDBSave)
            {
                IsDirtySinceDBSave = true;
            }
        }

        /// <summary>
        /// Gets or Sets the project directory path
        /// </summary>
        [XmlIgnore]
        public string ProjectDirectory
        {
            get { return projectDirectory; }
            set { projectDirectory = value; }
        }

        [XmlIgnore]
        public string ProjectFile
        {
            get { return this.projectFile; }
            set { this.projectFile = value; }
        }

        [XmlElement("OutputFileName")]
        public string OutputFileName
        {
            // An empty stored name falls back to the project name. Name "Orders" gives
            // "Orders.dll". XmlSerializer reads this getter, so the saved file holds the computed
            // name.
            get 
            {
                if (outputFileName.Length == 0)
                {
                    return (this.Name + ".dll");
                }
                else
                {
                    return outputFileName;
                }
            }
            set { outputFileName = value; }
        }

        [XmlElement("OutputFilePath")]
        public string OutputFilePath
        {
            get { return outputFilePath; }
            set { outputFilePath = value; }
        }

        /// <summary>
        /// Full path to the project output - OutputFileName
        /// and OutputFilePath combined and made specific to this project
        /// </summary>
        [XmlElement("OutputAssemblyFullPath")]
        public string OutputAssemblyFullPath
        {
            // Worked example: ProjectDirectory C:\Proj, OutputFilePath bin and OutputFileName
            // Orders.dll give C:\Proj\bin\Orders.dll. A rooted OutputFilePath such as D:\Out is
            // used as is, giving D:\Out\Orders.dll. The property has only a getter, so
            // XmlSerializer doesn't write it despite the attribute.
            get 
            {
                string outputDirectory = "";
                if (Path.IsPathRooted(OutputFilePath))
                {
                    outputDirectory = OutputFilePath;
                }
                else
                {
                    outputDirectory = Path.Combine(this.ProjectDirectory, OutputFilePath);
                }
                outputDirectory = Path.Combine(outputDirectory, OutputFileName);
                return outputDirectory;
            }
        }

        [XmlIgnore]
        public List<string> ReferencedAssemblyNameList
        {
            get
            {
                List<string> refAssemblyNameList = new List<string>();

                List<ProjectAssemblyReference> refAssemblyList = this.GetReferencedAssemblies();
                foreach (ProjectAssemblyReference projectRefAssembly in refAssemblyList)
                {
                    // Keeps only the file name, so C:\Libs\A.dll gives A.dll. References with an
                    // empty Path are left out.
                    string assemblyName = Path.GetFileName(projectRefAssembly.Path);
                    if (assemblyName != null && assemblyName.Length > 0)
                    {
                        refAssemblyNameList.Add(assemblyName);
                    }
                }

                return refAssemblyNameList;
            }
        }

        [XmlIgnore]
        public List<string> ReferencedAssemblyDirectoryList
        {
            get
            {
                List<string> refAssemblyDirectoryList = new List<string>();

                List<ProjectAssemblyReference> refAssemblyList = this.GetReferencedAssemblies();
                foreach (ProjectAssemblyReference projectRefAssembly in refAssemblyList)
                {
                    // Directories aren't de-duplicated, so two references in the same folder add
                    // that folder twice.
                    string assemblyDirectory = Path.GetDirectoryName(projectRefAssembly.Path);
                    if (assemblyDirectory != null && assemblyDirectory.Length > 0)
                    {
                        refAssemblyDirectoryList.Add(assemblyDirectory);
                    }
                }

                return refAssemblyDirectoryList;
            }
        }

        [XmlElement("RootNamespace")]
        public string RootNamespace
        {
            get { return rootNamespace; }
            set { rootNamespace = value; }
        }

        [XmlElement("Language")]
        public CodeLanguageEnum Language
        {
            get { return language; }
            set { language = value; }
        }

        [XmlElement("WorkflowType")]
        public WorkflowTypeEnum WorkflowType
        {
            get { return workflowType; }
            set { workflowType = value; }
        }

        [XmlElement("CodeType")]
        public CodeTypeEnum CodeType
        {
            get { return codeType; }
            set { codeType = value; }
        }

        [XmlElement("Guid")]
        public string Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        /// <summary>
        /// Project-level dirty flag. It is not saved to XML and is watched by the constructor's
        /// value-changed hook.
        /// </summary>
        public static readonly DependencyProperty IsDirtyProperty = DependencyProperty.Register("IsDirty",
                                                                                    typeof(bool),
                                                                                    typeof(WorkflowProject));

        [XmlIgnore]
        public bool IsDirty
        {
            get 
            {
                return (bool)GetValue(IsDirtyProperty);
            }
            set
            {
                SetValue(IsDirtyProperty, value);
            }
        }

        /// <summary>
        /// Flag to indicate whether the project has been saved to the DB since the
        /// time it became dirty.
        /// </summary>
        public static readonly DependencyProperty IsDirtySinceDBSaveProperty = DependencyProperty.Register("IsDirtySinceDBSaveProperty",
                                                                                    typeof(bool),
                                                                                    typeof(WorkflowProject));

        [XmlIgnore]
        public bool IsDirtySinceDBSave
        {
            get
            { 
                return (bool)GetValue(IsDirtySinceDBSaveProperty); 
            }
            set 
            { 
                SetValue(IsDirtySinceDBSaveProperty, value);
            }
        }

        [XmlElement("DatabaseVersion")]
        public string DatabaseVersion
        {
            get { return databaseVersion; }
            set { databaseVersion = value; }
        }

        /// <summary>
        /// Serialized as a WorkflowParameters element holding one child per parameter. The list
        /// starts empty rather than null.
        /// </summary>
        [XmlArray("WorkflowParameters")]
        public List<WorkflowParameter> WorkflowParameters
        {
            get { return workflowParameters; }
            set { workflowParameters = value; }
        }

        [XmlElement("CertificateThumbprint")]
        public string CertificateThumbprint
        {
            get { return certificateThumbprint; }
            set { certificateThumbprint = value; }
        }

        private void Initialize()
        {
        }

        public void Save()
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(WorkflowProject));

                // NOTE: For correct serialization this has to be a string.Combine
                // Using file path has proven to have problems with VS2005/2008 and hanging
                // on Microsoft's side
                string fileDest = Path.Combine(this.ProjectDirectory, this.Name) + ".wfsp";
                using (TextWriter writer = new StreamWriter( fileDest ))
                {
                    // Writes every public read/write property not marked XmlIgnore.
                    // ProjectDirectory, ProjectFile and both dirty flags are therefore left out of
                    // the file.
                    serializer.Serialize(writer, this); 
                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                // Failures are traced with event id 8304 and then rethrown to the caller.
                TraceHelper.TraceException(SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Error, ex, 8304);
                throw ex;
            }
        }

        public List<ProjectRulesFile> GetRulesFiles()
        {
            List<ProjectRulesFile> files = new List<ProjectRulesFile>();
            // Uses an explicit stack for a depth-first walk of the whole entry tree. Each entry's
            // Files must be non-null, since every popped entry is expanded.
            Stack<ProjectEntry> dirStack = new Stack<ProjectEntry>();
            foreach (ProjectEntry entry in this.Files)
            {
                dirStack.Push(entry);
            }

            while (dirStack.Count > 0)
            {
                // Pop order is last-in-first-out: with top-level entries [A, B], B and its subtree
                // are visited before A, so results don't follow tree order.
                ProjectEntry entry = dirStack.Pop();
                foreach (ProjectEntry subEntry in entry.Files)
                {
                    dirStack.Push(subEntry);
                }

                if (entry is ProjectRulesFile)
                {
                    files.Add((ProjectRulesFile)entry);
                }
            }

            return files;
        }

        public List<ProjectCodeFile> GetCodeFiles()
        {
            List<ProjectCodeFile> files = new List<ProjectCodeFile>();

            // Same depth-first walk as GetRulesFiles, collecting code files from every level of
            // the tree.
            Stack<ProjectEntry> dirStack = new Stack<ProjectEntry>();
            foreach (ProjectEntry entry in this.Files)
            {
                dirStack.Push(entry);
            }

            while (dirStack.Count > 0)
            {
                ProjectEntry entry = dirStack.Pop();
                foreach (ProjectEntry subEntry in entry.Files)
                {
                    dirStack.Push(subEntry);
                }

                if (entry is ProjectCodeFile)
                {
                    files.Add((ProjectCodeFile)entry);
                }
            }

            return files;
        }

        /// <summary>
        /// Looks through the top-level entries in the project and returns the references folder
        /// </summary>
        private ProjectFolder GetReferencesFolder()
        {
            ProjectFolder refFolder = null;

            foreach (ProjectEntry entry in Files)
            {
                // Exact type match, so subclasses of ProjectFolder are skipped. Only top-level
                // entries are checked, the first one named like the References resource wins, and
                // null is returned when none matches.
                if (entry.GetType() == typeof(ProjectFolder))
                {
                    if (entry.Name == WFSDesignerLibrary.Properties.Resources.References)
                    {
                        refFolder = (ProjectFolder)entry;
                        break;
                    }
                }
            }

            return refFolder;
        }

        /// <summary>
        /// Gets the entire list of all the references that this project has
        /// </summary>
        /// <returns>A flat list of all the project assembly references</returns>
        public List<ProjectAssemblyReference> GetReferencedAssemblies()
        {
            List<ProjectAssemblyReference> refAssemblyList = new List<ProjectAssemblyReference>();

            ProjectFolder refFolder = GetReferencesFolder();
            // Expects the References folder to exist. Each of its entries is cast to
            // ProjectAssemblyReference by the foreach.
            foreach (ProjectAssemblyReference assemblyRef in refFolder.Files)
            {
                refAssemblyList.Add(assemblyRef);
            }

            return refAssemblyList;
        }

        /// <summary>
        /// Processes all the entries in the project and returns a list of xoml
        /// files in the workflow project including both the main workflow xoml and any
        /// subworkflow xoml
        /// </summary>
        /// <returns>A list of the xoml files for this workflow project</returns>
        public List<ProjectXomlFile> GetXomlFiles()
        {
            List<ProjectXomlFile> xomlList = new List<ProjectXomlFile>();

            // Same depth-first walk as the other Get*Files methods, so XOML files come back in
            // stack order rather than tree order.
            Stack<ProjectEntry> dirStack = new Stack<ProjectEntry>();
            foreach (ProjectEntry entry in this.Files)
            {
                dirStack.Push(entry);
            }

            while (dirStack.Count > 0)
            {
                ProjectEntry entry = dirStack.Pop();
                foreach (ProjectEntry subEntry in entry.Files)
                {
                    dirStack.Push(subEntry);
                }

                if (entry is ProjectXomlFile)
                {
                    xomlList.Add((ProjectXomlFile)entry);
                }
            }

            return xomlList;
        }

        /// <summary>
        /// Processes all the entries in the project and returns the ProjectStrongName
        /// object
        /// </summary>
        /// <returns>A reference to the only strong name file for this project</returns>
        public ProjectStrongNameKeyPairFile GetStrongNameKeyPairFile()
        {
            ProjectStrongNameKeyPairFile projectStrongNameFile = null;

            // Only top-level entries are checked, with no break, so if several match, the last one
            // is returned. The result is null when none exists.
            foreach (ProjectEntry entry in this.Files)
            {
                if (entry is ProjectStrongNameKeyPairFile)
                {
                    projectStrongNameFile = (ProjectStrongNameKeyPairFile)entry;
                }
            }

            return projectStrongNameFile;
        }

        public bool IsProjectCodeFile(string file)
        {
            bool isProjectCodeFile = false;
            List<ProjectCodeFile> codeFileList = this.GetCodeFiles();
            foreach (ProjectCodeFile codeFileEntry in codeFileList)
            {
                // Ordinal, case-sensitive comparison of the full path against each code file
                // anywhere in the tree.
                if (file == codeFileEntry.Path)
                {
                    isProjectCodeFile = true;
                    break;
                }                
            }

            return isProjectCodeFile;
        }

        public ProjectAssemblyReference AddAssemblyReference(string assemblyFullNameOrPath, bool isFullName)
        {
            return AddAssemblyReference(assemblyFullNameOrPath, isFullName, null);
        }

        public ProjectAssemblyReference AddAssemblyReference(string assemblyFullNameOrPath, bool isFullName, Configuration config)
        {
            // Creating the reference loads the assembly first, so a load failure throws here
            // before the duplicate check.
            ProjectAssemblyReference newReference = new ProjectAssemblyReference(assemblyFullNameOrPath, isFullName, config);

            // Check for duplicates before adding it to the project file
            bool duplicateReference = false;
            List<ProjectAssemblyReference> refAssemblyList = null; 
            refAssemblyList = this.GetReferencedAssemblies();

            foreach (ProjectAssemblyReference projectRefAssembly in refAssemblyList)
            {
                // Duplicates are detected by exact AssemblyFullName. A match returns null and
                // leaves the project unchanged.
                if (newReference.AssemblyFullName == projectRefAssembly.AssemblyFullName)
                {
                    newReference = null;
                    duplicateReference = true;
                    break;
                }
            }

            if (!duplicateReference)
            // Add the reference to the collection
            {
                ProjectFolder refFolder = GetReferencesFolder();
                if (refFolder != null)
                {
                    // The add goes through the References folder's own collection, not the
                    // project's top-level Files.
                    refFolder.Files.Add(newReference);
                }
            }

            return newReference;
        }

        public void RemoveAssemblyReference(ProjectAssemblyReference referenceToRemove)
        {
            ProjectFolder refFolder = GetReferencesFolder();
            // Collection.Remove returns false and changes nothing when the reference isn't in the
            // folder.
            refFolder.Files.Remove(referenceToRemove);
        }

        /// <summary>
        /// Enum for project code language
        /// </summary>
        public enum CodeLanguageEnum
        {
            /// <summary>
            /// XmlSerializer stores enum values by name, so Language, WorkflowType and CodeType
            /// appear in the .wfsp file as these member names.
            /// </summary>
            CSharp,         // CSharp language
            VisualBasic,    // VisualBasic language
        }

        public enum CodeTypeEnum
        {
            XomlCode = 0,
            Xoml = 1,
        }

        /// <summary>
        /// The type of the workflow that being created in this project
        /// </summary>
        public enum WorkflowTypeEnum
        {
            Sequential,
            FreeFormSequential,
            StateMachine
        }
    }
}
