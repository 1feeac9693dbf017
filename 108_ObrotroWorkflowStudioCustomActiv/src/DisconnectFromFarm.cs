/*
 * Defines a workflow activity that runs the Disconnect-XdAdminConnection PowerShell cmdlet named
 * in its class attribute. At run time, ExtraParameterValidation resolves the connection object
 * supplied through the base class and stores it in connObject. AddParameters then passes that
 * object as the cmdlet's AdminConnection argument, so validation has to run before the parameters
 * are added. AdminAddress is an optional designer property kept in a workflow dependency property.
 * This class does not add it to the command itself; it only carries a parameter-info attribute
 * naming AdminAddress.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Management.Automation.Runspaces;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

using Obrotro.PS.Commands;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    [Designer(typeof(BaseActivityDesigner))]
    [ToolboxBitmap(typeof(DisconnectFromFarm), "Resources.000_DisconnectFromFarm_h32bit_16.png")]
    [LocDescription("ActivityDesc_DisconnectFromFarm", typeof(DisconnectFromFarm))]
    [ActivityTreePath("ActivityTreePath_XenDesktop", typeof(DisconnectFromFarm))]
    [ActivityReferenceAssemblies("XdsCmdlets, Version=4.0.4522.0, Culture=neutral, PublicKeyToken=30e225d3abd10ab4")]
    [LocDisplayName("ActivityName_DisconnectFromFarm", typeof(DisconnectFromFarm))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_DisconnectFromFarm_h32bit_32.png", AssemblyType = typeof(DisconnectFromFarm))]
    [CTXPSCmdletInfo("Disconnect-XdAdminConnection", "XDCommands")]
    [ActivityValidator(typeof(DisconnectFromFarmValidator))]
    public class DisconnectFromFarm : XenDesktopActivityBase
    {
        /// <summary>
        /// Connection resolved by ExtraParameterValidation and read by AddParameters; it stays null
        /// until validation has run.
        /// </summary>
        private XdAdminConnection connObject;
                                  
        #region parameters
    
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "disconnectFromFarm";
        }

        /// <summary>
        /// Backing store for AdminAddress; the property wrapper below only reads and writes this
        /// dependency property, so the workflow can bind or serialize the value instead of keeping
        /// it in a plain field.
        /// </summary>
        public static DependencyProperty AdminAddressProperty = DependencyProperty.Register("AdminAddress", typeof(string), typeof(DisconnectFromFarm));
        [LocDisplayName("PropName_DisconnectFromFarm_AdminAddress", typeof(DisconnectFromFarm))]
        [LocDescription("PropDesc_DisconnectFromFarm_AdminAddress", typeof(DisconnectFromFarm))]
        [LocCategory("OptionalParameters", typeof(DisconnectFromFarm))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        [CTXPSParameterInfo(@"AdminAddress", AttributeType=CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public string AdminAddress
        {
            get
            {
                return ((string)(base.GetValue(DisconnectFromFarm.AdminAddressProperty)));
            }
            set
            {
                base.SetValue(DisconnectFromFarm.AdminAddressProperty, value);
            }
        }

        #endregion parameters

        public DisconnectFromFarm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Throws in both failure cases, when no connection object is available and when it cannot
        /// be read as an XdAdminConnection, so the command is never built without a connection.
        /// </summary>
        protected override void ExtraParameterValidation()
        {
            // Connection
            object connection = GetConnectionObject();
            if (connection != null)
            {
                base.GetAs<XdAdminConnection>(connection, ref connObject);
                // GetAs leaving connObject null is reported as a wrong-type error on the
                // XenDesktopConnection property, using that property's display name.
                if (connObject == null)
                    throw new Exception(string.Format(Properties.Resources.ERR_InvalidType, GlobalUtilities.GetPropertyDisplayName(this, "XenDesktopConnection")));
            }
            else
                throw new Exception(Properties.Resources.ERR_NoXenDesktopConnection);
        }

        protected override void AddParameters(Command cmd)
        {
            base.AddParameters(cmd);
            // Adds the connection after the base parameters; if ExtraParameterValidation has not
            // run, connObject is still null at this point.
            base.AddGenericParameter(cmd, "AdminConnection", connObject);
        }
    }
}
