/*
 * Base class for provisioning-server activities that locates the service client they talk to.
 * GetConnection uses the bound PVSConnection property when a binding is set. Otherwise it searches
 * from the workflow's top-level activity for a ConnectToPVS activity and reads that activity's
 * Output. GetConnectionObject then unwraps the result to the PVSConnection's Channel, or returns
 * null.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.Common;
using SoapServer;


namespace Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer
{
    public class PVSActivityBase : ActivityBase
    {
        #region Activity Properties
        /// <summary>
        /// Hidden from the property grid; GetConnection reads a ConnectToPVS activity's connection
        /// from this property.
        /// </summary>
        [Browsable(false)]
        public virtual object Output
        {
            get;
            set;
        }

        // Connection to the provisioning server, optional when a ConnectToPVS activity precedes this one.
        public static DependencyProperty PVSConnectionProperty = DependencyProperty.Register("PVSConnection", typeof(object), typeof(PVSActivityBase));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [BindTypes(new Type[] { typeof(PVSConnection) })]
        [LocDescription("PropDesc_PVSActivityBase_PVSConnection", typeof(PVSActivityBase))]
        [LocCategory("Parameters_Override", typeof(PVSActivityBase))]
        [LocDisplayName("PropName_PVSActivityBase_PVSConnection", typeof(PVSActivityBase))]
        [Browsable(true)]
        public virtual object PVSConnection
        {
            get
            {
                return base.GetValue(PVSActivityBase.PVSConnectionProperty);
            }
            set
            {
                base.SetValue(PVSActivityBase.PVSConnectionProperty, value);
            }
        }
        #endregion

        #region Custom Method
        protected object GetConnection()
        {
            // If not passed in, get connection from ConnectToPVS activity eariler added in the workflow.
            object conn = null;

            // This is the connection activity, it is not permitted to use it to connect to itself.
            if (this.GetType().Name.Equals("ConnectToPVS"))
            {
                // A ConnectToPVS activity creates the connection itself, so it never looks one up;
                // the check compares the type name only.
                return null;
            }

            // A set binding takes precedence even if it evaluates to null; the search below runs
            // only when no binding exists.
            if (IsBindingSet(PVSConnectionProperty))
            {
                conn = PVSConnection;
            }
            else
            {
                // Find  the connection
                CompositeActivity root = (CompositeActivity)GlobalUtilities.GetTopLevelActivity(this);
                // The search result is cast directly to ConnectToPVS, and a null result means none
                // was found, which leaves conn null.
                ConnectToPVS connect = (ConnectToPVS)GlobalUtilities.FindActivity(root, this, "ConnectToPVS", typeof(PVSActivityBase));
                if (connect != null)
                {
                    conn = connect.Output;
                }
            }

            return conn;
        }

        protected CommandSetClient GetConnectionObject()
        {
            CommandSetClient commandSetClient = null;
            object conn = GetConnection();
            if (conn != null)
            {
                // The "as" conversion yields null for an object of any other type, so a binding to
                // the wrong type gives null rather than an exception.
                PVSConnection connObj = conn as PVSConnection;
                if (connObj != null && connObj.Channel != null)
                {
                    commandSetClient = connObj.Channel;
                }
            }
            return commandSetClient;
        }
        #endregion
    }
}
