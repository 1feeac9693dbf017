/*
 * Defines a designer activity for the Get-LorsaLin.Version cmdlet, plus the validator that its
 * ActivityValidator attribute attaches to it. The activity only re-declares the inherited Output
 * property so it can carry output attributes, including a bind type of nsversion. When validation
 * runs, the validator checks four things in order. First, that a dependent ConnectToDevice
 * activity validates; second, that the connection is bound or unambiguous; third, that the
 * connection binding is valid; and fourth, that StopOnError matches the fault handlers. Every
 * problem found goes into one collection, and checking does not stop at the first one.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    using System;
    using System.ComponentModel;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.User;

    /// <summary>
    /// This activity runs the Get-LorsaLin.Version cmdlet from LorsaLinPSSnapIn. It declares no
    /// parameters of its own and relies on the connection property inherited from
    /// LorsaLinActivityBase.
    /// </summary>
    [ActivityValidator(typeof(GetLorsaLinVersionValidator))]
    [ActivityReferenceAssemblies("Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706")]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_GetLorsaLinVersion_h32bit_32.png", AssemblyType = typeof(GetLorsaLinVersion))]
    [Designer(typeof(BaseActivityDesigner))]
    [System.Drawing.ToolboxBitmap(typeof(GetLorsaLinVersion), "Resources.000_GetLorsaLinVersion_h32bit_16.png")]
    [CTXPSCmdletInfo("Get-LorsaLin.Version", "LorsaLinPSSnapIn")]
    [LocDescription("ActivityDesc_GetLorsaLinVersion", typeof(GetLorsaLinVersion))]
    [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_NS", typeof(GetLorsaLinVersion))]
    [LocDisplayName("ActivityName_GetLorsaLinVersion", typeof(GetLorsaLinVersion))]
    public class GetLorsaLinVersion : LorsaLinActivityBase
    {       
     #region Output Property Definitions
     
        /// <summary>
        /// Overridden only to attach attributes: Output, ReadOnly(true) and a bind type of
        /// nsversion. Both get and set pass straight through to the base property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Output]
        [LocCategory("Read_Only_Output", typeof(GetLorsaLinVersion))]
        [LocDisplayName("PropName_Output", typeof(GetLorsaLinVersion))]
        [LocDescription("PropDesc_GetLorsaLinVersion_Output", typeof(GetLorsaLinVersion))]
        [BindTypes(typeof(nsversion))]
        [ShowInWFSEditors]
        [ReadOnly(true)]
        public override object Output
        {
            get { return base.Output; }
            set { base.Output = value; }
        }
        #endregion

        /// <summary>
        /// Sets the default name "getLorsaLinVersion". The constructor calls this for every new
        /// instance.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "getLorsaLinVersion";
        }
     
        public GetLorsaLinVersion()
        {
            this.InitializeComponent();
        }
    }

    #region Activity Validator

    /// <summary>
    /// A custom activity valiator
    /// </summary>
    public class GetLorsaLinVersionValidator : ActivityValidator
    {        
        /// <summary>
        /// Returns an empty collection when obj is not a GetLorsaLinVersion or when the activity
        /// has no parent, so a detached activity reports nothing.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection errs = new ValidationErrorCollection();            
            GetLorsaLinVersion callingActivity = obj as GetLorsaLinVersion;

            if (callingActivity != null)
            {
                if (callingActivity.Parent != null)
                {
                    //Check Connection Binding exists and is associated with connect to device
                    if (!GlobalUtilities.DependentActivityValidates(callingActivity, "ConnectToDevice", typeof(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.LorsaLinActivityBase)))
                    {
                        // Adds an error, since isWarning is false. The resource text is passed to
                        // string.Format with no arguments, and the error is filed under the
                        // connection property's name.
                        errs.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources.ERR_NoConnectToDeviceActivity), 101, false, Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.GetLorsaLinVersion.LorsaLinConnectionProperty.Name));
                    }
                    else if (!GlobalUtilities.BindingValidates(callingActivity, Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.GetLorsaLinVersion.LorsaLinConnectionProperty) && !GlobalUtilities.OnlyOneDependentActivityValidates(callingActivity, "ConnectToDevice", typeof(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.LorsaLinActivityBase)))
                    {
                        // Runs only when the ConnectToDevice check above passed. If the connection
                        // has no valid binding and OnlyOneDependentActivityValidates fails, this
                        // adds a warning (third argument true) that quotes the property's display
                        // name. It does not block the way an error does.
                        errs.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources.ERR_MultipleConnectToDeviceActivity, Obrotro.WorkflowStudio.Common.GlobalUtilities.GetPropertyDisplayName(callingActivity, Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.GetLorsaLinVersion.LorsaLinConnectionProperty.Name)), 101, true, Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.GetLorsaLinVersion.LorsaLinConnectionProperty.Name));
                    }
                                         
                    //Check Connection Binding exists and is associated with connect to device
                    if (!GlobalUtilities.OptionalBindingValidates(callingActivity, Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.GetLorsaLinVersion.LorsaLinConnectionProperty))
                    {
                        // Runs independently of the if/else above. As a result, an activity with
                        // no ConnectToDevice and also a bad connection binding gets two errors,
                        // both filed under the same property name.
                        errs.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources.ERR_InvalidConnectionBinding, Obrotro.WorkflowStudio.Common.GlobalUtilities.GetPropertyDisplayName(callingActivity, Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.GetLorsaLinVersion.LorsaLinConnectionProperty.Name)), 101, false, Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.GetLorsaLinVersion.LorsaLinConnectionProperty.Name));
                    }

                    // When StopOnError is false, this adds an error under "StopOnError" in two
                    // cases: the activity's children include no FaultHandlersActivity, or the
                    // first one found has no children of its own.
                    ActivityUtilities.LocalUtilities.ValidateStopOnError(callingActivity, ref errs);
                }
            }

            // An empty collection here means the activity passed every check above.
            return errs;
        }
    }
    #endregion
}
