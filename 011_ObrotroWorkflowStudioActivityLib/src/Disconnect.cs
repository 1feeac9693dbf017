/*
 * Workflow activity that ends a XenServer session. On execution it resolves the session through
 * the base class's connection lookup, calls logout on it and completes, rewrapping any XenAPI
 * Failure as a XenServerException.
 */
using System.Workflow.ComponentModel.Serialization;
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
{
    using System;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.Runtime;
    using System.Drawing;
    using System.Drawing.Design;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.Serializers;
    using XenAPI;

    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_DisconnectFromServer_h32bit_32.png", AssemblyType = typeof(Disconnect))]
    [ToolboxBitmap(typeof(Disconnect), "Resources.000_DisconnectFromServer_h32bit_16.png")]
    [DisplayName("Disconnect From Server")]
    [Description("Closes the XenServer connection.")]
    [ActivityTreePath("Obrotro XenServer")]
    [ActivityValidator(typeof(DisconnectValidator))]
    [ActivityReferenceAssemblies("XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc")]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    public class Disconnect : XenServerActivityBase
    {
        /// <summary>
        /// Holds the session resolved during the last Execute; nothing else in this class reads it.
        /// </summary>
        private Session connObject;

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "disconnectServer";
        }

        public Disconnect()
        {
            this.InitializeComponent();
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {

            // String properties are expanded first, so values read after this point reflect the
            // expansion.
            base.ExpandStringProperties(executionContext.Activity);

            try
            {
                // GetConnection throws a plain Exception when no session is found or the bound
                // value is not a Session; that exception is outside the Failure catch and
                // propagates unwrapped.
                connObject = GetConnection();

                //end the session
                connObject.logout();
            }
            catch (Failure f)
            {
                throw new XenServerException(f.Message, f);
            }

            // Returning Closed tells the workflow runtime the activity finished synchronously.
            return System.Workflow.ComponentModel.ActivityExecutionStatus.Closed;
        }
    }
}
