/*
 * Defines a workflow activity that appends a virtual desktop to the Desktops collection of one
 * desktop group or of each group in a collection, along with the designer validator for it.
 * Desktop and DesktopGroup are kept in dependency properties registered as Object, so the designer
 * can bind them to single values or collections. The hidden Group property joins the two inputs
 * and hands back the changed group or collection. ExtraParameterValidation resolves the farm
 * connection through GetConnectionObject and throws when it is missing or of the wrong type.
 * AddVirtualDesktopValidator reports missing inputs, connection problems and the Stop On Error
 * fault handler rule.
 */
using System;
using System.Workflow.ComponentModel.Compiler;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using Obrotro.PS.Commands;
using System.Drawing;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Editors;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    /// <summary>
    /// The class attributes supply the localized name and description, the designer and icons, the
    /// cmdlet name Set-XdDesktopGroup and the validator type below.
    /// </summary>
    [LocDisplayNameAttribute(ResourceName = "ActivityName_AddVirtualDesktop", ResourceType = typeof(AddVirtualDesktop))]
    [LocDescriptionAttribute(ResourceName = "ActivityDesc_AddVirtualDesktop", ResourceType = typeof(AddVirtualDesktop))]
    [ActivityReferenceAssembliesAttribute("XdsCmdlets, Version=4.0.4522.0, Culture=neutral, PublicKeyToken=30e225d3abd10ab4")]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_AddVirtualDesktop_h32bit_32.png", AssemblyType = typeof(RemoveDesktopGroup))]
    [System.Drawing.ToolboxBitmap(typeof(RemoveDesktopGroup), "Resources.000_AddVirtualDesktop_h32bit_16.png")]
    [CTXPSCmdletInfo("Set-XdDesktopGroup", "XDCommands")]
    [ActivityTreePath(ResourceName = "ActivityTreePath_XenDesktop", ResourceType = typeof(AddVirtualDesktop))]
    [ActivityValidatorAttribute(typeof(AddVirtualDesktopValidator))]
    public class AddVirtualDesktop : XenDesktopActivityBase
    {

        /// <summary>
        /// Set by ExtraParameterValidation through GetAs; when the connection object cannot be read
        /// as an XdAdminConnection it stays null and that method throws.
        /// </summary>
        private Obrotro.PS.Commands.XdAdminConnection connObject;

        /// <summary>
        /// BindTypes accepts one XdDesktopGroup or an array, List or Collection of them; Group
        /// handles the single case and any IEnumerable of groups.
        /// </summary>
        [LocCategory(ResourceName = "Parameters", ResourceType = typeof(RemoveVirtualDesktop))]
        [LocDisplayName(ResourceName = "PropName_AddVirtualDesktop_DesktopGroup", ResourceType = typeof(AddVirtualDesktop))]
        [LocDescription(ResourceName = "PropDesc_AddVirtualDesktop_DesktopGroup", ResourceType = typeof(AddVirtualDesktop))]
        [BindTypes(new Type[] { typeof(XdDesktopGroup), typeof(XdDesktopGroup[]), typeof(List<XdDesktopGroup>), typeof(Collection<XdDesktopGroup>) })]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public object DesktopGroup
        {
            get
            {
                // The value lives in the workflow dependency property store rather than a field,
                // which is what lets the designer bind it.
                return base.GetValue(AddVirtualDesktop.DesktopGroupProperty);
            }
            set
            {
                base.SetValue(AddVirtualDesktop.DesktopGroupProperty, value);
            }
        }

        /// <summary>
        /// Group reads this value only through GetAs&lt;XdVirtualDesktop&gt;, so one desktop is
        /// appended to each group.
        /// </summary>
        [LocCategory(ResourceName = "Parameters", ResourceType = typeof(RemoveDesktopGroup))]
        [LocDisplayName(ResourceName = "PropName_AddVirtualDesktop_Desktop", ResourceType = typeof(AddVirtualDesktop))]
        [LocDescription(ResourceName = "PropDesc_AddVirtualDesktop_Desktop", ResourceType = typeof(AddVirtualDesktop))]
        [BindTypes(new Type[] { typeof(XdVirtualDesktop), typeof(Collection<XdVirtualDesktop>) })]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public object Desktop
        {
            get
            {
                return base.GetValue(AddVirtualDesktop.DesktopProperty);
            }
            set
            {
                base.SetValue(AddVirtualDesktop.DesktopProperty, value);
            }
        }

        //XdDesktopGroup with added XdVirtualDesktop
        [CTXPSParameterInfo("Group", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Object)]
        [Browsable(false)]
        public object Group
        {
            // Reading this property changes its inputs: every read appends the desktop to the
            // Desktops collection of the target groups, so a second read appends it again.
            get
            {
                XdVirtualDesktop desktop = null;
                // GetAs is handed a null local and the code below treats a still-null desktopGroup
                // as the sign that DesktopGroup is not one group.
                base.GetAs<XdVirtualDesktop>(this.Desktop, ref desktop);
                XdDesktopGroup desktopGroup = null;
                base.GetAs<XdDesktopGroup>(this.DesktopGroup, ref desktopGroup);
                // Arrays, List and Collection of XdDesktopGroup all implement IEnumerable of
                // XdDesktopGroup, so each of the collection bind types takes this branch.
                if (desktopGroup == null && this.DesktopGroup is IEnumerable<XdDesktopGroup>)
                {
                    foreach (XdDesktopGroup group in (IEnumerable<XdDesktopGroup>)this.DesktopGroup)
                    {
                        group.Desktops.Add(desktop);
                    }
                    // The original collection is returned, not a copy, so the caller gets the same
                    // group objects that now hold the desktop.
                    return this.DesktopGroup;
                }
                // Reached when DesktopGroup resolved to one group; the same desktop is added and
                // that group is returned.
                desktopGroup.Desktops.Add(desktop);

                return desktopGroup;
            }
        }

        public AddVirtualDesktop()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Needs a connection from GetConnectionObject: null throws the no-connection error, and a
        /// value GetAs cannot turn into an XdAdminConnection throws the invalid-type error that
        /// names the XenDesktopConnection property.
        /// </summary>
        protected override void  ExtraParameterValidation()
        {
            object obj = this.GetConnectionObject();

            if (obj != null)
            {
                // GetAs writes straight into the connObject field, so the null test below checks
                // the result of this call.
                this.GetAs<XdAdminConnection>(obj, ref this.connObject);
                if (this.connObject == null)
                {
                    throw new Exception(string.Format(Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties.Resources.ERR_InvalidType, GlobalUtilities.GetPropertyDisplayName(this, "XenDesktopConnection")));
                }
            }
            else
            {
                throw new Exception(Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties.Resources.ERR_NoXenDesktopConnection);
            }
        }

        #region Workflow properties

        /// <summary>
        /// Both are registered with type Object so that any value from BindTypes, single or
        /// collection, can be stored or bound.
        /// </summary>
        public static readonly DependencyProperty DesktopGroupProperty = DependencyProperty.Register("DesktopGroup", typeof(System.Object), typeof(AddVirtualDesktop));
        public static readonly DependencyProperty DesktopProperty = DependencyProperty.Register("Desktop", typeof(System.Object), typeof(AddVirtualDesktop));

        #endregion

        #region Component Designer generated code

        //Required method for Designer support - do not modify
        //the contents of this method with the code editor.
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeComponent()
        {
            this.Name = "addVirtualDesktop";
        }

        #endregion
    }

    /// <summary>
    /// Checked by the workflow designer through the ActivityValidatorAttribute on
    /// AddVirtualDesktop; returns an empty collection when obj is not that activity or has no
    /// Parent.
    /// </summary>
    public class AddVirtualDesktopValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            AddVirtualDesktop activity = obj as AddVirtualDesktop;
            ValidationErrorCollection errors = new ValidationErrorCollection();

            // Allow validation only if this is the root, not for rehosting the designer
            if (null != activity && null != activity.Parent)
            {
                // Validate Desktop
                if (!GlobalUtilities.BindingValidates(activity, AddVirtualDesktop.DesktopProperty))
                {
                    // Every error here uses number 101; the third argument false marks it as an
                    // error rather than a warning.
                    errors.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties.Resources.ERR_Mandatory, GlobalUtilities.GetPropertyDisplayName(activity, AddVirtualDesktop.DesktopProperty.Name)), 101, false, AddVirtualDesktop.DesktopProperty.Name));
                }

                // Validate DesktopGroup
                if (!GlobalUtilities.BindingValidates(activity, AddVirtualDesktop.DesktopGroupProperty))
                {
                    errors.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties.Resources.ERR_Mandatory, GlobalUtilities.GetPropertyDisplayName(activity, AddVirtualDesktop.DesktopGroupProperty.Name)), 101, false, AddVirtualDesktop.DesktopGroupProperty.Name));
                }

                // Validate an XenDesktop Connection activity was added.
                if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
                {
                    // Without a ConnectToFarm dependent activity the connection error is raised
                    // and the only-one check below is skipped.
                    errors.Add(new ValidationError(Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties.Resources.ERR_MandatoryConnection, 101, false, "XenDesktopConnection"));
                }
                else if (!GlobalUtilities.BindingValidates(activity, XenDesktopActivityBase.XenDesktopConnectionProperty) && !GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToFarm", typeof(XenDesktopActivityBase)))
                {
                    // Validate only one XenDesktop Connection object is added.
                    errors.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties.Resources.ERR_MoreThanOneConnection, GlobalUtilities.GetPropertyDisplayName(activity, "XenDesktopConnection")), 101, true, "XenDesktopConnection"));
                }

                //The connection property is set.  It must match the type and not be empty
                if (!GlobalUtilities.OptionalBindingValidates(activity, XenDesktopActivityBase.XenDesktopConnectionProperty))
                {
                    // Runs apart from the checks above, so a bad connection binding can be
                    // reported next to a missing-connection error.
                    errors.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties.Resources.ERR_InvalidBindingString, GlobalUtilities.GetPropertyDisplayName(activity, "XenDesktopConnection")), 101, false, "XenDesktopConnection"));
                }

                // Adds the fault handler error when Stop On Error is false and the handler is gone
                // or empty.
                Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities.LocalUtilities.ValidateStopOnError(activity, ref errors);
            }
            return errors;
        }
    }

}
