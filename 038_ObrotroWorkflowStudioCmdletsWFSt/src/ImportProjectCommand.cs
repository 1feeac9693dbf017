namespace Obrotro.WorkflowStudio.Cmdlets.WFStore
{
    using System;
    using System.IO;
    using System.Management.Automation;
    using System.Reflection;
    using Obrotro.WorkflowStudio.Helpers;
    using Obrotro.WorkflowStudio.Cmdlets.WFStore.Properties;
    using DAL;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Add a Workflow to the datastore
    /// </summary>
    [Cmdlet(VerbsData.Import, "Project")]
    public class ImportProjectCommand : PSCmdlet
    {
        #region Instance Variables

        private string projectDirectory = string.Empty;
        private string projectDirectoryParameter = string.Empty;
        private int? categoryID = null;
        private int? originalWorkflowID = null;
        private bool tempDirectoryCreated = false;
        private ObservableCollection<DALDataItem> changedProjects;
        private string version = string.Empty;
        private bool compressBinaries = true;

        #endregion

        #region Cmdlet Parameters

        /// <summary>
        /// Gets or sets a workflow category object in which the workflow should be added
        /// This overrides CategoryID, if set
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = false)]
        [Alias("cat")]
        public WorkflowCategory WFCategory { get; set; }

        /// <summary>
        /// Gets or sets data store object type
        /// </summary>       
        [Alias("ds")]
        [Parameter(Mandatory = false)]
        public IDALProvider DataStore { get; set; }

        /// <summary>
        /// Gets or sets the name of the workflow
        /// </summary>
        [Parameter(Mandatory = false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the directory to upload
        /// </summary>
        [Parameter(Mandatory = true)]
        public string ProjectDirectory
        {
            get { return projectDirectory; }
            set { projectDirectory = value; projectDirectoryParameter = value; }
        }

        /// <summary>
        ///     Gets or sets ID of the category in which this workflow will be published
        /// </summary>
        [Parameter(Mandatory = false)]
        [Alias("cid")]
        public int? CategoryID
        {
            get
            {
                return this.categoryID;
            }

            set
            {
                this.categoryID = value;
            }
        }

        /// <summary>
        ///     Gets or sets ID of the category in which this workflow will be replaced
        /// </summary>
        [Parameter(Mandatory = false)]
        [Alias("oid")]
        public int? OriginalWorkflowID
        {
            get
            {
                return this.originalWorkflowID;
            }

            set
            {
                this.originalWorkflowID = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether projects should be compressed
        /// </summary>
        [Parameter(Mandatory = false)]
        public bool CompressBinaries
        {
            get { return this.compressBinaries; }
            set { this.compressBinaries = value; }
        }

        [Parameter(Mandatory = false)]
        public bool WhatIf { get; set; }
        #endregion

        #region Cmdlet Overrides

        /// <summary>
        /// This method will handle pre-processing functionality for the cmdlet
        /// </summary>
        protected override void BeginProcessing()
        {
            // Setting up logging information
            TraceHelper.InitializeSource(LogNameConstants.DSCmdletLogFile, SourceNameConstants.DSCMDLETS);

            // Tracing the start of the new activity
            TraceHelper.StartActivity(SourceNameConstants.DSCMDLETS, 1524);

            base.BeginProcessing();
        }

        /// <summary>
        /// This method will handle preprocessing for the cmdlet functionality for each record
        /// </summary>
        protected override void EndProcessing()
        {
            // Tracing the start of the new activity
            TraceHelper.StopActivity(SourceNameConstants.DSCMDLETS, 1524);

            base.EndProcessing();
        }

        /// <summary>
        ///     Create a temporary directory
        /// </summary>
        /// <returns>
        ///     Absolute path to the temp file created
        /// </returns>
        private string CreateTempDirectory()
        {
            try
            {
                // Information : http://msdn.microsoft.com/en-us/library/system.io.path.gettemppath.aspx
                string directoryPath = Path.GetTempPath();

                if (directoryPath != null)
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(directoryPath);
                    
                    directoryPath = directoryInfo.FullName;
                    if (!directoryPath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                    {
                        directoryPath += Path.DirectorySeparatorChar;
                    }
                    

                    // The path string of a new, unique temp file that has zero bytes. A new directory is created in the temp directory, then this method returns the path name of a new file in that directory.
                    string uniqueTempFile = Path.GetTempFileName();

                    // Since Path.GetTempFileName() creates an empty file, we will want to remove it (not the directory). Therefore, we need to generate the folder name (from the temp file) after removing the ".TMP" extension.
                    string uniqueTempFileStr = uniqueTempFile.Substring(0, uniqueTempFile.Length - 4);

                    if (!Directory.Exists(uniqueTempFileStr))
                    {
                        Directory.CreateDirectory(uniqueTempFileStr);
                    }

                    return uniqueTempFileStr;
                }
            }
            catch (Exception e)
            {
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, System.Diagnostics.TraceEventType.Critical, e, 12313);
            }

            return null;
        }

        /// <summary>
        ///     Delete the temporary directory created by CreateTempDirectory()
        /// </summary>
        /// <param name="directory">
        ///     Absolute path of the temp directory to delete
        /// </param>
        private void DeleteTempDirectory(string directory)
        {
            // By-default the directory is deleted. 
            try
            {
                Directory.Delete(directory, true);
            }
            catch (Exception e)
            {
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, System.Diagnostics.TraceEventType.Critical, e, 12313);
            }
        }

        /// <summary>
        ///     Validate original OriginalWorkflowID and category name
        /// </summary>
        /// <returns>
        ///     true if original OriginalWorkflowID and category name is valid/ false otherwise
        /// </returns>
        private bool IsOriginalIdValid()
        {
            if (this.originalWorkflowID.HasValue)
            {
                DAL.Workflows workflows = new DAL.Workflows(this.DataStore);
                return workflows.WorkflowExistsByID(this.originalWorkflowID.Value);
            }

            return false;
        }

        /// <summary>
        ///     Get the workflow with the given ID
        /// </summary>
        /// <returns>
        ///     true if workflow with the id is foudn/ false otherwise
        /// </returns>
        private DAL.Workflow GetWorkflowByID(int id)
        {
            DAL.Workflows workflows = new DAL.Workflows(this.DataStore);
            workflows.QueryWorkflowByID(id);
            if (workflows.Count > 0)
            {
                return workflows[0];
            }

            return null;
        }

        /// <summary>
        /// Process record of this cmdlet
        /// </summary>
        protected override void ProcessRecord()
        {
            TraceHelper.TraceEnter(SourceNameConstants.DSCMDLETS);
            projectDirectory = projectDirectoryParameter;
            tempDirectoryCreated = false;

            if (this.DataStore == null)
            {
                string dbName = null, dsName = null;

                dbName = (string)SessionState.PSVariable.GetValue(Resources.DS_CONN_DBNAME);
                dsName = (string)SessionState.PSVariable.GetValue(Resources.DS_CONN_DATASTORE);

                if (dbName == null || dsName == null)
                {
                    ArgumentException argumentException = new ArgumentException();
                    ErrorRecord errorRecord = new ErrorRecord(
                                              argumentException,
                                              Resources.ERR_PARAM_NODSCONNSTR_ADDPROJECT,
                                              ErrorCategory.InvalidArgument,
                                              this.DataStore);
                    TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NODSCONNSTR_ADDPROJECT, errorRecord.ToString());
                    this.WriteError(errorRecord);
                    TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);

                    return;
                }

                this.DataStore = CommonCmdletFunctions.GetProvider(dbName, dsName);
            }

            try
            {
                this.DataStore.Open();
            }
            catch (Exception e)
            {
                ErrorRecord errorRecord = new ErrorRecord(
                                          new Exception(),
                                          Resources.Error,
                                          ErrorCategory.InvalidResult,
                                          null);
                errorRecord.ErrorDetails = new ErrorDetails(e.Message);
                this.WriteError(errorRecord);
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, System.Diagnostics.TraceEventType.Error, e, EventID.GeneralError);
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                throw e;
            }

            int? categoryID = 0;
            if (this.CategoryID.HasValue)
            {
                categoryID = this.CategoryID;
            }
            else if (this.WFCategory != null)
            {
                categoryID = this.WFCategory.ID;
            }

            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13057, categoryID);

            DAL.CompressionHelper compressionHelper = new DAL.CompressionHelper();            

            try
            {
                if (projectDirectory.Length > 0)
                {
                    string extension = Path.GetExtension(projectDirectory);
                    if (extension.Length > 0)
                    {
                        if ((string.Compare(extension, EnglishOnly.Zip_File_Extension, StringComparison.OrdinalIgnoreCase) == 0))
                        {
                            // Add a new project from a .ZIP file
                            string tempDir = CreateTempDirectory();
                            compressionHelper.ExtractZipToDirectory(projectDirectory, tempDir);
                            projectDirectory = tempDir;
                            tempDirectoryCreated = true;

                            if (!compressionHelper.IsValidWorkflowProjectDirectory(projectDirectory))
                            {
                                ArgumentException argumentException = new ArgumentException();
                                ErrorRecord errorRecord = new ErrorRecord(
                                                         argumentException,
                                                          Resources.ERR_PARAM_INVALIDPROJECTDIR,
                                                          ErrorCategory.InvalidArgument,
                                                          projectDirectory);
                                errorRecord.ErrorDetails = new ErrorDetails(Resources.ERR_PROJECTFAILEDVALIDATION);
                                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NONAME_ADDPROJECT, errorRecord.ToString());
                                this.WriteError(errorRecord);
                                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                                return;
                            }
                        }
                        else if ((string.Compare(extension, EnglishOnly.WFSProject_File_Extension, StringComparison.OrdinalIgnoreCase) == 0))
                        {
                            projectDirectory = Path.GetDirectoryName(projectDirectory);
                        }
                        else
                        {
                            ArgumentException argumentException = new ArgumentException();
                            ErrorRecord errorRecord = new ErrorRecord(
                                                     argumentException,
                                                      Resources.ERR_PARAM_INVALIDPROJECTDIR,
                                                      ErrorCategory.InvalidArgument,
                                                      projectDirectory);
                            errorRecord.ErrorDetails = new ErrorDetails(Resources.ERR_PROJECTFAILEDVALIDATION);
                            TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12300, Resources.ERR_PARAM_NONAME_ADDPROJECT, errorRecord.ToString());
                            this.WriteError(errorRecord);
                            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                            return;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, System.Diagnostics.TraceEventType.Critical, e, 12313);
                ErrorRecord errorRecord = new ErrorRecord(
                                          new Exception(),
                                          Resources.Error,
                                          ErrorCategory.InvalidResult,
                                          null);
                errorRecord.ErrorDetails = new ErrorDetails(e.Message);
                this.WriteError(errorRecord);
                return;
            }

            string projectName = "";
            if (this.Name == null || this.Name.Length == 0)
            {
                projectName = compressionHelper.GetWorkflowNameFromProject(projectDirectory);
            }
            else
            {
                projectName = this.Name;
            }

            // Get all the meta data from the xoml
            string description = XomlHelper.ParseDescription(projectDirectory);

            DAL.Workflows projects = new DAL.Workflows(this.DataStore);

            DAL.Workflow project = new DAL.Workflow();
            project.Name = projectName;
            project.CategoryID = categoryID.Value;
            project.Description = description;
            project.FullName = XomlHelper.ParseClassName(projectDirectory);
            if (projectDirectory.Length > 0)
            {
                //if the workflow is compiled then mark it as migrated.
                if (compressionHelper.ProjectDirectoryContainsCompiledAssembly(projectDirectory))
                {
                    project.Status = 1;
                    string assemblyName = compressionHelper.GetProjectAssemblyName(projectDirectory);
                    AssemblyName an = AssemblyName.GetAssemblyName(assemblyName);
                    version = an.Version.ToString();
                }
                else
                {                    
                    project.Status = 0;
                    version = Resources.Default_Version_Number;
                }
            }
            project.Version = version;

            projects.AddNew(project);

            TraceHelper.TraceVerbose(SourceNameConstants.DSCMDLETS, 13514, this.Name);
            if (projects.WorkflowExistsWithSameNameAndVersion(project.Name, project.Version))
            {
                string message = Resources.WorkflowExistsMessage;

                ErrorRecord errorRecord = new ErrorRecord(new Exception(), "VERSIONOVERWRITEWARNING", ErrorCategory.InvalidResult, null);
                errorRecord.ErrorDetails = new ErrorDetails(message);

                this.WriteError(errorRecord);
                return;
            }
            else
            {
                if (projects.WorkflowExists(project.Name))
                {
                    DAL.DeploymentCacheItems dci = new DAL.DeploymentCacheItems(this.DataStore);

                    if (IsOriginalIdValid())
                    {
                        DAL.Workflow oldproject = GetWorkflowByID((int)this.originalWorkflowID);
                        //Check whether original workflow is deployed
                        if (!dci.IsWorkflowDeployed(oldproject.FullName, oldproject.Version, false))
                        {
                            if (!WhatIf)
                            {
                                ErrorRecord errorRecordOut = UpdateVersion(project, "", "");
                                if (errorRecordOut != null)
                                {
                                    throw new Exception(errorRecordOut.ErrorDetails.Message);
                                }
                            }
                        }
                        else
                        {
                            if (string.Compare(project.Version, oldproject.Version, true, System.Globalization.CultureInfo.CurrentUICulture) != 0)
                            {
                                if (!WhatIf)
                                {
                                    ErrorRecord errorRecordOut = Add(projects, project);
                                    if (errorRecordOut != null)
                                    {
                                        throw new Exception(errorRecordOut.ErrorDetails.Message);
                                    }
                                }
                            }
                            else
                            {
                                //if version is not updated, then throw an error
                                string message = Resources.WorkflowExistsMessage;
                                ErrorRecord errorRecordInner = new ErrorRecord(new Exception(), "VERSIONOVERWRITEWARNING", ErrorCategory.InvalidResult, null);
                                errorRecordInner.ErrorDetails = new ErrorDetails(message);
                                this.WriteError(errorRecordInner);
                                return;
                            }
                        }
                    }
                    else
                    {
                        //If not explicitly overwrite - check whether the workflow with same version is deployed or not
                        if (projects.WorkflowExistsWithSameNameAndVersion(project.FullName, project.Version))
                        {

                            //If yes, then throw an error
                            if (dci.IsWorkflowDeployed(project.FullName, project.Version, false))
                            {
                                if (!WhatIf)
                                {
                                    string message = Resources.WorkflowExistsMessage;

                                    ErrorRecord errorRecordInner = new ErrorRecord(new Exception(), "VERSIONOVERWRITEWARNING", ErrorCategory.InvalidResult, null);
                                    errorRecordInner.ErrorDetails = new ErrorDetails(message);
                                    this.WriteError(errorRecordInner);
                                }
                            }
                            else
                            {
                                //If no, update the workflow
                                //For Proper error handling calling a separate fiunction
                                if (!WhatIf)
                                {
                                    ErrorRecord errorRecordOut = UpdateVersion(project, project.FullName, project.Version);
                                    if (errorRecordOut != null)
                                    {
                                        throw new Exception(errorRecordOut.ErrorDetails.Message);
                                    }
                                }
                            }
                        }
                        else //If the workflow with same name but different version is found, then add new workflow
                        {
                            if (!WhatIf)
                            {
                                ErrorRecord errorRecordOut = Add(projects, project);
                                if (errorRecordOut != null)
                                {
                                    throw new Exception(errorRecordOut.ErrorDetails.Message);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (!WhatIf)
                    {
                        ErrorRecord errorRecordOut = Add(projects, project);
                        if (errorRecordOut != null)
                        {
                            throw new Exception(errorRecordOut.ErrorDetails.Message);
                        }
                    }
                }
            }

            TraceHelper.TraceInformation(SourceNameConstants.DSCMDLETS, 13059, null);

            if (this.changedProjects != null)
            {
                this.WriteObject(this.changedProjects, true);
            }

            this.DataStore.Close();
            TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
        }

        private ErrorRecord Add(Workflows projects, DAL.Workflow project)
        {
            DAL.CompressionHelper compressionHelper = new DAL.CompressionHelper();
            this.changedProjects = projects.SubmitChanges();

            if (projects.Errors.Count > 0)
            {
                ErrorRecord errorRecord = new ErrorRecord(
                                              new Exception(),
                                              projects.Errors[0].Message,
                                              ErrorCategory.InvalidResult,
                                              projectDirectory);
                errorRecord.ErrorDetails = new ErrorDetails(projects.Errors[0].Message);
                this.WriteError(errorRecord);
                TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12313, projects.Errors[0].Message);
                this.DataStore.Close();
                TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                return errorRecord;
            }

            try
            {
                if (this.ProjectDirectory.Length > 0)
                {
                    if (this.changedProjects.Count > 0)
                    {
                        bool compressBinaries = false;

                        if (this.compressBinaries)
                        {
                            compressBinaries = true;
                        }

                        byte[] projectStream = compressionHelper.CompressDirectoryToStream(projectDirectory, compressBinaries);
                        if (projectStream != null)
                        {
                            projects.SetWorkflowProject((DAL.Workflow)this.changedProjects[0], projectStream);
                        }
                    }

                    if (tempDirectoryCreated)
                    {
                        this.DeleteTempDirectory(projectDirectory);
                    }
                }
            }
            catch (Exception e)
            {
                ErrorRecord errorRecord = new ErrorRecord(
                                                          new Exception(),
                                                          e.Message,
                                                          ErrorCategory.InvalidResult,
                                                          projectDirectory);
                errorRecord.ErrorDetails = new ErrorDetails(e.Message);
                this.WriteError(errorRecord);
                TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, System.Diagnostics.TraceEventType.Critical, e, 12313);
                return errorRecord;
            }

            return null;
        }

        private ErrorRecord UpdateVersion(DAL.Workflow newProject, string name, string version)
        {
            DAL.CompressionHelper compressionHelper = new DAL.CompressionHelper();
            Workflows projects = new DAL.Workflows(this.DataStore);
            if (this.OriginalWorkflowID.HasValue)
            {
                projects.QueryWorkflowByID(
                    (int)this.originalWorkflowID);
            }
            else
            {
                projects.QueryWorkflowWithNameAndVersion(
                name,
                version);
            }

            if (projects.Count > 0)
            {
                DAL.Workflow project = projects[0];

                project.Name = newProject.Name;

                project.Version = this.version;
                project.Name = newProject.Name;
                project.Description = newProject.Description;
                if (projectDirectory.Length > 0)
                {
                    if (compressionHelper.ProjectDirectoryContainsCompiledAssembly(projectDirectory))
                    {
                        project.Status = 1;
                    }
                    else
                    {
                        project.Status = 0;
                    }
                }

                if (!WhatIf)
                {
                    this.changedProjects = projects.SubmitChanges();

                    if (projects.Errors.Count > 0)
                    {
                        ErrorRecord errorRecord = new ErrorRecord(
                                                  new Exception(projects.Errors[0].Message),
                                                  Resources.ERR_SPERROR,
                                                  ErrorCategory.NotSpecified,
                                                  null);
                        errorRecord.ErrorDetails = new ErrorDetails(projects.Errors[0].Message);
                        this.WriteError(errorRecord);
                        TraceHelper.TraceError(SourceNameConstants.DSCMDLETS, 12313, projects.Errors[0].Message);
                        this.DataStore.Close();
                        TraceHelper.TraceExit(SourceNameConstants.DSCMDLETS);
                        return errorRecord;
                    }
                }
                else
                {
                    ErrorRecord errorRecord = new ErrorRecord(new Exception(Resources.WorkflowVersionOverwrite), Resources.ERR_OVERWRITE_VERSION_IMPORTPROJ, ErrorCategory.NotSpecified, null);
                    errorRecord.ErrorDetails = new ErrorDetails(Resources.WorkflowVersionOverwrite);
                    this.WriteError(errorRecord);
                    return errorRecord;
                }

                try
                {
                    if (this.ProjectDirectory.Length > 0)
                    {
                        bool compressBinaries = false;

                        if (this.compressBinaries)
                        {
                            compressBinaries = true;
                        }

                        byte[] projectStream = compressionHelper.CompressDirectoryToStream(
                            projectDirectory, compressBinaries);

                        if (projectStream != null)
                        {
                            projects.SetWorkflowProject(project, projectStream);
                        }
                    }
                }
                catch (Exception e)
                {
                    ErrorRecord errorRecord = new ErrorRecord(
                                                              new Exception(e.Message),
                                                              Resources.ERR_SPERROR,
                                                              ErrorCategory.NotSpecified,
                                                              null);
                    errorRecord.ErrorDetails = new ErrorDetails(e.Message);
                    this.WriteError(errorRecord);
                    TraceHelper.TraceException(SourceNameConstants.DSCMDLETS, System.Diagnostics.TraceEventType.Critical, e, 12313);
                    return errorRecord;
                }
            }

            return null;
        }
        #endregion
    }
}
