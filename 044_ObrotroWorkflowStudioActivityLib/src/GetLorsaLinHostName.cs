/*
 * Describes a designer activity that fetches the host name linked to a LorsaLin instance. Its
 * attributes tie it to the "Get-LorsaLin.HostName" cmdlet and to GetLorsaLinHostNameValidator. It
 * declares no input parameters, and it overrides Output only to declare nshostname as the bindable
 * result type.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Drawing.Design;
    using System.Diagnostics;

    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro_WorkflowStudio_ActivityLibrary_LorsaLin = Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources;
    using Obrotro.WorkflowStudio.User;
    using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;

    /// <summary>
    /// This gets the hostname associated to a LorsaLin instance
    /// </summary>
    [ActivityTreePathAttribute("ActivityTreePath_LorsaLin_Configuration_NS", typeof(GetLorsaLinHostName))]
    [ToolboxBitmap(typeof(GetLorsaLinHostName), "Resources.000_GetLorsaLinHostName_h32bit_16.png")]
    [CTXPSCmdletInfoAttribute("Get-LorsaLin.HostName", "LorsaLinPSSnapIn")]
    [LocDescription("ActivityDesc_GetLorsaLinHostName", typeof(GetLorsaLinHostName))]
    [ActivityReferenceAssembliesAttribute(new string[] { "Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706" })]
    [LocDisplayName("ActivityName_GetLorsaLinHostName", typeof(GetLorsaLinHostName))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_GetLorsaLinHostName_h32bit_32.png", AssemblyType = typeof(GetLorsaLinHostName))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityValidator(typeof(GetLorsaLinHostNameValidator))]
    public class GetLorsaLinHostName : LorsaLinActivityBase
    {
        #region Private methods

        /// <summary>
        /// Method to initialize the activity
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getLorsaLinHostName";
        }

        #endregion Private methods

        #region Constructors

        /// <summary>
        /// Constructor of the activity
        /// </summary>
        public GetLorsaLinHostName()
        {
            // The only setup is the default Name "getLorsaLinHostName".
            InitializeComponent();
        }

        #endregion Constructors

        #region Activity output

        // ReadOnly keeps the output from being edited in the property grid, while Output and
        // BindTypes let other activities bind to the result as an nshostname.
        [Browsable(true)]
        [ShowInWFSEditors]
        [Output]
        [BindTypes(new Type[] { typeof(nshostname) })]
        [LocCategory("Read_Only_Output", typeof(GetLorsaLinHostName))]
        [LocDescription("PropDesc_GetLorsaLinHostName_Output", typeof(GetLorsaLinHostName))]
        [LocDisplayName("PropName_Output", typeof(GetLorsaLinHostName))]
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override object Output
        {
            get
            {
                // The value comes from the base class's storage, so this override changes no
                // behaviour.
                return base.Output;
            }
            set
            {
                // This forwards to the base setter, so the value is stored where
                // LorsaLinActivityBase keeps it.
                base.Output = value;
            }
        }

        #endregion Activity output
    }
}
