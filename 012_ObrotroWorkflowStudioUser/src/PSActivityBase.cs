using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Globalization;
using System.Reflection;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;

using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Design;

using System.Management.Automation.Runspaces;
using System.Management.Automation;

namespace Obrotro.WorkflowStudio.User
{
    /// <summary>
    /// This is the base for activities that run one PowerShell command. Derived classes name the
    /// cmdlet and snap-in with CTXPSCmdletInfoAttribute and mark parameter properties with
    /// CTXPSParameterInfoAttribute. Execute builds and runs the command, checks its errors and
    /// fills the output properties.
    /// </summary>
    [Designer(typeof(BasicActivityDesigner))]
    public class PSActivityBase : ActivityBase
    {
        #region Properties

        # region Output
        [Browsable(true)]
        [LocDisplayName("PropName_PSActivityBase_Output", typeof(PSActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocDescription("PropDesc_PSActivityBase_Output", typeof(PSActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocCategory("Read_Only_Output", typeof(PSActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [Output]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [ReadOnly(true)]
        [ShowInWFSEditors]
        public virtual Object Output
        {
            // Execute sets this from the command's results, but only when the concrete activity's
            // Output property is writable.
            get { return base.GetValue(PSActivityBase.OutputProperty); }
            set { base.SetValue(PSActivityBase.OutputProperty, value); }
        }

        public static DependencyProperty OutputProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Output", typeof(Object), typeof(PSActivityBase));

        # endregion

        [Browsable(false)]
        [LocDisplayName("PropName_PSActivityBase_OutputList", typeof(PSActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocDescription("PropDesc_PSActivityBase_OutputList", typeof(PSActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocCategory("Read_Only_Output", typeof(PSActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [Output]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [ReadOnly(true)]
        public virtual List<PSObject> OutputList
        {
            get { return ((List<PSObject>)(base.GetValue(PSActivityBase.OutputListProperty))); }
            set { base.SetValue(PSActivityBase.OutputListProperty, value); }
        }

        public static DependencyProperty OutputListProperty = System.Workflow.ComponentModel.DependencyProperty.Register("OutputList", typeof(List<PSObject>), typeof(PSActivityBase));


        [Browsable(false)]
        [LocDisplayName("PropName_PSActivityBase_OutputColl", typeof(PSActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocDescription("PropDesc_PSActivityBase_OutputColl", typeof(PSActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocCategory("Read_Only_Output", typeof(PSActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [Output]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [ReadOnly(true)]
        public virtual Collection<PSObject> OutputCollection
        {
            get { return ((Collection<PSObject>)(base.GetValue(PSActivityBase.OutputCollectionProperty))); }
            set { base.SetValue(PSActivityBase.OutputCollectionProperty, value); }
        }

        public static DependencyProperty OutputCollectionProperty = System.Workflow.ComponentModel.DependencyProperty.Register("OutputCollection", typeof(Collection<PSObject>), typeof(PSActivityBase));
        
        [Browsable(true)]
        [LocDisplayName("PropName_PSActivityBase_Input", typeof(PSActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocDescription("PropDesc_PSActivityBase_Input", typeof(PSActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [LocCategory("Parameters", typeof(PSActivityBase), ResourceSet = "Obrotro.WorkflowStudio.User.Resource1")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [ShowInWFSEditors]
        public virtual Object Input
        {
            get { return base.GetValue(PSActivityBase.InputProperty); }
            set { base.SetValue(PSActivityBase.InputProperty, value); }
        }

        public static DependencyProperty InputProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Input", typeof(Object), typeof(PSActivityBase));
        #endregion

        #region Class constructor
        public PSActivityBase()
        {
            InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "PSActvityBase";
        }
        #endregion

        #region Virtual methods

        /// <summary>
        /// OVERRIDE THIS METHOD inside derived activities to examine/modify the custom runspace prior to executing it
        /// </summary>
        protected virtual void PreProcessRunspace(ref Runspace theRunSpace)
        {
            //OVERRIDE THIS METHOD inside derived actvities to examine/modify the runspace
        }

        /// <summary>
        /// OVERRIDE THIS METHOD inside derived activities to examine/modify the custom runspace post executing it
        /// </summary>
        protected virtual void PostProcessRunspace(ref Runspace theRunSpace)
        {
            //OVERRIDE THIS METHOD inside derived actvities to examine/modify the runspace
        }

        /// <summary>
        /// Returns the cmdlet name given by the CTXPSCmdletInfoAttribute of this activity, or an empty string
        /// </summary>
        protected string GetCmdletName()
        {
            Type thisType = this.GetType();
            // Inherited attributes count, so a derived activity without its own attribute takes
            // its base class's cmdlet name. Only the first attribute is read.
            CTXPSCmdletInfoAttribute[] cmdletInfo = (CTXPSCmdletInfoAttribute[])(thisType.GetCustomAttributes(typeof(CTXPSCmdletInfoAttribute), true));
            if (cmdletInfo != null && cmdletInfo.Length > 0)
                return cmdletInfo[0].CmdletName;

            return "";
        }

        /// <summary>
        /// Returns the snap-in name given by the CTXPSCmdletInfoAttribute of this activity, or an empty string
        /// </summary>
        protected string GetSnapinName()
        {
            Type thisType = this.GetType();
            // This is the same lookup as GetCmdletName. An empty result makes GetRunspace return a
            // default runspace.
            CTXPSCmdletInfoAttribute[] cmdletInfo = (CTXPSCmdletInfoAttribute[])(thisType.GetCustomAttributes(typeof(CTXPSCmdletInfoAttribute), true));
            if (cmdletInfo != null && cmdletInfo.Length > 0)
                return cmdletInfo[0].SnapInName;

            return "";
        }

        /// <summary>
        /// OVERRIDE THIS METHOD inside derived activities for extra parameter validation.  This method will be called right BEFORE AddParameters is called
        /// </summary>
        protected virtual void ExtraParameterValidation()
        {
            //OVERRIDE THIS METHOD inside derived activities for extra parameter validation.  
            //This method will be called right BEFORE AddParameters is called
        }

        /// <summary>
        /// OVERRIDE THIS METHOD inside derived activities to explicitly build implement post-build method for adding parameters.  This method will
        /// be called at the right time to add parameters to pipeline
        /// </summary>
        protected virtual void AddParameters(Command cmd)
        {
            // Every public property with CTXPSParameterInfoAttribute becomes at most one
            // parameter, and properties without it are ignored. Only the first such attribute on a
            // property is read.
            Type thisType = this.GetType();
            PropertyInfo[] properties = thisType.GetProperties();
            foreach (PropertyInfo prop in properties)
            {
                CTXPSParameterInfoAttribute[] myattrsArray = (CTXPSParameterInfoAttribute[])(prop.GetCustomAttributes(typeof(CTXPSParameterInfoAttribute), true));
                if (myattrsArray != null && myattrsArray.Length > 0)
                {
                    CTXPSParameterInfoAttribute.GALRETIAAttributeType attrType = myattrsArray[0].AttributeType;
                    switch (attrType)
                    {
                        case CTXPSParameterInfoAttribute.GALRETIAAttributeType.String:
                            //if parameter is string type just add it to command
                            AddStringParameter(cmd, myattrsArray[0].PSAttributeName, prop.GetValue(this, null));
                            break;
                        case CTXPSParameterInfoAttribute.GALRETIAAttributeType.NonEmptyString:
                            //if parameter is string type just add it to command
                            AddNonEmptyStringParameter(cmd, myattrsArray[0].PSAttributeName, prop.GetValue(this, null));
                            break;
                        case CTXPSParameterInfoAttribute.GALRETIAAttributeType.StringList:
                            AddStringListParameter(cmd, myattrsArray[0].PSAttributeName, prop.GetValue(this, null));
                            break;
                        case CTXPSParameterInfoAttribute.GALRETIAAttributeType.IntList:
                            AddIntListParameter(cmd, myattrsArray[0].PSAttributeName, prop.GetValue(this, null));
                            break;
                        case CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int:
                            AddIntParameter(cmd, myattrsArray[0].PSAttributeName, prop.GetValue(this, null));
                            break;
                        case CTXPSParameterInfoAttribute.GALRETIAAttributeType.UInt:
                            AddUIntParameter(cmd, myattrsArray[0].PSAttributeName, prop.GetValue(this, null));
                            break;
                        case CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int32:
                            AddInt32Parameter(cmd, myattrsArray[0].PSAttributeName, prop.GetValue(this, null));
                            break;
                        case CTXPSParameterInfoAttribute.GALRETIAAttributeType.Long:
                            AddLongParameter(cmd, myattrsArray[0].PSAttributeName, prop.GetValue(this, null));
                            break;
                        case CTXPSParameterInfoAttribute.GALRETIAAttributeType.UInt32:
                            AddUInt32Parameter(cmd, myattrsArray[0].PSAttributeName, prop.GetValue(this, null));
                            break;
                        case CTXPSParameterInfoAttribute.GALRETIAAttributeType.ULong:
                            AddULongParameter(cmd, myattrsArray[0].PSAttributeName, prop.GetValue(this, null));
                            break;
                        case CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch:
                            AddSwitchParameter(cmd, myattrsArray[0].PSAttributeName, prop.GetValue(this, null), myattrsArray[0]);
                            break;
                        case CTXPSParameterInfoAttribute.GALRETIAAttributeType.Boolean:
                            AddBooleanParameter(cmd, myattrsArray[0].PSAttributeName, prop.GetValue(this, null));
                            break;
                        case CTXPSParameterInfoAttribute.GALRETIAAttributeType.BoolString:
                            AddBoolStringParameter(cmd, myattrsArray[0].PSAttributeName, prop.GetValue(this, null));
                            break;
                        case CTXPSParameterInfoAttribute.GALRETIAAttributeType.PSObject:
                            AddPSObjectParameter(cmd, myattrsArray[0].PSAttributeName, prop.GetValue(this, null));
                            break;
                        case CTXPSParameterInfoAttribute.GALRETIAAttributeType.PSObjectArray:
                            AddPSObjectArrayParameter(cmd, myattrsArray[0].PSAttributeName, prop.GetValue(this, null));
                            break;
                        case CTXPSParameterInfoAttribute.GALRETIAAttributeType.PSCredential:
                            AddPSCredentialParameter(cmd, myattrsArray[0].PSAttributeName, prop.GetValue(this, null));
                            break;
                        case CTXPSParameterInfoAttribute.GALRETIAAttributeType.Password:
                            AddPasswordParameter(cmd, myattrsArray[0].PSAttributeName, prop.GetValue(this, null));
                            break;
                        case CTXPSParameterInfoAttribute.GALRETIAAttributeType.Enumeration:
                            AddEnumParameter(cmd, myattrsArray[0].PSAttributeName, prop.GetValue(this, null), myattrsArray[0]);
                            break;
                        case CTXPSParameterInfoAttribute.GALRETIAAttributeType.Dictionary:
                            AddDictionaryParameter(cmd, myattrsArray[0].PSAttributeName, prop.GetValue(this, null));
                            break;
                        case CTXPSParameterInfoAttribute.GALRETIAAttributeType.Object:
                            AddGenericParameter(cmd, myattrsArray[0].PSAttributeName, prop.GetValue(this, null));
                            break;
                        case CTXPSParameterInfoAttribute.GALRETIAAttributeType.Guid:
                            AddGuidParameter(cmd, myattrsArray[0].PSAttributeName, prop.GetValue(this, null));
                            break;
                        default:
                            // An attribute type not handled above stops the build with
                            // NotImplementedException naming the type and the property.
                            throw new NotImplementedException(String.Format(CultureInfo.CurrentCulture, Resource1.ERR_UnsupportedParamType, myattrsArray[0].AttributeType.ToString(), prop.Name));
                    }
                }
            }
        }

        #endregion

        #region Methods for adding generic parameters based on CTXAttributeType passed into CTXPSParameterInfoAttribute
        /// <summary>
        /// Any non-null value adds its parsed boolean, so false is passed explicitly. Unlike
        /// AddSwitchParameter, there is no condition value.
        /// </summary>
        protected void AddBoolStringParameter(Command cmd, string paramName, Object value)
        {
            if (value == null)
                return;

            bool boolValue = GlobalUtilities.GetBooleanValue(value.ToString());
            cmd.Parameters.Add(paramName, boolValue);
        }

        /// <summary>
        /// This gives the same result as AddBoolStringParameter: true and false are both added, and
        /// only null leaves the parameter out.
        /// </summary>
        protected void AddBooleanParameter(Command cmd, string paramName, Object value)
        {
            if (value == null)
                return;

            bool boolValue = GlobalUtilities.GetBooleanValue(value.ToString());
            if (boolValue)
                cmd.Parameters.Add(paramName, true);
            else
                cmd.Parameters.Add(paramName, false);
        }

        /// <summary>
        /// Non-null values are trimmed and always added, so a blank value is passed as an empty
        /// string. NonEmptyString leaves those out instead.
        /// </summary>
        protected void AddStringParameter(Command cmd, string paramName, Object value)
        {
            if (value == null)
                return;

            string strValue = value.ToString().Trim();
            cmd.Parameters.Add(paramName, strValue);
        }

        protected void AddNonEmptyStringParameter(Command cmd, string paramName, Object value)
        {
            if (value == null)
                return;

            string strValue = value.ToString().Trim();
            if (strValue.Length > 0)
                cmd.Parameters.Add(paramName, strValue);
        }

        /// <summary>
        /// The value is passed as is, with no trimming or conversion.
        /// </summary>
        protected void AddGenericParameter(Command cmd, string paramName, Object value)
        {
            if (value == null)
                return;

            cmd.Parameters.Add(paramName, value);
        }

        /// <summary>
        /// The value must be a boxed Guid, or the unboxing cast throws InvalidCastException. An
        /// empty Guid counts as unset and the parameter is left out.
        /// </summary>
        protected void AddGuidParameter(Command cmd, string paramName, Object value)
        {
            if (value == null)
                return;

            Guid guidVal = (Guid)value;
            if (guidVal == Guid.Empty)
                return;

            cmd.Parameters.Add(paramName, value);
        }

        /// <summary>
        /// Handles adding Int types to the command parameters.  If value is not an Int, method will try and convert the valus as a string to an int.
        /// If it is not a convertible to an int value, it will do nothing.
        /// </summary>
        /// <param name="cmd">The command/cmdlet to which to add the parameter</param>
        /// <param name="paramName">The string value of the parameter</param>
        /// <param name="value">The value to set</param>
        protected void AddIntParameter(Command cmd, string paramName, Object value)
        {
            // A string is parsed: "42" adds 42, while "" or "4x" add nothing. Any other value must
            // be a boxed Int32, since unboxing to another numeric type such as Int64 throws
            // InvalidCastException.
            if (value == null)
                return;

            Nullable<Int32> newValue = default(Nullable<Int32>);
            if (value is string)
            {
                string tmp = value as string;
                if (tmp != null && tmp.Length > 0)
                {
                    Int32 myintValue = 0;
                    if (Int32.TryParse(tmp, out myintValue) == false)
                        return;

                    newValue = myintValue;
                }
            }
            else
                newValue = (Int32)value;

            if (newValue.HasValue)
                cmd.Parameters.Add(paramName, newValue.Value);
        }

        /// <summary>
        /// Handles adding Int types to the command parameters.  If value is not an Int, method will try and convert the valus as a string to an int.
        /// If it is not a convertible to an int value, it will do nothing.
        /// </summary>
        /// <param name="cmd">The command/cmdlet to which to add the parameter</param>
        /// <param name="paramName">The string value of the parameter</param>
        /// <param name="value">The value to set</param>
        protected void AddUIntParameter(Command cmd, string paramName, Object value)
        {
            // The same rules apply with UInt32. "-1" fails to parse and adds nothing, and a boxed
            // Int32 is rejected by the unboxing cast.
            if (value == null)
                return;

            Nullable<UInt32> newValue = default(Nullable<UInt32>);
            if (value is string)
            {
                string tmp = value as string;
                if (tmp != null && tmp.Length > 0)
                {
                    UInt32 myintValue = 0;
                    if (UInt32.TryParse(tmp, out myintValue) == false)
                        return;

                    newValue = myintValue;
                }
            }
            else
                newValue = (UInt32)value;

            if (newValue.HasValue)
                cmd.Parameters.Add(paramName, newValue.Value);
        }

        /// <summary>
        /// Handles adding Int types to the command parameters.  If value is not an Int, method will try and convert the valus as a string to an int.
        /// If it is not a convertible to an int value, it will do nothing.
        /// </summary>
        /// <param name="cmd">The command/cmdlet to which to add the parameter</param>
        /// <param name="paramName">The string value of the parameter</param>
        /// <param name="value">The value to set</param>
        protected void AddInt32Parameter(Command cmd, string paramName, Object value)
        {
            // This behaves exactly like AddIntParameter.
            if (value == null)
                return;

            Nullable<Int32> newValue = default(Nullable<Int32>);
            if (value is string)
            {
                string tmp = value as string;
                if (tmp != null && tmp.Length > 0)
                {
                    Int32 myintValue = 0;
                    if (Int32.TryParse(tmp, out myintValue) == false)
                        return;

                    newValue = myintValue;
                }
            }
            else
                newValue = (Int32)value;

            if (newValue.HasValue)
                cmd.Parameters.Add(paramName, newValue.Value);
        }

        /// <summary>
        /// Handles adding Int types to the command parameters.  If value is not an Long, method will try and convert the valus as a string to an Long.
        /// If it is not a convertible to a Long value, it will do nothing.
        /// </summary>
        /// <param name="cmd">The command/cmdlet to which to add the parameter</param>
        /// <param name="paramName">The string value of the parameter</param>
        /// <param name="value">The value to set</param>
        protected void AddLongParameter(Command cmd, string paramName, Object value)
        {
            // The same rules apply with Int64. A boxed Int32 throws on the cast, so the property
            // must be a long or a string.
            if (value == null)
                return;

            Nullable<Int64> newValue = default(Nullable<Int64>);
            if (value is string)
            {
                string tmp = value as string;
                if (tmp != null && tmp.Length > 0)
                {
                    Int64 myLongValue = 0;
                    if (Int64.TryParse(tmp, out myLongValue) == false)
                        return;

                    newValue = myLongValue;
                }
            }
            else
                newValue = (Int64)value;

            if (newValue.HasValue)
                cmd.Parameters.Add(paramName, newValue.Value);
        }

        /// <summary>
        /// Handles adding UInt32 types to the command parameters.  If value is not an UInt32, method will try and convert the valus as a string to an UInt32.
        /// If it is not a convertible to an UInt32 value, it will do nothing.
        /// </summary>
        /// <param name="cmd">The command/cmdlet to which to add the parameter</param>
        /// <param name="paramName">The string value of the parameter</param>
        /// <param name="value">The value to set</param>
        protected void AddUInt32Parameter(Command cmd, string paramName, Object value)
        {
            // The same rules apply as in AddUIntParameter.
            if (value == null)
                return;

            Nullable<UInt32> newValue = default(Nullable<UInt32>);
            if (value is string)
            {
                string tmp = value as string;
                if (tmp != null && tmp.Length > 0)
                {
                    UInt32 myUIntValue = 0;
                    if (UInt32.TryParse(tmp, out myUIntValue) == false)
                        return;

                    newValue = myUIntValue;
                }
            }
            else
                newValue = (UInt32)value;

            if (newValue.HasValue)
                cmd.Parameters.Add(paramName, newValue.Value);
        }

        /// <summary>
        /// Handles adding Unsigned Long types to the command parameters.  If value is not a Unsigned Long, method will try and convert the valus as 
        /// a string to a Unsigned Long.  If it is not a convertible to an Unsigned Long value, it will do nothing.
        /// </summary>
        /// <param name="cmd">The command/cmdlet to which to add the parameter</param>
        /// <param name="paramName">The string value of the parameter</param>
        /// <param name="value">The value to set</param>
        protected void AddULongParameter(Command cmd, string paramName, Object value)
        {
            // The same rules apply with UInt64. Strings holding negative numbers or values above
            // 18446744073709551615 add nothing.
            if (value == null)
                return;

            Nullable<UInt64> newValue = default(Nullable<UInt64>);
            if (value is string)
            {
                string tmp = value as string;
                if (tmp != null && tmp.Length > 0)
                {
                    UInt64 myULongValue = 0;
                    if (UInt64.TryParse(tmp, out myULongValue) == false)
                        return;

                    newValue = myULongValue;
                }
            }
            else
                newValue = (UInt64)value;

            if (newValue.HasValue)
                cmd.Parameters.Add(paramName, newValue.Value);
        }

        /// <summary>
        /// Method used to match an Enum value and a string.  It's more complicated than expected  because
        /// there is no guarantee that the enumeration type does not override ToString.   A simple equality check would
        /// test whether the Enum value is of the same data type, which is what allows comparison of string values.
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        protected bool Matches(Object value1, string value2)
        {
            // Only value1 is trimmed, and value2 is compared as given, ignoring case. So " Yes"
            // matches "yes", but "yes " does not.
            bool match = false;

            string tmp = value1.ToString().Trim();
            match = tmp.Equals(value2, StringComparison.OrdinalIgnoreCase);

            return match;
        }

        /// <summary>
        /// A Switch parameter can only be true or false.  If the property is false, then the parameter will not be added to the command
        /// The optional usage of this parameter is that it can be used to denote other conditions under which the CMD-Let param is true
        /// </summary>
        /// <param name="cmd">The command to add the switch parameter to</param>
        /// <param name="paramName">the name of the CMD-Let parameter to enable.</param>
        /// <param name="value">the property to test and determine whether parameter should be added</param>
        /// <param name="attr">Contains the optional condition value that adds this attribute when matched</param>
        protected void AddSwitchParameter(Command cmd, string paramName, Object value)
        {
            AddSwitchParameter(cmd, paramName, value, null);
        }

        protected void AddSwitchParameter(Command cmd, string paramName, Object value, CTXPSParameterInfoAttribute attr)
        {
            if (value == null)
                return;

            // A matching ConditionValue turns the switch on regardless of what the value means as
            // a boolean. For example, an enum property with ConditionValue "All" switches on when
            // set to All.
            if (attr != null && attr.ConditionValue != null && Matches(value, attr.ConditionValue))
            {
                cmd.Parameters.Add(paramName, true);
                return;
            }

            // Otherwise the value is read as a boolean and the switch is added only when true.
            // False leaves the parameter out rather than passing false.
            bool isSet = GlobalUtilities.GetBooleanValue(value.ToString());
            if (isSet)
                cmd.Parameters.Add(paramName, isSet);
        }

        /// <summary>
        /// An enum parameter can take any generic value.  If property is an enumeration type, then this method will add  just the
        /// string value of the its non-localized value
        /// </summary>
        /// <param name="cmd">The command to add the switch parameter to</param>
        /// <param name="paramName">the name of the CMD-Let parameter to enable.</param>
        /// <param name="value">the property to test and determine whether parameter should be added</param>
        protected void AddEnumParameter(Command cmd, string paramName, Object value, CTXPSParameterInfoAttribute attr)
        {
            if (value == null)
                return;

            // Without the attribute nothing is added. The value is passed as its ToString text,
            // which for an enum is the member name unless the type overrides ToString.
            if (attr != null)
            {
                string v = value.ToString();
                if (v != null)
                    cmd.Parameters.Add(paramName, v);
            }
        }

        /// <summary>
        /// Method for processing csv strings to a string array in the command
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="paramName"></param>
        /// <param name="value"></param>
        protected void AddStringListParameter(Command cmd, string paramName, Object value)
        {
            if (value == null)
                return;

            string str = value.ToString();
            // This splits on commas and trims each item, so " a, b ,c" gives {"a","b","c"}. Empty
            // items are kept, so "a,,b" gives three items with an empty middle one. An empty
            // string adds nothing.
            if (str != null && str.Length > 0)
            {
                //need to trim white space after splitting
                string[] splitStr = str.Split(',');
                for (int i = 0; i < splitStr.Length; i++)
                    splitStr[i] = splitStr[i].Trim();
                cmd.Parameters.Add(paramName, splitStr);
            }
        }

        /// <summary>
        /// Method for processing integer csv strings to an integer array in the command
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="paramName"></param>
        /// <param name="value"></param>
        /// 
        protected void AddIntListParameter(Command cmd, string paramName, Object value)
        {
            if (value == null)
                return;

            string str = value.ToString();
            if (str != null && str.Length > 0)
            {
                // Every item must parse. "1, 2,3" adds {1,2,3}, but "1,x" or a trailing comma adds
                // no parameter at all.
                string[] splitStr = str.Split(',');
                int intCnt = splitStr.Length;
                int[] splitInts = new int[intCnt];
                for (int i = 0; i < intCnt; i++)
                {
                    if (int.TryParse(splitStr[i].Trim(), out splitInts[i]) == false)
                        return;
                }

                cmd.Parameters.Add(paramName, splitInts);
            }
        }

        /// <summary>
        /// Handles adding PSObject types to the command parameters
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="paramName"></param>
        /// <param name="value"></param>
        protected void AddPSObjectParameter(Command cmd, string paramName, Object value)
        {
            // A value whose exact type is PSObject is passed through, and any other value is
            // wrapped in a new PSObject.
            if (value == null)
                return;

            //most likely case.  
            if (value.GetType() == typeof(PSObject))
                cmd.Parameters.Add(paramName, (PSObject)value);
            else
            {
                //There's not built-in PSObject conversion operator so its "hard" to just cast it if it 
                //type is not PSObject.  In almost all cases it should be PSObject, because the intend is 
                //not that the user to use parameter
                PSObject psObj = new PSObject(value);
                cmd.Parameters.Add(paramName, psObj);
            }
        }

        /// <summary>
        /// Handles adding PSObject array types to the command parameters
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="paramName"></param>
        /// <param name="value"></param>
        protected void AddPSObjectArrayParameter(Command cmd, string paramName, Object value)
        {
            if (value == null)
                return;

            //most likely case.  
            if (value.GetType() == typeof(PSObject[]))
                cmd.Parameters.Add(paramName, (PSObject[])value);
            else
            {
                // Any other value goes through WrapInPSObjectCollectionIfNeeded and is copied to
                // an array. When that returns null, the build stops with NotImplementedException
                // naming the value's type.
                Collection<PSObject> psObjColl = this.WrapInPSObjectCollectionIfNeeded(value);
                if (psObjColl != null)
                {
                    //copy the collection into an array for the parameter
                    PSObject[] objArray = new PSObject[psObjColl.Count];
                    psObjColl.CopyTo(objArray, 0);
                    cmd.Parameters.Add(paramName, objArray);
                }
                else
                {
                    throw new NotImplementedException(String.Format(CultureInfo.CurrentCulture, Resource1.ERR_CantConvertPSObjectArray, value.GetType().ToString()));
                }
            }
        }

        /// <summary>
        /// Handles adding PSCredential types to the command parameters
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="paramName"></param>
        /// <param name="value"></param>
        protected void AddPSCredentialParameter(Command cmd, string paramName, Object value)
        {
            if (value == null)
                return;

            //implicit cast should never fail..always be PSCredential type
            PSCredential psCreds = value as PSCredential;
            cmd.Parameters.Add(paramName, psCreds);
        }

        /// <summary>
        /// Handles adding encrypted password types to the command parameters as decrypted text
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="paramName"></param>
        /// <param name="value"></param>
        protected void AddPasswordParameter(Command cmd, string paramName, Object value)
        {
            if (value == null)
                return;

            // Only EncryptedPasswordInfo values are used, and anything else is ignored. The
            // command receives the decrypted text.
            EncryptedPasswordInfo pwInfo = value as EncryptedPasswordInfo;
            if (pwInfo != null)
            {
                string plaintxt = pwInfo.DecryptPassword();
                cmd.Parameters.Add(paramName, plaintxt);
                plaintxt = "";
            }
        }

        /// <summary>
        /// Helper method for adding a hashtable as a CMD-Let paramater.  The Dictionary must be typed as 
        /// Dictionary<string, string> and converting is done here in order to process the expand string comand to evaluate the
        /// any workflow properties that maybe embeded in the parameter.  If the dictionary is converted
        /// elsewhere, then the expand string operations will need to be moved to that place.  The 
        /// representation in the markup must always be a Dictionary<string, string>
        /// </summary>
        /// <param name="cmd">The command to add the parameter to</param>
        /// <param name="paramName">The name of the CMD-Let paramater for the dictionary</param>
        /// <param name="value">The value</param>
        protected void AddDictionaryParameter(Command cmd, string paramName, Object value)
        {
            if (value == null)
                return;

            // Only a BindingList<VariableEdit> is converted, and any other type is ignored.
            // Non-blank values are trimmed and expanded against this activity, while blank or null
            // ones pass unchanged. A repeated or null variable name makes Dictionary.Add throw.
            BindingList<VariableEdit> varList = value as BindingList<VariableEdit>;
            if (varList != null)
            {
                Dictionary<string, string> newVarList = new Dictionary<string, string>(varList.Count);
                foreach (VariableEdit var in varList)
                {
                    string key = var.VariableName;
                    string val = var.Value;
                    if(val != null && val.Trim().Length > 0)
                        val = ExpandString(val.Trim(), this);
                    newVarList.Add(key, val);
                }
                cmd.Parameters.Add(paramName, newVarList);
            }
        }

        /// <summary>
        /// This method will update the parameter or add if it doesn't exist.  This is useful to override 
        /// markup values with run-time generated ones, or put in conditional logic.
        /// </summary>
        /// <param name="cmd">The command object to search for the paramater</param>
        /// <param name="paramName">case-insensitive name of parameter to search for, e.g. "HostingUnitUID"</param>
        /// <param name="value">the value to set or add the parameter to</param>
        /// <returns></returns>
        protected bool UpdateParameter(Command cmd, string paramName, Object value)
        {
            // This returns false and changes nothing for a null command or a null or blank name.
            if (cmd == null || paramName == null || paramName.Trim().Length == 0)
                return false;

            //search through command parameters and try and find a match
            CommandParameter cmdParameter = null;
            foreach (CommandParameter param in cmd.Parameters)
            {
                // Names match ignoring case, and only the first match is replaced. The new entry
                // uses paramName as given and goes to the end of the list, so parameter order can
                // change.
                if (String.Compare(param.Name, paramName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    cmdParameter = param;
                    break;
                }
            }
            //updating is as simple as removing parameter and adding it back
            if (cmdParameter != null)
                cmd.Parameters.Remove(cmdParameter);

            //add parameter
            cmd.Parameters.Add(paramName, value);
            return true;
        }

        protected bool RemoveParameter(Command cmd, string paramName)
        {
            // This returns true whenever the inputs are valid, whether or not a parameter was
            // found. Only the first case-insensitive match is removed.
            if (cmd == null || paramName == null || paramName.Trim().Length == 0)
                return false;

            //search through command parameters and try and find a match
            CommandParameter cmdParameter = null;
            foreach (CommandParameter param in cmd.Parameters)
            {
                if (String.Compare(param.Name, paramName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    cmdParameter = param;
                    break;
                }
            }
            //remove the parameter if it was found
            if (cmdParameter != null)
                cmd.Parameters.Remove(cmdParameter);

            return true;
        }

        #endregion

        #region Runspace and session methods
        /// <summary>
        /// Interesting issue here.  Some of the Obrotro Powershell snapin cmdlets are marked as public, but the runspace
        /// requires that SnapIns be "hidden".  This check takes care of forcing it to be hidden although it may not the be
        /// marked with the private attribute.  The goal here is to be able to have all activities in one dll and not require
        /// multiple installs of snapins that are not for public use.
        /// </summary>
        /// <returns>A new runspace</returns>
        protected Runspace GetRunspace()
        {
            // Without a snap-in name a default runspace is returned and nothing is registered
            // here.
            string snapinName = GetSnapinName();
            //some cmdlets aren't in snapins.
            if (snapinName == null || snapinName.Length == 0)
            {
                return RunspaceFactory.CreateRunspace();
            }

            //gets the default shell minus the user auto-loaded snapins
            RunspaceConfiguration config = RunspaceConfiguration.Create();

            /*
             * There is no supported way to have different types of snap-ins in one dll.  There are no settings to control this.
             * We don't want the other snapins added by loading the same dll, so  we manually load our 
             * snapin explicity as a hidden snap in.  We need to check for the Attribute, we are using it here to store some 
             * useful metedata
             */
            bool known = false;
            // When the activity carries HiddenPSSnapInAttribute, its cmdlets are registered
            // straight from the named assembly instead of through the snap-in. Only classes with
            // CmdletAttribute are added, so no other snap-in from that assembly comes along.
            HiddenPSSnapInAttribute[] myPrivateAttr = (HiddenPSSnapInAttribute[])this.GetType().GetCustomAttributes(typeof(HiddenPSSnapInAttribute), true);
            if (myPrivateAttr != null && myPrivateAttr.Length > 0)
            {
                try
                {
                    Assembly localAssembly = Assembly.Load(myPrivateAttr[0].AssemblyFullName);
                    // Register every cmdlet class of the assembly
                    foreach (Type type in localAssembly.GetTypes())
                    {
                        if (type.IsClass == false)
                            continue;

                        CmdletAttribute[] cmdletAttributes = (CmdletAttribute[])type.GetCustomAttributes(typeof(CmdletAttribute), true);
                        if (cmdletAttributes != null && cmdletAttributes.Length > 0)
                        {
                            foreach (CmdletAttribute attr in cmdletAttributes)
                            {
                                // Each cmdlet is registered under its Verb-Noun name, e.g. verb
                                // Get and noun Item give "Get-Item", with no help file.
                                config.Cmdlets.Append(new CmdletConfigurationEntry(attr.VerbName + "-" + attr.NounName, type, String.Empty));
                            }
                        }
                    }
                    // Any failure while loading or scanning the assembly leaves the flag false and
                    // falls back to adding the snap-in by name. Entries appended before the
                    // failure stay in the configuration.
                    known = true;
                }
                catch
                {
                    known = false;
                }
            }

            if (known == false)
            {
                //add the hidden powershell Snap-In back in
                PSSnapInException warning;
                try
                {
                    // Exceptions from AddPSSnapIn are discarded and the warning is not read, so a
                    // snap-in that cannot be added shows up only when the command runs.
                    config.AddPSSnapIn(snapinName, out warning);
                }
                catch { }
            }
            //creates an instance of the runspace from the configuration
            return RunspaceFactory.CreateRunspace(config);
        }

        protected Object GetSessionVariable(Runspace myRunSpace, string variableName)
        {
            Object varValue = null;
            bool success = false;
            // This retries every 500 ms for as long as the runspace reports that a pipeline is
            // already executing. Detection depends on the exception message containing the English
            // text held in EnglishOnly. Any other PSInvalidOperationException is rethrown.
            while (success == false)
            {
                try
                {
                    varValue = myRunSpace.SessionStateProxy.GetVariable(variableName);
                    success = true;
                }
                catch (PSInvalidOperationException e)
                {
                    if (e.Message.Contains(EnglishOnly.Const_PiplelineAlreadyExecutingMessage))
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                    else throw e;
                }
            }
            return varValue;
        }
        protected void SetSessionVariable(Runspace myRunSpace, string variableName, Object value)
        {
            bool success = false;
            // The same retry rule as GetSessionVariable applies: wait 500 ms and retry while
            // another pipeline is running, and rethrow any other PSInvalidOperationException.
            while (success == false)
            {
                try
                {
                    myRunSpace.SessionStateProxy.SetVariable(variableName, value);
                    success = true;
                }
                catch (PSInvalidOperationException e)
                {
                    if (e.Message.Contains(EnglishOnly.Const_PiplelineAlreadyExecutingMessage))
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                    else throw e;
                }
            }
        }
        #endregion

        protected PropertyInfo GetDependencyPropertyForActivity(Activity a, string propName)
        {
            Type t = a.GetType();
            // This returns null when the activity type has no public property of that name.
            return t.GetProperty(propName);
        }
    
        #region Logging methods
        /// <summary>
        /// Logs the text of the command and each parameter/value pair to workflow tracking
        /// Parameters are displayed as separate results lines in the following format:
        ///    ROW NAME                 ROW RESULTS
        ///    {POWERSHELL}             GetHostingUnitIcons "uuid3" attributeList "IconUUID,FileName"
        ///    HostingUnitUuid          uuid3
        ///    AttributeList            IconUUID,FileName
        /// To add/display other metadata for a particular cmdlet, override this method call then call base.LogCommand 
        /// after your metadata has been logged
        /// </summary>
        /// <param name="cmdletCommand">The Powershell command </param>
        protected virtual void LogCommand(Command cmdletCommand)
        {
            TraceHelper.TraceEnter(SourceNameConstants.RUNTIME);
            TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, 5530, cmdletCommand.CommandText);
            string localizedTrace = Resource1.DebugTraceLabel;
            TrackData(localizedTrace, cmdletCommand.CommandText);

            if (cmdletCommand != null && cmdletCommand.Parameters != null)
            {
                foreach (CommandParameter param in cmdletCommand.Parameters)
                {
                    string resultStr = null;
                    if (param.Value == null)
                    {
                        TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, 5531, param.Name, Resource1.Log_StringNull, Resource1.Log_StringNull);
                        resultStr = String.Format(CultureInfo.CurrentUICulture, Resource1.DebugTraceParameterFormat, param.Name, Resource1.Log_StringNull);
                    }
                    else
                    {
                        string val = "";

                        //ICollection<T> derives from IEnumerable so just check for this type
                        if (param.Value is IEnumerable && param.Value.GetType() != typeof(String))
                        {
                            IEnumerator valEnum = ((IEnumerable)param.Value).GetEnumerator();
                            while (valEnum.MoveNext())
                            {
                                if (val.Length != 0)
                                    val += EnglishOnly.COMMA_CHAR;
                                val += valEnum.Current.ToString();
                            }
                        }
                        else
                        {
                            val = param.Value.ToString();
                        }
                        //NOT LOCALIZED:  It was decided those only going to support English language for tracking output
                        TraceHelper.TraceVerbose(SourceNameConstants.RUNTIME, 5531, param.Name, param.Value.GetType().ToString(), val);
                        resultStr = String.Format(CultureInfo.CurrentUICulture, Resource1.DebugTraceParameterFormat, param.Name, val);
                    }
                    // Each parameter becomes its own tracked row under the same label, after the
                    // row holding the command text.
                    TrackData(localizedTrace, resultStr);
                }
            }

            TraceHelper.TraceExit(SourceNameConstants.RUNTIME);
        }

        #endregion

        #region Execute implementation for base activity

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {

            // Order matters here. String properties are expanded first, so
            // ExtraParameterValidation and AddParameters both see the expanded values. Validation
            // runs before any runspace is created.
            ExpandStringProperties(executionContext.Activity);
            ExtraParameterValidation();
            Runspace myRunSpace = GetRunspace();
            if (myRunSpace == null)
                return ActivityExecutionStatus.Closed;

            // The runspace is opened before PreProcessRunspace, so the hook works with an open
            // session. The hook takes the runspace by ref and may replace it, and the pipeline is
            // then created on whatever runspace it leaves.
            try
            {
            myRunSpace.Open();
            PreProcessRunspace(ref myRunSpace);
            Pipeline thePipeline = myRunSpace.CreatePipeline();
            Collection<PSObject> result = null;
            using (Pipeline myPipeline = thePipeline)
            {
                Command cmdletCommand = new Command(GetCmdletName());
                this.AddParameters(cmdletCommand);
                myPipeline.Commands.Add(cmdletCommand);

                // Input is piped in only when its runtime type lacks NotPipelineInputAttribute.
                // With the enumerate flag set, a collection is written item by item, so a list of
                // three objects reaches the command as three pipeline inputs rather than one.
                if (Input != null)
                {
                    NotPipelineInputAttribute[] attrs = (NotPipelineInputAttribute[])this.Input.GetType().GetCustomAttributes(typeof(NotPipelineInputAttribute), true);
                    if (attrs == null || attrs.Length == 0)
                        myPipeline.Input.Write(this.Input, true);    // Feed in data to the runspace
                }
                
                //Execute before logging since thePipeline.Output won't have results until AFTER invoke has happened
                try
                {
                    result = myPipeline.Invoke();
                    // Each output property is assigned only when the concrete activity's property
                    // of that name is writable. A derived activity can therefore drop an output by
                    // redeclaring it read-only. The lookup uses the names in EnglishOnly, which
                    // must equal the property names.
                    if (executionContext.Activity.GetType().GetProperty(EnglishOnly.Property_Output).CanWrite)
                        this.Output = this.ToObject(result);

                    if (executionContext.Activity.GetType().GetProperty(EnglishOnly.Property_OutputList).CanWrite)
                    {
                        // OutputList gets a new list copied from the result, while
                        // OutputCollection below receives the result instance itself.
                        OutputList = new List<PSObject>();
                        this.OutputList.AddRange(result);
                    }

                    if (executionContext.Activity.GetType().GetProperty(EnglishOnly.Property_OutputCollection).CanWrite)
                        this.OutputCollection = result;
                }
                catch (Exception)
                {
                    throw;
                }

                //looking for any errors which were not Terminating Errors (those kind get thrown)
                Collection<object> errList = myPipeline.Error.ReadToEnd();
                // Invoke throws only for terminating errors, and non-terminating ones stay in the
                // error stream. The stream is drained after Invoke, and the first error carrying
                // an exception fails the whole step even though the output properties have already
                // been set.
                if (errList != null && errList.Count > 0)
                    throw GetExceptionFromErrorList(errList);
            }

            // This is reached only when Invoke and the error check did not throw. The pipeline is
            // already disposed, but the runspace is still open, so the hook can still read session
            // state.
            PostProcessRunspace(ref myRunSpace);
            thePipeline = null;
            myRunSpace.Close();
            myRunSpace = null;
            return ActivityExecutionStatus.Closed;
            }
            finally
            {
                if (myRunSpace != null)
                    myRunSpace.Dispose();
            }
        }

        public static Exception GetExceptionFromErrorList(Collection<object> l)
        {
            Exception e = null;
            if (l != null)
            {
                //if one of the errors returned in the list is an exception, then just return it and ignore the rest
                foreach (PSObject obj in l)
                {
                    // Every entry is taken to be a PSObject wrapping an ErrorRecord, and any other
                    // element makes a cast throw. Only the first record with an exception is used
                    // and the rest are dropped.
                    ErrorRecord err = (ErrorRecord)obj.BaseObject;
                    if (err.Exception != null)
                    {
                        // The id, the details and the inner message are joined without separators,
                        // e.g. "MyId" + "" + "Access denied" gives "MyIdAccess denied". The
                        // original exception is kept as the inner exception.
                        e = new Exception(err.FullyQualifiedErrorId + err.ErrorDetails + err.Exception.Message, err.Exception);
                        break;
                    }
                }
            }
            // This is null when the list is null, empty, or has no record with an exception.
            return e;
        }
        #endregion
    }
}
