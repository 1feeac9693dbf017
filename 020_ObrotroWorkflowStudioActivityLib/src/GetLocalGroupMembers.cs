/*
 * Defines a workflow activity that supplies the WMI class name Win32_GroupUser through its
 * WMIClass override. Its attributes set how the activity looks in the designer and toolbox, and
 * they retype its inherited Output property to ROOT.CIMV2.Win32.GroupUser. The only runtime logic
 * is the constructor, which sets the default activity name, and the class-name property.
 */
using System;
using System.Workflow.ComponentModel.Compiler;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.ActivityLibrary.WMI
{
    /// <summary>
    /// These attributes are design-time metadata. The icon resources, localized name, description
    /// and tree path are looked up by key against this type, and the two overrides change the
    /// bindable type and description of the inherited Output property.
    /// </summary>
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.GetLocalGroupMembers32.png", AssemblyType = typeof(GetLocalGroupMembers))]
    [ToolboxBitmap(typeof(GetLocalGroupMembers), "Resources.GetLocalGroupMembers16.png")]
    [ActivityReferenceAssemblies(new string[] { "CustomActivityPropertyEditors, Version=1.0.0.0, Culture=neutral, PublicKeyToken=36841176f080fbec" })]
    [LocDisplayName("ActivityName_GetLocalGroupMembers", typeof(GetLocalGroupMembers))]
    [LocDescription("ActivityDesc_GetLocalGroupMembers", typeof(GetLocalGroupMembers))]
    [ActivityTreePath("ActivityTreePath_WindowsSecurity", typeof(GetLocalGroupMembers))]
    [BindTypesOverride("Output", new Type[] { typeof(ROOT.CIMV2.Win32.GroupUser) })]
    [PropertyAttributeOverride("Output", typeof(System.ComponentModel.DescriptionAttribute), new object[] { "The local security groups and the users within each group information." })]
    public class GetLocalGroupMembers : WMIActivityBase
    {
        #region Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary> 
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getGroupMembers";
        }

        #endregion

        // Field initializers run before the constructor body, so the class name is already set
        // when InitializeComponent runs.
        private string _wmiClass = "Win32_GroupUser";

        public GetLocalGroupMembers()
        {
            InitializeComponent();
        }

        // Hidden from the property grid, so the designer offers no field for changing the class
        // name. Code can still assign it, and the setter stores any value, null included, without
        // checks.
        [System.ComponentModel.Browsable(false)]
        [LocDescription("PropDesc_WMIClass", typeof(GetLocalGroupMembers))]
        [LocCategory("Parameters", typeof(GetLocalGroupMembers))]
        [LocDisplayName("PropName_WMIClass", typeof(GetLocalGroupMembers))]
        public override string WMIClass
        {
            get { return _wmiClass; }
            set { _wmiClass = value; }
        }
    }
}
