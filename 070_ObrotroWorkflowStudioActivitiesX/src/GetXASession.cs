/*
 * Defines a workflow designer activity for the Get-XASession command and a validator for it. The
 * activity keeps each command parameter in a registered dependency property. Attributes on each
 * property tie it by name to a cmdlet parameter and its kind, choose its property-grid editor, and
 * list the types it may bind to. The validator runs only for an activity placed inside a workflow.
 * It checks that Full holds a boolean and rejects BrowserName combined with ServerName or with
 * SessionId. When StopOnError is false, it also requires a fault handlers child that still holds
 * activities.
 */
namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.Runtime;
    using System.Workflow.Activities;
    using System.Workflow.Activities.Rules;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.User;
    using Obrotro.XenApp.Commands;
    using Obrotro.WorkflowStudio.ActivityLibrary;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using System.Drawing;
    using System.Drawing.Design;

    #region Class GetXASession

    /// <summary>
    /// The validator attribute makes the workflow validation pass call
    /// GetXASessionValidator.Validate for each instance. The CTXPSCmdletInfo attribute names the
    /// command and the module that holds it.
    /// </summary>
    [ActivityValidator(typeof(GetXASessionValidator))]
    [ActivityTreePath("ActivityTreePath", typeof(GetXASession))]
    [BaseActivityDesigner(ImageResourceName="Resources.000_GetSession_h32bit_32.png", AssemblyType=typeof(GetXASession))]
    [LocDescription("Description_GetSession", typeof(GetXASession))]
    [LocDisplayName("DisplayName_GetSession", typeof(GetXASession))]
    [CTXPSCmdletInfo("Get-XASession", "Obrotro.XenApp.Commands")]
    [Designer(typeof(BaseActivityDesigner))]
    [ToolboxBitmap(typeof(GetXASession), "Resources.000_GetSession_h32bit_16.png")]
    public class GetXASession : XenAppActivityBase {
        #region Dependency Properties

        /// <summary>
        /// Each registration stores the value in the activity's dependency property store under the
        /// given name. The CLR properties below only read and write through GetValue and SetValue,
        /// so each field must stay paired with its property.
        /// </summary>
        public static DependencyProperty ServerNameProperty = DependencyProperty.Register("ServerName", typeof(String), typeof(GetXASession));
        /// <summary>
        /// SessionId holds an array of integers and has no grid editor; it is hidden from the grid
        /// but still serialized.
        /// </summary>
        public static DependencyProperty SessionIdProperty = DependencyProperty.Register("SessionId", typeof(Int32[]), typeof(GetXASession));
        /// <summary>
        /// Full is typed as object so it can carry either a Boolean or a String, matching the
        /// BindTypes list on the Full property.
        /// </summary>
        public static DependencyProperty FullProperty = DependencyProperty.Register("Full", typeof(object), typeof(GetXASession));
        public static DependencyProperty BrowserNameProperty = DependencyProperty.Register("BrowserName", typeof(String), typeof(GetXASession));
        /// <summary>
        /// Sessions feeds the command's InputObject parameter and is meant to be bound to an array
        /// of XASession rather than typed in.
        /// </summary>
        public static DependencyProperty SessionsProperty = DependencyProperty.Register("Sessions", typeof(object), typeof(GetXASession));
        #endregion

        /// <summary>
        /// Sets the default name of the activity.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
			this.Name = "getSession";
        }

        /// <summary>
        /// Initializes a new instance of the "GetXASession" class.
        /// </summary>
        public GetXASession() {
            // Gives each new instance the default Name getSession.
            InitializeComponent();
        }

        /// <summary>
        /// Redeclared only to attach attributes: the output is read-only in the grid, shown in the
        /// studio editors, and may bind to an array of XASession. Storage stays in the base class.
        /// </summary>
        [Output()]
        [BindTypes(new Type[] {
            typeof(XASession[])})]
        [ReadOnly(true)]
        [ShowInWFSEditors]
        
        [Browsable(true)]
        [LocDescription("PropOutput_Sessions", typeof(GetXASession))]
        public override object Output {
            get {
                return base.Output;
            }
            set {
                base.Output = value;
            }
        }

        /// <summary>
        /// Maps to the String parameter ServerName; the validator reports an error when BrowserName
        /// is also set.
        /// </summary>
        [LocDescription("PropDescription_ServerName", typeof(GetXASession))]
        [LocDisplayName("PropDisplayName_ServerName", typeof(GetXASession))]
        [LocCategory("PropParameters", typeof(GetXASession))]
        [CTXPSParameterInfo("ServerName", AttributeType=CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ServerName {
            get {
                return ((string)(base.GetValue(GetXASession.ServerNameProperty)));
            }
            set {
				
                base.SetValue(GetXASession.ServerNameProperty, value);
            }
        }

        /// <summary>
        /// Passed to the command as an Object-kind parameter. It is not browsable, so it is set
        /// through code or serialized markup, and the validator reports an error when BrowserName
        /// is also set.
        /// </summary>
        [LocDescription("PropDescription_SessionId", typeof(GetXASession))]
        [LocDisplayName("PropDisplayName_SessionId", typeof(GetXASession))]
        [LocCategory("PropParameters", typeof(GetXASession))]
        [CTXPSParameterInfo("SessionId", AttributeType=CTXPSParameterInfoAttribute.GALRETIAAttributeType.Object)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Int32[] SessionId {
            get {
                return ((Int32[])(base.GetValue(GetXASession.SessionIdProperty)));
            }
            set {
				
                base.SetValue(GetXASession.SessionIdProperty, value);
            }
        }

        [LocDescription("PropFull_Description", typeof(GetXASession))]
        [LocDisplayName("PropFull_DisplayName", typeof(GetXASession))]
        [LocCategory("PropParameters", typeof(GetXASession))]
        [CTXPSParameterInfo("Full", AttributeType=CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [BindTypes(new Type[] {
            typeof(Boolean),
            typeof(String)})]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object Full {
            // Each read reloads the shared DropDownList.listEntries with a copy of the boolean
            // choices so the drop-down editor lists them. Because it is a copy, the editor cannot
            // alter GlobalUtilities.BoolValues itself.
            get {
                DropDownList.listEntries = (string[])GlobalUtilities.BoolValues.Clone();
                return ((object)(base.GetValue(GetXASession.FullProperty)));
            }
            set {
				
                // A null assignment is ignored and the current value is kept. Any other value is
                // passed, along with the old value, to EditorHelper, which turns it into a string,
                // and that string is stored. The propertyName and result outputs are not used
                // here.
                if ((value != null)) {
                    DependencyProperty property = GetXASession.FullProperty;
                    string result, propertyName;
                    string propertyValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(property), this, property,
                                                                   out propertyName, out result);
                    base.SetValue(property, propertyValue);
                }
            }
        }

        [LocDescription("PropDescription_BrowserName", typeof(GetXASession))]
        [LocDisplayName("PropDisplayName_BrowserName", typeof(GetXASession))]
        [LocCategory("PropParameters", typeof(GetXASession))]
        [CTXPSParameterInfo("BrowserName", AttributeType=CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string BrowserName {
            get {
                return ((string)(base.GetValue(GetXASession.BrowserNameProperty)));
            }
            set {
				// Null is stored as is, an empty string is stored as null, and anything else is
				// stored unchanged, so a blank entry reads back as null.
				if (value == null) {
					this.SetValue(GetXASession.BrowserNameProperty, value);
				} else if (value.Length == 0) {
					this.SetValue(GetXASession.BrowserNameProperty, null);
				}
				else
				{
					this.SetValue(GetXASession.BrowserNameProperty, value);
				}
            }
        }

		/// <summary>
		/// Hidden from the property grid. It carries the sessions passed as the command's
		/// InputObject, typed as a PowerShell object array, and binds to an array of XASession.
		/// </summary>
		[Browsable(false)]
        
        [LocDisplayName("PropDisplayName_Sessions", typeof(GetXASession))]
        [LocDescription("PropDescription_Sessions", typeof(GetXASession))]
        [LocCategory("PropParameters", typeof(GetXASession))]
        [CTXPSParameterInfo("InputObject", AttributeType=CTXPSParameterInfoAttribute.GALRETIAAttributeType.PSObjectArray)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [BindTypes(new Type[] {
            typeof(XASession[])})]
        public object Sessions {
            get {
                return ((object)(base.GetValue(GetXASession.SessionsProperty)));
            }
            set {
                base.SetValue(GetXASession.SessionsProperty, value);
            }
        }
    }
    #endregion

    /// <summary>
    /// Validator to check if Get-XASession has the proper bindings.
    /// </summary>
    public class GetXASessionValidator : ActivityValidator {
        /// <summary>
        /// Validates an optional boolean.
        /// </summary>
        /// <param name="activity">The activity.</param>
        /// <param name="dep_prop">The dep_prop.</param>
        /// <param name="property">The property.</param>
        /// <param name="prop_display_name">The prop_display_name.</param>
        /// <param name="errs">The errs.</param>
        protected void ValidateOptionalBoolean(Activity activity, DependencyProperty dep_prop, object property,
                                               string prop_display_name, ref ValidationErrorCollection errs) {
                                                   // Binding errors go into a throwaway collection, so
                                                   // only the boolean message reaches errs. An error is
                                                   // added only when ValidateObjectBindings returns
                                                   // false, the value is non-null, and its trimmed text
                                                   // is not a valid boolean. For example, " true " is
                                                   // trimmed to "true" before the check.
                                                   ValidationErrorCollection tempErrors = new ValidationErrorCollection();
            if (!LocalUtilities.ValidateObjectBindings(activity, dep_prop, property, ref tempErrors) && property != null && 
                !GlobalUtilities.IsValidBooleanValue(property.ToString().Trim().ToString())) {
                // Error number 101 is raised as an error, not a warning, and is attached to the
                // dependency property's name so the designer can mark that property.
                errs.Add(new ValidationError(string.Format(Properties.Resources.VALERR_BooleanExpression, prop_display_name), 101, false, dep_prop.Name));
            }
        }

        /// <summary>
        /// Overrides the Validate method to validate the context of this activity.
        /// </summary>
        /// <param name="manager">The current validation manager.</param>
        /// <param name="obj">The root activity.</param>
        /// <returns>A validation error collection that contains the errors for this activity and all child activities in the tree.</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj) {
            // obj is cast with as, so any other type yields null and the method returns an empty
            // collection. An activity with no parent is skipped as well, so one standing alone is
            // never checked.
            GetXASession myActivity = obj as GetXASession;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if (myActivity != null && myActivity.Parent != null) {
                ValidateOptionalBoolean(myActivity, GetXASession.FullProperty, myActivity.Full, Properties.Resources.PropFull_DisplayName, ref validationErrors);
                // When both BrowserName and ServerName pass StringValidates, the same message
                // listing both names is added twice, once per property, so each property shows the
                // error. ServerName combined with SessionId is not checked.
                if ((GlobalUtilities.StringValidates(myActivity, myActivity.BrowserName, GetXASession.BrowserNameProperty) ) && GlobalUtilities.StringValidates(myActivity, myActivity.ServerName, GetXASession.ServerNameProperty))
                    {
                            string tmp = Properties.Resources.VALERR_OnlyOneProperty;

                            tmp = tmp + "\n\t" + GetXASession.ServerNameProperty.Name;
                            tmp = tmp + "\n\t" + GetXASession.BrowserNameProperty.Name;

                            validationErrors.Add(new ValidationError(tmp , 101, false, GetXASession.ServerNameProperty.Name));
                            validationErrors.Add(new ValidationError(tmp, 101, false, GetXASession.BrowserNameProperty.Name));
                        }

                        // The same rule applies to BrowserName and SessionId. SessionId counts as
                        // set whenever the array is non-null, even when it is empty.
                        if ((GlobalUtilities.StringValidates(myActivity, myActivity.BrowserName, GetXASession.BrowserNameProperty) ) && (myActivity.SessionId != null))
                        {
                            string tmp = Properties.Resources.VALERR_OnlyOneProperty;

                            tmp = tmp + "\n\t" + GetXASession.BrowserNameProperty.Name;
                            tmp = tmp + "\n\t" + GetXASession.SessionIdProperty.Name;



                            validationErrors.Add(new ValidationError(tmp, 101, false, GetXASession.SessionIdProperty.Name));
                            validationErrors.Add(new ValidationError(tmp, 101, false, GetXASession.BrowserNameProperty.Name));


                        }

                        // With StopOnError false, the activity must still contain its fault
                        // handlers child. The loop stops at the first child whose exact type is
                        // FaultHandlersActivity; GetType equality does not match subclasses. If
                        // that child has no activities, or no such child exists, one StopOnError
                        // error is added. When Activities is null, no error is raised.
                        if (!myActivity.StopOnError) {
                            bool handlerFound = false;
                            if (myActivity.Activities != null) {
                                for (int i = 0; i < myActivity.Activities.Count && !handlerFound; i++) {
                                    if (myActivity.Activities[i].GetType() == typeof(FaultHandlersActivity)) {
                                        handlerFound = true;
                                        CompositeActivity faultHandlerActivity = (CompositeActivity)myActivity.Activities[i];
                                        if (faultHandlerActivity.Activities == null ||
                                            faultHandlerActivity.Activities.Count == 0) {
                                            validationErrors.Add(
                                                new ValidationError(Properties.Resources.ERR_HandlerActivityDeleted,
                                                                    101, false, "StopOnError"));
                                        }
                                    }
                                }

                                if (!handlerFound) {
                                    validationErrors.Add(new ValidationError(Properties.Resources.ERR_HandlerActivityDeleted,
                                                                             101,
                                                                             false,
                                                                             "StopOnError"));
                                }
                            }
                        }
                        }

            // Only errors found by this method are returned; base.Validate is not called, so
            // base-class checks are not included.
            return validationErrors;
        }            
    }
}
