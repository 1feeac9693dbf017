/*
 * Shared base for the XenDesktop activities. It hides the inherited Input and Output from the
 * property grid and adds a bindable XenDesktopConnection property. It also supplies
 * GetConnectionObject, which subclasses call during validation to find the admin connection,
 * either from that binding or from a ConnectToFarm activity in the same workflow.
 */
using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    public class XenDesktopActivityBase : PSActivityBase
    {
        public static DependencyProperty XenDesktopConnectionProperty = DependencyProperty.Register("XenDesktopConnection", typeof(object), typeof(XenDesktopActivityBase));

        [Browsable(false)]
        public override object Input
        {
            get { return base.Input; }
            set { base.Input = value; }
        }

        [Browsable(false)]
        public override object Output
        {
            get { return base.Output; }
            set { base.Output = value; }
        }

        [BindTypes(new Type[] { typeof(Obrotro.PS.Commands.XdAdminConnection) })]
        [LocCategory("Parameters_Override", typeof(XenDesktopActivityBase))]
        [LocDescription("PropDesc_XenDesktopActivityBase_XenDesktopConnection", typeof(XenDesktopActivityBase))]
        [LocDisplayName("PropName_XenDesktopActivityBase_XenDesktopConnection", typeof(XenDesktopActivityBase))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public virtual object XenDesktopConnection
        {
            get { return base.GetValue(XenDesktopConnectionProperty); }
            set { base.SetValue(XenDesktopConnectionProperty, value); }
        }
        
        protected object GetConnectionObject()
        {
            object connObj = null;
           
            // The connecting activity itself gets null, because it has no connection to look up;
            // the match is on the runtime type name.
            if(this.GetType().Name.Equals("ConnectToFarm"))
            {
                return null;
            }

            // An explicit binding takes priority, and its value is returned even if it is null;
            // the workflow search below runs only when no binding is set.
            if (base.IsBindingSet(XenDesktopActivityBase.XenDesktopConnectionProperty))
            {
                connObj = this.XenDesktopConnection;
            }
            else
            {
                // Otherwise the workflow is searched from its top-level activity for a
                // ConnectToFarm, and that activity's Output is used. If none is found the method
                // returns null, which the subclasses shown turn into an exception.
                CompositeActivity baseActivity = (CompositeActivity)GlobalUtilities.GetTopLevelActivity(this);
                ConnectToFarm connActivity = (ConnectToFarm)GlobalUtilities.FindActivity(baseActivity, this, "ConnectToFarm", typeof(XenDesktopActivityBase));

                if (connActivity != null)
                {
                    connObj = connActivity.Output;
                }
            }

            return connObj;
        }
    }
}
