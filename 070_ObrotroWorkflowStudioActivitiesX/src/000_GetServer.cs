/*
 * Describes a workflow activity that runs the Get-XAServer cmdlet, plus the validator the designer
 * runs against it. GetXAServer stores each cmdlet argument as a workflow dependency property, and
 * the CTXPSParameterInfo attribute on each property names the cmdlet parameter it feeds. The
 * cmdlet's result is exposed through Output, typed as an XAServer array. GetXAServerValidator
 * checks the activity once it sits inside a parent. It checks that the two switch properties hold
 * boolean text, allows at most one server-selecting argument, and, when StopOnError is false,
 * requires a non-empty fault-handler child.
 */
#region Using Directives

using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.ComponentModel.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Management.Automation;
using System.Diagnostics;
using System.Drawing.Design;

using Obrotro.XenApp.Commands;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;

using XenAppActivityLibrary = Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary;
using XenAppActivityLibraryProperties = Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources;

#endregion

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
#region Get-XAServer

    // This ties the activity to the Get-XAServer cmdlet in Obrotro.XenApp.Commands. The
    // CTXPSParameterInfo names on the properties below must match that cmdlet's parameter names.
    [CTXPSCmdletInfo("Get-XAServer", "Obrotro.XenApp.Commands")]
    [BaseActivityDesigner(ImageResourceName="Resources.000_GetServer_h32bit_32.png",AssemblyType=typeof(GetXAServer))]
    [Designer(typeof(BaseActivityDesigner))]
    [LocDisplayName ("PropDisplayName_GetServer",typeof(GetXAServer))]
    [LocDescription ("GetServer_Description",typeof (GetXAServer))]
    [ActivityTreePath ("ActivityTreePath",typeof (GetXAServer))]
    [ActivityValidator (typeof (GetXAServerValidator))]
    [ToolboxBitmap(typeof(GetXAServer), "Resources.000_GetServer_h32bit_16.png")]


