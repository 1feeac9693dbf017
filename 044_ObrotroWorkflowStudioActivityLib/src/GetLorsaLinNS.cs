/*
 * Declares the activity that runs Get-LorsaLin.NS, along with the validator named in its
 * ActivityValidator attribute. The activity itself adds only a name and an Output typed for
 * binding, and its connection handling comes from LorsaLinActivityBase. GetLorsaLinNSValidator
 * checks that a ConnectToDevice activity is available, that the connection choice is unambiguous
 * and that any connection binding is valid, then hands the stop-on-error check to LocalUtilities.
 */
using System;
using System.Drawing;

using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;

using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Editors;

using Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// Activity that runs Get-LorsaLin.NS over an existing connection. Its output binds as nsns.
    /// </summary>
    [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_NS", typeof(GetLorsaLinNS))]
    [LocDescription("ActivityDesc_GetLorsaLinNS", typeof(GetLorsaLinNS))]
    [LocDisplayName("ActivityName_GetLorsaLinNS", typeof(GetLorsaLinNS))]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(
        ImageResourceName = "Resources.000_GetLorsaLinNS_h32bit_32.png",
        AssemblyType = typeof(GetLorsaLinNS))]
    [ToolboxBitmap(typeof(GetLorsaLinNS), "Resources.000_GetLorsaLinNS_h32bit_16.png")]
    [CTXPSCmdletInfo("Get-LorsaLin.NS", "LorsaLinPSSnapIn")]
    [ActivityValidator(typeof(GetLorsaLinNSValidator))]
    [ActivityReferenceAssemblies(
        "Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706"
        )]
    public class GetLorsaLinNS : LorsaLinActivityBase
    {
        /// <summary>
        /// Calls InitializeComponent so every new instance starts with the name getLorsaLinNS.
        /// </summary>
        public GetLorsaLinNS():base()
        {
            InitializeComponent();
        }

        // Property to expose the read-only output property to Workflow Studio
        [ShowInWFSEditors]
        [Output]
        [LocDescription("PropDesc_GetLorsaLinNS_Output", typeof(GetLorsaLinNS))]
        [LocDisplayName("PropName_Output", typeof(GetLorsaLinNS))]
        [LocCategory("Read_Only_Output", typeof(GetLorsaLinNS))]
        [ReadOnly(true)]
        [Browsable(true)]
        [BindTypes(typeof(nsns))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override Object Output
        {
            // Both accessors forward to the base; only the attributes differ from the base Output.
            get { return base.Output; }
            set { base.Output = value; }
        }

        #region InitializeComponent

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getLorsaLinNS";
        }

        #endregion
    }

    public class GetLorsaLinNSValidator : ActivityValidator
    {
        /// <summary>
        /// Returns an empty collection when obj is not a GetLorsaLinNS or has no parent, so an
        /// activity outside a workflow is not checked. Every error here uses number 101 and names
        /// the LorsaLinConnection property, and the third ValidationError argument is isWarning.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, Object obj)
        {
            ValidationErrorCollection validationErrorCollection = new ValidationErrorCollection();


            GetLorsaLinNS activity = obj as GetLorsaLinNS;
            if (null != activity && null != activity.Parent)
            {
                // With no ConnectToDevice activity available, a hard error is reported against
                // LorsaLinConnection.
                if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    validationErrorCollection.Add(new ValidationError(String.Format(Resources.ERR_NoConnectToDeviceActivity), 101, false,
                                                                LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                else if (!GlobalUtilities.BindingValidates(activity, LorsaLinActivityBase.LorsaLinConnectionProperty)
                    && !GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // Reached only when a ConnectToDevice exists: if LorsaLinConnection is unbound
                    // and more than one ConnectToDevice qualifies, only a warning is added,
                    // because the connection to use is ambiguous but not missing.
                    validationErrorCollection.Add(new ValidationError(String.Format(Resources.ERR_MultipleConnectToDeviceActivity,
                        GlobalUtilities.GetPropertyDisplayName(activity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 
                        101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // Runs whatever the checks above found, so one activity can collect both a
                // missing-connection error and a binding error; a failed binding is a hard error.
                if(!GlobalUtilities.OptionalBindingValidates(activity, LorsaLinActivityBase.LorsaLinConnectionProperty))
                {
                    validationErrorCollection.Add(new ValidationError(String.Format(Resources.ERR_InvalidConnectionBinding,
                        GlobalUtilities.GetPropertyDisplayName(activity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 
                        101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // LocalUtilities receives the same collection by ref and may add its own entries
                // to it.
                LocalUtilities.ValidateStopOnError(activity, ref validationErrorCollection);
            }

            return validationErrorCollection;
        }
    }
}
