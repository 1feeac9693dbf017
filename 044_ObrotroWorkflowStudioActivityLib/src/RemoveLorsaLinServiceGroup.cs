/*
 * Defines the Remove-LorsaLin.ServiceGroup activity. ServiceGroupName goes to the cmdlet's Name
 * parameter, LorsaLinActivityBase resolves and writes back the device connection, and
 * ExtraParameterValidation refuses to go on without a non-blank group name.
 */
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;
using Obrotro.WorkflowStudio.Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// Deletes a service group on the device by running Remove-LorsaLin.ServiceGroup. The
    /// connection comes from the base class lookup.
    /// </summary>
    [ToolboxBitmap(typeof(RemoveLorsaLinServiceGroup), "Resources.000_RemoveServiceGroup_h32bit_16.png")]
    [Designer(typeof(BaseActivityDesigner)), BaseActivityDesigner(ImageResourceName = "Resources.000_RemoveServiceGroup_h32bit_32.png", AssemblyType = typeof(RemoveLorsaLinServiceGroup))]
    [CTXPSCmdletInfo("Remove-LorsaLin.ServiceGroup", "LorsaLinPSSnapIn")]
    [LocDisplayName("ActivityName_RemoveLorsaLinServiceGroup", typeof(RemoveLorsaLinServiceGroup))]
    [LocDescription("ActivityDesc_RemoveLorsaLinServiceGroup", typeof(RemoveLorsaLinServiceGroup))]
    [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_Basic", typeof(RemoveLorsaLinServiceGroup))]
    [ActivityReferenceAssemblies(new string[] { "Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706" })]
    [ActivityValidator(typeof(RemoveLorsaLinServiceGroupValidator))]
    public class RemoveLorsaLinServiceGroup : LorsaLinActivityBase
    {
        #region ServiceGroupName property
        // Stored as string; the getter's cast passes null through when the property was never set.
        // CTXPSParameterInfo maps the value to the cmdlet parameter Name.
        public static DependencyProperty ServiceGroupNameProperty = DependencyProperty.Register("ServiceGroupName", typeof(string), typeof(RemoveLorsaLinServiceGroup));
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropName_RemoveLorsaLinServiceGroup_ServiceGroupName", typeof(RemoveLorsaLinServiceGroup))]
        [LocCategory("Parameters", typeof(RemoveLorsaLinServiceGroup))]
        [LocDescription("PropDesc_RemoveLorsaLinServiceGroup_ServiceGroupName", typeof(RemoveLorsaLinServiceGroup))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ServiceGroupName
        {
            get
            {
                return ((string)(base.GetValue(RemoveLorsaLinServiceGroup.ServiceGroupNameProperty)));
            }
            set
            {
                base.SetValue(RemoveLorsaLinServiceGroup.ServiceGroupNameProperty, value);
            }
        }
        #endregion

        #region Constructor
        public RemoveLorsaLinServiceGroup()
        {
            InitializeComponent();
        }
        #endregion

        // Null, empty and whitespace-only names all throw: "\t " trims to length 0, while "grp1"
        // passes unchanged. Checking null first keeps Trim off a null reference. The error is a
        // plain Exception, not the ParameterBindingException the base class throws for a missing
        // connection.
        protected override void ExtraParameterValidation()
        {
            if (ServiceGroupName == null || ServiceGroupName.Trim().Length == 0)
                throw new Exception("The mandatory \"Service Group Name\" property was not provided.");
        }

        // Only sets the default instance name; no child activities are created here.
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "removeLorsaLinServiceGroup";
        }
    }
}