#region class GetXAServer

    public class GetXAServer : XenAppActivityBase
    {

        #region Constructor

        /// <summary>
        /// Construction only assigns the default activity name. All argument values stay unset
        /// until the designer or a binding supplies them.
        /// </summary>
        public GetXAServer()
        {
            InitializeComponent();
        }

        #endregion

        #region Cmdlet public properties

        #region Output property

        /// <summary>
        /// Overridden only to attach metadata: the bind type, read-only status and the output
        /// marker. The getter and setter forward to the base unchanged.
        /// </summary>
        [LocDescription ("PropOutput_Servers",typeof(GetXAServer))]
        [BindTypes (typeof (Obrotro.XenApp.Commands.XAServer[]) )]
        [ShowInWFSEditors]
        [Output]
        [ReadOnly (true)]
        [Browsable(true)]
        public override object Output
        {
	        get
	        {
		        return base.Output;
	        }
	        set
	        {
		        base.Output = value;
	        }
        }

        #endregion

        #region ServerName property

        /// <summary>
        /// Free-text cmdlet argument edited with TextEditor. It counts toward the one-argument
        /// limit enforced by CheckMutuallyExclusiveArguments.
        /// </summary>
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [BindTypes(typeof(System.String))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("ServerName",AttributeType=CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Browsable(true)]
        [LocDisplayName("PropDisplayName_ServerName", typeof(GetXAServer))]
        [LocDescription("PropDescription_ServerName", typeof(GetXAServer))]
        [LocCategory("PropParameters", typeof(GetXAServer))]
		public string ServerName
        {
            get
            {
                return (string)GetValue(ServerNameProperty);
            }
            set
            {
                SetValue(ServerNameProperty, value);
            }
        }

        /// <summary>
        /// Workflow dependency-property registration backing ServerName. The registered name must
        /// stay "ServerName", because the validator prints it in its error messages.
        /// </summary>
        public static DependencyProperty ServerNameProperty = DependencyProperty.Register("ServerName", typeof(System.String), typeof(GetXAServer));

        #endregion

        #region Full property

        /// <summary>
        /// Switch argument typed as object so it can hold a bound value or the text chosen in a
        /// drop-down. It is not part of the mutually exclusive set, so it can be combined with any
        /// selector.
        /// </summary>
        [Editor (typeof(DropDownList), typeof(UITypeEditor))]
        [BindTypes (typeof(System.Boolean), typeof(System.String))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("Full",AttributeType=CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [Browsable(true)]
        [LocDisplayName("PropFull_DisplayName", typeof(GetXAServer))]
        [LocDescription("PropFull_Description", typeof(GetXAServer))]
        [LocCategory("PropParameters", typeof(GetXAServer))]
        public object Full
        {
	        // Each read refills the drop-down's choices before returning the stored value.
	        get { 		
                DependencyProperty property = FullProperty;
                // The editor gets a fresh copy of the boolean choices, sized from BoolValues, so
                // changes the editor makes to the list cannot alter the shared source array.
                string[] tempListEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(tempListEntries, 0);
                // listEntries is reached through the type, so it is shared: the drop-down shows
                // whatever list the most recent such getter assigned.
                DropDownList.listEntries = tempListEntries;
                return GetValue(property); 
            }
            set
            {
                DependencyProperty property=FullProperty;
                string dataType, options;
                // A null assignment is ignored, so the property keeps its previous value rather
                // than being cleared.
                if (value!=null)
                {
                    // The incoming value is passed through the text-editor helper together with
                    // the current value, and the helper's string result is what gets stored. The
                    // data type and option outputs are not used here.
                    String s=EditorHelper.GetStringPropertyValueWithTextEditor(value,GetValue(property),this,property,out dataType,out options);
                    SetValue(property, s);
                }
            }
        }

        /// <summary>
        /// Registered as Object so the property can accept either a bound value or the string
        /// stored by the setter above.
        /// </summary>
        public static DependencyProperty FullProperty = DependencyProperty.Register("Full", typeof(System.Object), typeof(GetXAServer));

        #endregion

        #region BrowserName property

        /// <summary>
        /// Free-text selector. It is one of the eight arguments of which the validator allows only
        /// one.
        /// </summary>
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [BindTypes(typeof(System.String))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("BrowserName",AttributeType=CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Browsable(true)]
        [LocDisplayName("PropDisplayName_BrowserName", typeof(GetXAServer))]
        [LocDescription("PropDescription_BrowserName", typeof(GetXAServer))]
        [LocCategory("PropParameters", typeof(GetXAServer))]
		public string BrowserName
        {
            get
            {
                return (string)GetValue(BrowserNameProperty);
            }
            set
            {
                SetValue(BrowserNameProperty, value);
            }
        }

        public static DependencyProperty BrowserNameProperty = DependencyProperty.Register("BrowserName", typeof(System.String), typeof(GetXAServer));

        #endregion

        #region FolderPath property

        /// <summary>
        /// Free-text selector. Its display-name and description resource keys are spelled
        /// "FoldePath", and those exact keys must exist in the resources.
        /// </summary>
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [BindTypes(typeof(System.String))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("FolderPath",AttributeType=CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Browsable(true)]
        [LocDisplayName("PropDisplayName_FoldePath", typeof(GetXAServer))]
        [LocDescription("PropDescription_FoldePath", typeof(GetXAServer))]
        [LocCategory("PropParameters", typeof(GetXAServer))]
		public string FolderPath
        {
            get
            {
                return (string)GetValue(FolderPathProperty);
            }
            set
            {
                SetValue(FolderPathProperty, value);
            }
        }

        public static DependencyProperty FolderPathProperty = DependencyProperty.Register("FolderPath", typeof(System.String), typeof(GetXAServer));

        #endregion

        #region ZoneName property

        /// <summary>
        /// Free-text selector included in the mutually exclusive group.
        /// </summary>
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [BindTypes(typeof(System.String))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("ZoneName",AttributeType=CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Browsable(true)]
        [LocDisplayName("PropZoneName_DisplayName", typeof(GetXAServer))]
        [LocDescription("PropZoneName_Description", typeof(GetXAServer))]
        [LocCategory("PropParameters", typeof(GetXAServer))]
		public string ZoneName
        {
            get
            {
                return (string)GetValue(ZoneNameProperty);
            }
            set
            {
                SetValue(ZoneNameProperty, value);
            }
        }

        public static DependencyProperty ZoneNameProperty = DependencyProperty.Register("ZoneName", typeof(System.String), typeof(GetXAServer));

        #endregion

        #region OnlineOnly property

        /// <summary>
        /// Second switch argument. It behaves the same way as Full: the getter refills the shared
        /// drop-down list, null assignments are ignored, and non-null values are stored as the
        /// helper's string.
        /// </summary>
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [BindTypes (typeof(System.Boolean), typeof(System.String))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("OnlineOnly",AttributeType=CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [Browsable(true)]
        [LocDisplayName("PropDisplayName_OnlineOnly", typeof(GetXAServer))]
        [LocDescription("PropDescription_OnlineOnly", typeof(GetXAServer))]
        [LocCategory("PropParameters", typeof(AddXAApplicationServer))]
        public object OnlineOnly
        {
	        // Same shared list refresh as in Full: the last getter read decides the drop-down's
	        // choices.
	        get { 		
                DependencyProperty property = OnlineOnlyProperty;
                string[] tempListEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(tempListEntries, 0);
                DropDownList.listEntries = tempListEntries;
                return GetValue(property); 
            }
            set
            {
                DependencyProperty property=OnlineOnlyProperty;
                string dataType, options;
                if (value!=null)
                {
                    String s=EditorHelper.GetStringPropertyValueWithTextEditor(value,GetValue(property),this,property,out dataType,out options);
                    SetValue(property, s);
                }
            }
        }

        /// <summary>
        /// Registered as Object for the same reason as FullProperty.
        /// </summary>
        public static DependencyProperty OnlineOnlyProperty = DependencyProperty.Register("OnlineOnly", typeof(System.Object), typeof(GetXAServer));

        #endregion

        #region AccountAuthorityName property

        /// <summary>
        /// Free-text selector included in the mutually exclusive group.
        /// </summary>
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [BindTypes(typeof(System.String))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("AccountAuthorityName",AttributeType=CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Browsable(true)]
        [LocDisplayName("PropDisplayName_AccountAuthorityName", typeof(GetXAServer))]
        [LocDescription("PropDescription_AccountAuthorityName", typeof(GetXAServer))]
        [LocCategory("PropParameters", typeof(GetXAServer))]
		public string AccountAuthorityName
        {
            get
            {
                return (string)GetValue(AccountAuthorityNameProperty);
            }
            set
            {
                SetValue(AccountAuthorityNameProperty, value);
            }
        }

        public static DependencyProperty AccountAuthorityNameProperty = DependencyProperty.Register("AccountAuthorityName", typeof(System.String), typeof(GetXAServer));

        #endregion

        #region LoadEvaluatorName property

        /// <summary>
        /// Free-text selector included in the mutually exclusive group.
        /// </summary>
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [BindTypes(typeof(System.String))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("LoadEvaluatorName",AttributeType=CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Browsable(true)]
        [LocDisplayName("PropDisplayName_LoadEvaluatorName", typeof(GetXAServer))]
        [LocDescription("PropDescription_LoadEvaluatorName", typeof(GetXAServer))]
        [LocCategory("PropParameters", typeof(AddXAApplicationServer))]
        public string LoadEvaluatorName
        {
            get
            {
                return (string)GetValue(LoadEvaluatorNameProperty);
            }
            set
            {
                SetValue(LoadEvaluatorNameProperty, value);
            }
        }

        public static DependencyProperty LoadEvaluatorNameProperty = DependencyProperty.Register("LoadEvaluatorName", typeof(System.String), typeof(GetXAServer));

        #endregion

        #region DriverName property

        /// <summary>
        /// Free-text selector included in the mutually exclusive group.
        /// </summary>
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [BindTypes(typeof(System.String))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("DriverName",AttributeType=CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Browsable(true)]
        [LocDisplayName("PropDriverName_DisplayName", typeof(GetXAServer))]
        [LocDescription("PropDriverName_Description", typeof(GetXAServer))]
        [LocCategory("PropParameters", typeof(GetXAServer))]
		public string DriverName
        {
            get
            {
                return (string)GetValue(DriverNameProperty);
            }
            set
            {
                SetValue(DriverNameProperty, value);
            }
        }

        public static DependencyProperty DriverNameProperty = DependencyProperty.Register("DriverName", typeof(System.String), typeof(GetXAServer));

        #endregion

        #region Servers property

        /// <summary>
        /// Feeds the cmdlet parameter "InputObject" even though the property is named Servers, so
        /// the attribute's name, not the property name, decides the mapping. For mutual exclusion
        /// this property counts only when a binding is set, not when a literal value is assigned.
        /// </summary>
        [BindTypes (typeof (Obrotro.XenApp.Commands.XAServer[]) )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("InputObject",AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Object)]
        [Browsable(true)]
        [LocDisplayName("PropDisplayName_Servers", typeof(GetXAServer))]
        [LocDescription("PropDescription_Servers", typeof(GetXAServer))]
        [LocCategory("PropParameters", typeof(GetXAServer))]
		public object Servers
        {
            get
            {
                return GetValue(ServersProperty);
            }
            set
            {
                SetValue(ServersProperty, value);
            }
        }

        /// <summary>
        /// Registered as Object so a bound array of server objects can be stored without
        /// conversion.
        /// </summary>
        public static DependencyProperty ServersProperty = DependencyProperty.Register("Servers", typeof(System.Object), typeof(GetXAServer));

        #endregion

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Gives new instances the default name "getServer". The designer may rename the instance
        /// afterwards.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getServer";
        }

        #endregion

    }

#endregion
    
#region class GetXAServerValidator

    /// <summary>
    /// Validation is skipped entirely while the activity has no parent. Every error it reports uses
    /// code 101 with the warning flag false, so each one is a hard error.
    /// </summary>
    public class GetXAServerValidator : ActivityValidator
    {
        /// <summary>
        /// Counts how many of the eight server-selecting arguments are in use by turning each
        /// check's bool into 0 or 1 and adding them. Servers counts only through IsBindingSet, and
        /// the seven strings count through StringValidates.
        /// </summary>
        private void CheckMutuallyExclusiveArguments(GetXAServer MyActivity, ref ValidationErrorCollection errs)
        {
            // For example, ServerName and ZoneName both set gives 0+0+1+0+0+0+0+1 = 2, which
            // exceeds 1 and triggers the errors below.
            int NumParameters=0;

            NumParameters+=Convert.ToInt32(MyActivity.IsBindingSet(GetXAServer.ServersProperty));
            NumParameters+=Convert.ToInt32(GlobalUtilities.StringValidates(MyActivity,MyActivity.BrowserName,GetXAServer.BrowserNameProperty));
            NumParameters+=Convert.ToInt32(GlobalUtilities.StringValidates(MyActivity,MyActivity.FolderPath,GetXAServer.FolderPathProperty));
            NumParameters+=Convert.ToInt32(GlobalUtilities.StringValidates(MyActivity,MyActivity.ZoneName,GetXAServer.ZoneNameProperty));
            NumParameters+=Convert.ToInt32(GlobalUtilities.StringValidates(MyActivity,MyActivity.AccountAuthorityName,GetXAServer.AccountAuthorityNameProperty));
            NumParameters+=Convert.ToInt32(GlobalUtilities.StringValidates(MyActivity,MyActivity.LoadEvaluatorName,GetXAServer.LoadEvaluatorNameProperty));
            NumParameters+=Convert.ToInt32(GlobalUtilities.StringValidates(MyActivity,MyActivity.DriverName,GetXAServer.DriverNameProperty));
            NumParameters+=Convert.ToInt32(GlobalUtilities.StringValidates(MyActivity,MyActivity.ServerName,GetXAServer.ServerNameProperty));
            
            // Zero or one selector passes this check. Using none at all is allowed.
            if(NumParameters>1)
            {
                // A single message is built from the localized text followed by all eight property
                // names, each on its own tab-indented line.
                string errMsg = XenAppActivityLibraryProperties.VALERR_OnlyOneProperty;
                errMsg += "\n\t"+GetXAServer.ServersProperty.Name;
                errMsg += "\n\t"+GetXAServer.BrowserNameProperty.Name;
                errMsg += "\n\t"+GetXAServer.FolderPathProperty.Name;
                errMsg += "\n\t"+GetXAServer.ZoneNameProperty.Name;
                errMsg += "\n\t"+GetXAServer.AccountAuthorityNameProperty.Name;
                errMsg += "\n\t"+GetXAServer.LoadEvaluatorNameProperty.Name;
                errMsg += "\n\t"+GetXAServer.DriverNameProperty.Name;
                errMsg += "\n\t"+GetXAServer.ServerNameProperty.Name;
                // The same message is attached to every one of the eight properties, not only the
                // ones that are set. A conflict therefore always adds exactly eight errors, each
                // pointing the property grid at a different property.
                errs.Add(new ValidationError(errMsg, 101, false, GetXAServer.ServersProperty.Name));
                errs.Add(new ValidationError(errMsg, 101, false, GetXAServer.BrowserNameProperty.Name));
                errs.Add(new ValidationError(errMsg, 101, false, GetXAServer.FolderPathProperty.Name));
                errs.Add(new ValidationError(errMsg, 101, false, GetXAServer.ZoneNameProperty.Name));
                errs.Add(new ValidationError(errMsg, 101, false, GetXAServer.AccountAuthorityNameProperty.Name));
                errs.Add(new ValidationError(errMsg, 101, false, GetXAServer.LoadEvaluatorNameProperty.Name));
                errs.Add(new ValidationError(errMsg, 101, false, GetXAServer.DriverNameProperty.Name));
                errs.Add(new ValidationError(errMsg, 101, false, GetXAServer.ServerNameProperty.Name));                
            }
        }

        /// <summary>
        /// Checks that a switch property holds text that parses as a boolean. The check applies
        /// only when ValidateObjectBindings returns false and the value is non-null.
        /// </summary>
        protected void ValidateOptionalBoolean(Activity activity, DependencyProperty dep_prop,Object property, string prop_display_name,ref ValidationErrorCollection errs)
        {
            // Scratch collection for the binding check. Anything written into it is discarded and
            // never reaches errs.
            ValidationErrorCollection errs1 = new ValidationErrorCollection();

            // A true result skips the boolean text check entirely, so a value that passes this
            // call is not parsed here.
            if(!Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities.LocalUtilities.ValidateObjectBindings(activity, dep_prop, property, ref errs1))
            {
                // An unset switch is allowed: null produces no error.
                if(property!=null)
                {
                    // The value is converted to a string and trimmed before the test, so a value
                    // with surrounding spaces is checked in its trimmed form.
                    if(!GlobalUtilities.IsValidBooleanValue(property.ToString().Trim().ToString()))
                    {
                        // The localized message is formatted with the display name passed in, and
                        // the error is attached to the dependency property's name.
                        errs.Add(new ValidationError(String.Format(XenAppActivityLibraryProperties.VALERR_BooleanExpression, prop_display_name),101,false,dep_prop.Name));
                    }
                }
            }
        }

        /// <summary>
        /// Runs three checks in order: the two switch values, the selector exclusivity, then the
        /// fault-handler requirement. All errors go into one collection, which is returned.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // An object of any other type leaves errs empty, so an empty collection is returned
            // rather than an exception being thrown.
            GetXAServer MyActivity = obj as GetXAServer;
            ValidationErrorCollection errs = new ValidationErrorCollection();

            if (MyActivity != null)
            {
                // A parentless activity, such as one not yet placed in a workflow, gets no errors
                // at all.
                if(MyActivity.Parent != null)
                {
                    // The display names come from the same resource keys used for these
                    // properties' LocDisplayName attributes, so messages match the labels in the
                    // property grid.
                    ValidateOptionalBoolean(MyActivity, GetXAServer.FullProperty, MyActivity.Full, XenAppActivityLibraryProperties.PropFull_DisplayName,ref errs);
                    ValidateOptionalBoolean(MyActivity, GetXAServer.OnlineOnlyProperty, MyActivity.OnlineOnly,XenAppActivityLibraryProperties.PropDisplayName_OnlineOnly,ref errs);

					CheckMutuallyExclusiveArguments(MyActivity,ref errs);
                    // When StopOnError is false, failures are expected to be routed to a fault
                    // handler, so the handler's presence and content are checked here.
                    if (!MyActivity.StopOnError)
                    {
                        bool fh_present = false;
                        // If the child collection is null, neither fault-handler error below is
                        // added.
                        if(MyActivity.Activities!=null)
                        {
                            // The loop stops at the first FaultHandlersActivity child, so only
                            // that one is inspected.
                            for (int i = 0; (i < MyActivity.Activities.Count) && !fh_present; i++)
                            {
                                // The comparison uses the exact type, so an instance of a type
                                // derived from FaultHandlersActivity would not be recognised as
                                // the handler.
                                if (MyActivity.Activities[i].GetType() == typeof(FaultHandlersActivity))
                                {
                                    fh_present = true;
                                    FaultHandlersActivity fault_handlers_activity = (FaultHandlersActivity)MyActivity.Activities[i];

                                    // A handler container with no activities counts as deleted and
                                    // gets the same error as a missing container. The error is
                                    // placed on StopOnError so the user is directed to the setting
                                    // that requires a handler.
                                    if (fault_handlers_activity.Activities == null || fault_handlers_activity.Activities.Count == 0)
                                    {
                                        errs.Add(new ValidationError(XenAppActivityLibraryProperties.ERR_HandlerActivityDeleted, 101, false, "StopOnError"));
                                    }
                                }
                            }

                            // Reached after scanning every child without finding a
                            // FaultHandlersActivity.
                            if (!fh_present)
                            {
                                errs.Add(new ValidationError(XenAppActivityLibraryProperties.ERR_HandlerActivityDeleted, 101, false, "StopOnError"));
                            }
                        }
                    }
                }
            }
            // The collection is empty when every check passes. Otherwise it holds one entry per
            // failure, including up to eight entries for a single selector conflict.
            return errs;
        }
    }

#endregion
#endregion
}
