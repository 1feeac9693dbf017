/*
 * Defines a workflow designer activity that passes a service group name, and optionally one
 * member's name and port, to the enabling cmdlet named in CTXPSCmdletInfo. Each property is stored
 * in a Workflow Foundation DependencyProperty. A companion ActivityValidator checks a placed
 * activity at design time: the group name, a connection activity, the connection binding and the
 * port range. It also checks that member name and port are given together or not at all, and, when
 * StopOnError is false, that the generated fault-handler child is still present and not empty.
 * ExtraParameterValidation separately throws on a blank group name.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Diagnostics;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;

using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

using NSC = Obrotro.WorkflowStudio.Cmdlets.LorsaLin;
using ObrotroUtilities = Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities.LocalUtilities;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// Designer step that calls "Enable-LorsaLin.ServiceGroup". With MemberName and Port both set
    /// it targets one member; with neither it targets the whole group.
    /// </summary>
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_EnableServiceGroup_h32bit_32.png", AssemblyType = typeof(EnableLorsaLinServiceGroup))]
    [ToolboxBitmap(typeof(EnableLorsaLinServiceGroup), "Resources.000_EnableServiceGroup_h32bit_16.png")]
    [ActivityReferenceAssembliesAttribute(new string[] { "Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706" })]
    [ActivityValidator(typeof(EnableLorsaLinServiceGroupValidator))]
    [ActivityTreePathAttribute("ActivityTreePath_LorsaLin_Configuration_Basic", typeof(EnableLorsaLinServiceGroup))]
    [CTXPSCmdletInfo("Enable-LorsaLin.ServiceGroup", "LorsaLinPSSnapIn")]
    [LocDisplayName("ActivityName_EnableLorsaLinServiceGroup", typeof(EnableLorsaLinServiceGroup))]
    [LocDescription("ActivityDesc_EnableLorsaLinServiceGroup", typeof(EnableLorsaLinServiceGroup))]
    public class EnableLorsaLinServiceGroup : LorsaLinActivityBase
    {
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "enableLorsaLinServiceGroup";
        }

        #region Arguments

        // Sent to the cmdlet as its Name parameter; it is the only property in the required
        // Parameters category.
        public static DependencyProperty ServiceGroupNameProperty = DependencyProperty.Register("ServiceGroupName", typeof(System.String), typeof(EnableLorsaLinServiceGroup));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(EnableLorsaLinServiceGroup))]
        [LocDisplayName("PropName_EnableLorsaLinServiceGroup_ServiceGroupName", typeof(EnableLorsaLinServiceGroup))]
        [LocDescription("PropDesc_EnableLorsaLinServiceGroup_ServiceGroupName", typeof(EnableLorsaLinServiceGroup))]
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [CTXPSParameterInfo("Name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public string ServiceGroupName
        {
            get
            {
                return ((string)(base.GetValue(EnableLorsaLinServiceGroup.ServiceGroupNameProperty)));
            }
            set
            {
                base.SetValue(EnableLorsaLinServiceGroup.ServiceGroupNameProperty, value);
            }
        }

        // Marked NonEmptyString for the cmdlet and placed in the optional category; the validator
        // requires it exactly when Port is set.
        public static DependencyProperty MemberNameProperty = DependencyProperty.Register("MemberName", typeof(System.String), typeof(EnableLorsaLinServiceGroup));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters_Optional", typeof(EnableLorsaLinServiceGroup))]
        [LocDisplayName("PropName_EnableLorsaLinServiceGroup_MemberName", typeof(EnableLorsaLinServiceGroup))]
        [LocDescription("PropDesc_EnableLorsaLinServiceGroup_MemberName", typeof(EnableLorsaLinServiceGroup))]
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [CTXPSParameterInfo("MemberName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.NonEmptyString)]
        public string MemberName
        {
            get
            {
                return ((string)(base.GetValue(EnableLorsaLinServiceGroup.MemberNameProperty)));
            }
            set
            {
                base.SetValue(EnableLorsaLinServiceGroup.MemberNameProperty, value);
            }
        }

        // The setter has no fallback value, so null or empty input is stored as is and counts as
        // no port in the pairing check.
        public static DependencyProperty PortProperty = DependencyProperty.Register("Port", typeof(System.Object), typeof(EnableLorsaLinServiceGroup));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters_Optional", typeof(EnableLorsaLinServiceGroup))]
        [LocDisplayName("PropName_EnableLorsaLinServiceGroup_Port", typeof(EnableLorsaLinServiceGroup))]
        [LocDescription("PropDesc_EnableLorsaLinServiceGroup_Port", typeof(EnableLorsaLinServiceGroup))]
        [BindTypes(new System.Type[] { typeof(System.Int32), typeof(System.String), typeof(System.Int16), typeof(System.Int64), typeof(System.UInt16), typeof(System.UInt32), typeof(System.UInt64), typeof(System.Single), typeof(System.Double), typeof(System.Decimal), typeof(System.Byte), typeof(System.Boolean), typeof(System.SByte) })]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [CTXPSParameterInfo("Port", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int32)]
        public object Port
        {
            get
            {
                return base.GetValue(EnableLorsaLinServiceGroup.PortProperty);
            }
            set
            {
                base.SetValue(EnableLorsaLinServiceGroup.PortProperty, value);
            }
        }
        #endregion

        public EnableLorsaLinServiceGroup()
        {
            InitializeComponent();
        }

        // Throws a plain Exception when ServiceGroupName is null, empty or only whitespace: "  "
        // trims to length 0 and fails, while " a " passes.
        protected override void ExtraParameterValidation()
        {
            if (ServiceGroupName == null || ServiceGroupName.Trim().Length == 0)
            {
                throw new Exception("The mandatory \"Service Group Name\" property was not provided.");
            }
        }
    }

    /// <summary>
    /// Attached through the ActivityValidator attribute on the class; it gathers every problem into
    /// one collection rather than stopping at the first.
    /// </summary>
    public class EnableLorsaLinServiceGroupValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, Object obj)
        {
            EnableLorsaLinServiceGroup activity = obj as EnableLorsaLinServiceGroup;
            ValidationErrorCollection retVal = new ValidationErrorCollection();
            // Checks run only for an activity of this type that already has a parent; anything
            // else returns an empty collection.
            if (activity != null && activity.Parent != null)
            {
                if (!activity.StringValidates(activity.ServiceGroupName, EnableLorsaLinServiceGroup.ServiceGroupNameProperty))
                {
                    // string.Format with no arguments passes the resource text through. Every
                    // error here uses number 101, and the false flag marks it as an error rather
                    // than a warning.
                    retVal.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources.ERR_EnableLorsaLinServiceGroup_ServiceGroupNameReqd), 101, false, EnableLorsaLinServiceGroup.ServiceGroupNameProperty.Name));
                }

                if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    retVal.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                else if (!GlobalUtilities.BindingValidates(activity, LorsaLinActivityBase.LorsaLinConnectionProperty) && !GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // Reached only when a connection activity exists. If the connection property
                    // is unbound and OnlyOneDependentActivityValidates fails, a warning (flag
                    // true) is added that names the property by its display name.
                    retVal.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources.ERR_MultipleConnectToDeviceActivity, activity.GetPropertyDisplayName(LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // Checked independently of the two connection checks above, so a missing
                // connection activity and a bad binding can both be reported.
                if (!activity.OptionalBindingValidates(LorsaLinActivityBase.LorsaLinConnectionProperty))
                {
                    retVal.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources.ERR_InvalidConnectionBinding, activity.GetPropertyDisplayName(LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                if (activity.Port != null && !GlobalUtilities.StringContainsBindingString(activity.Port.ToString()))
                {
                    // Runs only for a non-null Port whose text contains no binding string. The
                    // literal is checked as an Int32 between 1 and 65534, with retVal passed by
                    // ref so problems are recorded in the same collection.
                    ActivityUtilities.LocalUtilities.ValidateStringAsInt32(activity, EnableLorsaLinServiceGroup.PortProperty, activity.Port.ToString(), 1, 65534, ref retVal);
                }

                // Member name and port must come as a pair. A port without a member flags
                // MemberName, a member without a port flags Port (next branch), and both present
                // or both absent adds nothing. Port is turned into text first, so a numeric value
                // is tested the same way as a string.
                if (activity.StringValidates((activity.Port == null ? null : activity.Port.ToString()), EnableLorsaLinServiceGroup.PortProperty) && !activity.StringValidates(activity.MemberName, EnableLorsaLinServiceGroup.MemberNameProperty))
                {
                    retVal.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources.ERR_EnableLorsaLinServiceGroup_ServiceGroupMemberReqdPortPresent), 101, false, EnableLorsaLinServiceGroup.MemberNameProperty.Name));
                }
                else if (!activity.StringValidates((activity.Port == null ? null : activity.Port.ToString()), EnableLorsaLinServiceGroup.PortProperty) && activity.StringValidates(activity.MemberName, EnableLorsaLinServiceGroup.MemberNameProperty))
                {
                    retVal.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources.ERR_EnableLorsaLinServiceGroup_PortReqdServiceGroupMemberPresent), 101, false, EnableLorsaLinServiceGroup.PortProperty.Name));
                }

                // With StopOnError false, the activity is expected to carry a
                // FaultHandlersActivity child with at least one activity inside it.
                if (!activity.StopOnError)
                {
                    bool fault_handlers_exists = false;

                    if (activity.Activities != null)
                    {
                        // Stops at the first child whose exact type is FaultHandlersActivity; a
                        // subclass would not match the GetType comparison.
                        for (int i = 0; i < activity.Activities.Count && !fault_handlers_exists; i++)
                        {
                            if (activity.Activities[i].GetType() == typeof(System.Workflow.ComponentModel.FaultHandlersActivity))
                            {
                                fault_handlers_exists = true;

                                // The cast holds because FaultHandlersActivity is a
                                // CompositeActivity. An empty handler still counts as found, so
                                // the missing-handler error below is not added, but it raises its
                                // own error.
                                CompositeActivity curr_activity = (CompositeActivity)(Object)activity.Activities[i];
                                if (curr_activity.Activities == null || curr_activity.Activities.Count == 0)
                                {
                                    retVal.Add(new ValidationError("The 'Stop On Error' property is set to 'false' but the auto-generated faultHandlerActivity has been manually deleted.", 101, false, "StopOnError"));
                                }
                            }
                        }

                        // Reported only when the child list exists; a null Activities collection
                        // skips the fault-handler check entirely.
                        if (!fault_handlers_exists)
                        {
                            retVal.Add(new ValidationError("The 'Stop On Error' property is set to 'false' but the auto-generated faultHandlersActivity has been manually deleted.", 101, false, "StopOnError"));
                        }
                    }
                }
            }

            // An empty collection means no problems were found.
            return (retVal);
        }
    }
}
