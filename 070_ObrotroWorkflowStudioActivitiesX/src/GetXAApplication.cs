/*
 * Exposes the Get-XAApplication cmdlet, which retrieves published applications, as a workflow
 * activity. The class attributes tie it to that cmdlet, a validator, a designer, toolbox and
 * designer images, and localized names. Each public parameter property stores its value through
 * GetValue/SetValue in a dependency property registered in a static field, so designer edits and
 * bindings go into the activity's dependency-property store and not into instance fields. The
 * CTXPSParameterInfo attribute on each property gives the cmdlet parameter name and value kind for
 * that property. Output carries the result and is typed for binding as an array of XAApplication.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    /// <summary>
    /// Activity wrapper class for the the Get Xen application cmdlet
    /// </summary>
    [ToolboxBitmap(typeof(GetXAApplication), "Resources.000_GetApplication_h32bit_16.png")]
    [LocDescriptionAttribute("PropDisplayName_Description", typeof(GetXAApplication))]
    [CTXPSCmdletInfo("Get-XAApplication", "Obrotro.XenApp.Commands")]
    [ActivityValidator(typeof(GetXAApplicationValidator))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityTreePath("ActivityTreePath", typeof(GetXAApplication))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_GetApplication_h32bit_32.png", AssemblyType = typeof(GetXAApplication))] 
    [LocDisplayName("PropDisplayName_GetApplication", typeof(GetXAApplication))]  
    public class GetXAApplication : XenAppActivityBase
    {
        #region Private Methods

        /// <summary>
        /// Gives each new instance the default activity name "getApplication"; the constructor is
        /// its only caller.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "getApplication";
        }
        
        #endregion

        #region Public Methods

        public GetXAApplication()
        {
            // Runs before any property is set, so a name assigned later by the designer or by
            // deserialization replaces this default.
            InitializeComponent();
        }

        #endregion

        #region Properties

        
        #region Dependency Propeties
        
        /// <summary>
        /// Each Register call names its property exactly as the CLR accessor below is named; keep
        /// the two in step when renaming, because workflow serialization and binding find the
        /// property by the registered name.
        /// </summary>
        public static DependencyProperty BrowserNameProperty = DependencyProperty.Register("BrowserName", typeof(string), typeof(GetXAApplication));

        public static DependencyProperty FolderPathProperty = DependencyProperty.Register("FolderPath", typeof(string), typeof(GetXAApplication));

        public static DependencyProperty ServerNameProperty = DependencyProperty.Register("ServerName", typeof(string), typeof(GetXAApplication));

        /// <summary>
        /// Registered as int[] to match the cast in the SessionId getter; a stored value of any
        /// other type, other than null, would make that cast throw InvalidCastException.
        /// </summary>
        public static DependencyProperty SessionIdProperty = DependencyProperty.Register("SessionId", typeof(int[]), typeof(GetXAApplication));

        public static DependencyProperty FileTypeNameProperty = DependencyProperty.Register("FileTypeName", typeof(string), typeof(GetXAApplication));

        public static DependencyProperty AccountProperty = DependencyProperty.Register("Account", typeof(string), typeof(GetXAApplication));

        public static DependencyProperty LoadEvaluatorNameProperty = DependencyProperty.Register("LoadEvaluatorName", typeof(string), typeof(GetXAApplication));

        /// <summary>
        /// Registered as plain object so it can hold whatever object is supplied or bound; the
        /// BindTypes attribute on InputObject, not this registration, narrows binding to a single
        /// XAApplication.
        /// </summary>
        public static DependencyProperty InputObjectProperty = DependencyProperty.Register("InputObject", typeof(object), typeof(GetXAApplication));
        
        #endregion


        /// <summary>
        /// The override only forwards to the base property; it exists to carry these attributes,
        /// which show the result in the property grid as read-only and offer it for binding as an
        /// XAApplication array.
        /// </summary>
        [LocDescriptionAttribute("PropDescription_OutputApplications", typeof(GetXAApplication))]
        [Browsable(true)]
        [BindTypes(new Type[] { typeof(Obrotro.XenApp.Commands.XAApplication[]) })]
        [ShowInWFSEditors]
        [Output]
        [ReadOnly(true)]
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

        // /////////////////////////////////////////////////////////////////////////
        // ///////////////////////////Parameter Sets////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////

        [CTXPSParameterInfo("BrowserName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayNameAttribute("PropDisplayName_BrowserName", typeof(GetXAApplication))]
        [LocDescriptionAttribute("PropDescription_BrowserName", typeof(GetXAApplication))]
        [LocCategory("PropParameters",typeof(GetXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string BrowserName
        {
            // Returns null until a value is set, since the property was registered without
            // metadata and string is a reference type.
            get { return (string)GetValue(BrowserNameProperty); }
            set { SetValue(BrowserNameProperty, value); }
        }

        /// <summary>
        /// Same pattern as BrowserName: a string parameter edited in the grid with the text editor
        /// and stored under FolderPathProperty.
        /// </summary>
        [CTXPSParameterInfo("FolderPath", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayNameAttribute("PropDisplayName_FoldePath", typeof(GetXAApplication))]
        [LocDescriptionAttribute("PropDescription_FoldePath", typeof(GetXAApplication))]
        [LocCategory("PropParameters", typeof(GetXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string FolderPath
        {
            get { return (string)GetValue(FolderPathProperty); }
            set { SetValue(FolderPathProperty, value); }
        }

        /// <summary>
        /// Browsable(false) hides ServerName from the property grid, but
        /// DesignerSerializationVisibility.Visible still serializes a value that is set in code or
        /// by binding.
        /// </summary>
        [CTXPSParameterInfo("ServerName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayNameAttribute("PropDisplayName_ServerName", typeof(GetXAApplication))]
        [LocDescriptionAttribute("PropDescription_ServerName", typeof(GetXAApplication))]
        [LocCategory("PropParameters", typeof(GetXAApplication))]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string ServerName
        {
            get { return (string)GetValue(ServerNameProperty); }
            set { SetValue(ServerNameProperty, value); }
        }

        /// <summary>
        /// Marked with the Object value kind instead of String because the value is an int array;
        /// it has no Editor attribute and is hidden from the grid like ServerName.
        /// </summary>
        [CTXPSParameterInfo("SessionId", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Object)]
        [LocDisplayNameAttribute("PropDisplayName_SessionId", typeof(GetXAApplication))]
        [LocDescriptionAttribute("PropDescription_SessionId", typeof(GetXAApplication))]
        [LocCategory("PropParameters", typeof(AddXAApplicationServer))]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Int32[] SessionId
        {
            get { return (Int32[])GetValue(SessionIdProperty); }
            set { SetValue(SessionIdProperty, value); }
        }

        /// <summary>
        /// FileTypeName, Account and LoadEvaluatorName follow the same browsable string pattern,
        /// each stored under its own dependency property.
        /// </summary>
        [CTXPSParameterInfo("FileTypeName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayNameAttribute("PropDisplayName_FileTypeName", typeof(GetXAApplication))]
        [LocDescriptionAttribute("PropDescription_FileTypeName", typeof(GetXAApplication))]
        [LocCategory("PropParameters", typeof(GetXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string FileTypeName
        {
            get { return (string)GetValue(FileTypeNameProperty); }
            set { SetValue(FileTypeNameProperty, value); }
        }

        [CTXPSParameterInfo("Account", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayNameAttribute("PropDisplayName_Account", typeof(GetXAApplication))]
        [LocDescriptionAttribute("PropDescription_Account", typeof(GetXAApplication))]
        [LocCategory("PropParameters", typeof(GetXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Account
        {
            get { return (string)GetValue(AccountProperty); }
            set { SetValue(AccountProperty, value); }
        }

        [CTXPSParameterInfo("LoadEvaluatorName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayNameAttribute("PropDisplayName_LoadEvaluatorName", typeof(GetXAApplication))]
        [LocDescriptionAttribute("PropDescription_LoadEvaluatorName", typeof(GetXAApplication))]
        [LocCategory("PropParameters", typeof(AddXAApplicationServer))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string LoadEvaluatorName
        {
            get { return (string)GetValue(LoadEvaluatorNameProperty); }
            set { SetValue(LoadEvaluatorNameProperty, value); }
        }

        /// <summary>
        /// Unlike the other parameters, this one uses fixed, non-localized display name,
        /// description and category text, and it is hidden from the grid while remaining
        /// serialized.
        /// </summary>
        [DisplayName("InputObject")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Retrieves the published applications specified. Use this option to obtain the current settings for apps obtained in a previous cmdlet execution.")]
        [CTXPSParameterInfo("InputObject", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.PSObject)]
        [BindTypes(new Type[] { typeof(Obrotro.XenApp.Commands.XAApplication) })]
        [Category("Parameters")]
        [Browsable(false)]
        public object InputObject
        {
            // The cast to object does nothing at run time; whatever was stored, including null, is
            // returned as is.
            get { return (object)GetValue(InputObjectProperty); }
            set { SetValue(InputObjectProperty, value); }
        }

        #endregion
    }
}
