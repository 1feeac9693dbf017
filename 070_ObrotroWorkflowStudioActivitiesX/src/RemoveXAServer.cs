/*
 * Declares a workflow activity for the Remove-XAServer cmdlet and a validator for it. The servers
 * to remove come from the Servers property, which is bound to XAServer objects and mapped to the
 * cmdlet's InputObject parameter. ServerName, PassThru and WhatIf are serialized cmdlet parameters
 * hidden from the property grid, and the two switches are stored as strings that a boolean check
 * must approve. Every parameter is backed by a static DependencyProperty. The validator requires a
 * Servers binding and, when StopOnError is off, a FaultHandlersActivity child that holds at least
 * one handler.
 */
namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary {
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.User;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Workflow.Activities;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.Runtime;
    
    
    // $End-Import$
    
    #region RemoveXAServer Class
    [BaseActivityDesigner(ImageResourceName = "Resources.000_RemoveServer_h32bit_32.png", AssemblyType=typeof(RemoveXAServer))]
    [ActivityValidator(typeof(RemoveXAServerValidator))]
    [CTXPSCmdletInfo("Remove-XAServer", "Obrotro.XenApp.Commands")]
    [ToolboxBitmap(typeof(RemoveXAServer), "Resources.000_RemoveServer_h32bit_16.png")]
    [Designer(typeof(BaseActivityDesigner))]
    [LocDisplayName("ActRemoveServer", typeof(RemoveXAServer))]
    [LocDescription("ActRemoveServer_Desc", typeof(RemoveXAServer))]
    [ActivityTreePath("ActivityTreePath", typeof(RemoveXAServer))]
    public class RemoveXAServer : XenAppActivityBase {
        
        #region RemoveXAServer Constructors
        
        /// <summary>
        /// The constructor calls InitializeComponent to set the default activity name.
        /// </summary>
        public RemoveXAServer() {
            // $Start-InitializeComponent$
            this.InitializeComponent();
            // $End-InitializeComponent$
        }
        #endregion
        
        #region RemoveXAServer Properties
        
        /// <summary>
        /// The value is stored in ServerNameProperty and mapped to the cmdlet's ServerName string
        /// parameter. Browsable(false) hides it in the property grid, but Visible serialization
        /// still saves any value set in code or markup. The validator does not accept it in place
        /// of Servers.
        /// </summary>
        [CTXPSParameterInfoAttribute("ServerName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [DisplayName("ServerName")]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Parameters")]
        [Description("Remove the servers using the specified name. Wildcards are accepted.")]
        [Browsable(false)]
        public string ServerName {
            get {
                return ((string)(GetValue(ServerNameProperty)));
            }
            set {
                SetValue(ServerNameProperty, value);
            }
        }
        
        /// <summary>
        /// The value maps to the PassThru switch and is stored as a string. It is serialized even
        /// though Browsable(false) keeps it out of the property grid.
        /// </summary>
        [CTXPSParameterInfoAttribute("PassThru", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [DisplayName("PassThru")]
        [Category("Parameters")]
        [Description("Passes the objects processed by this cmdlet through the pipeline.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        public string PassThru {
            get {
                // Reading the property refills the static DropDownList.listEntries with a copy of
                // GlobalUtilities.BoolValues. Because that list is shared static state, the last
                // property read decides what the drop-down shows.
                string[] tempBoolValues = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(tempBoolValues, 0);
                DropDownList.listEntries = tempBoolValues;
                return ((string)(GetValue(PassThruProperty)));
            }
            set {
                // Assigning null does nothing, so the setter cannot clear PassThru back to null.
                if ((value != null)) {
                    DependencyProperty tempDependencyProperty = RemoveXAServer.PassThruProperty;
                    string newPropertyValue;
                    string existingPropertyValue=null;
                    string errorLabel=null;
                    // The helper gives back the value to store and, through errorLabel, the name
                    // shown in the error text. existingPropertyValue is filled but not read.
                    newPropertyValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(tempDependencyProperty), this, tempDependencyProperty,  out existingPropertyValue, out errorLabel);
                    
                    // A value that fails IsValidBooleanValue is not stored. The user sees a modal
                    // message box instead, and the previous value is kept.
                    if (GlobalUtilities.IsValidBooleanValue(newPropertyValue)) {
                        SetValue(tempDependencyProperty, newPropertyValue);
                    }
                    else {
                        System.Windows.Forms.MessageBox.Show(string.Format("The \"" + errorLabel + "\" property value of \'{0}\' is not a boolean value. Please provide a boolean value.", value), "Invalid Property Value", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    }
                }
            }
        }
        
        /// <summary>
        /// The value maps to the WhatIf switch and is stored as a string. It is hidden from the
        /// property grid but still serialized.
        /// </summary>
        [CTXPSParameterInfoAttribute("WhatIf", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [DisplayName("WhatIf")]
        [Category("Parameters")]
        [Description("Describes what would happen if you executed the command without actually executing the command.")]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string WhatIf {
            get {
                // Reads this property the same way PassThru does, so either one refreshes the
                // shared drop-down entries.
                string[] tempBoolValues = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(tempBoolValues, 0);
                DropDownList.listEntries = tempBoolValues;
                return ((string)(GetValue(WhatIfProperty)));
            }
            set {
                // Null is ignored, as in PassThru.
                if ((value != null)) {
                    DependencyProperty tempDependencyProperty = RemoveXAServer.WhatIfProperty;
                    string newPropertyValue;
                    string existingPropertyValue=null;
                    string errorLabel=null;
                    // The value to store comes from EditorHelper, and errorLabel names the
                    // property in the error message.
                    newPropertyValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(tempDependencyProperty), this, tempDependencyProperty,  out existingPropertyValue, out errorLabel);
                    
                    // Only values accepted as boolean are stored. Others show a message box and
                    // leave WhatIfProperty unchanged.
                    if (GlobalUtilities.IsValidBooleanValue(newPropertyValue)) {
                        SetValue(tempDependencyProperty, newPropertyValue);
                    }
                    else {
                        System.Windows.Forms.MessageBox.Show(string.Format("The \"" + errorLabel + "\" property value of \'{0}\' is not a boolean value. Please provide a boolean value.", value), "Invalid Property Value", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    }
                }
            }
        }
        
        /// <summary>
        /// This is the only visible parameter, and the validator requires it to be bound rather
        /// than given a literal value. It maps to the cmdlet's InputObject parameter as a PSObject
        /// array of XAServer objects.
        /// </summary>
        [CTXPSParameterInfoAttribute("InputObject", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.PSObjectArray)]
        [BindTypes(typeof(Obrotro.XenApp.Commands.XAServer[]))]
        [LocDisplayName("PropDisplayName_Servers", typeof(RemoveXAServer))]
        [LocCategory("PropParameters", typeof(RemoveXAServer))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDescription("PropRemoveServers_Servers_Desc", typeof(RemoveXAServer))]
        public object Servers {
            get {
                return ((object)(GetValue(ServersProperty)));
            }
            set {
                SetValue(ServersProperty, value);
            }
        }
        
        /// <summary>
        /// Browsable(false) hides Output in the property grid. The accessors only pass through to
        /// the base class.
        /// </summary>
        [Browsable(false)]
        public override object Output {
            get {
                return base.Output;
            }
            set {
                base.Output = value;
            }
        }
        #endregion
    
        #region RemoveXAServer Methods
        
        /// <summary>
        /// Sets the default activity name used in a workflow.
        /// </summary>
        [DebuggerNonUserCode()]
        private void InitializeComponent() {
            this.Name = "removeServer";
        }
        #endregion
        
        #region RemoveXAServer Dependency Properties
        /// <summary>
        /// Each field registers its parameter under the same name as the matching CLR property,
        /// with RemoveXAServer as the owner. The accessors above read and write through these
        /// fields.
        /// </summary>
        public static DependencyProperty ServerNameProperty = DependencyProperty.Register("ServerName", typeof(string), typeof(RemoveXAServer));
        public static DependencyProperty PassThruProperty = DependencyProperty.Register("PassThru", typeof(string), typeof(RemoveXAServer));
        public static DependencyProperty WhatIfProperty = DependencyProperty.Register("WhatIf", typeof(string), typeof(RemoveXAServer));
        public static DependencyProperty ServersProperty = DependencyProperty.Register("Servers", typeof(object), typeof(RemoveXAServer));
        #endregion
    }
    #endregion
    
    #region RemoveXAServerValidator Class
    /// <summary>
    /// Collects the design-time errors for RemoveXAServer. The collection is empty when the
    /// configuration passes.
    /// </summary>
    public class RemoveXAServerValidator : ActivityValidator {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj) {
            RemoveXAServer removeServer = obj as RemoveXAServer;
            ValidationErrorCollection validationErrorCollection = new ValidationErrorCollection();
            // The checks apply only to a RemoveXAServer that has a parent activity. Anything else
            // gets an empty collection.
            if (((removeServer != null)   
                        && (removeServer.Parent != null))) {
                // Only a binding satisfies this check. A literal value in Servers, or any
                // ServerName, still raises VALERR_PropertyMissing against the Servers property.
                if (!(removeServer.IsBindingSet(RemoveXAServer.ServersProperty))) {
                    validationErrorCollection.Add(new ValidationError(string.Format(Properties.Resources.VALERR_PropertyMissing, Properties.Resources.PropDisplayName_Servers), 101, false, RemoveXAServer.ServersProperty.Name));
                }
                // When errors are not set to stop the workflow, a FaultHandlersActivity child must
                // exist. If Activities is null, nothing is reported.
                if (!(removeServer.StopOnError)) {
                    bool childFound=false;
                    if (removeServer.Activities !=null ) {
                        // The loop ends at the first child whose type is exactly
                        // FaultHandlersActivity.
                        for (int i=0; i < removeServer.Activities.Count && !childFound ; i++)
                        {
                            if( removeServer.Activities[i].GetType() == typeof(FaultHandlersActivity))
                            {
                                childFound=true;
                                CompositeActivity activity=(removeServer.Activities[i] as CompositeActivity);
                                // A fault handler block with no handlers inside is reported on
                                // StopOnError with ERR_HandlerActivityDeleted.
                                if( activity.Activities == null || activity.Activities.Count == 0)
                                {
                                    validationErrorCollection.Add(new ValidationError(Properties.Resources.ERR_HandlerActivityDeleted,101,false,"StopOnError"));
                                }
                            }
                        }
                        // When no FaultHandlersActivity child is found, the same error is reported
                        // as for an empty one.
                        if( !childFound)
                        {
                            validationErrorCollection.Add(new ValidationError(Properties.Resources.ERR_HandlerActivityDeleted,101,false,"StopOnError"));
                        }
                    }
                }
            }
            return validationErrorCollection;
        }
    }
    #endregion
}

// $Start-Footer$
// $End-Footer$
