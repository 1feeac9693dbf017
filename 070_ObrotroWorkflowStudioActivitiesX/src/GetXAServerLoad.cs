/*
 * Declares a workflow activity for the Get-XAServerLoad cmdlet and a validator that checks how it
 * is configured. The target servers come either from a ServerName string or from a Servers binding
 * to XAServer objects, and the validator wants exactly one of them. Each parameter value is kept
 * in a static DependencyProperty registered at the bottom of the class. The WhatIf setter accepts
 * only values that GlobalUtilities.IsValidBooleanValue approves, and it shows a message box for
 * any other value. When StopOnError is off, the validator also requires a non-empty
 * FaultHandlersActivity child.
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
    
    #region GetXAServerLoad Class
    [BaseActivityDesigner(ImageResourceName = "Resources.005_LoadBalanceServer_h32bit_32.png", AssemblyType=typeof(GetXAServerLoad))]
    [ActivityValidator(typeof(GetXAServerLoadValidator))]
    [CTXPSCmdletInfo("Get-XAServerLoad", "Obrotro.XenApp.Commands")]
    [ToolboxBitmap(typeof(GetXAServerLoad), "Resources.005_LoadBalanceServer_h32bit_16.png")]
    [Designer(typeof(BaseActivityDesigner))]
    [LocDisplayName("DisplayName_GetServerLoad", typeof(GetXAServerLoad))]
    [LocDescription("Description_GetServerLoad", typeof(GetXAServerLoad))]
    [ActivityTreePath("ActivityTreePath", typeof(AddXAApplicationServer))]
    public class GetXAServerLoad : XenAppActivityBase {
        
        #region GetXAServerLoad Constructors
        
        /// <summary>
        /// The constructor applies the default activity name through InitializeComponent.
        /// </summary>
        public GetXAServerLoad() {
            // $Start-InitializeComponent$
            this.InitializeComponent();
            // $End-InitializeComponent$
        }
        #endregion
        
        #region GetXAServerLoad Properties
        
        /// <summary>
        /// The value lives in ServerNameProperty. The CTXPSParameterInfo attribute ties it to the
        /// cmdlet parameter ServerName as a plain string, and the validator treats it as the
        /// alternative to a Servers binding.
        /// </summary>
        [CTXPSParameterInfoAttribute("ServerName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("PropParameters", typeof(GetXAServerLoad))]
        [LocDisplayName("PropDisplayName_ServerName", typeof(GetXAServerLoad))]
        [Browsable(true)]
        [LocDescription("PropDescription_ServerName", typeof(GetXAServerLoad))]
        public string ServerName {
            get {
                return ((string)(GetValue(ServerNameProperty)));
            }
            set {
                SetValue(ServerNameProperty, value);
            }
        }
        
        /// <summary>
        /// Passes through to the base class. Its attributes make the result a read-only output that
        /// binds as an array of XAServerLoad objects.
        /// </summary>
        [Browsable(true)]
        [LocDescription("PropDescription_GetServerLoad", typeof(GetXAServerLoad))]
        [BindTypes(typeof(Obrotro.XenApp.Commands.XAServerLoad[]))]
        [ReadOnly(true)]
        [Output()]
        [ShowInWFSEditors()]
        public override object Output {
            get {
                return base.Output;
            }
            set {
                base.Output = value;
            }
        }
        
        /// <summary>
        /// The property is hidden from the property grid by Browsable(false) but still serialized
        /// by DesignerSerializationVisibility.Visible. It maps to the WhatIf switch and holds its
        /// value as a string, not a bool.
        /// </summary>
        [Browsable(false)]
        [DisplayName("WhatIf")]
        [Category("Parameters")]
        [Description("Describes what would happen if you executed the command without actually executing the command.")]
        [CTXPSParameterInfoAttribute("WhatIf", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string WhatIf {
            get {
                // Each read fills the static DropDownList.listEntries with a fresh copy of
                // GlobalUtilities.BoolValues, so the drop-down editor offers those entries.
                // Editing the copy cannot change the shared source array.
                string[] tempBoolValues = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(tempBoolValues, 0);
                DropDownList.listEntries = tempBoolValues;
                return ((string)(GetValue(WhatIfProperty)));
            }
            set {
                // A null assignment is ignored and the stored value stays as it was.
                if ((value != null)) {
                    DependencyProperty tempDependencyProperty = GetXAServerLoad.WhatIfProperty;
                    string newPropertyValue;
                    string existingPropertyValue=null;
                    string errorLabel=null;
                    // EditorHelper returns the value to store and passes out the label used in the
                    // error message. existingPropertyValue is received but not used afterwards.
                    newPropertyValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(tempDependencyProperty), this, tempDependencyProperty,  out existingPropertyValue, out errorLabel);
                    
                    // Only values that IsValidBooleanValue accepts are stored. A rejected value
                    // leaves the old one in place and triggers a modal message box, so this setter
                    // shows UI whenever it gets bad input.
                    if (GlobalUtilities.IsValidBooleanValue(newPropertyValue)) {
                        this.SetValue(tempDependencyProperty, newPropertyValue);
                    }
                    else {
                        System.Windows.Forms.MessageBox.Show(string.Format("The \"" + errorLabel + "\" property value of \'{0}\' is not a boolean value. Please provide a boolean value.", value), "Invalid Property Value", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    }
                }
            }
        }
        
        /// <summary>
        /// The value is stored as a plain object so it can hold a binding to an array of XAServer
        /// objects. The attribute maps it to the cmdlet's InputObject parameter as a PSObject
        /// array.
        /// </summary>
        [CTXPSParameterInfoAttribute("InputObject", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.PSObjectArray)]
        [BindTypes(typeof(Obrotro.XenApp.Commands.XAServer[]))]
        [LocDisplayName("PropDisplayName_Servers", typeof(GetXAServerLoad))]
        [LocDescription("PropDescription_Servers", typeof(GetXAServerLoad))]
        [LocCategory("PropParameters", typeof(GetXAServerLoad))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object Servers {
            get {
                return ((object)(GetValue(ServersProperty)));
            }
            set {
                SetValue(ServersProperty, value);
            }
        }
        #endregion
    
        #region GetXAServerLoad Methods
        
        [DebuggerNonUserCode()]
        private void InitializeComponent() {
            this.Name = "getServerLoad";
        }
        #endregion
        
        #region GetXAServerLoad Dependency Properties
        /// <summary>
        /// Each Register call uses the same name as its CLR property and declares GetXAServerLoad
        /// as the owner. The property accessors above read and write through these fields.
        /// </summary>
        public static DependencyProperty ServerNameProperty = DependencyProperty.Register("ServerName", typeof(string), typeof(GetXAServerLoad));
        public static DependencyProperty WhatIfProperty = DependencyProperty.Register("WhatIf", typeof(string), typeof(GetXAServerLoad));
        public static DependencyProperty ServersProperty = DependencyProperty.Register("Servers", typeof(object), typeof(GetXAServerLoad));
        #endregion
    }
    #endregion
    
    #region GetXAServerLoadValidator Class
    /// <summary>
    /// Produces the design-time errors for GetXAServerLoad. An empty collection means the activity
    /// passed.
    /// </summary>
    public class GetXAServerLoadValidator : ActivityValidator {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj) {
            GetXAServerLoad getServerLoad = (obj as GetXAServerLoad);
            ValidationErrorCollection validationErrorCollection = new ValidationErrorCollection();
            // Checks run only for a GetXAServerLoad that has a parent. A null, a different object
            // type or a root activity all return an empty collection.
            if (((getServerLoad != null)   
                        && (getServerLoad.Parent != null))) {
                // When neither a Servers binding nor a ServerName value that StringValidates
                // accepts is present, the same message is raised twice, once on each property's
                // name, so the designer marks both. For example, an empty ServerName with no
                // binding gives two errors built from VALERR_DisableServerLogOn1.
                if (!getServerLoad.IsBindingSet(GetXAServerLoad.ServersProperty) &&
                    !GlobalUtilities.StringValidates(getServerLoad, getServerLoad.ServerName, GetXAServerLoad.ServerNameProperty))
                {
                    validationErrorCollection.Add(new ValidationError(string.Format(Properties.Resources.VALERR_DisableServerLogOn1, Properties.Resources.PropDisplayName_Server, Properties.Resources.PropDisplayName_ServerName), 101, false, GetXAServerLoad.ServersProperty.Name));
                    validationErrorCollection.Add(new ValidationError(string.Format(Properties.Resources.VALERR_DisableServerLogOn1, Properties.Resources.PropDisplayName_Server, Properties.Resources.PropDisplayName_ServerName), 101, false, GetXAServerLoad.ServerNameProperty.Name));
                }
                else if(getServerLoad.IsBindingSet(GetXAServerLoad.ServersProperty) &&
                        GlobalUtilities.StringValidates(getServerLoad, getServerLoad.ServerName, GetXAServerLoad.ServerNameProperty))
                {
                    // This branch is for both inputs being supplied at once, and it reports
                    // VALERR_DisableServerLogOn2 on both properties. With exactly one input
                    // supplied, neither branch adds an error.
                    validationErrorCollection.Add(new ValidationError(string.Format(Properties.Resources.VALERR_DisableServerLogOn2, Properties.Resources.PropDisplayName_Server, Properties.Resources.PropDisplayName_ServerName), 101, false, GetXAServerLoad.ServersProperty.Name));
                    validationErrorCollection.Add(new ValidationError(string.Format(Properties.Resources.VALERR_DisableServerLogOn2, Properties.Resources.PropDisplayName_Server, Properties.Resources.PropDisplayName_ServerName), 101, false, GetXAServerLoad.ServerNameProperty.Name));
                }
                // With StopOnError off, failures are left to a fault handler, so there must be a
                // FaultHandlersActivity child. If Activities is null, this check adds nothing.
                if( !getServerLoad.StopOnError)
                {
                    bool childFound=false;
                    if( getServerLoad.Activities !=null )
                    {
                        // The loop stops at the first child whose exact type is
                        // FaultHandlersActivity. The type test uses equality, so subclasses do not
                        // match.
                        for (int i=0; i < getServerLoad.Activities.Count && !childFound ; i++)
                        {
                            if(getServerLoad.Activities[i].GetType() == typeof(FaultHandlersActivity))
                            {
                                childFound=true;
                                CompositeActivity activity=(getServerLoad.Activities[i] as CompositeActivity);
                                // A fault handler block that has no handlers inside still fails,
                                // with the same ERR_HandlerActivityDeleted error on StopOnError.
                                if( activity.Activities == null || activity.Activities.Count == 0)
                                {
                                    validationErrorCollection.Add(new ValidationError(Properties.Resources.ERR_HandlerActivityDeleted,101,false,"StopOnError"));
                                }
                            }
                        }
                        // No FaultHandlersActivity child among the activities produces the same
                        // error as an empty one.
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
