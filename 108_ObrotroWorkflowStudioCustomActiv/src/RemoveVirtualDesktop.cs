/*
 * Workflow activity that takes a virtual desktop out of one or more desktop groups and passes the
 * changed groups to the Set-XdDesktopGroup cmdlet named in CTXPSCmdletInfo. Desktop and
 * DesktopGroup are bound inputs. The hidden Group property is tagged as the cmdlet's Group
 * parameter and is computed from those inputs: it removes the desktop from each group's Desktops
 * and returns the group or groups. ExtraParameterValidation only resolves the XenDesktop
 * connection into connObject. RemoveVirtualDesktopValidator checks at design time that both inputs
 * are bound and that a connection is available.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using Microsoft.Win32;

using System.Management.Automation;
using System.Management.Automation.Runspaces;

using Obrotro.PS.Commands;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.XenDesktop.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    /// <summary>
    /// Attributes tie the activity to Set-XdDesktopGroup, its validator, the designer and toolbox
    /// images and the XenDesktop activity tree.
    /// </summary>
    [LocDisplayName("ActivityName_RemoveVirtualDesktop", typeof(RemoveDesktopGroup))]
    [LocDescription("ActivityDesc_RemoveVirtualDesktop", typeof(RemoveDesktopGroup))]
    [ToolboxBitmap(typeof(RemoveDesktopGroup), "Resources.000_RemoveVirtualDesktop_h32bit_16.png")]
    [CTXPSCmdletInfo("Set-XdDesktopGroup", "XDCommands")]
    [ActivityValidator(typeof(RemoveVirtualDesktopValidator))]
    [ActivityReferenceAssemblies("XdsCmdlets, Version=4.0.4522.0, Culture=neutral, PublicKeyToken=30e225d3abd10ab4")]
    [BaseActivityDesigner(AssemblyType = typeof(RemoveDesktopGroup), ImageResourceName = "Resources.000_RemoveVirtualDesktop_h32bit_32.png")]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityTreePath("ActivityTreePath_XenDesktop", typeof(RemoveDesktopGroup))]
    public class RemoveVirtualDesktop : XenDesktopActivityBase
    {
        #region Private Variables

        // Connection parameter that will be filled in by parameter validation routine
        XdAdminConnection connObject = null;

        #endregion

        #region Constructor / InitializeComponent
        
        public RemoveVirtualDesktop()
        {
            InitializeComponent();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeComponent()
        {
            this.Name = "removeVirtualDesktop";
        }

        #endregion

        #region Sync Parameters
        /// <summary>
        /// Registered as object so that any type in BindTypes can be bound. The Group getter takes
        /// the desktop out of each XdDesktopGroup it holds.
        /// </summary>
        public static readonly DependencyProperty DesktopGroupProperty = System.Workflow.ComponentModel.DependencyProperty.Register("DesktopGroup", typeof(object), typeof(RemoveVirtualDesktop));

        /// <summary>
        /// Accepts one XdDesktopGroup or an array, List or Collection of them. Group handles the
        /// single group and an enumerable of groups on separate paths.
        /// </summary>
        [LocDisplayName("PropName_RemoveVirtualDesktop_DesktopGroup", typeof(RemoveVirtualDesktop))]
        [LocDescription("PropDesc_RemoveVirtualDesktop_DesktopGroup", typeof(RemoveVirtualDesktop))]
        [LocCategory("Parameters", typeof(RemoveVirtualDesktop))]
        [BindTypes(new Type[] { typeof(XdDesktopGroup), typeof(XdDesktopGroup[]), typeof(List<XdDesktopGroup>), typeof(Collection<XdDesktopGroup>) })]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object DesktopGroup
        {
            get
            {
                return base.GetValue(DesktopGroupProperty);
            }
            set
            {
                base.SetValue(DesktopGroupProperty, value);
            }
        }

        public static readonly DependencyProperty DesktopProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Desktop", typeof(object), typeof(RemoveVirtualDesktop));

        /// <summary>
        /// Group converts this value with GetAs to one XdVirtualDesktop, which is the desktop
        /// removed from the bound groups.
        /// </summary>
        [LocDisplayName("PropName_RemoveVirtualDesktop_Desktop", typeof(RemoveVirtualDesktop))]
        [LocDescription("PropDesc_RemoveVirtualDesktop_Desktop", typeof(RemoveVirtualDesktop))]
        [LocCategory("Parameters", typeof(RemoveDesktopGroup))]
        [BindTypes(new Type[] { typeof(XdVirtualDesktop), typeof(Collection<XdVirtualDesktop>) })]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object Desktop
        {
            get
            {
                return base.GetValue(DesktopProperty);
            }
            set
            {
                base.SetValue(DesktopProperty, value);
            }
        }
        #endregion
        #region Sync Outputs

        /// <summary>
        /// Hidden from the property grid and never set by the user. The CTXPSParameterInfo
        /// attribute marks it as the cmdlet's Group parameter of the Object kind. Reading it
        /// changes the bound group objects, because each read removes the desktop from their
        /// Desktops.
        /// </summary>
        [Browsable(false)]
        [CTXPSParameterInfo("Group", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Object)]
        public object Group
        {
            get
            {
                XdVirtualDesktop desktopObj = null;
                GetAs(Desktop, ref desktopObj);

                XdDesktopGroup groupObj = null;
                // GetAs fills groupObj when DesktopGroup holds one XdDesktopGroup.
                GetAs(DesktopGroup, ref groupObj);
                // XdDesktopGroup[], List<XdDesktopGroup> and Collection<XdDesktopGroup> all
                // implement IEnumerable<XdDesktopGroup>. Each multi-group BindType therefore
                // reaches this branch when GetAs yields no single group.
                if (groupObj == null && DesktopGroup is IEnumerable<XdDesktopGroup>)
                {
                    foreach (XdDesktopGroup group in (IEnumerable<XdDesktopGroup>)DesktopGroup)
                    {
                        // Each group's Desktops is changed in place rather than copied.
                        group.Desktops.Remove(desktopObj);
                    }
                    // Returns the same collection object that was bound, with the desktop now gone
                    // from each member group. With two bound groups, both lose the desktop and
                    // both are passed on.
                    return DesktopGroup;
                }

                // On the single-group path, that one group loses the desktop and is returned by
                // itself.
                groupObj.Desktops.Remove(desktopObj);
                return groupObj;
            }
        }

        #endregion

        #region Extra Parameter Validation
        /// <summary>
        /// Only the connection is resolved here. Desktop and DesktopGroup are not checked in this
        /// method; the validator checks their bindings.
        /// </summary>
        protected override void ExtraParameterValidation()
        {
            // Grab the XdAdminConnection for the cmdlet
            object connObjectObj = GetConnectionObject();
            if (connObjectObj != null)
            {
                GetAs<XdAdminConnection>(connObjectObj, ref connObject);
                if (connObject == null)
                    throw new Exception(String.Format(Resources.ERR_InvalidType, GlobalUtilities.GetPropertyDisplayName(this, "XenDesktopConnection")));
            }
            else
            {
                throw new Exception(Resources.ERR_NoXenDesktopConnection);
            }
        }
        #endregion
    }

    /// <summary>
    /// Design-time validator attached through the ActivityValidator attribute. It gathers every
    /// problem it finds into one collection instead of stopping at the first.
    /// </summary>
    public class RemoveVirtualDesktopValidator : ActivityValidator
    {
        /// <summary>
        /// The checks run only when obj is a RemoveVirtualDesktop that has a parent. Otherwise an
        /// empty collection is returned.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            RemoveVirtualDesktop RemoveVirtualDesktop = obj as RemoveVirtualDesktop;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // skip validations if we are not hosted on the designer.
            if (RemoveVirtualDesktop != null && RemoveVirtualDesktop.Parent != null)
            {
                // Desktop and DesktopGroup are checked separately, so if both are missing the
                // result holds two mandatory errors.
                if (!GlobalUtilities.BindingValidates(RemoveVirtualDesktop, RemoveVirtualDesktop.DesktopProperty))
                {
                    validationErrors.Add(new ValidationError(string.Format(Resources.ERR_Mandatory, GlobalUtilities.GetPropertyDisplayName(RemoveVirtualDesktop, RemoveVirtualDesktop.DesktopProperty.Name)), (int)ErrorNumbers.Error_MandatoryMissing, false, RemoveVirtualDesktop.DesktopProperty.Name));
                }
                if (!GlobalUtilities.BindingValidates(RemoveVirtualDesktop, RemoveVirtualDesktop.DesktopGroupProperty))
                {
                    validationErrors.Add(new ValidationError(string.Format(Resources.ERR_Mandatory, GlobalUtilities.GetPropertyDisplayName(RemoveVirtualDesktop, RemoveVirtualDesktop.DesktopGroupProperty.Name)), (int)ErrorNumbers.Error_MandatoryMissing, false, RemoveVirtualDesktop.DesktopGroupProperty.Name));
                }

                // If the ConnectToFarm dependency check fails, a missing-connection error is added
                // and the multiple-connection check below is skipped.
                if (!GlobalUtilities.DependentActivityValidates(RemoveVirtualDesktop, "ConnectToFarm", typeof(XenDesktopActivityBase)))
                {
                    validationErrors.Add(new ValidationError(Resources.ERR_MandatoryConnection, (int)ErrorNumbers.Error_MandatoryMissing, false, "XenDesktopConnection"));
                }
                else if (!GlobalUtilities.BindingValidates(RemoveVirtualDesktop, XenDesktopActivityBase.XenDesktopConnectionProperty) &&
                    !GlobalUtilities.OnlyOneDependentActivityValidates(RemoveVirtualDesktop, "ConnectToFarm", typeof(XenDesktopActivityBase)))
                {
                    // This branch runs when the connection property is not bound and the check for
                    // exactly one ConnectToFarm dependency fails. The true argument is isWarning,
                    // so this entry is a warning, while the others are errors.
                    validationErrors.Add(new ValidationError(string.Format(Resources.ERR_MoreThanOneConnection, GlobalUtilities.GetPropertyDisplayName(RemoveVirtualDesktop, "XenDesktopConnection")), (int)ErrorNumbers.Error_MandatoryMissing, true, "XenDesktopConnection"));
                }

                // This check is independent of the two above, so a bad connection binding can add
                // another entry for XenDesktopConnection.
                if (!GlobalUtilities.OptionalBindingValidates(RemoveVirtualDesktop, XenDesktopActivityBase.XenDesktopConnectionProperty))
                {
                    validationErrors.Add(new ValidationError(string.Format(Resources.ERR_InvalidBindingString, GlobalUtilities.GetPropertyDisplayName(RemoveVirtualDesktop, "XenDesktopConnection")), (int)ErrorNumbers.Error_MandatoryMissing, false, "XenDesktopConnection"));
                }

                // Passed by ref so that ValidateStopOnError can add its own entries to the same
                // collection.
                LocalUtilities.ValidateStopOnError(RemoveVirtualDesktop, ref validationErrors);
            }

            return validationErrors;
        }
    }
}
