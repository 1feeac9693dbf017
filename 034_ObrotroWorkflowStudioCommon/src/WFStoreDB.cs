using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

using Obrotro.WorkflowStudio.Helpers;
using DAL;

namespace Obrotro.WorkflowStudio.Common
{
    /// <summary>
    /// Data access for the workflow store: every member runs one cmdlet from the data store snap-in
    /// on a single runspace that Connect opens, and converts the PowerShell output objects to the
    /// store types. Connect must succeed first.
    /// </summary>
    public class WFStoreDB
    {
        /// <summary>
        /// Created only by Connect and null until then, so earlier calls fail with a
        /// NullReferenceException. Each call opens its own pipeline on this runspace, and
        /// PowerShell runs one pipeline per runspace at a time, so overlapping calls from several
        /// threads fail.
        /// </summary>
        private Runspace wfStoreRunSpace = null;
        string datasource = "";
        string database = "";

        /// <summary>
        /// Most members clear this at the start, but several failure paths only trace and leave it
        /// empty. An empty LastError does not prove success; check the return value as well.
        /// </summary>
        private string lastErrorMessage = "";
        private Exception lastException = null;

        //servers that the workflow is deployed to, returned by PowerShell cmdlet is-workflowdeployed
        private List<String> inUseServers = null;
        /// <summary>
        /// Update deployment cache for a server
        /// by calling powershell cmdlet remove-deploymentcache and add-deploymentcache
        /// </summary>
        /// <param name="server">server name</param>
        /// <param name="cacheItems">list of cacheitem objects</param>
        public void UpdateDeploymentCache(string server, List<DeploymentCacheItem> cacheItems)
        {
           
            // The server's entries are removed before the new items are written. The add still
            // runs if the remove failed, because each step catches its own exceptions.
            // AddDeploymentCache clears lastErrorMessage on entry, so afterwards LastError reports
            // only a failure of the add step.
            RemoveDeploymentCache(server);
            AddDeploymentCache(cacheItems);
        }
        /// <summary>
        /// Remove duplicate entries from a list, keeping the first occurrence of each value.
        /// </summary>
        /// <param name="inputList">list of values</param>
        /// <returns>list of unique values</returns>
        public List<string> RemoveDuplicates(List<string> inputList)
        {
            // The dictionary serves as a seen-set and its values are ignored. The default string
            // comparer is ordinal and case-sensitive, so {"a","B","a","b"} gives {"a","B","b"} in
            // first-seen order.
            Dictionary<string, int> uniqueStore = new Dictionary<string, int>();
            List<string> finalList = new List<string>();
            // A null list throws here, and a null element throws ArgumentNullException at
            // ContainsKey.
            foreach (string currValue in inputList)
            {
                if (!uniqueStore.ContainsKey(currValue))
                {
                    uniqueStore.Add(currValue, 0);
                    finalList.Add(currValue);
                }
            }
            return finalList;
        }
        /// <summary>
        /// Check if the workflow definition is currently deployed to server(s).
        /// </summary>
        /// <param name="workflowName">workflow name</param>
        /// <param name="version">workflow version. If version is empty, check only if the workflow is deployed to server(s) regardless version;</param>
        /// <returns>return true if the workflow is deployed. The method will return servers the workflow is currently deployed to.</returns>
        public bool IsWorkflowDeployed(string workflowName, string version, bool latestVersion)
        {
            bool isWorkflowDeployed = false;
            lastErrorMessage = "";
            try
            {
                Collection<PSObject> isDeployed;

                //check if the workflow is deployed
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    // The cmdlet's first output object is a nullable bool. An optional second
                    // object holds the list of server names.
                    Command deployCommand = new Command(EnglishOnly.CmdletName_IsWorkflowDeployed);
                    deployCommand.Parameters.Add("WorkflowName", workflowName);
                    deployCommand.Parameters.Add("Version", version);
                    deployCommand.Parameters.Add("LatestVersion", latestVersion);
                    pipe.Commands.Add(deployCommand);
                    isDeployed = pipe.Invoke();

                    // No output counts as failure. The first error record's ErrorDetails message
                    // becomes LastError, and the result stays false.
                    if (isDeployed == null || isDeployed.Count == 0)
                    {                       
                        Collection<object> errorCollection = new Collection<object>();
                        errorCollection = pipe.Error.ReadToEnd();
                        if (errorCollection.Count > 0)
                        {
                            lastErrorMessage = ((ErrorRecord)((PSObject)errorCollection[0]).BaseObject).ErrorDetails.Message;                            
                        }                        
                    }
                    else
                    {
                        // This throws InvalidCastException if the first object is not a bool, and
                        // the catch below records it. A null value leaves the result false.
                        bool? retValue = (bool?)isDeployed[0].BaseObject;                        
                        List<string> servers = null;
                        if (retValue != null)
                        {
                            isWorkflowDeployed = (bool)retValue;
                        }
                        // inUseServers is replaced only when a second object comes back. Otherwise
                        // it keeps the list from an earlier call. Repeated names collapse, so
                        // {"s1","s2","s1"} becomes {"s1","s2"}.
                        if (isDeployed.Count > 1)
                        {
                            servers = (List<string>)isDeployed[1].BaseObject;
                            inUseServers = RemoveDuplicates(servers);
                        }                        
                    }
                }
            }
            catch (System.Exception e)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, e, EventID.PowerDALPowerShellCall);
                lastErrorMessage = e.Message;
            }
            return isWorkflowDeployed;
        }
       
        /// <summary>
        /// Writes the deployment cache item into list when deploying a workflow to server(s).
        /// </summary>
        /// <param name="cacheItems">List of cache items</param>
        private void AddDeploymentCache(List<DeploymentCacheItem> cacheItems)
        {
            lastErrorMessage = "";
            try
            {
                // An empty list skips the cmdlet entirely. A null list throws
                // NullReferenceException, which is caught and recorded in LastError.
                if (cacheItems.Count > 0)
                {
                    using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                    {
                        Command addCacheCmd = new Command(EnglishOnly.CmdletName_AddDeploymentCacheData);
                        addCacheCmd.Parameters.Add(EnglishOnly.ParamName_CacheItems, cacheItems);
                        pipe.Commands.Add(addCacheCmd);
                        // Neither the output nor the error stream is read, so only an exception
                        // reaches LastError.
                        pipe.Invoke();
                    }
                }
               
            }
            catch (System.Exception e)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, e, EventID.PowerDALPowerShellCall);
                lastErrorMessage = e.Message;
            }
        }

        /// <summary>
        /// Remove deployment cache after a server is removed from the store.
        /// </summary>
        /// <param name="server">server name</param>
        private void RemoveDeploymentCache(string server)
        {
            lastErrorMessage = "";
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command removeCacheCmd = new Command(EnglishOnly.CmdletName_RemoveDeploymentCacheData);
                    removeCacheCmd.Parameters.Add(EnglishOnly.ParamName_Server, server);
                    pipe.Commands.Add(removeCacheCmd);
                    // Neither the output nor the error stream is read, so only an exception
                    // reaches LastError.
                    pipe.Invoke();
                }

            }
            catch (System.Exception e)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, e, EventID.PowerDALPowerShellCall);
                lastErrorMessage = e.Message;
            }
        }

        /// <summary>
        /// Create workflow categories
        /// </summary>
        /// <param name="name">The names of the category</param>
        /// <param name="parentCategory">The parentcategory</param>
        public IEnumerable<WorkflowCategory> AddWorkflowCategory(string[] names, object parentCategory)
        {
            IEnumerable<WorkflowCategory> categories = null;
            lastErrorMessage = "";
            // The helper catches its own exceptions and returns null. In that case this method
            // returns null with LastError empty.
            Collection<PSObject> results = AddCategoryHelper(names, parentCategory);

            if (results != null)
            {
                // There is no catch here, so a result that is not a WorkflowCategory throws
                // InvalidCastException to the caller. No output gives an empty list, not null.
                categories = (from temp in ((from t in results
                                            select new
                                            {
                                                PSObject = t,
                                                Category = (WorkflowCategory)t.BaseObject
                                            }))
                             select temp.Category).ToList();
            }
            return categories;
        }

        /// <summary>
        /// Get workflow categories by parent. Parent can be workflow category, server category or null. Null category is the root
        /// </summary>
        /// <param name="parentCategory">parent category</param>
        /// <returns>Collection of categories</returns>
        public IEnumerable<WorkflowCategory> GetWorkflowCategoriesByParent(WorkflowCategory parentCategory)
        {
            Collection<PSObject> categoriesPSObject = null;
            IEnumerable<WorkflowCategory> categories = null;
            lastErrorMessage = "";
            categoriesPSObject = GetCategeoriesByParent(parentCategory);
            if (categoriesPSObject != null)
            {
                // No output gives an empty list, but a failed cmdlet call gives null. A cast
                // failure propagates to the caller.
                categories = (from temp in ((from t in categoriesPSObject
                                            select new
                                            {
                                                PSObject = t,
                                                Category = (WorkflowCategory)t.BaseObject
                                            }))
                             select temp.Category).ToList();
            }
            return categories;
        }

        /// <summary>
        /// return all categories under a parent category. Parent can be workflow category, server category or null. Null category is the root
        /// </summary>
        /// <param name="parentCategory">parent category</param>
        /// <returns>a collection of categories under the parent</returns>
        private Collection<PSObject> GetCategeoriesByParent(object parentCategory)
        {
            Collection<PSObject> results = null;

            // Exceptions are only traced and lastErrorMessage is not touched, so callers see null
            // with LastError empty.
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command getProjCmd = new Command(EnglishOnly.CmdletName_GetCategory);
                    // A null parent is still passed as a value rather than omitted.
                    getProjCmd.Parameters.Add(EnglishOnly.ParamName_ParentCategory, parentCategory);
                    pipe.Commands.Add(getProjCmd);
                    results = pipe.Invoke();
                }
            }
            catch (System.Exception exp)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
            }

            return results;
        }
        /// <summary>
        /// Get all the workflow categories.
        /// </summary>
        public List<WorkflowCategory> WorkflowCategeories
        {
            // There is no try/catch, so any exception propagates to the caller, including the one
            // thrown when no runspace exists before Connect.
            get
            {
                List<WorkflowCategory> categories = null;
                Collection<PSObject> results = null;
                lastErrorMessage = "";
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    // Neither ParentCategory nor the Server switch is passed, so all workflow
                    // categories are returned.
                    Command getProjCmd = new Command(EnglishOnly.CmdletName_GetCategory);
                    pipe.Commands.Add(getProjCmd);
                    results = pipe.Invoke();
                }
                // No output returns null rather than an empty list.
                if (results == null || results.Count == 0)
                    return null;

                // use a Linq query to cast the result set to a WorkflowCategory collection
                categories = (from temp in
                                  ((from t in results
                                    select new
                                    {
                                        PSObject = t,
                                        Category = (WorkflowCategory)t.BaseObject
                                    }))
                              select temp.Category).ToList();
                return categories;
            }
        }

        /// <summary>
        /// Test if need overwrite version; always use the latest version
        /// </summary>
        /// <param name="name">project name</param>
        /// <param name="categoryId">The destination category where the project is imported to. -1 is root category</param>
        /// <param name="projectDirectory">The project directory</param>
        /// <param name="compressBinaries">False - binaries are assembled as they are;True - binaries are compressed</param>
        /// <returns>true if overwriting is needed. false otherwise</returns>
        public bool TestImportWorkflowOverwriteVersion(string name, int categoryId, string projectDirectory, bool compressBinaries)
        {
            bool overwriteWarning = false;
            lastErrorMessage = "";
            // Declared outside the try so that the finally block can still reach the pipeline's
            // error stream when Invoke throws.
            Pipeline pipe = null;
            try
            {
                pipe = wfStoreRunSpace.CreatePipeline();
                using (pipe)
                {
                    Command importCmd = new Command(EnglishOnly.CmdletName_ImportProject);
                    importCmd.Parameters.Add(EnglishOnly.ParamName_Name, name);
                    importCmd.Parameters.Add(EnglishOnly.ParamName_CategoryID, categoryId);
                    importCmd.Parameters.Add(EnglishOnly.ParamName_ProjectDirectory, projectDirectory);
                    importCmd.Parameters.Add(EnglishOnly.ParamName_CompressBinaries, compressBinaries);

                    // With WhatIf set, the cmdlet checks the import without performing it. The
                    // overwrite case arrives as an error record rather than as output.
                    importCmd.Parameters.Add(EnglishOnly.ParamName_WhatIf, true);
                    pipe.Commands.Add(importCmd);

                    pipe.Invoke();
                }
            }
            catch (System.Exception exp)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
                lastErrorMessage = exp.Message;
            }
            finally
            {

                //check the error message if the error is caused by version overwrite warning
                if (pipe != null)
                {
                    Collection<Object> errorCollection = new Collection<Object>();
                    // Only an error whose FullyQualifiedErrorId contains VERSIONOVERWRITEWARNING
                    // (case-sensitive) sets the result. Other error records are ignored here and
                    // do not set LastError.
                    errorCollection = pipe.Error.ReadToEnd();
                    if (errorCollection.Count > 0)
                    {
                        foreach (PSObject err in errorCollection)
                        {
                            ErrorRecord error = (ErrorRecord)err.BaseObject;
                            if (error.FullyQualifiedErrorId.Contains("VERSIONOVERWRITEWARNING"))
                            {
                                overwriteWarning = true;
                                break;
                            }
                        }
                    }
                }
            }
            return overwriteWarning;
        }

        /// <summary>
        /// Import project
        /// </summary>
        /// <param name="name">project name</param>
        /// <param name="categoryId">The destination category where the project is imported to. -1 is root category</param>
        /// <param name="projectDirectory">The project directory</param>
        /// <param name="compressBinaries">False - binaries are assembled as they are;True - binaries are compressed</param>
        /// <returns>A workflow object.</returns>
        public DAL.Workflow ImportWorkflow(string name, int categoryId, string projectDirectory, bool compressBinaries, int? originalID)
        {
            lastErrorMessage = "";
            try
            {
                using (Pipeline wfstorePipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command importCmd = new Command(EnglishOnly.CmdletName_ImportProject);
                    importCmd.Parameters.Add(EnglishOnly.ParamName_Name, name);
                    importCmd.Parameters.Add(EnglishOnly.ParamName_CategoryID, categoryId);
                    importCmd.Parameters.Add(EnglishOnly.ParamName_ProjectDirectory, projectDirectory);
                    importCmd.Parameters.Add(EnglishOnly.ParamName_CompressBinaries, compressBinaries);
                    // This is the same cmdlet as TestImportWorkflowOverwriteVersion, with WhatIf
                    // passed explicitly as false so the import is performed.
                    importCmd.Parameters.Add(EnglishOnly.ParamName_WhatIf, false);
                    // OriginalWorkflowID is added only when a value is given. With no value the
                    // parameter is omitted entirely, not passed as null.
                    if (originalID != null)
                    {
                        importCmd.Parameters.Add(EnglishOnly.ParamName_OriginalWorkflowID, originalID);
                    }
                    wfstorePipe.Commands.Add(importCmd);
                    Collection<PSObject> results = wfstorePipe.Invoke();
                    // No output counts as failure, and the first error record's ErrorDetails
                    // message becomes LastError.
                    if (results == null || results.Count == 0)
                    {                                           
                        Collection<Object> errorCollection = new Collection<Object>();
                        errorCollection = wfstorePipe.Error.ReadToEnd();
                        if (errorCollection.Count > 0)
                        {
                            lastErrorMessage = ((ErrorRecord)((PSObject)errorCollection[0]).BaseObject).ErrorDetails.Message;
                        }
                    }
                    else
                    {
                        // Only the first output object is returned. "as" yields null if that
                        // object is not a Workflow.
                        DAL.Workflow wf = results[0].BaseObject as DAL.Workflow;
                        return wf;
                    }
                }
            }
            catch (System.Exception exp)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
                lastErrorMessage = exp.Message;
            }
            return null;
        }
        /// <summary>
        /// Copy the latest verison of workflow with a new name
        /// </summary>
        /// <param name="name">Project name</param>
        /// <param name="newName">New project name</param>
        /// <returns>True if success. False if error</returns>
        public bool CopyWorkflow(string name, string newName)
        {
            bool ret = false;
            lastErrorMessage = "";
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command copyCmd = new Command(EnglishOnly.CmdletName_CopyProject);
                    copyCmd.Parameters.Add(EnglishOnly.ParamName_Name, name);
                    copyCmd.Parameters.Add(EnglishOnly.ParamName_NewName, newName);
                    pipe.Commands.Add(copyCmd);
                    Collection<PSObject> results = pipe.Invoke();

                    // Success means any output at all. A failure is only traced and LastError
                    // stays empty.
                    if (results == null || results.Count == 0)
                    {
                        TraceHelper.TraceInformation(SourceNameConstants.MUI, EventID.PowerDALPowerShellCall, "CopyProject failed to return any data.");
                    }
                    else
                    {
                        ret = true;
                    }
                }
            }
            catch (System.Exception exp)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
            }
            return ret;
        }


        /// <summary>
        /// Move workflow to a new category
        /// </summary>
        /// <param name="workflow">Workfllow to be moved</param>
        /// <param name="newCategory">New category</param>
        /// <returns>True if success. False if error</returns>
        public bool MoveWorkflow(DAL.Workflow workflow, DAL.WorkflowCategory newCategory) 
        {
            bool ret = false;
            lastErrorMessage = "";
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command MoveCmd = new Command(EnglishOnly.CmdletName_MoveProject);
                    MoveCmd.Parameters.Add(EnglishOnly.ParamName_WorkflowID, workflow.ID);
                    MoveCmd.Parameters.Add(EnglishOnly.ParamName_NewWFCategory, newCategory);
                    pipe.Commands.Add(MoveCmd);
                    Collection<PSObject> results = pipe.Invoke();

                    if (results == null || results.Count == 0)
                    {
                        TraceHelper.TraceInformation(SourceNameConstants.MUI, EventID.PowerDALPowerShellCall, "Move-Project failed to return any data.");
                    }
                    else
                    {
                        ret = true;
                    }
                }
            }
            catch (System.Exception exp)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
                lastErrorMessage = exp.Message;
            }
            return ret;
        }

        /// <summary>
        /// Remove the workflows by IDs
        /// </summary>
        /// <param name="names">The Ids of the workflows to remove</param>
        /// <returns>True, if success; False, otherwise</returns>
        public bool RemoveWorkflow(int[] workflowIds)
        {
            bool removed = false;
            lastErrorMessage = "";
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command removeCmd = new Command(EnglishOnly.CmdletName_RemoveProject);
                    // All IDs go to the cmdlet in a single call.
                    removeCmd.Parameters.Add(EnglishOnly.ParamName_ProjectID, workflowIds);
                    pipe.Commands.Add(removeCmd);
                    pipe.Invoke();
                    // The error stream alone decides the result. A run with no output still counts
                    // as success, and any one error record makes the method return false.
                    if (pipe.Error.Count > 0)
                    {
                        //get error message
                        Collection<object> errorCollection = new Collection<object>();
                        errorCollection = pipe.Error.ReadToEnd();
                        if (errorCollection.Count > 0)
                        {
                            lastErrorMessage = ((ErrorRecord)((PSObject)errorCollection[0]).BaseObject).ErrorDetails.Message;
                        }
                        removed = false;
                    }
                    else
                    {                        
                        removed = true;
                    }
                }
            }
            catch (System.Exception exp)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
                lastErrorMessage = exp.Message;         
            }
            return removed;
        }

        /// <summary>
        /// Export Workflow into a project file or a project tar.gz file
        /// </summary>
        /// <param name="workflowId">workflow ID</param>
        /// <param name="outFile">Output project file (Without the tar.gz file extension)</param>
        /// <param name="outDirectory">WHen exporting it to a tar.gz file, this is the output directory</param>
        /// <param name="decompress">Export it to tar.gz file if true; Export it to a directory of files if true</param>
        /// <returns>True if succeeded; return false otherwise or error</returns>
        public bool ExportWorkflow(int workflowId, string outFile, string outDirectory, bool decompress)
        {
            bool ret = false;
            lastErrorMessage = "";
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command exportCmd = new Command(EnglishOnly.CmdletName_ExportProject);
                    exportCmd.Parameters.Add(EnglishOnly.ParamName_ID, workflowId);
                    exportCmd.Parameters.Add(EnglishOnly.ParamName_Decompress, decompress);
                    // Decompress is always passed. When it is true only outDirectory is sent (as
                    // Dir); when false only outFile is sent (as File). The other path argument is
                    // ignored.
                    if (decompress)
                    {
                        exportCmd.Parameters.Add(EnglishOnly.ParamName_Dir, outDirectory);
                    }
                    else
                    {
                        exportCmd.Parameters.Add(EnglishOnly.ParamName_File, outFile);
                    }
                    pipe.Commands.Add(exportCmd);
                    pipe.Invoke();
                    
                    // The error stream decides the result. A failure is only traced, so LastError
                    // stays empty.
                    if (pipe.Error.Count > 0)
                    {
                        TraceHelper.TraceInformation(SourceNameConstants.MUI, EventID.PowerDALPowerShellCall, "Export-Project failed to return any data.");                        
                        ret = false;
                    }
                    else
                    {
                        ret = true;
                    }
                }
            }
            catch (System.Exception exp)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
            }
            return ret;
        }
       
        /// <summary>
        /// Get the workflow project file
        /// </summary>
        /// <param name="workflowId">Workflow ID</param>
        /// <returns>Workflow project file</returns>
        public byte[] GetWorkflowProjectFile(int workflowId)
        {
            // Returns null when the assembly fetch fails or no project file can be extracted. The
            // extraction step sets no LastError.
            byte[] compressedAssembly = GetWorkflowAssembly(workflowId);
            if (null == compressedAssembly)
            {
                return null;
            }
            CompressionHelper compHelper = new CompressionHelper();
            //when binaries are compressed, only decompress the project file (wf.xoml)
            byte[] projectFile = compHelper.ExtractWorkflowProjectFromCompressedStream(compressedAssembly);
            if (null == projectFile)
            {
                return null;
            }
            return projectFile;
        }

        /// <summary>
        /// Get the workflow project assembly (compressed binaries)
        /// </summary>
        /// <param name="workflowId">Workflow ID</param>
        /// <returns></returns>
        public byte[] GetWorkflowAssembly(int workflowId)
        {
            lastErrorMessage = "";
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command getAssemblyCmd = new Command(EnglishOnly.CmdletName_GetProjectAssembly);
                    getAssemblyCmd.Parameters.Add(EnglishOnly.ParamName_ID, workflowId);
                    pipe.Commands.Add(getAssemblyCmd);
                    Collection<PSObject> results = pipe.Invoke();

                    // Any error record gives null with LastError empty. If no error arrives but
                    // there is no output, results[0] throws ArgumentOutOfRangeException, which is
                    // caught and also gives null.
                    if (pipe.Error.Count > 0)
                    {
                        TraceHelper.TraceInformation(SourceNameConstants.MUI, EventID.PowerDALPowerShellCall, "Get-ProjectAssembly failed to return any data.");                       
                    }
                    else
                    {
                        // Throws InvalidCastException if the first object is not a
                        // CompressionContent. The byte array is returned as the object holds it.
                        CompressionContent content = (CompressionContent)results[0].BaseObject;
                        byte[] projectFile = content.Content;
                        return projectFile;
                    }
                }
            }
            catch (System.Exception exp)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
            }
            return null;
        }

        /// <summary>
        /// Set project level status
        /// </summary>
        /// <param name="name">Workflow name</param>
        /// <param name="newStatus">New status</param>
        /// <returns>true if succeeded. false if failed</returns>
        public bool SetWorkflowStatus(string[] names, Nullable<int> newStatus)
        {
            bool ret = false;
            lastErrorMessage = "";
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command setStatusCmd = new Command(EnglishOnly.CmdletName_SetProjectStatus);
                    // All names go to the cmdlet in a single call. A null status is passed as null
                    // rather than omitted.
                    setStatusCmd.Parameters.Add(EnglishOnly.ParamName_Name, names);
                    setStatusCmd.Parameters.Add(EnglishOnly.ParamName_NewStatus, newStatus);
                    
                    pipe.Commands.Add(setStatusCmd);
                    Collection<PSObject> results = pipe.Invoke();
                    // Success means any output. An empty result is only traced.
                    if (results == null || results.Count == 0)
                    {
                        TraceHelper.TraceInformation(SourceNameConstants.MUI, EventID.PowerDALPowerShellCall, "SetWorkflowProjectStatus failed to return any data.");                        
                        ret = false;
                    }
                    else
                    {
                        ret = true;
                    }
                }
            }
            catch (System.Exception exp)
            {
                lastErrorMessage = exp.Message;
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
            }
            return ret;
        }

        /// <summary>
        /// Check if a workflow exits with the name
        /// </summary>
        /// <param name="name">workflow name</param>
        /// <returns>true if found one or more workflows with the given name; false otherwise</returns>
        public bool WorkflowExists(string name)
        {
            // An empty version adds no Version filter, so every version of the name matches. A
            // failed lookup returns null, and here that reads the same as "does not exist".
            List<DAL.Workflow> workflows = GetWorkflowWithNameAndVersion(name, "");
            if (workflows == null)
            {
                return false;
            }
            if (workflows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get workflow with name (and version)
        /// </summary>
        /// <param name="name">Project name</param>
        /// <param name="version">Project version</param>
        /// <returns>Return the workflow that has the name; Note that name is unique in a store. Return NULL if failed</returns>
        public List<DAL.Workflow> GetWorkflowWithNameAndVersion(string name, string version)
        {
            List<DAL.Workflow> workflows = null;
            lastErrorMessage = "";
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command getProjCmd = new Command(EnglishOnly.CmdletName_GetProject);
                    getProjCmd.Parameters.Add(EnglishOnly.ParamName_Name, name);
                    // An empty version omits the filter. A null version throws
                    // NullReferenceException here, which the catch turns into a null result with
                    // LastError set.
                    if (version.Length > 0)
                    {
                        getProjCmd.Parameters.Add(EnglishOnly.ParamName_Version, version);
                    }

                    pipe.Commands.Add(getProjCmd);
                    Collection<PSObject> results = pipe.Invoke();

                    // use a Linq query to cast the result set to a list of Workflow objects
                    workflows = (from temp in
                                     ((from t in results
                                       select new
                                       {
                                           PSObject = t,
                                           Workflow = (DAL.Workflow)t.BaseObject
                                       }))
                                 select temp.Workflow).ToList();
                    return workflows;
                }
            }
            catch (System.Exception exp)
            {
                lastErrorMessage = exp.Message;
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
            }
            return null;
        }

        /// <summary>
        /// Get workflows under category
        /// </summary>
        /// <param name="name">category</param>
        /// <returns></returns>
        public List<DAL.Workflow> GetWorkflows(DAL.WorkflowCategory category)
        {
            List<DAL.Workflow> workflows = null;
            lastErrorMessage = "";
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command getProjCmd = new Command(EnglishOnly.CmdletName_GetProject);
                    // The category object is passed as given, and null is passed as a value.
                    getProjCmd.Parameters.Add(EnglishOnly.ParamName_Cat, category);
                    
                    pipe.Commands.Add(getProjCmd);
                    Collection<PSObject> results = pipe.Invoke();
                    

                    // use a Linq query to cast the result set to a list of Workflow objects
                    workflows = (from temp in
                                     ((from t in results
                                       select new
                                       {
                                           PSObject = t,
                                           Workflow = (DAL.Workflow)t.BaseObject
                                       }))
                                 select temp.Workflow).ToList();
                    return workflows;
                }
            }
            catch (System.Exception exp)
            {
                lastErrorMessage = exp.Message;
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
            }
            return null;
        }
        /// <summary>
        /// Add an event of workflow history in store DB
        /// </summary>
        /// <param name="workflowId">workflow id</param>
        /// <param name="description">desciption</param>
        public void AddWorkflowHistory(int workflowId, string description)
        {
            lastErrorMessage = "";
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command addHistoryCmd = new Command(EnglishOnly.CmdletName_AddWorkflowHistory);
                    addHistoryCmd.Parameters.Add(EnglishOnly.ParamName_ID, workflowId);
                    addHistoryCmd.Parameters.Add(EnglishOnly.ParamName_Description, description);

                    pipe.Commands.Add(addHistoryCmd);
                    // The output is used only to decide whether to trace. Nothing is returned to
                    // the caller and LastError is never set by a failure.
                    Collection<PSObject> results = pipe.Invoke();
                    if (results == null || results.Count == 0)
                    {
                        TraceHelper.TraceInformation(SourceNameConstants.MUI, EventID.PowerDALPowerShellCall, "SetWorkflowProjectStatus failed to return any data.");                        
                    }
                }
            }
            catch (System.Exception exp)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
            }
        }
        /// <summary>
        /// Get workflow history
        /// </summary>
        /// <param name="workflowId">workflow id</param>
        /// <returns></returns>
        public List<DAL.WorkflowHistoryItem> GetWorkflowHistory(int workflowId)
        {
            List<DAL.WorkflowHistoryItem> history = null;
            lastErrorMessage = "";
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command getHistoryCmd = new Command(EnglishOnly.CmdletName_GetWorkflowHistory);
                    getHistoryCmd.Parameters.Add(EnglishOnly.ParamName_ID, workflowId);                    

                    pipe.Commands.Add(getHistoryCmd);
                    Collection<PSObject> results = pipe.Invoke();

                    // use a Linq query to cast the result set to a list of WorkflowHistoryItem objects
                    history = (from temp in
                                   ((from t in results
                                     select new
                                     {
                                         PSObject = t,
                                         Item = (DAL.WorkflowHistoryItem)t.BaseObject
                                     }))
                               select temp.Item).ToList();
                    return history;
                }
            }
            catch (System.Exception exp)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
            }
            return null;
        }
        /// <summary>
        /// Create a server category under a parent category.
        /// Failed to create any category when one of the new category names is already used in the parent category.
        /// </summary>
        /// <param name="name">The name of the category</param>
        /// <param name="parentCategory">The parentcategory, which could be NULL</param>
        public IEnumerable<ServerCategory> AddCategory(string[] names, object parentCategory)
        {
            IEnumerable<ServerCategory> categories = null;
            lastErrorMessage = "";
            // This calls the same helper with the same arguments as AddWorkflowCategory; only the
            // cast of the results differs.
            Collection<PSObject> results = AddCategoryHelper(names, parentCategory);
            
            if (results != null)
            {
                    // There is no catch here, so a result that is not a ServerCategory throws
                    // InvalidCastException to the caller. No output gives an empty list.
                    categories = (from temp in ((from t in results
                                                select new
                                                {
                                                    PSObject = t,
                                                    Category = (ServerCategory)t.BaseObject
                                                }))
                                  select temp.Category).ToList();
            }
            return categories;
        }
        /// <summary>
        /// Create categories with the given names under a parent category.
        /// </summary>
        /// <param name="names">The names of the categories</param>
        /// <param name="parentCategory">The parent category, which could be NULL</param>
        /// <returns>The created categories; NULL if an error occurred</returns>
        private Collection<PSObject> AddCategoryHelper(string[] names, object parentCategory)
        {
            Collection<PSObject> results = null;
            lastErrorMessage = "";
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command addCmd = new Command(EnglishOnly.CmdletName_AddCategory);
                    // All names go to the cmdlet in a single call.
                    addCmd.Parameters.Add(EnglishOnly.ParamName_Name, names);
                    addCmd.Parameters.Add(EnglishOnly.ParamName_ParentCategory, parentCategory);
                    pipe.Commands.Add(addCmd);
                    results = pipe.Invoke();
                }
            }
            catch (System.Exception exp)
            {
                // lastErrorMessage stays empty after an exception, and the callers receive null.
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
            }
            return results;
        }
        /// <summary>
        /// Move a category to a new parent category. The parent category can be null, which means the new parent is the root.
        /// </summary>
        /// <param name="categoryId">category ID</param>
        /// <param name="newParentCategory">New Parent category</param>
        /// <param name="isServerCategory">If true, this is a server category</param>
        /// <returns></returns>
        public bool MoveCategory(int categoryId, PSObject newParentCategory, bool isServerCategory)
        {
            bool ret = false;
            lastErrorMessage = "";
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command moveCmd = new Command(EnglishOnly.CmdletName_MoveCategory);
                    // The ID parameter is given an array, so the single ID is wrapped.
                    int[] categoryIds = { categoryId };
                    moveCmd.Parameters.Add(EnglishOnly.ParamName_ID, categoryIds);
                    moveCmd.Parameters.Add(EnglishOnly.ParamName_NewParentCategory, newParentCategory);

                    if (isServerCategory)
                    {
                        // Parameters.Add with a name only adds a switch parameter. Its presence
                        // marks a server category; without it the cmdlet handles a workflow
                        // category.
                        moveCmd.Parameters.Add(EnglishOnly.ParamName_Server);
                    }

                    pipe.Commands.Add(moveCmd);
                    Collection<PSObject> retValue = pipe.Invoke();
                    // No output counts as failure, and the first error record's ErrorDetails
                    // message becomes LastError.
                    if (retValue == null || retValue.Count == 0)
                    {                        
                        ret = false;

                        Collection<object> errorCollection = new Collection<object>();
                        errorCollection = pipe.Error.ReadToEnd();
                        if (errorCollection.Count > 0)
                        {
                            ErrorRecord error = (ErrorRecord)((PSObject)errorCollection[0]).BaseObject;
                            lastErrorMessage = error.ErrorDetails.Message;
                        }
                    }
                    else
                    {
                        ret = true;
                    }
                }
            }
            catch (System.Exception exp)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
                lastErrorMessage = exp.Message;
            }
            return ret;
        }
        /// <summary>
        /// Rename an existing category
        /// </summary>
        /// <param name="category">The Category object to be relamed to</param>
        /// <param name="newName">The new category name</param>
        /// <returns>true, if success; false, otherwise</returns>
        public bool RenameCategory(string newName, PSObject category, bool isServerCategory)
        {
            bool ret = false;
            lastErrorMessage = "";
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command renameCmd = new Command(EnglishOnly.CmdletName_RenameCategory);                    
                    renameCmd.Parameters.Add(EnglishOnly.ParamName_Category, category);
                    renameCmd.Parameters.Add(EnglishOnly.ParamName_NewName, newName);

                    if (isServerCategory)
                    {
                        renameCmd.Parameters.Add(EnglishOnly.ParamName_Server);
                    }

                    pipe.Commands.Add(renameCmd);
                    Collection<PSObject> retValue = pipe.Invoke();
                    if (retValue == null || retValue.Count == 0)
                    {
                        Collection<object> errorCollection = new Collection<object>();
                        errorCollection = pipe.Error.ReadToEnd();
                        if (errorCollection.Count > 0)
                        {
                            ErrorRecord error = (ErrorRecord)((PSObject)errorCollection[0]).BaseObject;
                            // This takes the error's Exception.Message, not ErrorDetails.Message
                            // as the other methods do, so LastError text comes from the exception.
                            lastErrorMessage = error.Exception.Message;
                        }
                        ret = false;
                    }
                    else
                    {
                        ret = true;
                    }
                }
            }
            catch (System.Exception exp)
            {
                lastErrorMessage = exp.Message;
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
            }
            return ret;
        }
        /// <summary>
        /// Remove the categories for a given category ID
        /// </summary>
        /// <param name="names">The list of categories to remove</param>
        /// <returns>true, if success; false, otherwise</returns>
        public bool RemoveCategory(PSObject[] categories, bool isServerCategory)
        {
            bool removed = false;
            lastErrorMessage = "";
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command removeCmd = new Command(EnglishOnly.CmdletName_RemoveCategory);
                    // All categories go to the cmdlet in a single call.
                    removeCmd.Parameters.Add(EnglishOnly.ParamName_Category, categories);

                    if (isServerCategory)
                    {
                        removeCmd.Parameters.Add(EnglishOnly.ParamName_Server);
                    }

                    pipe.Commands.Add(removeCmd);
                    pipe.Invoke();
                    // The error stream decides the result. A failure is only traced, so LastError
                    // stays empty unless an exception is thrown.
                    if (pipe.Error.Count > 0)
                    {
                        TraceHelper.TraceInformation(SourceNameConstants.MUI, EventID.PowerDALPowerShellCall, "Remove-Category failed.");                        
                        removed = false;
                    }
                    else
                    {                        
                        removed = true;
                    }
                }
            }
            catch (System.Exception exp)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
                lastErrorMessage = exp.Message;
            }
            return removed;
        }
        /// <summary>
        /// Create server under a parent server category.
        /// Failed to create any category when one of the new server category names is already used in the parent category.
        /// </summary>
        /// <param name="names">The list of names of the server to be added</param>
        /// <param name="serverCategory">The parent server category, which could not be NULL</param>
        /// <returns>Return a list of servers created on succeeded; return NULL if failed.</returns>
        public List<Server> AddServer(string[] names, ServerCategory serverCategory)
        {
            lastErrorMessage = "";
            Collection<PSObject> results;
            List<Server> servers = null;
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command addCmd = new Command(EnglishOnly.CmdletName_AddServer);
                    addCmd.Parameters.Add(EnglishOnly.ParamName_Name, names);
                    addCmd.Parameters.Add(EnglishOnly.ParamName_SVCategory, serverCategory);
                    pipe.Commands.Add(addCmd);
                    results = pipe.Invoke();
                    // No output gives an empty list, not null.
                    if (results != null)
                    {
                            servers = (from temp in ((from t in results
                                                      select new
                                                      {
                                                          PSObject = t,
                                                          Server = (Server)t.BaseObject
                                                      }))
                                       select temp.Server).ToList();
                    }
                }
            }
            catch (System.Exception exp)
            {
                // Traced at Information level with GeneralException, unlike most methods.
                // LastError stays empty and the result is null.
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Information, exp, EventID.GeneralException);
            }
            return servers;
        }
        /// <summary>
        /// Move servers to another server category.
        /// Failed to move any server in the list when any of servers in the list is already in the category.
        /// </summary>
        /// <param name="names">The list of names of the servers to be moved</param>
        /// <param name="newCategoryId">The new server category ID</param>
        /// <returns>Return true if success; false if failure.</returns>
        public bool MoveServer(string[] names, int newCategoryId)
        {
            bool ret = false;
            lastErrorMessage = "";
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {

                    Command moveCmd = new Command(EnglishOnly.CmdletName_MoveServer);
                    moveCmd.Parameters.Add(EnglishOnly.ParamName_Name, names);
                    moveCmd.Parameters.Add(EnglishOnly.ParamName_NewCategoryID, newCategoryId);
                    pipe.Commands.Add(moveCmd);
                    Collection<PSObject> results = pipe.Invoke();
                    // Success means any output. A failure is only traced, so LastError stays
                    // empty.
                    if (results == null || results.Count == 0)
                    {
                        TraceHelper.TraceInformation(SourceNameConstants.MUI, EventID.PowerDALPowerShellCall, "MoveWFSServer failed to return any data.");                        
                    }
                    else
                    {
                        ret = true;
                    }
                }
            }
            catch (System.Exception exp)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
            }
            return ret;
        }
        /// <summary>
        /// Remove servers
        /// </summary>
        /// <param name="names">The list of names of the servers to be removed</param>
        /// <returns></returns>
        public bool RemoveServer(string[] names)
        {
            bool ret = false;
            lastErrorMessage = "";
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command removeCmd = new Command(EnglishOnly.CmdletName_RemoveServer);
                    // All names go to the cmdlet in a single call.
                    removeCmd.Parameters.Add(EnglishOnly.ParamName_Name, names);
                    pipe.Commands.Add(removeCmd);
                    pipe.Invoke();

                    if (pipe.Error.Count > 0)
                    {
                        TraceHelper.TraceInformation(SourceNameConstants.MUI, EventID.PowerDALPowerShellCall, "RemoveWFSServer failed to return any data.");                        
                    }
                    else
                    {
                        ret = true;
                    }
                }
            }
            catch (System.Exception exp)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
            }
            return ret;
        }

        /// <summary>
        /// Get all servers in the WF store.
        /// </summary>
        public List<Server> Servers
        {
            get
            {
                List<Server> servers = null;
                lastErrorMessage = "";
                try
                {
                    using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                    {
                        Command getSVCmd = new Command(EnglishOnly.CmdletName_GetServer);
                        pipe.Commands.Add(getSVCmd);
                        Collection<PSObject> results = pipe.Invoke();
                        // No output returns null rather than an empty list. An exception also
                        // returns null, with LastError empty.
                        if (results == null || results.Count == 0)
                            return null;
                        // use a Linq query to cast the result set to a Server collection
                        servers = (from temp in
                                       ((from t in results
                                         select new
                                         {
                                             PSObject = t,
                                             Server = (Server)t.BaseObject
                                         }))
                                   select temp.Server).ToList();
                    }
                }
                catch (System.Exception exp)
                {
                    TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
                }
                return servers;
            }
        }

        /// <summary>
        /// return all categories under a parent category. Parent can be workflow category, server category or null. Null category is the root
        /// </summary>
        /// <param name="parentCategory">parent category</param>
        /// <returns>a collection of categories under the parent</returns>
        public IEnumerable<ServerCategory> GetServerCategoriesByParent(ServerCategory parentCategory)
        {
            Collection<PSObject> categoriesPSObject = null;
            IEnumerable<ServerCategory> categories = null;
            lastErrorMessage = "";
            try
            {
                categoriesPSObject = GetCategeoriesByParent(parentCategory);
                // Unlike GetWorkflowCategoriesByParent, an empty result returns null here rather
                // than an empty list.
                if (categoriesPSObject != null && categoriesPSObject.Count > 0)
                {
                    categories = (from temp in ((from t in categoriesPSObject
                                                select new
                                                {
                                                    PSObject = t,
                                                    Category = (ServerCategory)t.BaseObject
                                                }))
                                 select temp.Category).ToList();
                }
            }
            catch (System.Exception exp)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
                lastErrorMessage = exp.Message;
            }
            return categories;
        }


        /// <summary>
        /// Get all server categoreis
        /// </summary>
        public List<ServerCategory> ServerCategories
        {
            get
            {
                Collection<PSObject> results = null;
                List<ServerCategory> categories = null;
                try
                {
                    lastErrorMessage = "";
                    using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                    {
                        Command getSVCmd = new Command(EnglishOnly.CmdletName_GetCategory);
                        // This is the same cmdlet as WorkflowCategeories. Only the Server switch
                        // selects server categories.
                        getSVCmd.Parameters.Add(EnglishOnly.ParamName_Server);

                        pipe.Commands.Add(getSVCmd);
                        results = pipe.Invoke();

                    }
                    if (results == null || results.Count == 0)
                        return null;

                    // use a Linq query to cast the result set to a ServerCategory collection
                    categories = (from temp in
                                      ((from t in results
                                        select new
                                        {
                                            PSObject = t,
                                            Category = (ServerCategory)t.BaseObject
                                        }))
                                  select temp.Category).ToList();

                }
                catch (System.Exception exp)
                {
                    TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
                    lastErrorMessage = exp.Message;
                }
                return categories;
            }
        }
        /// <summary>
        /// Get the users assigned to store roles
        /// </summary>
        /// <param name="roles">The role, if null get all</param>
        public List<User> GetStoreRoleAssignment(RoleType[] roles)
        {
            List<User> users = null;
            lastErrorMessage = "";
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command getSACmd = new Command(EnglishOnly.CmdletName_GetStoreRoleAssignment);
                    // A null or empty role array omits the Role parameter, so assignments for
                    // every role are returned.
                    if (roles != null && roles.Length > 0)
                    {
                        getSACmd.Parameters.Add(EnglishOnly.ParamName_Role, roles);
                    }
                    pipe.Commands.Add(getSACmd);
                    Collection<PSObject> results = pipe.Invoke();
                    // A null first item is treated as no result, so the whole result is null.
                    if (results != null && results.Count>0 && results[0] != null)
                    {
                        // use a Linq query to cast the result set to a User collection
                        users = (from temp in
                                     ((from t in results
                                       select new
                                       {
                                           PSObject = t,
                                           User = (User)t.BaseObject
                                       }))
                                 select temp.User).ToList();
                    }
                }
            }
            catch (System.Exception exp)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
                lastErrorMessage = exp.Message;
            }
            return users;
        }
        /// <summary>
        /// Get store role
        /// </summary>
        public List<RoleType> GetStoreRole()
        {
            List<RoleType> roles = null;
            lastErrorMessage = "";
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command getSARCmd = new Command(EnglishOnly.CmdletName_GetStoreRole);
                    pipe.Commands.Add(getSARCmd);
                    Collection<PSObject> results = pipe.Invoke();
                    // use a Linq query to cast the result set to a RoleType collection
                    roles = (from temp in
                                 ((from t in results
                                   select new
                                   {
                                       PSObject = t,
                                       Role = (RoleType)t.BaseObject
                                   }))
                                 select temp.Role).ToList();
                }
            }
            catch (System.Exception exp)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, exp, EventID.PowerDALPowerShellCall);
                lastErrorMessage = exp.Message;
            }
            return roles;
        }
        /// <summary>
        /// Add a windows domain user or group into the store as WF store administrator
        /// </summary>
        /// <param name="account">Windows user or group account, in domain\username format</param>
        /// <param name="role">role to be assigned to the user</param>
        /// <returns>the assigned user if operation succeeded, null otherwise</returns>
        public User AddStoreRoleAssignment(string account, RoleType role)
        {
            Collection<PSObject> results = null;
            List<User> users = null;
            // A null, empty or all-whitespace account returns null before LastError is cleared, so
            // LastError keeps the previous call's message.
            if (account == null || account.Trim().Length == 0)
            {
                return null;
            }
            lastErrorMessage = "";
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command addSACmd = new Command(EnglishOnly.CmdletName_AddStoreRoleAssignment);
                    addSACmd.Parameters.Add(EnglishOnly.ParamName_Account, account);
                    addSACmd.Parameters.Add(EnglishOnly.ParamName_Role, role);
                    pipe.Commands.Add(addSACmd);
                    results = pipe.Invoke();

                    //get error message
                    Collection<Object> errorCollection = new Collection<Object>();
                    // The error stream is read whatever the output, so LastError can hold a
                    // message even when a user is returned.
                    errorCollection = pipe.Error.ReadToEnd();
                    if (errorCollection.Count > 0)
                    {
                        lastErrorMessage = ((ErrorRecord)((PSObject)errorCollection[0]).BaseObject).ErrorDetails.Message;
                    }

                    if (results != null && results.Count>0 && results[0] != null)
                    {
                        users = (from temp in
                                     ((from t in results
                                       select new
                                       {
                                           PSObject = t,
                                           User = (User)t.BaseObject
                                       }))
                                 select temp.User).ToList();
                    }
                }

            }
            catch (System.Exception exp)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Information, exp, EventID.GeneralException);
                lastErrorMessage = exp.Message;
            }
            // Only the first user is returned; any further output objects are dropped.
            if (users != null && users.Count>0)
            {
                return users[0];
            }
            
            return null;
        }
        /// <summary>
        /// Remove the Access Management user assignment from the system
        /// </summary>
        /// <param name="name">Name of the assigned Windows user or group account. name must be in domain\username format.</param>
        /// <param name="role">user role</param>
        /// <returns></returns>
        public bool RemoveStoreRoleAssignment(string account, RoleType role)
        {
            bool removed = false;
            // A blank account returns false before LastError is cleared, so LastError keeps the
            // previous call's message.
            if (account == null || account.Trim().Length == 0)
            {
                return false;
            }
            lastErrorMessage = "";
            try
            {
                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command removeSACmd = new Command(EnglishOnly.CmdletName_RemoveStoreRoleAssignment);
                    removeSACmd.Parameters.Add(EnglishOnly.ParamName_Account, account);
                    removeSACmd.Parameters.Add(EnglishOnly.ParamName_Role, role);
                    pipe.Commands.Add(removeSACmd);
                    pipe.Invoke();
                    if (pipe.Error.Count > 0)
                    {
                        TraceHelper.TraceInformation(SourceNameConstants.MUI, EventID.PowerDALPowerShellCall, "Remove-StoreRoleAssignment failed to to remove the user assignment.");                        
                    }
                    else
                    {
                        removed = true;
                    }
                }
            }
            catch (System.Exception exp)
            {
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Information, exp, EventID.GeneralException);
            }
            return removed;
        }

        public string DataSource
        {
            get
            {
                return datasource;
            }
            set
            {
                datasource = value;
            }
        }
        public string Database
        {
            get
            {
                return database;
            }
            set
            {
                database = value;
            }
        }

        /// <summary>
        /// Connect to the store DB using specified DB server and database name
        /// </summary>
        /// <param name="ds">DB server name or DB server and instance name pair (Note: Alias is not supported)</param>
        /// <param name="database">Database name on the DB server</param>
        /// <returns>Return true if succeeded; return False if failed. The error message can be retrieved by calling LatError property.</returns>
        public bool Connect(string ds, string database)
        {
            bool retVal = false;
            lastErrorMessage = "";
            try
            {
                // The snap-in is added to the configuration before the runspace is created, so its
                // cmdlets resolve in every pipeline opened on this runspace.
                RunspaceConfiguration rsConfig = RunspaceConfiguration.Create();
                PSSnapInException snapInException;
                rsConfig.AddPSSnapIn(EnglishOnly.SnapinName_Obrotro_WorkflowStudio_DataStore, out snapInException);

                // Each Connect assigns a new runspace to the field, replacing the one from any
                // earlier call.
                wfStoreRunSpace = RunspaceFactory.CreateRunspace(rsConfig);
                wfStoreRunSpace.Open();

                using (Pipeline pipe = wfStoreRunSpace.CreatePipeline())
                {
                    Command initConnectionCmd = new Command(EnglishOnly.CmdletName_InitializeDSConnection);
                    initConnectionCmd.Parameters.Add(EnglishOnly.ParamName_DS, ds);
                    initConnectionCmd.Parameters.Add(EnglishOnly.ParamName_DBN, database);
                    pipe.Commands.Add(initConnectionCmd);
                    // The output and error stream of the connection cmdlet are not read, so only
                    // an exception makes Connect return false.
                    pipe.Invoke();
                    // DataSource and Database are recorded only after the connection cmdlet
                    // returns without throwing.
                    DataSource = ds;
                    Database = database;
                    retVal = true;
                }
            }
            catch (System.Exception e)
            {
                lastErrorMessage = e.Message;
                TraceHelper.TraceException(SourceNameConstants.MUI, System.Diagnostics.TraceEventType.Error, e, EventID.LogonError);
            }
          

            return retVal;
        }

       //servers that the workflow is deployed to, returned by PowerShell cmdlet is-workflowdeployed
        public List<String> InUseServers
        {
            // Set only by IsWorkflowDeployed, and null until a call there returns a server list.
            get { return inUseServers; }
        }
        /// <summary>
        /// return lastErrorMessage
        /// </summary>
        /// <returns>lastErrorMessage</returns>
        public string LastError
        {
            // Holds the message recorded by the most recent member that set one. See the field for
            // the paths that leave it empty on failure.
            get { return lastErrorMessage; }
        }
    }
}
