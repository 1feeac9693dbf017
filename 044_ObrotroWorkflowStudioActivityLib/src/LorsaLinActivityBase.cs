/*
 * Supplies LorsaLin cmdlet activities with a device connection and defines one such activity with
 * its validator. Before a run, PreProcessRunspace picks a connection from the activity's own bound
 * property or from a ConnectToDevice activity found in the workflow, and puts it in the runspace
 * session variable LorsaLinConnections. After the run, PostProcessRunspace reads that variable
 * back into the activity and, when unbound, into the ConnectToDevice it found.
 * DisconnectFromDeviceValidator checks at design time that a connection source exists, which the
 * run-time lookup later depends on.
 */
using System;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;

using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using System.Drawing;
using Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin;
using Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties;
using System.ComponentModel;


namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// Base for activities that run a LorsaLin snap-in cmdlet. It gives the script its device
    /// connection through the "LorsaLinConnections" session variable, and copies that variable
    /// back after the run.
    /// </summary>
    [HiddenPSSnapIn("Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706")]
    public class LorsaLinActivityBase : PSActivityBase
    {
        #region Input Property
        /// <summary>
        /// Hidden from the property grid at this level; DisconnectFromDevice and the removal
        /// activities override Output again with Browsable(true) to show it.
        /// </summary>
        [Browsable(false)]
        public override object Input
        {
            get
            {
                return base.Input;
            }
            set
            {
                base.Input = value;
            }
        }
        #endregion

        #region Output Property
        [Browsable(false)]
        public override object Output
        {
            get { return base.Output; }
            set { base.Output = value; }
        }
        #endregion

        #region LorsaLinConnection property
        /// <summary>
        /// IsBindingSet tests this field to decide whether the connection comes from a binding or
        /// from a ConnectToDevice search, and the validators pass its Name when attaching errors to
        /// the property.
        /// </summary>
        public static DependencyProperty LorsaLinConnectionProperty = DependencyProperty.Register("LorsaLinConnection", typeof(LorsaLinConnections), typeof(LorsaLinActivityBase));
        [LocDisplayName("PropName_LorsaLinActivityBase_LorsaLinConnection", typeof(LorsaLinActivityBase)), Browsable(true)]
        [LocCategory("Parameters_Override", typeof(LorsaLinActivityBase))]
        [LocDescription("PropDesc_LorsaLinActivityBase_LorsaLinConnection", typeof(LorsaLinActivityBase))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public virtual LorsaLinConnections LorsaLinConnection
        {
            get { return (LorsaLinConnections)GetValue(LorsaLinConnectionProperty); }
            set { SetValue(LorsaLinConnectionProperty, value); }
        }
        #endregion

        #region PreProcessRunspace and PostProcessRunspace
        /// <summary>
        /// Chooses the connection in a fixed order: the bound property, then a ConnectToDevice
        /// found from the workflow root, then, for dynamic activities only, one found within the
        /// execution context. A ConnectToDevice counts only if its connection is non-null and
        /// DoesConnectionExist accepts its NSIP. If every source fails, the run stops before the
        /// cmdlet starts.
        /// </summary>
        override protected void PreProcessRunspace(ref Runspace theRunSpace)
        {
            // Base setup runs first. A ConnectToDevice instance returns right after it, because
            // GetType reports the runtime class even when called through base, and its exact name
            // matches.
            base.PreProcessRunspace(ref theRunSpace);

            LorsaLinConnections lorsalinConnection = null;

            // ConnectToDevice activity handles its own Runspace setup and is expected to set LorsaLinConnection
            if (base.GetType().Name.Equals("ConnectToDevice")) // Strings can't be cast .. need to compare this way
                return;

            // A binding takes precedence even when it resolves to null; the root search is then
            // skipped, and only the dynamic-context search below can still supply a connection.
            if (IsBindingSet(LorsaLinConnectionProperty))
            {
                lorsalinConnection = LorsaLinConnection;
            }
            else
            {
                // Find the connection using ConnectToDevice

                CompositeActivity thisWorkflowRoot = (CompositeActivity)GlobalUtilities.GetTopLevelActivity(this);
                ConnectToDevice cncToDevice = (ConnectToDevice)GlobalUtilities.FindActivity(thisWorkflowRoot, this, "ConnectToDevice", typeof(LorsaLinActivityBase));

                // A ConnectToDevice whose LorsaLinConnection is still null, or whose connection no
                // longer exists for its NSIP, is ignored rather than handed to the script.
                if (cncToDevice != null && cncToDevice.LorsaLinConnection != null && cncToDevice.LorsaLinConnection.DoesConnectionExist(cncToDevice.NSIP))
                {
                    lorsalinConnection = cncToDevice.LorsaLinConnection;
                }
            }

            // Runs for a null from either path above, including a binding that resolved to null,
            // and applies the same three checks.
            if (lorsalinConnection == null && IsDynamicActivity)
            {
                ConnectToDevice cncToDevice = (ConnectToDevice)GlobalUtilities.FindActivityWithinContext(this, "ConnectToDevice", typeof(LorsaLinActivityBase));
                if (cncToDevice != null && cncToDevice.LorsaLinConnection != null && cncToDevice.LorsaLinConnection.DoesConnectionExist(cncToDevice.NSIP))
                {
                    lorsalinConnection = cncToDevice.LorsaLinConnection;
                }
            }

            // Because of this throw, a cmdlet other than ConnectToDevice never starts without the
            // session variable.
            if (lorsalinConnection == null)
                throw new System.Management.Automation.ParameterBindingException("No LorsaLin connection found.");

            // The name must match the one PostProcessRunspace reads back, so the script works on
            // the same object and can replace it.
            SetSessionVariable(theRunSpace, "LorsaLinConnections", lorsalinConnection);
        }

        /// <summary>
        /// Copies whatever the script left in LorsaLinConnections back into workflow properties, so
        /// later activities see its changes. For ConnectToDevice and bound activities only the own
        /// property changes; otherwise the found ConnectToDevice also receives it, with no
        /// existence check this time. A null value passes through the casts; any other type throws
        /// InvalidCastException.
        /// </summary>
        override protected void PostProcessRunspace(ref Runspace theRunSpace)
        {
            object obj_conn = GetSessionVariable(theRunSpace, "LorsaLinConnections");

            if (GetType().Name.Equals("ConnectToDevice")) // Strings can't be cast, so we need to do that for Connect-ToLorsaLin activity
            {
                LorsaLinConnection = (LorsaLinConnections)obj_conn;
            }
            else if (IsBindingSet(LorsaLinConnectionProperty))
            {
                LorsaLinConnection = (LorsaLinConnections)obj_conn;
            }
            else
            {
                // Find the connection using ConnectToDevice

                CompositeActivity thisWorkflowRoot = (CompositeActivity)GlobalUtilities.GetTopLevelActivity(this);
                ConnectToDevice cncToDevice = (ConnectToDevice)GlobalUtilities.FindActivity(thisWorkflowRoot, this, "ConnectToDevice", typeof(LorsaLinActivityBase));

                // Unlike PreProcessRunspace, the context search runs only when no ConnectToDevice
                // was found at all, not when the found one has a null connection.
                if (cncToDevice == null && IsDynamicActivity)
                    cncToDevice = (ConnectToDevice)GlobalUtilities.FindActivityWithinContext(this, "ConnectToDevice", typeof(LorsaLinActivityBase));

                // Set LorsaLinConnection cascaded property on the ConnectToDevice activity itself. During validation, other activities can look for this and determine whether to validate cascaded property value.
                if (cncToDevice != null)
                    cncToDevice.LorsaLinConnection = (LorsaLinConnections)obj_conn;               
            }

            // Set it on the activity itself too (even if connection is provided, ie. cascaded). It could be that the connection was modified in the PS script.
            LorsaLinConnection = (LorsaLinConnections)obj_conn;

            base.PostProcessRunspace(ref theRunSpace);
        }
        #endregion
    }

    /// <summary>
    /// Closes the device connection by running Close-LorsaLin.Connection. Output is read-only and
    /// can only be bound as a string.
    /// </summary>
    [ToolboxBitmap(typeof(DisconnectFromDevice), "Resources.000_DisconnectFromDevice_h32bit_16.png"), Designer(typeof(BaseActivityDesigner)), BaseActivityDesigner(ImageResourceName = "Resources.000_DisconnectFromDevice_h32bit_32.png", AssemblyType = typeof(DisconnectFromDevice))]
    [CTXPSCmdletInfo("Close-LorsaLin.Connection", "LorsaLinPSSnapIn")]
    [LocDisplayName("ActivityName_DisconnectFromDevice", typeof(DisconnectFromDevice))]
    [LocDescription("ActivityDesc_Description_DisconnectFromDevice", typeof(DisconnectFromDevice))]
    [ActivityTreePath("ActivityTreePath_LorsaLin", typeof(DisconnectFromDevice))]
    [ActivityReferenceAssemblies(new string[] { "Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706" })]
    [ActivityValidator(typeof(DisconnectFromDeviceValidator))]
    public class DisconnectFromDevice : LorsaLinActivityBase
    {
        #region public Output property
        [Browsable(true)]
        [LocCategory("Read_Only_Output", typeof(DisconnectFromDevice))]
        [LocDescription("PropDesc_DisconnectFromDevice_Output", typeof(DisconnectFromDevice))]
        [LocDisplayName("PropName_Output", typeof(DisconnectFromDevice))]
        [ReadOnly(true)]
        [ShowInWFSEditors(), Output()]
        [BindTypes(new Type[] { typeof(string) })]
        public override object Output
        {
            get { return base.Output; }
            set { base.Output = value; }
        }
        #endregion

        #region Constructor
        public DisconnectFromDevice()
        {
            InitializeComponent();
        }
        #endregion

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "disconnectFromDevice";
        }

    };

    public class DisconnectFromDeviceValidator : ActivityValidator
    {
        #region Constructor
        public DisconnectFromDeviceValidator()
        {
        }
        #endregion

        #region Validate
        /// <summary>
        /// Returns an empty collection when obj is not a DisconnectFromDevice or has no parent. All
        /// messages use number 101 and name the LorsaLinConnection property.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            DisconnectFromDevice theSourceActivity = obj as DisconnectFromDevice;
            ValidationErrorCollection lret_errors = new ValidationErrorCollection();

            if (theSourceActivity != null && theSourceActivity.Parent != null)
            {
                // The else-if below runs only when this check passes, so a workflow gets either
                // the missing or the multiple message, never both.
                if (!GlobalUtilities.DependentActivityValidates(theSourceActivity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    lret_errors.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                else if (!GlobalUtilities.BindingValidates(theSourceActivity, LorsaLinActivityBase.LorsaLinConnectionProperty) && !GlobalUtilities.OnlyOneDependentActivityValidates(theSourceActivity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // The third argument marks this as a warning, raised only when the
                    // LorsaLinConnection binding does not validate.
                    lret_errors.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(theSourceActivity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // Independent of the checks above, so an invalid binding is reported even
                // alongside a missing or multiple ConnectToDevice message.
                if (!GlobalUtilities.OptionalBindingValidates(theSourceActivity, LorsaLinActivityBase.LorsaLinConnectionProperty))
                {
                    lret_errors.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources.ERR_InvalidConnectionBinding, GlobalUtilities.GetPropertyDisplayName(theSourceActivity, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // Runs last and appends through ref to the same collection, after the connection
                // messages.
                LocalUtilities.ValidateStopOnError(theSourceActivity, ref lret_errors);
            }                       

            return lret_errors;
        }
        #endregion
    }
}
