using System;
using System.IO;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Reflection;

using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Designers;

namespace Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2
{
    /// <summary>
    /// Writes InputValue into the property named by TargetProperty, on the activity a binding
    /// string points at, or else on the workflow root. At design time, editing either property can
    /// generate a new workflow-level property of an inferred type.
    /// </summary>
    [ToolboxBitmap(typeof(SetProperty), "Resources.SetProperty16.png")]
    [ActivityTreePath("Workflow Control")]
    [BaseActivityDesigner(ImageResourceName = "Resources.SetProperty32.png", AssemblyType = typeof(SetProperty))]
    [ActivityValidator(typeof(SetPropertyValidator))]
    [Description("This activity creates or updates the value of an activity property.")]
    [DisplayName("Set Property")]
    [Designer(typeof(Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2.Designers.SetPropertyDesigner))]   
    public class SetProperty : ActivityBase
    {

        public SetProperty()
        {
            InitializeComponent();
        }

#region Public Properties

        public static DependencyProperty InputValueProperty = DependencyProperty.Register("InputValue", typeof(string), typeof(SetProperty));

        [Description("Specifies the input property whose value or property value will set on the global property.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        [Category("Parameters")]     
        [DisplayName("Input Value")]
        public string InputValue
        {
            get
            {
            	return (string)GetValue(InputValueProperty);
            }

            set
            {
      	        SetValue(InputValueProperty, value);
                // Member creation runs only once the activity sits inside a composite; a detached
                // instance just stores the value.
                if(Parent != null)
                {
                    CreateProperty();
                }
            }
        }

        public static DependencyProperty TargetPropertyProperty = DependencyProperty.Register("TargetProperty", typeof(object), typeof(SetProperty));

        [DisplayName("Target Property")]
        [Description("Specifies the name of the target property or a binding string to the existing property.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        [Category("Parameters")]
        [TextEditorOptions(SingleLineMode=true)]
        public Object TargetProperty
        {
            get
            {
            	return GetValue(TargetPropertyProperty);
            }
            set
            {
                SetValue(TargetPropertyProperty, value);
                if (Parent != null)
                {
                    // Same rule as InputValue: nothing is created until the activity has a parent.
                    CreateProperty();
                }
            }
        }

#endregion Public Properties


#region Public Methods and Events

        /// <summary>
        /// Resolves target and value, then sets the property. Returns Closed at once, or throws if
        /// neither attempt succeeded.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            if (executionContext == null)
            {
                throw new ArgumentNullException("The activity execution context cannot be null.");
            }

            string targetProperty = TargetProperty != null ? TargetProperty.ToString() : null;
            if (targetProperty != null && targetProperty.Trim().Length > 0)
            {
                targetProperty = targetProperty.Trim();
            }
            // A bound Target Property may be blank as text; only an unbound one must hold a name.
            if (!IsBindingSet(TargetPropertyProperty))
            {
                if (targetProperty == null || targetProperty.Length == 0)
                {
                    throw new ArgumentNullException("The mandatory \"Target Property\" property was not provided.");
                }
            }


            string inputValue = InputValue;
            if (inputValue != null && inputValue.Trim().Length > 0)
            {
                inputValue = inputValue.Trim();
            }
            if (!IsBindingSet(InputValueProperty))
            {
                if (inputValue == null || inputValue.Length == 0)
                {
                    throw new ArgumentNullException("The mandatory \"Input Value\" property was not provided.");
                }
            }

            // A binding wins over any literal text. Its name and path are re-encoded with
            // Embedded_Binding_Format so GetBindingStringTarget reads it like a typed binding
            // string.
            if (IsBindingSet(TargetPropertyProperty))
            {
                ActivityBind propTargetBind = this.GetBinding(TargetPropertyProperty);
                targetProperty = string.Format(EnglishOnly.Embedded_Binding_Format, propTargetBind.Name, propTargetBind.Path);
            }

            if (IsBindingSet(InputValueProperty))
            {
                ActivityBind propInputValueBind = this.GetBinding(InputValueProperty);
                inputValue = string.Format(EnglishOnly.Embedded_Binding_Format, propInputValueBind.Name, propInputValueBind.Path);
            }

            Activity targetActivity = null;
            string targetProperty2 = null;
            GetBindingStringTarget(targetProperty, executionContext.Activity, out targetActivity, out targetProperty2);
            // When the binding string names no activity, the property is looked up on the workflow
            // root.
            if (targetActivity == null)
            {
                targetActivity = GetWorkflowActivity(executionContext.Activity);
            }
            object inputValueObj = ExpandStringToObject(inputValue, executionContext.Activity);

            // Possibly provided a value or an embedded type, try either.
            bool gpAdded = true;
            Exception ex;
            // The expanded object is tried first. If expansion gave null, or setting the object
            // failed, the raw string is tried, so text can still reach a string property.
            if (inputValueObj == null)
            {
                gpAdded = AddOrUpdateGlobalProperty(executionContext.Activity, inputValue, targetActivity, targetProperty2, out ex);
            }
            else
            {
                if (!AddOrUpdateGlobalProperty(executionContext.Activity, inputValueObj, targetActivity, targetProperty2, out ex))
                {
                    gpAdded = AddOrUpdateGlobalProperty(executionContext.Activity, inputValue, targetActivity, targetProperty2, out ex);
                }
            }

            if (!gpAdded)
            {
                // Only the outer message and the inner exception text are kept in the thrown
                // message.
                String exceptionMsg = "An error has occurred.";
                if (ex != null && ex.Message != null)
                {
                    exceptionMsg += " The error is \"" + ex.Message.ToString() + "\"";
                    if (ex.InnerException != null && ex.InnerException.ToString().Length > 0)
                    {
                        exceptionMsg += "\nAdditional error info: \"" + ex.InnerException.ToString() + "\"";
                    }
                }

                throw new Exception(exceptionMsg);
            }

            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// Add or update a new property on the target actvitity
        /// </summary>
        /// <param name="caller">The calling activity</param>
        /// <param name="propValue">The value of the property</param>
        /// <param name="targetActivity">The object where we want to set the property</param>
        /// <param name="targetProperty">The name of the property</param>
        /// <param name="exception">The error that occurred, if any</param>
        /// <returns>True if the property was set</returns>
        private bool AddOrUpdateGlobalProperty( Activity caller, object propValue, Activity targetActivity, string targetProperty, out Exception exception)
        {
            exception = null;
            // Failures are reported through the out parameter, not thrown.
            if (caller == null || propValue == null || targetProperty == null || targetProperty.Length == 0)
            {
                // create an exception to go with the exception notifier.
                exception = new ArgumentException();
                return false;
            }

            try
            {
                if (targetActivity == null)
                {
                    targetActivity = GetWorkflowActivity(caller);
                }

                // Need to extract DP variables.
                String shortTargetProp = targetProperty;
                // Only the part before the first dot is looked up and set, e.g. "Order.Total" sets
                // the whole "Order" property.
                int index = shortTargetProp.IndexOf('.');
                if (index != -1)
                {
                    shortTargetProp = shortTargetProp.Substring(0, index);
                }

                //Validate if the object is already a property on the activity
                PropertyInfo pi = GetActivityProperty(targetActivity, shortTargetProp);

                if (pi == null)
                {
                    // create an exception to go with the exception notifier.
                    exception = new ArgumentException(String.Format("Property {0} not found on activity {1}.", shortTargetProp, targetActivity.Name));
                    return false;
                }

                #region Convert Types to String, Bool, or Int

                // Convert The Types back from a string to those vallues if possible.
                if(pi.PropertyType == typeof(System.String) || pi.PropertyType == typeof(String))
                {
                    propValue = propValue.ToString();
                }
                else if(pi.PropertyType == typeof(System.Boolean) || pi.PropertyType == typeof(Boolean) )
                {
                    bool boolVal;
                    if( (propValue is string || propValue is String) && Boolean.TryParse( propValue as string, out boolVal ) )
                    {
                        propValue = boolVal;
                    }
                    // Support casing for this as well
                    else if( propValue is string || propValue is String )
                    {
                        if(String.Compare( propValue as string, EnglishOnly.True_Value, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            boolVal = true;
                            propValue = boolVal;
                        }
                        else if (String.Compare(propValue as string, EnglishOnly.False_Value, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            boolVal = false;
                            propValue = boolVal ;
                        }
                    }
                }
                else if(pi.PropertyType == typeof(System.Int32) )
                {
                    int intVal;
                    if((propValue is string || propValue is String) && int.TryParse( propValue as string, out intVal) )
                    {
                        propValue = intVal;
                    }
                }
                else if (pi.PropertyType == typeof(Int32))
                {
                    int intVal;
                    if ((propValue is string || propValue is String) && int.TryParse(propValue as string, out intVal))
                    {
                        propValue = intVal;
                    }
                }
                else if (pi.PropertyType == typeof(Decimal) || pi.PropertyType == typeof(Decimal) )
                {
                    decimal decVal;
                    if ((propValue is string || propValue is String) && decimal.TryParse(propValue as string, out decVal))
                    {
                        propValue = decVal;
                    }
                }

                // Leaving propValue as an object if it can't be converted to something.
                #endregion Convert Types to String, Bool, or Int

                pi.SetValue(targetActivity, propValue, null);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including a type mismatch from SetValue, becomes false so Execute
                // can retry with the raw string.
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// Creates a property that can then be consumed by other activities
        /// </summary>
        private void CreateProperty()
        {
            // variables
            Activity targetActivity = null;
            String targetProperty2 = null;
            Activity inputActivity = null;
            string inputValue2 = null;

            // Runs on edits of InputValue or TargetProperty and on binding changes. Every rejected
            // name clears TargetProperty, and any exception inside the main block is dropped.
            string targetProp = null;
            if(TargetProperty != null)
            {
                targetProp = TargetProperty.ToString();
            }

            string inputValue = InputValue;
            if(targetProp == null || targetProp.Trim().Length == 0)
            {
                return;
            }

            // Nothing is created until the input has a binding or non-blank text, since the new
            // property's type is inferred from it.
            if ((this.IsBindingSet(SetProperty.InputValueProperty) || (inputValue != null && inputValue.Trim().Length > 0) ) )
            {
                try 
                {
                    this.GetBindingStringTarget(targetProp, this, out targetActivity, out targetProperty2);
                    // A target string that yields no property name is left unchanged.
                    if (targetProperty2 == null || targetProperty2.Length == 0)
                    {
                        return;
                    }
                
                    // If we don't have a target activity, then validate the name.
                    if (targetActivity == null)
                    {
                        // Validate the name on the target property.
                        Match m = Regex.Match(targetProperty2.ToString(), @"^[\p{Ll}\p{Lu}\p{Lt}\p{Lo}][\p{Ll}\p{Lu}\p{Lt}\p{Lo}\p{Nd}\p{Pc}\p{Lm}_]*$");
                        // The name must start with a letter and continue with letters, digits,
                        // connector punctuation such as the underscore, or modifier letters. For
                        // example, "Total_2" passes, while "2Total" and "Total-2" fail.
                        if(!m.Success)
                        {
                            // return an error to the user.
                            System.Windows.Forms.MessageBox.Show("Only alpha-numeric and underscore characters are allowed in the name of a target property.", "Invalid Characters", System.Windows.Forms.MessageBoxButtons.OK);
                            // Uses SetValue rather than the setter, so clearing the target does
                            // not re-enter CreateProperty. The cleared value then stops later runs
                            // at the empty-target check.
                            SetValue(TargetPropertyProperty, "");
                            return;
                        }
                        // Validate we don't have a CSharp Key word here
                        Match m2 =  Regex.Match(targetProperty2.ToString(), @"\b(?<KEYWORD>abstract|event|new|struct|as|explicit|null|switch|base|extern|object|this|bool|false|operator|throw|break|finally|out|true|byte|fixed|override|try|case|float|params|typeof|catch|for|private|uint|char|foreach|protected|ulong|checked|goto|public|unchecked|class|if|readonly|unsafe|const|implicit|ref|ushort|continue|in|return|using|decimal|int|sbyte|virtual|default|interface|sealed|volatile|delegate|internal|short|void|do|is|sizeof|while|double|lock|stackalloc|else|long|static|enum|namespace|string)\b");
                        // Since the name has already passed the pattern above, it is a single
                        // word. The \b anchors therefore match only when the whole name is one of
                        // the listed keywords, e.g. "int" but not "intValue".
                        if (m2.Success)
                        {
                            // return an error to the user.
                            System.Windows.Forms.MessageBox.Show("The property name you entered matches a reserved keyword. Please enter a different name.", "Invalid Name", System.Windows.Forms.MessageBoxButtons.OK);
                            SetValue(TargetPropertyProperty, "");
                            return;
                        }
                        // Make sure we add this as a workflow property
                        targetActivity = GetWorkflowActivity(this);
                    }

                    // Get the value of the property input, it should be this activity.
                    if (IsBindingSet(SetProperty.InputValueProperty))
                    {
                        ActivityBind inputValueBind = this.GetBinding(SetProperty.InputValueProperty);
                        inputValue = string.Format(EnglishOnly.Embedded_Binding_Format, inputValueBind.Name, inputValueBind.Path);
                    }

                    // Type inference below depends on whether this finds a source activity.
                    this.GetBindingStringTarget(inputValue, this, out inputActivity, out inputValue2);
                    Activity workflowActivity = GetWorkflowActivity(this);

                    // We don't have a root workflow object and we're not boolean - so default to string
                    Type inputType = typeof(string);

                    // Inferred type is string when several bindings are joined, and the source
                    // property's own type for a single binding. For literal text it is bool,
                    // double or Int32 only when the text fits, and double or Int32 only when the
                    // existing target property already has that type. Otherwise it stays string.
                    if (inputActivity != null)
                    {
                        // What about another property?
                        if (this.GetBindingStrings(inputValue).Count > 1)
                        {
                            // concat property b/c of relative dependency & multiple properties.
                            inputType = typeof(string);
                        }
                        else
                        {
                            inputType = this.GetActualDataType(inputActivity, inputValue2);
                        }
                    }
                    else //We don't have an embedded property, look at the actual property value.
                    {
                        //know we don't have an embedded activity property from check above.
                        //we will set value to the same datatype as said valuetype.

                        int intVal;
                        double doubleVal;
                        //If text compares to booleans, let's cast it as a booleans
                        if (string.Compare(inputValue2, EnglishOnly.True_Value, StringComparison.OrdinalIgnoreCase) == 0 ||
                            string.Compare(inputValue2, EnglishOnly.False_Value, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            inputType = typeof(bool);
                        }
                        else if ((this.GetActualDataType(targetActivity, targetProperty2) == typeof(Boolean)) && (string.Compare(inputValue2, EnglishOnly.TRUE, StringComparison.OrdinalIgnoreCase) == 0 ||
                                     string.Compare(inputValue2, EnglishOnly.FALSE, StringComparison.OrdinalIgnoreCase) == 0))
                        {
                            // TRUE and FALSE count as booleans only when the target property is
                            // already Boolean, unlike True_Value and False_Value above.
                            inputType = typeof(bool);
                        }
                        else if (this.GetActualDataType(targetActivity, targetProperty2) == typeof(double) && double.TryParse(inputValue2, out doubleVal))
                        {
                            inputType = typeof(double);
                        }
                        else if (this.GetActualDataType(targetActivity, targetProperty2) == typeof(Int32) && Int32.TryParse(inputValue2, out intVal))
                        {
                            inputType = typeof(Int32);
                        }
                    }

                    // Need to check against existing type - and add a value. Verify we don't already have a property and collide against it.
                    bool createProperty = true;
                    // An existing property of the inferred type is reused. One of another type on
                    // a non-workflow activity triggers a prompt to add a workflow property
                    // instead, and a clash on the workflow gets a numbered name.
                    PropertyInfo pi = GetActivityProperty(targetActivity, targetProperty2);

                    // Does the property exist?
                    if (pi != null)
                    {
                        Type actualPropType = this.GetActualDataType(targetActivity, targetProperty2);

                        // Only create a new property if we already have one if the type does not match 
                        if (actualPropType == inputType)
                        {
                            createProperty = false; // we already have this type of property
                        }
                        else
                        {
                            // If the target is an activity other than the workflow, confirm the property should be added to the workflow instead.
                            if (targetActivity != workflowActivity && MessageBox.Show("The target property does not exist on the targeted activity.  A new property cannot be added to an activity.  Instead, would you like to add this new property as a global property on the workflow?", "Create Global Property?", MessageBoxButtons.YesNo) == DialogResult.No)
                            {
                                SetValue(TargetPropertyProperty, "");
                                return;
                            }

                            // Target activity is always a workflow property.
                            targetActivity = GetWorkflowActivity(this);

                            // Get the property info again - making sure there isn't a different value type w/the same value that we need to validate this against
                            pi = GetActivityProperty(targetActivity, targetProperty2);

                            if (pi != null)
                            {
                                Type actualPropType2 = this.GetActualDataType(targetActivity, targetProperty2);

                                // Only create a new property if we already have one if the type does not match 
                                if (actualPropType2 == inputType)
                                {
                                    createProperty = false; // we already have this type of property
                                }
                                else
                                {
                                    // Appends the smallest number from 1 upward that is not yet a
                                    // property. For example, with "Total" and "Total1" both taken,
                                    // the new name becomes "Total2".
                                    String tmpProp = targetProperty2;
                                    bool createdNewProperty = false;
                                    // While we haven't created the property
                                    int i = 1;
                                    while (!createdNewProperty)
                                    {
                                        // Check if the property of Name + i exists
                                        PropertyInfo tpi = GetActivityProperty(targetActivity, targetProperty2 + i.ToString());
                                        // If it doesn't append the I onto the string and exit
                                        if (tpi == null)
                                        {
                                            tmpProp += i.ToString();
                                            createdNewProperty = true;
                                        }
                                        // If it does, increase the value of i by 1
                                        i++;
                                    }
                                    // Finally, update the target property
                                    targetProperty2 = tmpProp;
                                }
                            }
                        }
                    }
                    else
                    {
                        // If the target is an activity other than the workflow, confirm the property should be added to the workflow instead.
                        if (targetActivity != workflowActivity && MessageBox.Show("The target property does not exist on the targeted activity.  A new property cannot be added to an activity.  Instead, would you like to add this new property as a global property on the workflow?", "Create Global Property?", MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            SetValue(TargetPropertyProperty, "");
                            return;
                        }
                    }

                    // The final name, possibly numbered, is written back through SetValue so the
                    // setter does not run again. The member is always generated on the designer
                    // host's root component class, whatever targetActivity ended up as. Without
                    // the member creation service or the designer host, nothing is generated, but
                    // the name is still written back.
                    if (createProperty == true)
                    {
                        // Because the property is upretokenized we need to get the current parent workflow activity
                        Activity parent = GetWorkflowActivity(this);
                        // Set the Property On the Current Activity
                        this.SetValue(SetProperty.TargetPropertyProperty, targetProperty2);
                        // Set the Property Globally
                        if (parent != null && parent.Site != null)
                        {
                            // Get service for generating code
                            IMemberCreationService service = parent.Site.GetService(typeof(IMemberCreationService)) as IMemberCreationService;
                            // Get Designer Host
                            IDesignerHost host = parent.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
                            // Check if both exist, continue
                            if (service != null && host != null)
                            {
                                // Create the property using the service
                                service.CreateProperty(host.RootComponentClassName, targetProperty2, inputType, null, true, false, false, null, false);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Discard Exceptions at this stage
                }
            }
        }

        /// <summary>
        /// Called by SetPropertyDesigner for component changes. Only an InputValue change with a
        /// binding set re-runs CreateProperty.
        /// </summary>
        public void BindingHasChanged(ComponentChangedEventArgs e)
        {
            if (e.Member.Name == "InputValue" && IsBindingSet(InputValueProperty))
            {
                CreateProperty();
            }
        }
#endregion Public Methods and Events

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "setProperty";
        }
    }
}
