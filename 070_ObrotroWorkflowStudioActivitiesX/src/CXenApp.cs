#region Using directives

using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Workflow.Runtime;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using System.Workflow.ComponentModel.Design;
using Obrotro.WorkflowStudio.Common;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using System.Management.Automation;

#endregion

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
	// Custom activity that runs the Disable-XAApplication cmdlet.
	[ActivityTreePathAttribute("ActivityTreePath", typeof(DisableXAApplication))]
	[LocDescriptionAttribute("DisableApplication_Description", typeof(DisableXAApplication))]
	[LocDisplayNameAttribute("PropDisplayName_DisableApplication", typeof(DisableXAApplication))]
	[BaseActivityDesigner(AssemblyType = typeof(DisableXAApplication), ImageResourceName = "Resources.000_DisableApplication_h32bit_32.png")]
	[ActivityValidator(typeof(DisableXAApplicationValidator))]
	[ToolboxBitmap(typeof(DisableXAApplication), "Resources.000_DisableApplication_h32bit_16.png")]
	[Designer(typeof(BaseActivityDesigner))]
	[CTXPSCmdletInfoAttribute("Disable-XAApplication", "Obrotro.XenApp.Commands")]
	public class DisableXAApplication : XenAppActivityBase
	{
		 /// <summary>
		 /// Assigns the default activity name "disableApplication" through InitializeComponent.
		 /// </summary>
		 public DisableXAApplication()
		{
			this.InitializeComponent();
		}
		
		// **************************************************************
		// The output of this activity is hidden from the property grid.
		// **************************************************************
        [Browsable(false)]
        public override object Output
        {
            // Both accessors pass straight through to the base. The override exists only to carry
            // Browsable(false), which hides Output from the property grid.
            get
            {
                return base.Output;
            }
            set
            {
                base.Output = value;
            }
        }
		#region Property DependencyProperty as BrowserNameProperty

        /// <summary>
        /// Key for BrowserName
        /// </summary>
		public static DependencyProperty BrowserNameProperty = DependencyProperty.Register("BrowserName", typeof(string), typeof(DisableXAApplication));

        /// <summary>
        /// The BrowserName parameter for Disable-XAApplication.
        /// </summary>
        [LocDisplayNameAttribute("PropDisplayName_BrowserName", typeof(DisableXAApplication))]
        [LocDescriptionAttribute("PropDescription_BrowserName", typeof(DisableXAApplication))]
        [LocCategoryAttribute("PropParameters", typeof(DisableXAApplication))]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
		[CTXPSParameterInfo("BrowserName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public string BrowserName
        {
            // BrowserName is hidden from the grid, but DesignerSerializationVisibility.Visible
            // still writes it to the workflow markup. A value set elsewhere is therefore kept.
            get
            {
                return ((string)(base.GetValue(DisableXAApplication.BrowserNameProperty)));
            }
            set
            {
                base.SetValue(DisableXAApplication.BrowserNameProperty, value);
            }
        }
		#endregion
		
		
		#region Property DependencyProperty as PassThruProperty

        /// <summary>
        /// Key for PassThru
        /// </summary>
		public static DependencyProperty PassThruProperty = DependencyProperty.Register("PassThru", typeof(string), typeof(DisableXAApplication));
		        
		/// <summary>
		/// The PassThru (Switch) parameter for Disable-XAApplication.
		/// </summary>
		[DisplayName("PassThru")]
        [Description("Passes the objects processed by this cmdlet through the pipeline.")]
        [Category("Parameters")]
        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [CTXPSParameterInfo("PassThru", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
		public string PassThru
		{
			get
			{
				// DropDownList.listEntries is static and shared by every property that uses that
				// editor. Reading this value resets it to the boolean choices so the drop-down
				// shows them. The editor gets a copy, so it never holds GlobalUtilities.BoolValues
				// itself.
				string [] boolValues = new string[GlobalUtilities.BoolValues.GetLength(0)]; 
                GlobalUtilities.BoolValues.CopyTo(boolValues, 0); 
                DropDownList.listEntries = boolValues; 
				
				return ((string)(base.GetValue(DisableXAApplication.PassThruProperty)));
			}
			set
			{
				// A null value is ignored, and the property keeps whatever it held before.
				if (value != null)
				{
                    DependencyProperty tmpdp = DisableXAApplication.PassThruProperty;
                    string dependencyName = null;
                    string dependencyFriendlyName = null;
                    // dependencyFriendlyName starts as null and is only set through this call. The
                    // error message below uses it.
                    object dependencyValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(tmpdp), this, tmpdp, out dependencyName, out dependencyFriendlyName);
					
					// The raw string is what gets tested, but the helper's result is what gets
					// stored. A rejected value is reported only through a modal message box, not
					// an exception. The caller gets no error back, and the property keeps its
					// previous value.
					if (GlobalUtilities.IsValidBooleanValue(value))
					{
						// it's a valid boolean value, set the value
                        base.SetValue(PassThruProperty, dependencyValue);
					}
					else
					{
						// it's not a valid boolean value, inform the user
						MessageBox.Show(string.Format("The \"" + dependencyFriendlyName + "\" property value of '{0}' is not a boolean value. Please provide a boolean value.", value), "Invalid Property Value", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		#endregion

		#region Property DependencyProperty as WhatIfProperty

        /// <summary>
        /// Key for WhatIf
        /// </summary>
		public	static DependencyProperty WhatIfProperty = DependencyProperty.Register("WhatIf", typeof(string), typeof(DisableXAApplication));

		/// <summary>
		/// The WhatIf (Switch) parameter for Disable-XAApplication.
		/// </summary>
		[DisplayName("WhatIf")]
        [Description("Describes what would happen if you executed the command without actually executing the command.")]
        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [CTXPSParameterInfo("WhatIf", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [Category("Parameters")]
		public string WhatIf
		{
			// Same pattern as PassThru. The shared drop-down list is reset to the boolean choices
			// on every read.
			get
			{
				string [] boolValues = new string[GlobalUtilities.BoolValues.GetLength(0)]; 
                GlobalUtilities.BoolValues.CopyTo(boolValues, 0); 
                DropDownList.listEntries = boolValues; 
				
				return ((string)(base.GetValue(DisableXAApplication.WhatIfProperty)));
			}
			set
			{
				// A null value is ignored, and the previous WhatIf value stays.
				if (value != null)
				{
                    DependencyProperty tmpdp = DisableXAApplication.WhatIfProperty;
                    string dependencyName = null;
                    string dependencyFriendlyName = null;
                    object dependencyValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(tmpdp), this, tmpdp, out dependencyName, out dependencyFriendlyName);
					
					// As with PassThru, an invalid value leaves the stored value unchanged and
					// only shows a message box.
					if (GlobalUtilities.IsValidBooleanValue(value))
					{
						// it's a valid boolean value, set the value
                        base.SetValue(WhatIfProperty, dependencyValue);
					}
					else
					{
						// it's not a valid boolean value, inform the user
						MessageBox.Show(string.Format("The \"" + dependencyFriendlyName + "\" property value of '{0}' is not a boolean value. Please provide a boolean value.", value), "Invalid Property Value", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		#endregion
		
		#region Property DependencyProperty as ApplicationsProperty

        /// <summary>
        /// Key for Applications
        /// </summary>
		public static DependencyProperty ApplicationsProperty = DependencyProperty.Register("Applications", typeof(object), typeof(DisableXAApplication));

        /// <summary>
        /// The InputObject (Object[]) parameter for Disable-XAApplication.
        /// </summary>
        [LocDescriptionAttribute("PropDescription_Applications", typeof(DisableXAApplication))]
        [LocCategoryAttribute("PropParameters", typeof(DisableXAApplication))]
		[Browsable(true)]    
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDisplayNameAttribute("PropDisplayName_Applications", typeof(DisableXAApplication))]
		[CTXPSParameterInfo("InputObject", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.PSObjectArray)]
        [BindTypesAttribute(new Type[] { typeof(Obrotro.XenApp.Commands.XAApplication[])})]
        public object Applications
        {
            // The value is typed as object so a binding can supply it. BindTypesAttribute offers
            // XAApplication[] as the bindable type, and the Pipeline parameter info maps it to the
            // cmdlet's InputObject.
            get
            {
            	return base.GetValue(DisableXAApplication.ApplicationsProperty);
            }
            set
            {
                base.SetValue(DisableXAApplication.ApplicationsProperty, value);
            }
        }		
		
		#endregion
		
		// **************************************************************
		// This method required to be initialized by the build engine.
		// **************************************************************
		[System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeComponent()
        {
            this.Name = "disableApplication";
        }
	}  /* --- EOF Class: DisableXAApplication --- */
	/// <summary>
    /// Provides design-time validation of the properties on a DisableXAApplication activity instance.
    /// </summary>
    /// <remarks>
	/// <para>This class provides validation of the custom activity. Any design-time validation of the activity is done in this component.</para>
	/// </remarks>
	public class DisableXAApplicationValidator : ActivityValidator
	{
		// This is an override method that will provide validation for the activity.
		// The obj parameter is the instance of this activity, this should always
		// be casted into the activity type first before use.
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			// If obj is null or is another type, act is null and an empty collection comes back,
			// meaning no errors.
			DisableXAApplication act = obj as DisableXAApplication;
			ValidationErrorCollection errs = new ValidationErrorCollection();

			if (act != null)
			{
				// An activity with no parent produces no errors at all. Inside a workflow, the
				// Applications rule is met only by a binding, so a literal value still raises the
				// missing-property error.
				if (act.Parent != null)
				{
					// The Applications property must be bound.
					if (!act.IsBindingSet(DisableXAApplication.ApplicationsProperty))
					{ errs.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.VALERR_PropertyMissing, Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.PropDisplayName_Applications), 101, false, AddXAApplicationServer.ApplicationsProperty.Name));}
                    
                    // Validate that if the Stop On Error property is set, that the handler activity "exists and is not null"
					if (act.StopOnError != true)
					{
						// first check to see if the fault handler is inside or outside of the for each container
						bool faultHandlerIsSet = false;
						// If Activities is null, neither fault-handler error is added, even with
						// StopOnError off.
						if (act.Activities != null)
						{
							// The loop stops at the first FaultHandlersActivity. The type must
							// match exactly, so a subclass does not count.
							for (int i = 0; i < act.Activities.Count && !faultHandlerIsSet; i++)
							{
								if (act.Activities[i].GetType() == typeof(FaultHandlersActivity))
								{
									faultHandlerIsSet = true;
									CompositeActivity act2 = (CompositeActivity)act.Activities[i];
									// A handler container that is present but empty gets the same
									// error as one that was removed.
									if (act2.Activities == null || act2.Activities.Count == 0)
									{
										errs.Add(new ValidationError(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.ERR_HandlerActivityDeleted, 101, false, "StopOnError"));
									}
								}
							}

							// A missing handler and an empty handler give the same message, code
							// 101, attached to StopOnError. This mirrors
							// LocalUtilities.ValidateStopOnError but uses the resource text.
							if (!faultHandlerIsSet)
							{
								errs.Add(new ValidationError(Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.ERR_HandlerActivityDeleted, 101, false, "StopOnError"));
							}
						}
					}
				}
			}
			return errs;
			
		}  /* --- EOF Method: Validate --- */
	}  /* --- EOF Class: DisableXAApplicationValidator --- */
}  /* --- EOF Namespace: Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary --- */
