/*
 * Defines a Windows Workflow activity that changes the security of a Group Policy Object: for each
 * trustee SID it adds or removes a delegation permission and the apply permission, or removes the
 * trustee outright, then writes the result back and outputs the GPO. The GPO comes either from a
 * bound GPOObject input or from a domain plus a name or GUID. The domain setter also caches name
 * and GUID lists, which the GPOName and GPOGuid getters hand to a shared drop-down editor. A
 * companion validator checks at design time the same property combinations that Execute enforces
 * at run time. It also checks GUID format, that trustees are present and that both operations are
 * not NoChange.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;

using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy;

namespace Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy
{
    #region ActivityDesigner

    // The ActivityValidator attribute ties this activity to SecureGPOValidator below, so those
    // design-time checks run whenever the workflow is validated; the remaining attributes supply
    // the designer, icons and localized names.
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.SecureGPO32.png", AssemblyType = typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
    #endregion
    [ActivityTreePath("ActivityTreePath_GroupPolicy", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]    
    [ToolboxBitmapAttribute(typeof(ActivityLibrary.GroupPolicy.SecureGPO), "Resources.SecureGPO16.png")]
    [LocDisplayName("ActivityName_SecureGPO", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
    [LocDescription("ActivityDesc_SecureGPO", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]    
    [System.Workflow.ComponentModel.Compiler.ActivityValidator(typeof(ActivityLibrary.GroupPolicy.SecureGPOValidator))]
    public class SecureGPO : User.ActivityBase
    {
        
        /// <summary>
        /// Filled by the GPODomain setter from the GPOs returned for that domain, and read by the
        /// GPOGuid and GPOName getters; both stay null until GPODomain is assigned for the first
        /// time.
        /// </summary>
        private string[] _GuidList;
        private string[] _NameList;      

        /// <summary>
        /// Sets defaults that match the designer attributes on the properties. Both
        /// DelegationOperation and ApplyPermission start at PerfAction, so a fresh activity adds
        /// both a delegation permission and the apply permission for each trustee. The delegation
        /// level starts at read and the action at Add. TrusteeSidList starts as an empty list
        /// rather than null, which Execute relies on when it falls back to that list and reads
        /// Count.
        /// </summary>
        public SecureGPO()
        {
            InitializeComponent();

            //Allow user to not select required parameters.
            ApplyPermission = DelegationActionType.PerfAction;
            DelegationOperation = DelegationActionType.PerfAction;

            TrusteeSidList = new List<string>();
            delegationPermission = GPMPermissionsGpoDelegation.permGPORead;
            TaskAction = ActionType.Add;
        }
     
        #region Activity Parameters

        #region Attached Properties

        /// <summary>
        /// Registered as object rather than a concrete type, so a binding may supply any of the
        /// types listed in the BindTypes attribute of the matching property; Execute converts them
        /// with GetAs and GetAsList.
        /// </summary>
        public static DependencyProperty InputGPOProperty = DependencyProperty.Register("InputGPO", typeof(object), typeof(ActivityLibrary.GroupPolicy.SecureGPO));
        public static DependencyProperty InputTrusteeProperty = DependencyProperty.Register("InputTrustee", typeof(object), typeof(ActivityLibrary.GroupPolicy.SecureGPO));

        /// <summary>
        /// Plain string dependency properties; Execute trims them after expansion and uses them
        /// only when InputGPO yields no GPO.
        /// </summary>
        public static DependencyProperty GPODomainProperty = DependencyProperty.Register("GPODomain", typeof(string), typeof(ActivityLibrary.GroupPolicy.SecureGPO));
        public static DependencyProperty GPONameProperty = DependencyProperty.Register("GPOName", typeof(string), typeof(ActivityLibrary.GroupPolicy.SecureGPO));
        public static DependencyProperty GPOGuidProperty = DependencyProperty.Register("GPOGuid", typeof(string), typeof(ActivityLibrary.GroupPolicy.SecureGPO));
        
        /// <summary>
        /// Set by Execute only after every trustee has been processed; the ReadOnly attribute keeps
        /// it from being edited in the property grid.
        /// </summary>
        public static DependencyProperty GPOOutputProperty = DependencyProperty.Register("GPOOutput", typeof(Object), typeof(ActivityLibrary.GroupPolicy.SecureGPO));
        /// <summary>
        /// Backing field for DelegationPermission, kept as a plain field rather than a registered
        /// dependency property; it is cast to GPMPermissionType when permissions are created.
        /// </summary>
        private GPMPermissionsGpoDelegation delegationPermission;

        #endregion

        #region Properties

        //Default values should be typed, so that user will know the type when changing binding to a value.

        //Changed to allow more flexibility with how the user can find the object...
        //
        //              Input GPO = Option 1            |   Input GPO = Null      
        // -------------------------------------------------------------------------------
        // GPO Domain = Binding string      |   GPO Domain = Binding string
        // GPO Name = null                  |   GPO Name   = Valid GPO name
        // GPO GUID = null                  |   GPO GUID   = null or binding string
        //
        // OR
        //
        //              Input GPO = Option 2            |   Input GPO = Null 
        // -------------------------------------------------------------------------------
        // GPO Domain = Binding string      |   GPO Domain = Binding string
        // GPO Name = null                  |   GPO Name   = <Empty> 
        // GPO GUID = null                  |   GPO GUID   = Valid GUID    
        //
        //
        // OR
        //
        //              Input GPO = Orption 3            |   Input GPO = Null 
        // -------------------------------------------------------------------------------
        // GPO Domain = Binding string      |   GPO Domain = Binding string
        // GPO Name = Valid GPO Name        |   GPO Name   = <Empty>
        // GPO GUID = <empty>               |   GPO GUID   = Valid GUID
        //
        //


        [LocCategory("Parameters", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]        
        [LocDescription("PropDesc_DelegationPermission", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [LocDisplayName("PropName_DelegationPermission", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [DefaultValue(GPMPermissionsGpoDelegation.permGPORead)]
        public GPMPermissionsGpoDelegation DelegationPermission
        {
            get
            {
                return this.delegationPermission;
            }
            set
            {
                delegationPermission = value;
            }
        }

        /// <summary>
        /// PerfAction makes Execute create a permission at the DelegationPermission level for each
        /// trustee. Any other value skips that permission, so Add and Remove then touch only the
        /// apply permission.
        /// </summary>
        [LocCategory("Parameters", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [LocDescription("PropDesc_ApplyDelegationOperation", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [LocDisplayName("PropName_ApplyDelegationOperation", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [LocDefaultValue(typeof(string), "PerformSelectedAction", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        public DelegationActionType DelegationOperation
        {
            get
            {
                return delegationOperation;
            }
            set
            {
                delegationOperation = value;
            }
        }
        private DelegationActionType delegationOperation;

        /// <summary>
        /// Controls the second permission per trustee, permGPOApply, in the same way that
        /// DelegationOperation controls the delegation one. The validator rejects NoChange for both
        /// unless the action is RemoveTrustee, because otherwise nothing would change.
        /// </summary>
        [LocCategory("Parameters", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [LocDisplayName("PropName_ApplyActionOperation", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [LocDescription("PropDesc_ApplyActionOperation", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [LocDefaultValue(typeof(string), "PerformSelectedAction", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        public DelegationActionType ApplyPermission
        {
            get
            {
                return applyPermission;
            }
            set
            {
                applyPermission = value;
            }
        }
        private DelegationActionType applyPermission;
        
        /// <summary>
        /// Chooses what Execute does for each trustee. Add and Remove apply the permissions built
        /// from DelegationOperation and ApplyPermission. RemoveTrustee drops every entry for the
        /// SID and ignores those two settings.
        /// </summary>
        [LocCategory("Parameters", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [LocDescription("PropDesc_Action", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [LocDefaultValue(typeof(string), "Add", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [LocDisplayName("PropName_Action", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        public ActionType TaskAction
        {
            get
            {
                return taskAction;
            }
            set
            {
                taskAction = value;
            }
        }
        private ActionType taskAction;

        /// <summary>
        /// When this resolves to a GPOObject it takes precedence over GPODomain, GPOName and
        /// GPOGuid. Those are consulted only if the lookup from the object's domain, display name
        /// and ID returns no GPO. A non-null value that cannot be read as a GPOObject throws
        /// ArgumentException before any other check.
        /// </summary>
        [LocDisplayName("PropName_InputGPO", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [BindTypes(new Type[] { typeof(GPOObject) })]
        [LocCategory("Category_Parameters_FindGPOByInput", typeof(ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [LocDescription("PropDesc_InputGPO_SecureGPO", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        public Object InputGPO
        {
            get
            {
                return base.GetValue(InputGPOProperty);
            }
            set
            {
                base.SetValue(InputGPOProperty, value);
            }
        }

        /// <summary>
        /// Accepts one string or an array, list or collection of strings. A non-empty result
        /// replaces TrusteeSidList entirely rather than being merged with it.
        /// </summary>
        [LocDisplayName("PropName_InputTrustee", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [LocDescription("PropDesc_InputTrustee", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [BindTypes(new Type[] { typeof(String), typeof(String[]), typeof(List<String>), typeof(Collection<String>) })]
        [LocCategory("Category_Parameters_FindTrusteeByInput", typeof(ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        public Object InputTrustee
        {
            get
            {
                return base.GetValue(InputTrusteeProperty);
            }
            set
            {
                base.SetValue(InputTrusteeProperty, value);
            }
        }
        [LocCategory("Category_Parameters_FindGPOByName", typeof(ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDisplayName("PropName_GPODomain", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [LocDescription("PropDesc_GPODomain_SecureGPO", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        public string GPODomain
        {
            get
            {
                return (string)GetValue(GPODomainProperty);
            }
            set
            {
                SetValue(GPODomainProperty, value);

                // Every assignment re-queries the GPOs of the new domain, so the name and GUID
                // drop-down lists follow the domain. The value is stored before the lookup, so it
                // is kept even if the lookup throws.
                Collection<GPMGMTLib.GPMGPO> gpolist = GPOHelper.GetGPOList(value);

                _GuidList = GPOHelper.GetListEntriesForGuids(gpolist);
                _NameList = GPOHelper.GetListEntriesForNames(gpolist);
            }
        }

        [LocDisplayName("PropName_GPOName", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDescription("PropDesc_GPOName_SecureGPO", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [LocCategory("Category_Parameters_FindGPOByName", typeof(ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        public string GPOName
        {
            get
            {
                // listEntries is reached through the DropDownList type, so every drop-down editor
                // shares one list. Each getter loads its own entries just before the property grid
                // can open the editor; a later read of GPOGuid replaces these names with GUIDs.
                DropDownList.listEntries = _NameList;
                return (string)GetValue(GPONameProperty);
            }
            set
            {
                SetValue(GPONameProperty, value);
            }
        }

        [LocCategory("Category_Parameters_FindGPOByName", typeof(ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropName_GPOGUID", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [LocDescription("PropDesc_GPOGUID_SecureGPO", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        public string GPOGuid
        {
            get
            {
                // Loads the GUID entries into the shared editor list for the same reason as
                // GPOName; the entries are null until GPODomain has been set.
                DropDownList.listEntries = _GuidList;
                return (string)GetValue(GPOGuidProperty);
            }
            set
            {
                SetValue(GPOGuidProperty, value);
            }
        }

        /// <summary>
        /// Used only when InputTrustee yields no entries; each string is passed as the trustee to
        /// CreatePermission or RemoveTrustee.
        /// </summary>
        [LocDescription("PropDesc_Trustees", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [LocDisplayName("PropName_Trustees", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [Editor(typeof(TrusteeEditor), typeof(UITypeEditor))] //TrusteeSidList should be typed to List<string>
        [LocCategory("Category_Parameters_FindTrusteeByName", typeof(ActivityLibrary.GroupPolicy.GetGPOSettingsReport))]
        public List<string> TrusteeSidList { get; set; }

        [LocDisplayName("PropName_SecuredGPO", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [LocDescription("PropDesc_SecuredGPO", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [BindTypes(new Type[] { typeof(GPOObject) })]
        [LocCategory("Category_ReadOnlyOutput", typeof(ActivityLibrary.GroupPolicy.SecureGPO))]
        [ReadOnly(true)]
        [Output]
        public object GPOOutput
        {
            get
            {
                return GetValue(GPOOutputProperty);
            }
            set
            {
                SetValue(GPOOutputProperty, value);
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Runs in four stages: expand and trim the lookup strings, resolve the GPO and the trustee
        /// list, reject missing inputs with ArgumentException, then apply the change for each
        /// trustee inside a try block. Only errors raised in that last stage are wrapped into a
        /// single Exception carrying the localized ERR_SomeError text; the input checks before it
        /// throw unwrapped. It returns Closed directly, so the activity completes within this one
        /// call.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Called first so that the property values read below are taken after expansion.
            base.ExpandStringProperties(executionContext.Activity);

            //Validating the GPO Domain, GPO Name, and GPO Guid properties
            String GPODomain = this.GPODomain;
            // A value is trimmed only when something remains after trimming. A whitespace-only
            // value such as "  " is kept as it is, so its Length of 2 makes it count as supplied
            // in the checks further down.
            if (GPODomain != null && GPODomain.Trim().Length > 0){                 
                GPODomain = GPODomain.Trim();                
            }
                
            String GPOName = this.GPOName;
            if (GPOName != null && GPOName.Trim().Length > 0){                 
                GPOName = GPOName.Trim();                
            }
                
            String GPOGuid = this.GPOGuid;
            if (GPOGuid != null && GPOGuid.Trim().Length > 0){                 
                GPOGuid = GPOGuid.Trim();                
            }            
            
            //------------------------------------------ END VARIABLE SETTING ------------------------
            //The following section is for cases where we have the Input GPO defined (which takes precidence)

            GPMGMTLib.GPMGPO gpo = null;
            
            if (InputGPO != null)
            {
                GPOObject curGPO = null;
                // If curGPO is still null after GetAs, the bound value is reported as an invalid
                // property type.
                this.GetAs<GPOObject>(this.InputGPO, ref curGPO);

                if (curGPO != null)
                {
                    // This lookup may return null; gpo then stays null, and the domain, name and
                    // GUID properties must carry the lookup instead.
                    gpo = GPOHelper.GetGPO(curGPO.DomainName, curGPO.DisplayName, curGPO.ID);
                }
                else
                {
                    throw new ArgumentException(Properties.Resources.ERR_PropertyTypeInvalid, Properties.Resources.PropName_InputGPO);
                }
            }
            
            List<String> TrusteeSidList = null;
            // Starts as an empty list so the Count check is safe when InputTrustee is null. A
            // non-empty conversion wins; otherwise the designer list is used. For example,
            // InputTrustee bound to one SID string while TrusteeSidList holds three SIDs processes
            // only that one SID.
            List<String> inputTrustee = new List<string>();
            if (this.InputTrustee != null)
                this.GetAsList<string>(this.InputTrustee, ref inputTrustee);

            if (inputTrustee != null && inputTrustee.Count > 0)
            {
                TrusteeSidList = inputTrustee;
            }
            else
            {
                TrusteeSidList = this.TrusteeSidList;
            }

            //---------------------------------------------------- END SETTING OF VARIABLES -----------------------------------------------


            //---------------------------------------------------- ERROR VERIFICATION -----------------------------------------------
            if (gpo == null)
            {
                // These three checks apply only when no GPO came from InputGPO, and they run in
                // order: all three empty, then domain empty, then both name and GUID empty. The
                // first two use the same message; the third names only the domain, name and GUID
                // properties. For example, domain "corp" with name and GUID empty passes the first
                // two checks and fails the third.
                if ((GPOGuid == null || GPOGuid.Length == 0) && (GPOName == null || GPOName.Length == 0) && (GPODomain == null || GPODomain.Length == 0))
                {
                    string ERR_RequiredProps = string.Format(Properties.Resources.ERR_RequiredProperties_2, Properties.Resources.PropName_InputGPO, Properties.Resources.PropName_GPODomain, Properties.Resources.PropName_GPOName, Properties.Resources.PropName_GPOGUID);
                    throw new ArgumentException(ERR_RequiredProps);
                }
            }
                
            if (gpo == null)
                if (GPODomain == null || GPODomain.Length == 0)
                {
                    string ERR_RequiredProps = string.Format(Properties.Resources.ERR_RequiredProperties_2, Properties.Resources.PropName_InputGPO, Properties.Resources.PropName_GPODomain, Properties.Resources.PropName_GPOName, Properties.Resources.PropName_GPOGUID);
                    throw new ArgumentException(ERR_RequiredProps);
                }

            if (gpo == null)
                if ((GPOGuid == null || GPOGuid.Length == 0) && (GPOName == null || GPOName.Length == 0))
                {
                    string ERR_RequiredProps = string.Format(Properties.Resources.ERR_RequiredProperties_3, Properties.Resources.PropName_GPODomain, Properties.Resources.PropName_GPOName, Properties.Resources.PropName_GPOGUID);
                    throw new ArgumentException(ERR_RequiredProps);
                }

            // At least one trustee is required for every action, RemoveTrustee included.
            if (TrusteeSidList.Count == 0)
            {
                throw new ArgumentException(String.Format(Properties.Resources.ERR_TrusteeRequired, Properties.Resources.PropName_InputTrustee, Properties.Resources.PropName_Trustees));
            }


            //------------------------------------------ BEGIN DELEGATION MANAGER WORK ---------------------            
            //Eliminates if error when trying to get security info for the GPO
            try
            {
                // Looks up by domain with name or GUID only when InputGPO produced nothing. The
                // no-match ArgumentException is thrown inside the try, so it surfaces wrapped by
                // the catch below rather than as an ArgumentException.
                if (gpo == null)
                {
                    gpo = GPOHelper.GetGPO(GPODomain, GPOName, GPOGuid);
                }
                // When the lookup returns null, nothing is changed and the activity fails.
                if (gpo == null)
                {
                    throw new ArgumentException(Properties.Resources.ERR_NoGPOFoundMatchingProperties);
                }
                if (gpo != null)
                {
                    //Get GPMSecurityInfoClass
                GPMGMTLib.GPMSecurityInfoClass gpmInfo = (GPMGMTLib.GPMSecurityInfoClass)gpo.GetSecurityInfo();
                //Add GPMPermission
                GPMGMTLib.GPMClass gpm = new GPMGMTLib.GPMClass();
                // One security-info object is read before the loop and changed for each SID in
                // turn. SetSecurityInfo is called after every SID, so if a later SID fails, the
                // changes for earlier SIDs have already been written.
                foreach (String sid in TrusteeSidList){                           
                    GPMGMTLib.GPMPermissionClass permission            = null;
                    if (DelegationOperation == DelegationActionType.PerfAction)
                    {
                        // The cast converts between the two enums by underlying value, so each
                        // GPMPermissionsGpoDelegation member must share its number with the
                        // intended GPMPermissionType member.
                        permission            = (GPMGMTLib.GPMPermissionClass)gpm.CreatePermission(sid, (GPMGMTLib.GPMPermissionType)delegationPermission, false); //Delegate, Default is false.
                    }
                    GPMGMTLib.GPMPermissionClass applyPermission_gpmp = null;
                    if (this.ApplyPermission == DelegationActionType.PerfAction)
                    {
                        applyPermission_gpmp = (GPMGMTLib.GPMPermissionClass)gpm.CreatePermission(sid, GPMGMTLib.GPMPermissionType.permGPOApply, false); //Apply, default is false.
                    }
                    // Add and Remove skip a null permission. With DelegationOperation at
                    // PerfAction and ApplyPermission at NoChange, only the delegation permission
                    // is added or removed. RemoveTrustee uses neither permission object.
                    switch (taskAction)
                    {
                        case ActionType.Add:
                            if (permission != null)
                                gpmInfo.Add(permission);
                            if (applyPermission_gpmp != null)
                                gpmInfo.Add(applyPermission_gpmp);
                            break;
                        case ActionType.Remove:
                            if (permission != null)
                                gpmInfo.Remove(permission);
                            if (applyPermission_gpmp != null)
                                gpmInfo.Remove(applyPermission_gpmp);
                            break;
                        case ActionType.RemoveTrustee:
                            gpmInfo.RemoveTrustee(sid);                            
                            break;
                    }
                    gpo.SetSecurityInfo(gpmInfo);                    
                }
                // Wraps the updated GPO and converts it with ToObject before storing it in
                // GPOOutput.
                GPOObject g = new GPOObject(gpo);
                this.GPOOutput = this.ToObject(g);
                }
            }
            catch (Exception e) // Task permission error? , if error then exit...
            {
                // Appends the inner exception's full text, stack trace included, on a new line
                // when there is one. The thrown Exception carries only this message and does not
                // keep the original exception as its InnerException.
                string errMsg = string.Format(Properties.Resources.ERR_SomeError, e.Message.ToString()); 
                if (e.InnerException != null && e.InnerException.ToString().Length > 0) { errMsg += string.Format(Properties.Resources.ERR_AdditionalErrorInfo, Environment.NewLine, e.InnerException.ToString()); }
                throw new Exception(errMsg);
            }

            //------------------------------------------ END DELEGATION MANAGER WORK ---------------------
            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// Called from the constructor, so every new instance starts with the same default Name.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "secureGPO";
        }
    }

    #region Activity Validator

    /// <summary>
    /// Design-time checks that mirror the run-time rules of SecureGPO.Execute. Problems are
    /// collected rather than thrown. Each is added with number 101 as an error, not a warning, and
    /// is tied to one property name so the designer can mark that property.
    /// </summary>
    public class SecureGPOValidator : System.Workflow.ComponentModel.Compiler.ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ActivityLibrary.GroupPolicy.SecureGPO currentActivity = obj as ActivityLibrary.GroupPolicy.SecureGPO;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            #region Validate only if activity is attached to a parent

            // An activity not yet placed under a parent gets an empty collection, so a standalone
            // instance is never flagged.
            if (currentActivity != null && currentActivity.Parent != null)
            {
                //Verify GPO Management Console has been installed on local machine.
                GPOHelper.ValidateGPMCInstalled(ref validationErrors);


                #region Validate if GPODomain, GPOName, or GPOGuid is bound to an appropriate data type

                /* 
                          //Input GPO = Option 1|   Input GPO = Null
                          // -------------------------------------------------------------------------------
                          // GPO Domain = Binding string      |   GPO Domain = Binding string
                          // GPO Name = null                  |   GPO Name   = Valid GPO name
                          // GPO GUID = null                  |   GPO GUID   = null or binding string
                          //
                          // OR
                          //
                          //              Input GPO = Option 2            |   Input GPO = Null
                          // -------------------------------------------------------------------------------
                          // GPO Domain = Binding string      |   GPO Domain = Binding string
                          // GPO Name = null                  |   GPO Name   = <Empty>
                          // GPO GUID = null                  |   GPO GUID   = Valid GUID    
                          //
                          //
                          // OR
                          //
                          //              Input GPO = Orption 3            |   Input GPO = Null
                          // -------------------------------------------------------------------------------
                          // GPO Domain = Binding string      |   GPO Domain = Binding string
                          // GPO Name = Valid GPO Name        |   GPO Name   = <Empty>
                          // GPO GUID = <empty>               |   GPO GUID   = Valid GUID
                         */

                if (!currentActivity.IsBindingSet(SecureGPO.InputGPOProperty)
                    && !GlobalUtilities.StringValidates(currentActivity, currentActivity.GPOGuid, SecureGPO.GPOGuidProperty)
                    && !GlobalUtilities.StringValidates(currentActivity, currentActivity.GPOName, SecureGPO.GPONameProperty)
                    && !GlobalUtilities.StringValidates(currentActivity, currentActivity.GPODomain, SecureGPO.GPODomainProperty))
                {
                    // The chain is else-if, so at most one of the three binding messages is
                    // raised: missing everything, then missing domain, then missing both name and
                    // GUID. StringValidates decides whether each string counts as set. The
                    // resource text stores newline and tab as the two-character sequences
                    // backslash-n and backslash-t, which are turned into real characters here.
                    string ValErrMsg = ActivityLibrary.GroupPolicy.Properties.Resources.VALERR_SecurityRequiredBinding.Replace("\\n", Environment.NewLine).Replace("\\t", '\t'.ToString());
                    // The same message is attached to each of the four properties so that every
                    // one of them shows the error.
                    validationErrors.Add(new ValidationError(string.Format(ValErrMsg, Properties.Resources.PropName_InputGPO, Properties.Resources.PropName_GPODomain, Properties.Resources.PropName_GPOName, Properties.Resources.PropName_GPOGUID), 101, false, EnglishOnly.Activity_Prop_InputGPO));
                    validationErrors.Add(new ValidationError(string.Format(ValErrMsg, Properties.Resources.PropName_InputGPO, Properties.Resources.PropName_GPODomain, Properties.Resources.PropName_GPOName, Properties.Resources.PropName_GPOGUID), 101, false, EnglishOnly.Activity_Prop_GPOGuid));
                    validationErrors.Add(new ValidationError(string.Format(ValErrMsg, Properties.Resources.PropName_InputGPO, Properties.Resources.PropName_GPODomain, Properties.Resources.PropName_GPOName, Properties.Resources.PropName_GPOGUID), 101, false, EnglishOnly.Activity_Prop_GPOName));
                    validationErrors.Add(new ValidationError(string.Format(ValErrMsg, Properties.Resources.PropName_InputGPO, Properties.Resources.PropName_GPODomain, Properties.Resources.PropName_GPOName, Properties.Resources.PropName_GPOGUID), 101, false, EnglishOnly.Activity_Prop_GPODomain));
                
                }
                      //Input GPO = Option 1|   Input GPO = Null
                      // -------------------------------------------------------------------------------
                      // GPO Domain = Binding string      |   GPO Domain = Binding string
                      // GPO Name = null                  |   GPO Name   = Valid GPO name
                      // GPO GUID = null                  |   GPO GUID   = null or binding string
                      //
                      // OR
                      //
                      //              Input GPO = Option 2            |   Input GPO = Null
                      // -------------------------------------------------------------------------------
                      // GPO Domain = Binding string      |   GPO Domain = Binding string
                      // GPO Name = null                  |   GPO Name   = <Empty>
                      // GPO GUID = null                  |   GPO GUID   = Valid GUID    
                      //
                      //
                      // OR
                      //
                      //              Input GPO = Orption 3            |   Input GPO = Null
                      // -------------------------------------------------------------------------------
                      // GPO Domain = Binding string      |   GPO Domain = Binding string
                      // GPO Name = Valid GPO Name        |   GPO Name   = <Empty>
                      // GPO GUID = <empty>               |   GPO GUID   = Valid GUID
                
                else if (!currentActivity.IsBindingSet(SecureGPO.InputGPOProperty)
                    && !GlobalUtilities.StringValidates(currentActivity, currentActivity.GPODomain, SecureGPO.GPODomainProperty))
                {
                    // Reached only when InputGPO is unbound and at least one of GUID, name or
                    // domain validates, but the domain does not; for example, a set GPO name with
                    // an empty domain lands here.
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.VALERR_BindOptions_2, Properties.Resources.PropName_InputGPO, Properties.Resources.PropName_GPODomain, Properties.Resources.PropName_GPOName, Properties.Resources.PropName_GPOGUID), 101, false, EnglishOnly.Activity_Prop_InputGPO));
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.VALERR_BindOptions_2, Properties.Resources.PropName_InputGPO, Properties.Resources.PropName_GPODomain, Properties.Resources.PropName_GPOName, Properties.Resources.PropName_GPOGUID), 101, false, EnglishOnly.Activity_Prop_GPODomain));
                }
                /* 
                          //Input GPO = Option 1|   Input GPO = Null
                          // -------------------------------------------------------------------------------
                          // GPO Domain = Binding string      |   GPO Domain = Binding string
                          // GPO Name = null                  |   GPO Name   = Valid GPO name
                          // GPO GUID = null                  |   GPO GUID   = null or binding string
                          //
                          // OR
                          //
                          //              Input GPO = Option 2            |   Input GPO = Null
                          // -------------------------------------------------------------------------------
                          // GPO Domain = Binding string      |   GPO Domain = Binding string
                          // GPO Name = null                  |   GPO Name   = <Empty>
                          // GPO GUID = null                  |   GPO GUID   = Valid GUID    
                          //
                          //
                          // OR
                          //
                          //              Input GPO = Orption 3            |   Input GPO = Null
                          // -------------------------------------------------------------------------------
                          // GPO Domain = Binding string      |   GPO Domain = Binding string
                          // GPO Name = Valid GPO Name        |   GPO Name   = <Empty>
                          // GPO GUID = <empty>               |   GPO GUID   = Valid GUID
                         */
                
                else if (!currentActivity.IsBindingSet(SecureGPO.InputGPOProperty)
                    && !GlobalUtilities.StringValidates(currentActivity, currentActivity.GPOGuid, SecureGPO.GPOGuidProperty)
                    && !GlobalUtilities.StringValidates(currentActivity, currentActivity.GPOName, SecureGPO.GPONameProperty))
                {
                    // Reached when InputGPO is unbound and the domain validates, but neither GUID
                    // nor name does.
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.VALERR_BindOptions_3, Properties.Resources.PropName_GPODomain, Properties.Resources.PropName_GPOName, Properties.Resources.PropName_GPOGUID), 101, false, EnglishOnly.Activity_Prop_GPOGuid));
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.VALERR_BindOptions_3, Properties.Resources.PropName_GPODomain, Properties.Resources.PropName_GPOName, Properties.Resources.PropName_GPOGUID), 101, false, EnglishOnly.Activity_Prop_GPOName));
                }
                #endregion

                #region Verify string was a valid guid (only if no binding present)

                // The GUID format is checked only for a literal value; text that contains a
                // binding string is not checked here.
                string tempVal = currentActivity.GPOGuid;
                if (tempVal != null && tempVal.Length > 0 && !GlobalUtilities.StringContainsBindingString(tempVal))
                {
                    LocalUtilities.ValidateStringAsGuid(currentActivity, SecureGPO.GPOGuidProperty, tempVal, ref validationErrors);
                }
                #endregion

                #region Verify that if Input Trustee not bound then Trustee SID List has items
                // A bound InputTrustee is accepted as it is. Otherwise either a non-empty literal
                // InputTrustee or a non-empty TrusteeSidList is needed. The two messages swap
                // their arguments so that each names its own property first.
                if (!currentActivity.IsBindingSet(SecureGPO.InputTrusteeProperty))
                {
                    if (currentActivity.InputTrustee == null || currentActivity.InputTrustee.ToString().Length == 0)
                        if (currentActivity.TrusteeSidList == null || currentActivity.TrusteeSidList.Count == 0)
                        {
                            validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_TrusteeRequired, Properties.Resources.PropName_InputTrustee, Properties.Resources.PropName_Trustees), 101, false, EnglishOnly.Activity_Prop_InputTrustee));
                            validationErrors.Add(new ValidationError(string.Format(Properties.Resources.ERR_TrusteeRequired, Properties.Resources.PropName_Trustees, Properties.Resources.PropName_InputTrustee), 101, false, EnglishOnly.Activity_Prop_TrusteeSidList));

                        }
                }
                #endregion

                #region Verify if Delegation values and Apply permissions are NoChange
                // RemoveTrustee ignores both operation settings, so only the other actions need at
                // least one of them at PerfAction. With both at NoChange, Add or Remove would
                // leave the GPO unchanged.
                if (currentActivity.TaskAction != ActionType.RemoveTrustee)
                {
                    if (currentActivity.DelegationOperation == DelegationActionType.NoChange && currentActivity.ApplyPermission == DelegationActionType.NoChange)
                    {
                        validationErrors.Add(new ValidationError(string.Format(Properties.Resources.VALERR_PropertiesWithSameValues, GlobalUtilities.GetPropertyDisplayName(currentActivity, EnglishOnly.Activity_Prop_DelegationOperation), GlobalUtilities.GetPropertyDisplayName(currentActivity, EnglishOnly.Activity_Prop_ApplyPermission), DelegationActionType.NoChange), 101, false, EnglishOnly.Activity_Prop_DelegationOperation));
                        validationErrors.Add(new ValidationError(string.Format(Properties.Resources.VALERR_PropertiesWithSameValues, GlobalUtilities.GetPropertyDisplayName(currentActivity, EnglishOnly.Activity_Prop_ApplyPermission), GlobalUtilities.GetPropertyDisplayName(currentActivity, EnglishOnly.Activity_Prop_DelegationOperation), DelegationActionType.NoChange), 101, false, EnglishOnly.Activity_Prop_ApplyPermission));
                    }
                }
                #endregion

                //Check if ContinueOnError property is set to True
                LocalUtilities.ValidateStopOnError(currentActivity, ref validationErrors);
            }

            #endregion

            // Empty when the activity has no parent or every check passed.
            return validationErrors;
        }
    }

    #endregion

}
