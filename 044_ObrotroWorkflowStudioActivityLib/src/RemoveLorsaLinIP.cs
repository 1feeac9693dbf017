using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Text.RegularExpressions;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    /// <summary>
    /// Remove a specified IP address from a LorsaLin device. 
    /// </summary>
    [CTXPSCmdletInfo("Remove-LorsaLin.IP",
        "LorsaLinPSSnapIn")]
    [LocDescription("ActivityDesc_RemoveLorsaLinIP", typeof(RemoveLorsaLinIP))]
    [LocDisplayName("ActivityName_RemoveLorsaLinIP", typeof(RemoveLorsaLinIP))]
    [ActivityValidator(typeof(RemoveLorsaLinIPValidator))]
    [Designer(typeof(BaseActivityDesigner))]
    [ToolboxBitmap(typeof(RemoveLorsaLinIP), "Resources.000_RemoveLorsaLinIP_h32bit_16.png")]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_RemoveLorsaLinIP_h32bit_32.png", AssemblyType = typeof(RemoveLorsaLinIP))]
    [ActivityReferenceAssemblies(new string[] { "Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706" })]
    [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_NS", typeof(RemoveLorsaLinIP))]
    public class RemoveLorsaLinIP : LorsaLinActivityBase
    {
        #region DesignerProperties
        // IPAddress is typed object, with string as its only bind type, so it holds either literal
        // text or a bound string.
        public static DependencyProperty IPAddressProperty = DependencyProperty.Register("IPAddress", typeof(object), typeof(RemoveLorsaLinIP));

        /// <summary>
        /// The IP address to remove from the LorsaLin device.
        /// </summary>    
        [LocCategory("Parameters", typeof(RemoveLorsaLinIP))]
        [LocDisplayName("PropName_RemoveLorsaLinIP_IPAddress", typeof(RemoveLorsaLinIP))]
        [LocDescription("PropDesc_RemoveLorsaLinIP_IPAddress", typeof(RemoveLorsaLinIP))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("IPAddress", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [BindTypes(new Type[] { typeof(string) })]
        public object IPAddress
        {
            get
            {
                return base.GetValue(RemoveLorsaLinIP.IPAddressProperty);
            }
            set
            {
                base.SetValue(RemoveLorsaLinIP.IPAddressProperty, value);
            }
        }

        /// <summary>
        /// Returns the IP Address(es) that were removed from the LorsaLin.
        /// </summary>
        [LocCategory("Read_Only_Output", typeof(RemoveLorsaLinIP))]
        [LocDisplayName("PropName_Output", typeof(RemoveLorsaLinIP))]
        [LocDescription("PropDesc_RemoveLorsaLinIP_Output", typeof(RemoveLorsaLinIP))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [ReadOnly(true)]
        [Output]
        [ShowInWFSEditors]
        [BindTypes(new Type[] { typeof(string) })]
        public override object Output
        {
            get
            {
                // Output is overridden only to attach the output, read-only and bind-type
                // attributes. The value itself stays in the base class.
                return base.Output;
            }
            set
            {
                base.Output = value;
            }
        }
        #endregion

        public RemoveLorsaLinIP()
        {
            InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "removeLorsaLinIP";
        }
    }

    #region Validator

    /// <summary>
    /// The validator class for RemoveLorsaLinIP activity
    /// </summary>
    /// <remarks>
    /// This validator validates that:
    /// * the IP address binding is valid
    /// * the IP address, if set, is not empty and is a valid IPv4 address
    /// * the connection to the device is configured correctly
    /// * the StopOnError configuration is valid
    /// </remarks>
    public class RemoveLorsaLinIPValidator : ActivityValidator
    {
        #region ActivityValidator implementation

        /// <summary>
        /// This function validates that the activity has been propertly configured; required properties are provided and valid values are used.
        /// </summary>
        /// <param name="manager">validation manager</param>
        /// <param name="obj">activity to be verified</param>
        /// <returns></returns>
        public override System.Workflow.ComponentModel.Compiler.ValidationErrorCollection Validate(System.Workflow.ComponentModel.Compiler.ValidationManager manager, object obj)
        {
            // The collection is created before the cast, so a null or foreign object still yields
            // an empty collection rather than null.
            ValidationErrorCollection errors = new ValidationErrorCollection();

            // Cast the object into the correct type so that we can extract the parameter values
            RemoveLorsaLinIP rslTypedObj = obj as RemoveLorsaLinIP;
            // An activity outside a parent, or an object of another type, gets no checks.
            if ((rslTypedObj != null) && (rslTypedObj.Parent != null))
            {
                // The return value is ignored here. Any binding errors come back only through the
                // errors collection.
                LocalUtilities.ValidateObjectBindings(rslTypedObj, RemoveLorsaLinIP.IPAddressProperty, rslTypedObj.IPAddress, ref errors);
                // End of IP property validation

                //Validate Connection Business rules
                if (!GlobalUtilities.DependentActivityValidates(rslTypedObj, "ConnectToDevice", typeof(LorsaLinActivityBase)))
                {
                    // If no ConnectToDevice activity is available, the count check below is
                    // skipped.
                    errors.Add(new ValidationError(String.Format(Properties.Resources.ERR_NoConnectToDeviceActivity), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                else if (!GlobalUtilities.BindingValidates(rslTypedObj, LorsaLinActivityBase.LorsaLinConnectionProperty) &&
                    (!GlobalUtilities.OnlyOneDependentActivityValidates(rslTypedObj, "ConnectToDevice", typeof(LorsaLinActivityBase))))
                {
                    // This is a warning (third argument true). It is raised only when the
                    // connection is not validly bound and more than one connection activity
                    // exists.
                    errors.Add(new ValidationError(String.Format(Properties.Resources.ERR_MultipleConnectToDeviceActivity, GlobalUtilities.GetPropertyDisplayName(rslTypedObj, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, true, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }
                // End of Connection Business rules

                //Ensure that the connection property is bound correctly if it is bound
                if (!GlobalUtilities.OptionalBindingValidates(rslTypedObj, LorsaLinActivityBase.LorsaLinConnectionProperty))
                {
                    // This is independent of the block above, so both a count message and a
                    // binding message can appear.
                    errors.Add(new ValidationError(String.Format(Properties.Resources.ERR_InvalidConnectionBinding, GlobalUtilities.GetPropertyDisplayName(rslTypedObj, LorsaLinActivityBase.LorsaLinConnectionProperty.Name)), 101, false, LorsaLinActivityBase.LorsaLinConnectionProperty.Name));
                }

                // A null IPAddress skips both the empty-value check and the format check below.
                if (rslTypedObj.IPAddress != null)
                {
                    //Ensure that the IPAddress property is not empty and, unless it is a binding, is a valid IP address
                    if (!GlobalUtilities.StringValidates(rslTypedObj, rslTypedObj.IPAddress.ToString(), RemoveLorsaLinIP.IPAddressProperty))
                    {
                        errors.Add(new ValidationError(String.Format(Properties.Resources.ERR_IPAddressEmpty), 101, false, RemoveLorsaLinIP.IPAddressProperty.Name));
                    }
                    else if (!GlobalUtilities.StringContainsBindingString(rslTypedObj.IPAddress.ToString()))
                    {
                        string IPAddr = "^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
                        Regex r = new Regex(IPAddr);
                        // The ToString text is matched untrimmed and the pattern is anchored, so
                        // surrounding spaces make the match fail.
                        bool IPisOK = r.IsMatch(rslTypedObj.IPAddress.ToString());
                        if (!IPisOK)
                        {
                            errors.Add(new ValidationError(String.Format(Properties.Resources.ERR_IPAddressInvalid), 101, false, RemoveLorsaLinIP.IPAddressProperty.Name));
                        }
                    }
                }
                // End IPAddress binding tests

                // Validate the StopOnError property
                LocalUtilities.ValidateStopOnError(rslTypedObj, ref errors);
                // End StopOnError

            }

            return errors;
        }
        #endregion
    }

    #endregion
}
