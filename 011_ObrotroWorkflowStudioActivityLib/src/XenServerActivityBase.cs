/*
 * Base class for XenServer activities that locates the session an activity should use.
 * GetConnection calls GetConnectionObject, which prefers an explicit XenServerConnection binding;
 * otherwise it searches the top-level workflow for a ConnectToServer activity and takes its
 * ConnectionOutput. GetConnection then requires the result to be a non-null Session.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
{
    using System;
    using System.Linq;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.Runtime;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.User;
    using XenAPI;
    using System.ComponentModel;

    public class XenServerActivityBase : ActivityBase
    {
        /// <summary>
        /// Registered as Session. Subclasses call GetConnection instead of reading this property,
        /// so the fallback search applies when the property is unbound.
        /// </summary>
        public static DependencyProperty XenServerConnectionProperty = DependencyProperty.Register("XenServerConnection", typeof(Session), typeof(XenServerActivityBase));

        [Description("Overrides the connection object assumed for the XenServer connection. This activity automatically binds to the first connection object defined in a workflow. Specify a binding for this parameter to override the assumed connection.")]
        [BindTypes(new Type[] { typeof(Session) })]
        [DisplayName("Connection")]
        [Category("Parameters - Override")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public virtual Session XenServerConnection
        {
            get
            {
                return ((Session)(base.GetValue(XenServerConnectionProperty)));
            }
            set
            {
                base.SetValue(XenServerConnectionProperty, value);
            }
        }

        protected object GetConnectionObject()
        {
            object connObject = null;

            // The check is by type name, so an activity whose type is named ConnectToServer never
            // looks up a connection and gets null.
            if (base.GetType().Name.Equals("ConnectToServer"))
            {
                return null;
            }

            // See if there is a default connection from another connection along the hierarchy
            if (base.IsBindingSet(XenServerConnectionProperty))
            {
                // A set binding takes precedence over any ConnectToServer in the workflow; its
                // value is returned here without a type check.
                connObject = XenServerConnection;
            }
            else
            {
                // Get top level workflow activty for a given activity
                CompositeActivity rootActivity = (CompositeActivity)GlobalUtilities.GetTopLevelActivity(this);

                // Get an instance of ConnectToServer activity
                ConnectToServer connectActivity = (ConnectToServer)GlobalUtilities.FindActivity(rootActivity, this, "ConnectToServer", typeof(XenServerActivityBase));
                if (connectActivity != null)
                {
                    // If no ConnectToServer is found, connObject stays null and GetConnection
                    // turns that into NO_CONNECTION.
                    connObject = connectActivity.ConnectionOutput;
                }
            }

            return connObject;
        }

        protected Session GetConnection()
        {
            Session session = null;

            // See if there is a default connection from another connection along the hierarchy, an error if there isnt
            Object connObject = GetConnectionObject();
            // Example: an unbound activity in a workflow without ConnectToServer gets null and
            // throws NO_CONNECTION; a binding that yields a non-Session object throws
            // INVALID_PROPERTY_TYPE. Both are plain Exceptions, not XenAPI Failures, so subclass
            // Failure handlers do not rewrap them.
            if (connObject != null)
            {
                session = connObject as Session;
                if (session == null)
                {
                    throw new Exception(String.Format(ErrorMessage.INVALID_PROPERTY_TYPE, GlobalUtilities.GetPropertyDisplayName(this, "XenServerConnection")));
                }
            }
            else
            {
                throw new Exception(ErrorMessage.NO_CONNECTION);
            }

            return session;
        }
    }
}
