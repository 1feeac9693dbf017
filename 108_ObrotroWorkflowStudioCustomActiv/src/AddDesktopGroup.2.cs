using System;
using System.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using SDK = Obrotro.PS.Commands;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using System.Management.Automation.Runspaces;
using Obrotro.PS.Sdk;
using System.Drawing;
using Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties;
using System.Workflow.ComponentModel;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    [ActivityValidator(typeof(AddDesktopGroupValidator))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityTreePath(Constants.XenDesktopTreePath, typeof(AddDesktopGroup))]
    [LocDisplayName("ActivityName_AddDesktopGroup", typeof(AddDesktopGroup))]
    [LocDescription("ActivityDesc_AddDesktopGroup", typeof(AddDesktopGroup))]
    [CTXPSCmdletInfo(Constants.Add_XdDesktopGroup, Constants.CmdletPrefix_XD)]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_AddDeskTopGroup_h32bit_32.png", AssemblyType = typeof(AddDesktopGroup))]
    [ToolboxBitmap(typeof(AddDesktopGroup), "Resources.000_AddDeskTopGroup_h32bit_16.png")]
    [ActivityReferenceAssemblies(new string[] { "XdsCmdlets, Version=4.0.4522.0, Culture=neutral, PublicKeyToken=30e225d3abd10ab4" })]
    public partial class AddDesktopGroup : XenDesktopActivityBase
    {
        #region parameters

        // DesktopGroup takes a string binding and is mandatory. The validator reports an error
        // when its binding does not validate.
        public static readonly DependencyProperty DesktopGroupProperty = DependencyProperty.Register("DesktopGroup", typeof(object), typeof(AddDesktopGroup));
        // Optional, and sent as a hidden AdminAddress parameter. If it is bound, the binding must
        // be a valid string.
        public static readonly DependencyProperty AdminAddressProperty = DependencyProperty.Register("AdminAddress", typeof(string), typeof(AddDesktopGroup));
        public static readonly DependencyProperty FullyReferencedProperty = DependencyProperty.Register("FullyReferenced", typeof(bool), typeof(AddDesktopGroup));

        [BindTypes(new Type[] { typeof(string) })]
        [LocCategory("Parameters", typeof(AddDesktopGroup))]
        [LocDisplayName("PropName_AddDesktopGroup_DesktopGroup", typeof(AddDesktopGroup))]
        [LocDescription("PropDesc_AddDesktopGroup_DesktopGroup", typeof(AddDesktopGroup))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public object DesktopGroup
        {
            get { return this.GetValue(DesktopGroupProperty); }
            set { this.SetValue(DesktopGroupProperty, value); }
        }

        [BindTypes(new Type[] { typeof(String)})]
        [LocCategory("OptionalParameters", typeof(AddDesktopGroup))]
        [LocDisplayName("PropName_AddDesktopGroup_AdminAddress", typeof(AddDesktopGroup))]
        [LocDescription("PropDesc_AddDesktopGroup_AdminAddress", typeof(AddDesktopGroup))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [CTXPSParameterInfo(Constants.AdminAddress, CTXPSParameterInfoAttribute.CTXAttributeType.HiddenParameter)]
        public string AdminAddress
        {
            get { return (string)(this.GetValue(AdminAddressProperty)); }
            set { this.SetValue(AdminAddressProperty, value); }
        }

        [BindTypes(new Type[] { typeof(bool) })]
        [LocCategory("OptionalParameters", typeof(AddDesktopGroup))]
        [LocDisplayName("PropName_AddDesktopGroup_FullyReferenced", typeof(AddDesktopGroup))]
        [LocDescription("PropDesc_AddDesktopGroup_FullyReferenced", typeof(AddDesktopGroup))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo(Constants.FullyReferenced, CTXPSParameterInfoAttribute.CTXAttributeType.ToggleParameter)]
        public bool FullyReferenced
        {
            get { return (bool)(this.GetValue(FullyReferencedProperty)); }
            set { this.SetValue(FullyReferencedProperty, value); }
        }
        #endregion (parameters)

        // Set by ExtraParameterValidation from the farm connection and passed as AdminConnection.
        // It stays null until validation has run.
        SDK.XdAdminConnection connObject;

        public AddDesktopGroup()
        {
            this.InitializeComponent();
        }
        

        /// <summary>Validate common (all XD cmdlets) and specific parameters</summary>
        protected override void ExtraParameterValidation()
        {
            // The connection must exist and convert to XdAdminConnection. A missing connection and
            // one of the wrong type throw different messages.
            object c = this.GetConnectionObject();
            if (c != null)
            {
                GetAs<SDK.XdAdminConnection>(c, out this.connObject);
                if (connObject == null)
                {
                    throw new Exception(string.Format(Resources.ERR_InvalidType, GlobalUtilities.GetPropertyDisplayName(this, GlobalUtilities.GetPropertyName(() => XenDesktopConnection))));
                }
            }
            else
            {
                throw new Exception(Resources.ERR_NoXenDesktopConnection);
            }
        }

        /// <summary>xxx adds the XD object as a parameter xxxx.</summary>
        /// <param name="cmd"></param>
        protected override void AddParameters(Command cmd)
        {
            base.AddParameters(cmd);

            // some extra stuff to pass in
            AddGenericParameter(cmd, "AdminConnection", connObject);
        }

        protected override void PostRun(object e)
        {
            base.PostRun(e);
        }

        protected override void PostInvoke(System.Collections.ObjectModel.Collection<PSOutputTypes> results, ActivityContext context)
        {
            base.PostInvoke(results, context);
        }
    }

    /// <summary>
    /// Design-time check for AddDesktopGroup. An object of another type, or an activity with no
    /// parent, gets an empty error list.
    /// </summary>
    public class AddDesktopGroupValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            AddDesktopGroup currentActivity = obj as AddDesktopGroup;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if (currentActivity != null && currentActivity.Parent != null)
            {
                // These literals must match the registered property names. Each error is attached
                // to the property they name, and its display name is looked up through them.
                string groupName = "DesktopGroup";
                string addressName = "AdminAddress";
                string connectionName = "XenDesktopConnection";

                if (!GlobalUtilities.BindingValidates(currentActivity, AddDesktopGroup.DesktopGroupProperty))
                {
                    // Every error here uses number 101; they differ only in text and property
                    // name.
                    validationErrors.Add(new ValidationError(String.Format(Resources.ERR_Mandatory, GlobalUtilities.GetPropertyDisplayName(currentActivity, groupName)), 101, false, groupName));
                }

                if (!GlobalUtilities.OptionalStringValidates(currentActivity, AddDesktopGroup.AdminAddressProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Resources.ERR_InvalidBindingString, GlobalUtilities.GetPropertyDisplayName(currentActivity, addressName)), 101, false, addressName));
                }

                // A missing ConnectToFarm dependency is an error. Otherwise, if
                // XenDesktopConnection is not bound and no single ConnectToFarm qualifies, a
                // warning is raised, because isWarning is true there. The two branches exclude
                // each other, so at most one of them fires.
                if (!GlobalUtilities.DependentActivityValidates(currentActivity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
                {
                    validationErrors.Add(new ValidationError(Resources.ERR_MandatoryConnection, 101, false, connectionName));
                }
                else if (!GlobalUtilities.BindingValidates(currentActivity, AddDesktopGroup.XenDesktopConnectionProperty) && !GlobalUtilities.OnlyOneDependentActivityValidates(currentActivity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
                {
                    // XD presents the same error whether or not the binding is valid, so if the expression isn't valid
                    // or the binding is, no need to show two errors
                    validationErrors.Add(new ValidationError(String.Format(Resources.ERR_MoreThanOneConnection, GlobalUtilities.GetPropertyDisplayName(currentActivity, connectionName)), 101, true, connectionName));
                }
                
                // Runs regardless of the connection checks above, so an invalid connection binding
                // is reported on its own.
                if (!GlobalUtilities.OptionalBindingValidates(currentActivity, AddDesktopGroup.XenDesktopConnectionProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Resources.ERR_InvalidBindingString, GlobalUtilities.GetPropertyDisplayName(currentActivity, connectionName)), 101, false, connectionName));
                }

                // Runs last on the same collection. It is passed by ref so the helper can add to
                // it or replace it.
                Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities.LocalUtilities.ValidateStopOnError(currentActivity, ref validationErrors);
            }
            return validationErrors;
        }
    }
}
