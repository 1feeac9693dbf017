/*
 * Runs as a workflow activity that backs up one or more Group Policy objects into a folder and
 * outputs the ones whose backup returned a result. At design time, setting GPODomain loads that
 * domain's GPOs through GPOHelper and caches their GUIDs and names. The GPOName and GPOGuid
 * getters then hand those cached lists to the DropDownList editor. At run time Execute resolves
 * GPOs in one of two ways: from the InputGPO objects, narrowed by any non-empty domain, name or
 * GUID, or else by a domain, name and GUID lookup. It then makes sure the destination folder
 * exists or can be created, and calls Backup on each GPO. Any exception raised during execution is
 * rethrown as a single message that also carries the inner exception's text.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy
{
    using System;
    using System.ComponentModel;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Design;
    using System.IO;
    using System.Diagnostics;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.Runtime;

    using Obrotro.WorkflowStudio;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.User;
    using GPMGMTLib;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties;

    /// <summary>
    /// Backup GPO
    /// </summary>
    [LocDisplayName("ActivityName_BackUpGPO", typeof(BackupGPO))]
    [LocDescription("ActivityDesc_BackUpGPO", typeof(BackupGPO))]
    [ActivityTreePath("ActivityTreePath_GroupPolicy", typeof(BackupGPO))]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(AssemblyType = typeof(BackupGPO), ImageResourceName = "Resources.BackupGPO32.png")]
    [ActivityValidator(typeof(BackupGPOValidator))]
    [ToolboxBitmap(typeof(BackupGPO), "Resources.BackupGPO16.png")]
    public class BackupGPO : ActivityBase
    {
        /// <summary>
        /// InputGPOProperty
        /// </summary>
        public static DependencyProperty InputGPOProperty = DependencyProperty.Register("InputGPO", typeof(Object), typeof(BackupGPO));

        /// <summary>
        /// Accepts one GPOObject or a list or collection of them; Execute flattens it with
        /// GetAsList, and when it is set the GPODomain requirement is lifted.
        /// </summary>
        [LocDisplayName("PropName_InputGPO", typeof(BackupGPO))]
        [LocDescription("PropDesc_InputGPO_BackupGPO", typeof(BackupGPO))]
        [BindTypes(new Type[] { typeof(GPOObject), typeof(GPOObject[]), typeof(List<GPOObject>), typeof(Collection<GPOObject>) })]
        [Category("Parameters (find GPO by input)")]
        public Object InputGPO
        {
            get
            {
                return (Object)(base.GetValue(BackupGPO.InputGPOProperty));
            }
            set
            {
                base.SetValue(BackupGPO.InputGPOProperty, value);
            }
        }

        /// <summary>
        /// GPODomainProperty
        /// </summary>
        public static DependencyProperty GPODomainProperty = DependencyProperty.Register("GPODomain", typeof(string), typeof(BackupGPO));

        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDisplayName("PropName_GPODomain", typeof(BackupGPO))]
        [LocDescription("PropDesc_GPODomain_BackupGPO", typeof(BackupGPO))]
        [Category("Parameters (find GPO by name)")]
        public string GPODomain
        {
            get
            {
                return ((string)(base.GetValue(BackupGPO.GPODomainProperty)));
            }
            set
            {
                base.SetValue(BackupGPO.GPODomainProperty, value);
                // Every assignment runs a GPO lookup for the new value, so the cached GUID and
                // name lists always reflect the most recently assigned domain.
                Collection<GPMGPO> gpos = GPOHelper.GetGPOList(value);

                _GuidList = GPOHelper.GetListEntriesForGuids(gpos);
                _NameList = GPOHelper.GetListEntriesForNames(gpos);
            }
        }

        /// <summary>
        /// GPONameProperty
        /// </summary>
        public static DependencyProperty GPONameProperty = DependencyProperty.Register("GPOName", typeof(string), typeof(BackupGPO));

        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropName_GPOName", typeof(BackupGPO))]
        [LocDescription("PropDesc_GPOName_BackupGPO", typeof(BackupGPO))]
        [Category("Parameters (find GPO by name)")]
        public string GPOName
        {
            get
            {
                // listEntries is reached through the DropDownList type and so is shared by every
                // activity; the getter points it at this instance's cached names just before
                // returning, so the editor shows the names from the last GPODomain assignment.
                DropDownList.listEntries = _NameList;
                return ((string)(base.GetValue(BackupGPO.GPONameProperty)));
            }
            set
            {
                base.SetValue(BackupGPO.GPONameProperty, value);
            }
        }

        /// <summary>
        /// GPOGuidProperty
        /// </summary>
        public static DependencyProperty GPOGuidProperty = DependencyProperty.Register("GPOGuid", typeof(string), typeof(BackupGPO));

        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropName_GPOGUID", typeof(BackupGPO))]
        [LocDescription("PropDesc_GPOGUID_BackupGPO", typeof(BackupGPO))]
        [Category("Parameters (find GPO by name)")]
        public string GPOGuid
        {
            get
            {
                // Same hand-off as GPOName, but with the cached GUID list, so the GUID drop-down
                // lists the GUIDs of the last assigned domain.
                DropDownList.listEntries = _GuidList;
                return ((string)(base.GetValue(BackupGPO.GPOGuidProperty)));
            }
            set
            {
                base.SetValue(BackupGPO.GPOGuidProperty, value);
            }
        }

        /// <summary>
        /// CommentProperty
        /// </summary>
        public static DependencyProperty CommentProperty = DependencyProperty.Register("Comment", typeof(string), typeof(BackupGPO));

        /// <summary>
        /// Passed unchanged to every GPO's Backup call as the backup comment.
        /// </summary>
        [LocDisplayName("PropName_BackupComment", typeof(BackupGPO))]
        [LocCategory("Parameters", typeof(BackupGPO))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDescription("PropDesc_BackupComment", typeof(BackupGPO))]
        public string Comment
        {
            get
            {
                return ((string)(base.GetValue(BackupGPO.CommentProperty)));
            }
            set
            {
                base.SetValue(BackupGPO.CommentProperty, value);
            }
        }

        /// <summary>
        /// DestinationFolderProperty
        /// </summary>
        public static DependencyProperty DestinationFolderProperty = DependencyProperty.Register("DestinationFolder", typeof(string), typeof(BackupGPO));

        /// <summary>
        /// Required at run time; if the folder is missing, Execute creates it only when
        /// CreateDestinationFolder resolves to true, otherwise it fails.
        /// </summary>
        [Editor(typeof(OpenFolderEditor), typeof(UITypeEditor))]
        [LocDisplayName("PropName_DestinationFolder", typeof(BackupGPO))]
        [LocDescription("PropDesc_DestinationFolder", typeof(BackupGPO))]
        [LocCategory("Parameters", typeof(BackupGPO))]

        public string DestinationFolder
        {
            get
            {
                return ((string)(base.GetValue(BackupGPO.DestinationFolderProperty)));
            }
            set
            {
                base.SetValue(BackupGPO.DestinationFolderProperty, value);
            }
        }

        /// <summary>
        /// CreateDestinationFolderProperty
        /// </summary>
        public static DependencyProperty CreateDestinationFolderProperty = DependencyProperty.Register("CreateDestinationFolder", typeof(Object), typeof(BackupGPO));

        [LocDisplayName("PropName_CreateDestinationFolder", typeof(BackupGPO))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDescription("PropDesc_CreateDestinationFolder", typeof(BackupGPO))]
        [LocCategory("Parameters", typeof(BackupGPO))]
        [LocDefaultValue(typeof(string), "TrueString", typeof(BackupGPO), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.EnglishOnly")]
        public Object CreateDestinationFolder
        {
            get
            {
                // Add property to list
                string[] listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                // Copies the boolean choice strings into a fresh array, so the editor receives its
                // own array rather than GlobalUtilities.BoolValues itself.
                GlobalUtilities.BoolValues.CopyTo(listEntries, 0);

                DropDownList.listEntries = listEntries;
                return ((Object)(base.GetValue(BackupGPO.CreateDestinationFolderProperty)));
            }
            set
            {
                // A non-null value is normalised by EditorHelper and only its valid-string form is
                // stored; the variable and binding-string outputs are discarded. Null resets the
                // property to bool.TrueString, which is "True".
                if (value != null)
                {
                    DependencyProperty property = CreateDestinationFolderProperty;

                    string outAsVariable;
                    string outAsBindingString;
                    string outAsValidString = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(property), this, property, out outAsVariable, out outAsBindingString);

                    SetValue(property, outAsValidString);
                }
                else
                {
                    base.SetValue(BackupGPO.CreateDestinationFolderProperty, bool.TrueString);
                }
            }
        }


        /// <summary>
        /// GPOCollectionOutputProperty
        /// </summary>
        public static DependencyProperty GPOCollectionOutputProperty = DependencyProperty.Register("GPOCollectionOutput", typeof(Object), typeof(BackupGPO));

        [LocDescription("PropDesc_BackedUpGPOs", typeof(BackupGPO))]
        [LocCategory("Category_ReadOnlyOutput", typeof(BackupGPO))]
        [LocDisplayName("PropName_BackedUpGPOs", typeof(BackupGPO))]
        [Output()]
        [ReadOnly(true)]
        [BindTypes(new Type[] { typeof(GPOObject), typeof(Collection<GPOObject>) })]
        public Object GPOCollectionOutput
        {
            get
            {
                return ((Object)(base.GetValue(BackupGPO.GPOCollectionOutputProperty)));
            }
            set
            {
                base.SetValue(BackupGPO.GPOCollectionOutputProperty, value);
            }
        }

        /// <summary>
        /// GUID entries for the GPOs of the last assigned domain; null until GPODomain has been set
        /// at least once.
        /// </summary>
        private string[] _GuidList;

        private string[] _NameList;

        public BackupGPO()
        {
            this.InitializeComponent();

            // Goes through the property setter, so the default "True" is stored by way of the
            // EditorHelper path.
            CreateDestinationFolder = bool.TrueString;
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "backupGPO";
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Runs before any property is read, so every check below sees the values this call
            // leaves behind.
            ExpandStringProperties(executionContext.Activity);

            try
            {
                // Collects the GPMGPO objects that matched the input objects in AD; if it stays
                // empty, the later lookup by domain, name and GUID replaces it.
                Collection<GPMGPO> gposFilteredByInput = new Collection<GPMGPO>();

                IList<GPOObject> gposFromInputNotFoundInAD = new List<GPOObject>();
                IList<GPMGPO> gposBackupFailed = new List<GPMGPO>();

                // If there is input, match it to gpos in AD.  If matched, use, otherwise add to an collection.
                if (InputGPO != null)
                {
                    List<GPOObject> inputObjects = new List<GPOObject>();
                    // GetAsList fills inputObjects from whichever bound shape InputGPO holds; a
                    // null or empty result means it held no GPOObject, and that is reported as a
                    // wrong-type error.
                    GetAsList<GPOObject>(InputGPO, ref inputObjects);
                    if (inputObjects == null || inputObjects.Count == 0)
                    {
                        throw new Exception(string.Format(Resources.ERR_PropertyNotRightType, Resources.PropName_InputGPO));
                    }
                    foreach (GPOObject inObject in inputObjects)
                    {
                        // Looks up each input by its domain, display name and ID; a null result
                        // means no match in AD, and that input is set aside rather than failing
                        // the run.
                        GPMGPO inputGPO = GPOHelper.GetGPO(inObject.DomainName, inObject.DisplayName, inObject.ID);
                        if (inputGPO != null)
                        {
                            gposFilteredByInput.Add(inputGPO);
                        }
                        else
                        {
                            gposFromInputNotFoundInAD.Add(inObject);
                        }
                    }
                }

                // validation of the UI properties: InputGPO may not match AD, but still consider the GPODomain, GPOName, or GPOGuid to see if that matches AD fully.
                // if no InputObject, we must have a domain
                if (InputGPO == null && string.IsNullOrEmpty(GPODomain))
                {
                    // Needs at least one of InputGPO or GPODomain. If InputGPO was given but
                    // nothing matched, execution still reaches the domain lookup below with
                    // whatever GPODomain holds.
                    throw new ArgumentException(string.Format(Resources.ERR_RequiredProperties_14, Resources.PropName_InputGPO, Resources.PropName_GPODomain));
                }

                // DestinationFolder is required
                if (string.IsNullOrEmpty(DestinationFolder))
                {
                    throw new ArgumentException(string.Format(Resources.ERR_BackupDestinationFolderNotSpecified, Resources.PropName_DestinationFolder));

                }

                // if the DestinationFolder doesn't exist
                if (!Directory.Exists(DestinationFolder))
                {
                    // The flag is converted to a string and then to a boolean; only a true result
                    // allows the missing folder to be created.
                    if (!GlobalUtilities.GetBooleanValue(LocalUtilities.ConvertObjectToString(CreateDestinationFolder)))
                    {
                        throw new Exception(string.Format(Resources.ERR_ReportFolderDoesntExistCreateFalse,
                            DestinationFolder, Resources.PropName_DestinationFolder));
                    }
                    else
                    {
                        Directory.CreateDirectory(DestinationFolder);
                    }
                }

                // if no GPO object from an input list was found, then we must take the info from the properties (name, domain, guid) to find the gpo
                // otherwise, just use the ones we found
                if (gposFilteredByInput.Count > 0)
                {
                    // We found at least one input gpo that also appears in AD, consider the other input filters too (name, domain, guid)
                    Collection<GPMGPO> gposFilteredOnly = new Collection<GPMGPO>();

                    // Keeps a matched input GPO only if it agrees, case-insensitively, with every
                    // non-empty filter among GPODomain, GPOName and GPOGuid. Example: inputs A in
                    // x.com and B in y.com with GPODomain "X.COM" leave only A.
                    foreach (GPMGPO gpo in gposFilteredByInput)
                    {
                        bool left = true;
                        if (!string.IsNullOrEmpty(GPODomain) && string.Compare(GPODomain, gpo.DomainName, true) != 0)
                        {
                            left = false;
                        }
                        if (!string.IsNullOrEmpty(GPOName) && string.Compare(GPOName, gpo.DisplayName, true) != 0)
                        {
                            left = false;
                        }
                        if (!string.IsNullOrEmpty(GPOGuid) && string.Compare(GPOGuid, gpo.ID, true) != 0)
                        {
                            left = false;
                        }

                        if (left)
                        {
                            gposFilteredOnly.Add(gpo);
                        }

                    }
                    // Copies the survivors back into the same collection, so the backup loop reads
                    // one variable whichever branch ran.
                    gposFilteredByInput.Clear();
                    foreach (GPMGPO filteredGpo in gposFilteredOnly)
                    {
                        gposFilteredByInput.Add(filteredGpo);
                    }
                    // Filters that reject every matched input are an error, even though the inputs
                    // themselves were found in AD.
                    if (gposFilteredByInput.Count == 0)
                    {
                        throw new ArgumentException(Resources.ERR_NoGPOsMatchFilters);
                    }

                }
                else
                {
                    // Reached when there was no input or no input matched AD; searches GPODomain
                    // using the name and GUID filters instead.
                    gposFilteredByInput = GPOHelper.GetGPOList(GPODomain, this.GPOName, this.GPOGuid);
                    if (gposFilteredByInput.Count == 0)
                    {
                        throw new ArgumentException(Resources.ERR_NoGPOsFound);
                    }
                }

                // we have set of gpos to backup, so go do it...
                Collection<GPOObject> gposFinished = new Collection<GPOObject>();

                foreach (GPMGPO gpoToBackup in gposFilteredByInput)
                {
                    object oComment = null;
                    object oBackupLocation = null;
                    // Both ref arguments start as null. A non-null Result counts as success, and
                    // the GPO is wrapped as a GPOObject for output; otherwise the GPO goes to the
                    // failed list, and the run continues.
                    GPMResultClass result = (GPMResultClass)(gpoToBackup.Backup(DestinationFolder, Comment, ref oComment, ref oBackupLocation));
                    if (result.Result != null)
                    {
                        gposFinished.Add(new GPOObject(gpoToBackup));
                    }
                    else
                    {
                        gposBackupFailed.Add(gpoToBackup);
                    }
                }

                // give the ones we were able to backup as output (either input gpos or ones filtered by name, guid, etc)
                this.GPOCollectionOutput = gposFinished;
            }
            catch (Exception e)
            {
                // Every exception thrown above, including the ArgumentExceptions, ends up as a
                // plain Exception whose message combines the original message and any inner
                // exception text; the original object is not attached as InnerException.
                string errMsg = string.Format(Resources.ERR_SomeError, e.Message.ToString());
                if (e.InnerException != null && e.InnerException.ToString().Length > 0)
                {
                    errMsg += string.Format(Resources.ERR_AdditionalErrorInfo, Environment.NewLine, e.InnerException.ToString());
                }
                throw new Exception(errMsg);
            }

            // Reached only when no exception was thrown; the backups run inside this call, so the
            // activity closes immediately.
            return ActivityExecutionStatus.Closed;
        }
    }
}
