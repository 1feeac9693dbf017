/*
 * Supplies the base class for XenServer activities and the way they find the session they run
 * against. GetConnection asks GetConnectionObject for a connection. That method prefers an
 * explicit binding on XenServerConnection; otherwise it looks up a ConnectToServer activity from
 * the workflow's top-level activity and uses its ConnectionOutput. The result must be a
 * CTXXSSession with a non-null Session, or GetConnection throws.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.User;
using XenAPI;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    /// <summary>
    /// Base class for activities that work against a XenServer connection, either bound directly
    /// or taken from a preceding ConnectToServer activity.
    /// </summary>
    public class XenServerActivityBase : ActivityBase
    {

        /// <summary>
        /// Backing store for XenServerConnection. Whether a binding is set here decides which
        /// connection source GetConnectionObject uses.
        /// </summary>
        public static DependencyProperty XenServerConnectionProperty = System.Workflow.ComponentModel.DependencyProperty.Register("XenServerConnection", typeof(CTXXSSession), typeof(XenServerActivityBase));

        #region Properties

        /// <summary>
        /// Returns an existing connection to a XenServer 5.0, an existing XSConnection must be bound here.
        /// </summary>
        [LocDescription("PropDesc_XenServerConnection", typeof(XenServerActivityBase))]
        [LocCategory("PropCat_Override", typeof(XenServerActivityBase))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDisplayName("PropName_XenServerConnection", typeof(XenServerActivityBase))]
        [BindTypes(new Type[] { typeof(CTXXSSession) })]
        public virtual CTXXSSession XenServerConnection
        {
            get
            {
                return (CTXXSSession)base.GetValue(XenServerActivityBase.XenServerConnectionProperty);
            }
            set
            {
                base.SetValue(XenServerActivityBase.XenServerConnectionProperty, value);
            }
        }

        #endregion

        #region Helper Methods
        /// <summary>
        /// Obtains the static connection object (if any) based on this flow of execution.
        /// </summary>
        private object GetConnectionObject()
        {
            // A ConnectToServer activity never resolves a connection here, so calling
            // GetConnection from it throws NO_CONNECTION.
            if (this.GetType().Name.Equals("ConnectToServer"))
            {
                return null;
            }

            object objectToReturn = null;
            // An explicit binding takes precedence over any ConnectToServer activity in the
            // workflow.
            if (IsBindingSet(XenServerConnectionProperty))
            {
                objectToReturn = XenServerConnection;
            }
            else
            {
                // otherwise, we need to use ConnectToServer - we must have one for this to work.
                CompositeActivity parentActivity = (CompositeActivity)GlobalUtilities.GetTopLevelActivity(this);
                // If no ConnectToServer is found, the result stays null and GetConnection reports
                // NO_CONNECTION.
                ConnectToServer activity = (ConnectToServer)GlobalUtilities.FindActivity(parentActivity, this, "ConnectToServer", typeof(XenServerActivityBase));
                if (activity != null)
                {
                    objectToReturn = activity.ConnectionOutput;
                }
            }

            return objectToReturn;
        }

        /// <summary>
        /// A depth-first search over root's child activities, in order. A match needs the type name
        /// to equal activityTypeToFind (case-insensitive) and the type to subclass subType; a null
        /// subType never matches. At each level the scan stops upon reaching a.
        /// </summary>
        private Activity FindActivity(CompositeActivity root, Activity a, string activityTypeToFind, Type subType)
        {
            Activity foundActivity = null;

            if (root != null)
            {
                foreach (Activity currentActivity in root.Activities)
                {
                    if (currentActivity == a)
                        break;

                    if (currentActivity.GetType().Name.Equals(activityTypeToFind, StringComparison.OrdinalIgnoreCase) &&
                        subType != null && currentActivity.GetType().IsSubclassOf(subType))
                    {
                        foundActivity = currentActivity;
                        break;
                    }

                    if (currentActivity is CompositeActivity)
                    {
                        foundActivity = FindActivity((CompositeActivity)currentActivity, a, activityTypeToFind, subType);
                        if (foundActivity != null)
                            break;
                    }
                }
            }

            return foundActivity;
        }

        /// <summary>
        /// Returns a usable session or throws. The two failure cases get different messages: no
        /// connection found, or a connection object of the wrong type or without a session.
        /// </summary>
        protected XenAPI.Session GetConnection()
        {
            XenAPI.Session session = null;
            object connectionObject = GetConnectionObject();
            if (connectionObject != null)
            {
                CTXXSSession connection = connectionObject as CTXXSSession;
                if (connection != null && connection.Session != null)
                {
                    session = connection.Session;
                }

                // Covers both a non-CTXXSSession object and a CTXXSSession whose Session is null;
                // the message names the XenServerConnection property.
                if (session == null)
                {
                    throw new Exception(string.Format(ErrorMessage.INVALID_PROPERTY_TYPE, GlobalUtilities.GetPropertyDisplayName(this, XenServerActivityBase.XenServerConnectionProperty.Name)));
                }
            }
            else
            {
                throw new Exception(ErrorMessage.NO_CONNECTION);
            }

            return session;
        }

        #endregion
    }
}
