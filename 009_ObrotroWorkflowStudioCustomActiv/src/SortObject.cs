/*
 * Wraps the PowerShell Sort-Object cmdlet as a workflow activity whose properties are tagged with
 * the cmdlet parameter names property, culture, casesensitive, unique and descending. Several
 * getters also fill the shared static DropDownList.listEntries, so the drop-down shows whatever
 * the most recently read getter put there. The SortProperty getter supplies the property names
 * found in Input, and the CaseSensitive and Unique getters supply the boolean choices. Before
 * running, ExtraParameterValidation demands a non-empty Input. AddParameters sends
 * EnglishOnly.ALLPROPERTIES when no sort property is given.
 */
using System;
using System.ComponentModel;
using System.Management.Automation.Runspaces;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Activities;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using System.Globalization;
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties;
using System.Drawing.Design;
using System.Drawing;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management.Automation;

namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    [ToolboxBitmap(typeof(SortObject), "Resources.000_SortObject_h32bit_16.png")]
    [WorkflowStudio.Common.LocDisplayNameAttribute("ActivityName_SortObject", typeof(SortObject))]
    [WorkflowStudio.Common.LocDescriptionAttribute("ActivityDesc_SortObject", typeof(SortObject))]
    [CTXPSCmdletInfoAttribute("Sort-Object")]
    [ActivityValidator(typeof(SortObjectValidator))]
    [Designer(typeof(BaseActivityDesigner))]
    [WorkflowStudio.Common.ActivityTreePathAttribute("ActivityTreePath_WindowsPowershell", typeof(SortObject))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_SortObject_h32bit_32.png", AssemblyType = typeof(SortObject))]
    public class SortObject : PSActivityBase
    {
        public static DependencyProperty SortPropertyProperty = DependencyProperty.Register("SortProperty", typeof(string), typeof(SortObject));
        /// <summary>
        /// Reused buffer refilled by PSHelper.GetPropertiesOfList on each SortProperty read; it is
        /// copied into a fresh array before being handed to the drop-down.
        /// </summary>
        List<string> listProps = new List<string>();

        [WorkflowStudio.Common.LocDescriptionAttribute("PropDesc_SortObject_SortProp", typeof(SortObject))]
        [LocDisplayNameAttribute("PropName_SortObject_SortProp", typeof(SortObject))]
        [LocCategoryAttribute("Parameters", typeof(SortObject))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [CTXPSParameterInfoAttribute("property", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.StringList)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public string SortProperty
        {
            get
            {
                // While validating is true the getter returns the stored value without looking at
                // Input, leaving the drop-down entries unchanged.
                if (!validating)
                {
                    PSHelper.GetPropertiesOfList(this, PSActivityBase.InputProperty, ref listProps);
                    string[] asarray = new string[listProps.Count];
                    listProps.CopyTo(asarray, 0);
                    // Because this is a static field, the last getter read wins; reading
                    // CaseSensitive or Unique afterwards replaces these names with the boolean
                    // choices.
                    DropDownList.listEntries = asarray;
                }
                return (string)GetValue(SortPropertyProperty);
            }
            set
            {
                SetValue(SortPropertyProperty, value);
            }
        }


        public static DependencyProperty CultureProperty = DependencyProperty.Register("Culture", typeof(string), typeof(SortObject));

        [WorkflowStudio.Common.LocDescriptionAttribute("PropDesc_SortObject_Culture", typeof(SortObject))]
        [LocDisplayNameAttribute("PropName_SortObject_Culture", typeof(SortObject))]
        [LocCategoryAttribute("Parameters", typeof(SortObject))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [CTXPSParameterInfoAttribute("culture", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.StringList)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public string Culture
        {
            get
            {
                return (string)GetValue(CultureProperty);
            }
            set
            {
                SetValue(CultureProperty, value);
            }
        }


        /// <summary>
        /// Registered as object, but its setter only ever stores a string: either EditorHelper's
        /// result or the false resource string.
        /// </summary>
        public static DependencyProperty CaseSensitiveProperty = DependencyProperty.Register("CaseSensitive", typeof(object), typeof(SortObject));

        [WorkflowStudio.Common.LocDescriptionAttribute("PropDesc_SortObject_CaseSensitive", typeof(SortObject))]
        [LocDisplayNameAttribute("PropName_SortObject_CaseSensitive", typeof(SortObject))]
        [LocCategoryAttribute("Parameters", typeof(SortObject))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [CTXPSParameterInfoAttribute("casesensitive", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDefaultValueAttribute(typeof(string), "BoolDropdown_False", typeof(SortObject))]
        [Browsable(true)]
        public object CaseSensitive
        {
            get
            {
                // Reading the value swaps the drop-down entries to a copy of
                // GlobalUtilities.BoolValues, so editing this property offers the boolean choices.
                string[] enumvals = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(enumvals, 0);
                DropDownList.listEntries = enumvals;

                return GetValue(CaseSensitiveProperty);
            }
            set
            {
                DependencyProperty dp = CaseSensitiveProperty;
                // A non-null value is stored as the string EditorHelper returns for it, given the
                // current value; the curValue and defaultValue outputs are not used.
                if (value != null)
                {
                    string curValue, defaultValue;
                    string strValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(dp), this, dp, out curValue, out defaultValue);
                    SetValue(dp, strValue);
                }
                else
                {
                    // Null is mapped to the false choice, so this property never holds null
                    // through its setter.
                    SetValue(dp, WFSResources.Properties.Resources.BoolDropdown_False);
                }
            }
        }


        /// <summary>
        /// Same pattern as CaseSensitive: the getter loads the boolean choices into the drop-down,
        /// and the setter stores EditorHelper's string and maps null to the false choice.
        /// </summary>
        public static DependencyProperty UniqueProperty = DependencyProperty.Register("Unique", typeof(object), typeof(SortObject));

        [WorkflowStudio.Common.LocDescriptionAttribute("PropDesc_SortObject_Unique", typeof(SortObject))]
        [LocDisplayNameAttribute("PropName_SortObject_Unique", typeof(SortObject))]
        [LocCategoryAttribute("Parameters", typeof(SortObject))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [CTXPSParameterInfoAttribute("unique", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDefaultValueAttribute(typeof(string), "BoolDropdown_False", typeof(SortObject))]
        [Browsable(true)]
        public object Unique
        {
            get
            {
                string[] enumvals = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(enumvals, 0);
                DropDownList.listEntries = enumvals;

                return GetValue(UniqueProperty);
            }
            set
            {
                DependencyProperty dp = UniqueProperty;
                if (value != null)
                {
                    string curValue, defaultValue;
                    string strValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(dp), this, dp, out curValue, out defaultValue);
                    SetValue(dp, strValue);
                }
                else
                {
                    SetValue(dp, WFSResources.Properties.Resources.BoolDropdown_False);
                }
            }
        }

        /// <summary>
        /// Descending is both the DefaultValue here and the value set in the constructor, so the
        /// property grid treats a new activity's order as the default; change both together.
        /// </summary>
        public static DependencyProperty SortOrderProperty = DependencyProperty.Register("SortOrder", typeof(SortOrder), typeof(SortObject));

        [WorkflowStudio.Common.LocDescriptionAttribute("PropDesc_SortObject_SortOrder", typeof(SortObject))]
        [LocDisplayNameAttribute("PropName_SortObject_SortOrder", typeof(SortObject))]
        [LocCategoryAttribute("Parameters", typeof(SortObject))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfoAttribute("descending", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch, ConditionProp = "SortOrder", ConditionValue = "Descending")]
        [DefaultValue(SortOrder.Descending)]
        [Browsable(true)]
        public SortOrder SortOrder
        {
            get { return (SortOrder)GetValue(SortOrderProperty); }
            set { SetValue(SortOrderProperty, value); }
        }


        /// <summary>
        /// Unlike GetProcess, Input stays visible here; it is both the data to sort and the source
        /// of the names offered for SortProperty.
        /// </summary>
        [WorkflowStudio.Common.LocDescriptionAttribute("PropDesc_SortObject_Input", typeof(SortObject))]
        [LocDisplayNameAttribute("PropName_SortObject_Input", typeof(SortObject))]
        [LocCategoryAttribute("Parameters", typeof(SortObject))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [ShowInWFSEditors()]
        [Browsable(true)]
        public override object Input
        {
            get
            {
                return base.Input;
            }
            set
            {
                base.Input = value;
            }
        }


        [WorkflowStudio.Common.LocDescriptionAttribute("PropDesc_SortObject_Output", typeof(SortObject))]
        [LocDisplayNameAttribute("PropName_SortObject_Output", typeof(SortObject))]
        [LocCategoryAttribute("Read_Only_Output", typeof(SortObject))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Output]
        [ShowInWFSEditors()]
        [ReadOnly(true)]
        [Browsable(true)]
        public override object Output
        {
            get
            {
                return base.Output;
            }
            set
            {
                base.Output = value;
            }
        }


        public SortObject()
        {
            InitializeComponent();
            SortOrder = SortOrder.Descending;
            // Unique and CaseSensitive are assigned through their setters, so these defaults also
            // pass through EditorHelper before being stored.
            Unique = WFSResources.Properties.Resources.BoolDropdown_False;
            CaseSensitive = WFSResources.Properties.Resources.BoolDropdown_False;
            Culture = null;
            // Only the setter runs here, so construction does not query Input for property names.
            SortProperty = null;
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "sortObject";
        }


        /// <summary>
        /// Public flag read by the SortProperty getter; while it is true the getter skips
        /// refreshing the drop-down from Input.
        /// </summary>
        public bool validating;

        protected override void ExtraParameterValidation()
        {
            Collection<PSObject> listAsCollection = WrapInPSObjectCollectionIfNeeded(Input);

            // Null and empty input are both rejected. This is the only check, so a blank
            // SortProperty still passes and is handled in AddParameters.
            if ((listAsCollection == null) || (listAsCollection.Count == 0))
            {
                throw new Exception(String.Format(CultureInfo.CurrentCulture, Resources.ERR_SortObject_InputRequired,
                        GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_Input)));
            }
        }

        protected override void AddParameters(Command cmd)
        {
            base.AddParameters(cmd);

            // Reading SortProperty goes through its getter, which also refreshes the drop-down
            // unless validating is set. A blank or whitespace-only value sends
            // EnglishOnly.ALLPROPERTIES as the Property parameter, and a non-blank value is not
            // added by this override.
            if ((SortProperty == null) || (SortProperty.Trim().Length == 0))
            {
                UpdateParameter(cmd, EnglishOnly.PSCmdlet_Parameter_Property, EnglishOnly.ALLPROPERTIES);
            }
        }
    }
}
