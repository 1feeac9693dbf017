/*
 * A workflow activity tied by its attributes to the PowerShell Select-Object cmdlet, whose
 * string-backed dependency properties carry the cmdlet's parameters (each marked with
 * CTXPSParameterInfo and a parameter kind such as StringList, Int or Switch). In the designer, the
 * getters of IncludeProperty, ExcludeProperty, ExpandProperty and Unique fill static list fields
 * on the editor types, so reading a property also sets what its drop-down offers. Setting
 * IncludeProperty narrows the private includeProps list from the property names of the Input
 * binding, and that narrowed list then becomes the choices for ExcludeProperty and ExpandProperty.
 * SelectObjectValidator checks the bindings, integer and boolean values, and the StopOnError
 * fault-handler rule, while ExtraParameterValidation rejects an empty Input.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation.Runspaces;
using System.Workflow.ComponentModel;
using System.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Drawing;
using System.Globalization;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.PowerShell;
using System.Management.Automation;
using V2PSProps = Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties;
using V2 = Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2;
using System.Workflow.ComponentModel.Compiler;
using System.ComponentModel.Design;
using System.Management.Automation.Remoting;

namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    /// <summary>
    /// These attributes supply the toolbox and designer images, register SelectObjectValidator as
    /// the validator, and name Select-Object as the cmdlet that the CTXPSParameterInfo attributes
    /// on the properties below refer to.
    /// </summary>
    [ToolboxBitmap(typeof(SelectObject), "Resources.000_SelectObject_h32bit_16.png")]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_SelectObject_h32bit_32.png", AssemblyType = typeof(SelectObject))]
    [ActivityValidator(typeof(SelectObjectValidator))]
    [LocDisplayName("ActivityName_SelectObject", typeof(SelectObject))]
    [LocDescription("ActivityDesc_SelectObject", typeof(SelectObject))]
    [Designer(typeof(BaseActivityDesigner))]
    [CTXPSCmdletInfo("Select-Object")]
    [ActivityTreePath("ActivityTreePath_WindowsPowershell", typeof(SelectObject))]

    public class SelectObject : PSActivityBase
    {
        #region Custom code and variables
        /// <summary>
        /// When true, the IncludeProperty, ExcludeProperty and ExpandProperty getters skip
        /// refreshing the editor lists and only return the stored value.
        /// </summary>
        public bool validating = false;
        /// <summary>
        /// Holds every property name found on the Input binding; the IncludeProperty getter refills
        /// it on each read and uses it as that editor's choices.
        /// </summary>
        private List<string> allProps = new List<string>();
        /// <summary>
        /// Holds the IncludeProperty names that match Input's properties; the IncludeProperty
        /// setter refills it, and it supplies the choices for ExcludeProperty and ExpandProperty.
        /// It starts empty, and a blank IncludeProperty leaves it as it was.
        /// </summary>
        private List<string> includeProps = new List<string>();
        #endregion


        #region Properties

        #region Property IncludeProperty

        /// <summary>
        /// Backing store for IncludeProperty, kept as one comma-separated string that
        /// GetIncludeProperties splits on commas.
        /// </summary>
        public static DependencyProperty IncludePropertyProperty = DependencyProperty.Register("IncludeProperty", typeof(string), typeof(SelectObject));

        [LocDisplayName("PropName_SelectObject_IncludeProp", typeof(SelectObject))]
        [LocCategory("Parameters", typeof(SelectObject))]
        [LocDescription("PropDesc_SelectObject_IncludeProp", typeof(SelectObject))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Editor(typeof(PropertyColumnEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [CTXPSParameterInfo("property", CTXPSParameterInfoAttribute.GALRETIAAttributeType.StringList)]
        public string IncludeProperty
        {
            get
            {
                // this should only be called when in design mode
                if (!validating && (Parent != null))
                {
                    // Reloads allProps from the Input binding on each read, so the choices follow
                    // whatever Input is currently bound to.
                    PSHelper.GetPropertiesOfList(this, InputProperty, ref allProps);
                    string[] values = new string[allProps.Count];
                    allProps.CopyTo(values, 0);
                    // listEntries is static and shared with ExcludeProperty's editor, so whichever
                    // getter runs last decides what PropertyColumnEditor shows; reading
                    // ExcludeProperty afterwards replaces this list with includeProps.
                    PropertyColumnEditor.listEntries = values;
                }
                return (string)GetValue(IncludePropertyProperty);
            }
            set
            {
                SetValue(IncludePropertyProperty, value);
                
                // The value is stored first, and includeProps is recomputed only when the activity
                // has a parent, because the lookup reads the Input binding through this activity.
                if (Parent != null) { GetIncludeProperties(this, value, ref includeProps); }

            }
        }

        #endregion

        #region Property ExcludeProperty

        public static DependencyProperty ExcludePropertyProperty = DependencyProperty.Register("ExcludeProperty", typeof(string), typeof(SelectObject));

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDisplayName("PropName_SelectObject_ExcludeProp", typeof(SelectObject))]
        [LocCategory("Parameters", typeof(SelectObject))]
        [LocDescription("PropDesc_SelectObject_ExcludeProp", typeof(SelectObject))]
        [Editor(typeof(PropertyColumnEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [CTXPSParameterInfo("excludeProperty", CTXPSParameterInfoAttribute.GALRETIAAttributeType.StringList)]
        public string ExcludeProperty
        {
            get
            {
                if (!validating && (Parent != null) && (includeProps != null))
                {
                    // Offers only the names picked in IncludeProperty rather than every Input
                    // property, so exclusions are chosen from the included set.
                    string[] values = new string[includeProps.Count];
                    includeProps.CopyTo(values, 0);
                    PropertyColumnEditor.listEntries = values;
                }
                return (string)GetValue(ExcludePropertyProperty);
            }
            set
            {
                SetValue(ExcludePropertyProperty, value);
            }
        }

        #endregion

        #region Property ExpandProperty

        public static DependencyProperty ExpandPropertyProperty = DependencyProperty.Register("ExpandProperty", typeof(string), typeof(SelectObject));

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDisplayName("PropName_SelectObject_ExpandProp", typeof(SelectObject))]
        [LocCategory("Parameters", typeof(SelectObject))]
        [LocDescription("PropDesc_SelectObject_ExpandProp", typeof(SelectObject))]
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [CTXPSParameterInfo("expandProperty", CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        public string ExpandProperty
        {
            get
            {
                if (!validating && (Parent != null) && (includeProps != null))
                {
                    string[] values = new string[includeProps.Count];
                    includeProps.CopyTo(values, 0);
                    // Expand takes a single name, so it uses the DropDownList editor; that
                    // editor's static list is shared with Unique's getter, and the last getter to
                    // run wins.
                    DropDownList.listEntries = values;
                }
                return (string)GetValue(ExpandPropertyProperty);
            }
            set
            {
                SetValue(ExpandPropertyProperty, value);
            }
        }

        #endregion

        #region Property First

        /// <summary>
        /// First is stored as a string even though the cmdlet parameter is an Int; the validator
        /// checks it with OptionalInt32Validates.
        /// </summary>
        public static DependencyProperty FirstProperty = DependencyProperty.Register("First", typeof(string), typeof(SelectObject));

        [LocDescription("PropDesc_SelectObject_First", typeof(SelectObject))]
        [LocCategory("Parameters", typeof(SelectObject))]
        [LocDisplayName("PropName_SelectObject_First", typeof(SelectObject))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [CTXPSParameterInfo("first", CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int)]
        public string First
        {
            get
            {
                return (string)GetValue(FirstProperty);
            }
            set
            {
                SetValue(FirstProperty, value);
            }
        }

        #endregion

        #region Property Last

        /// <summary>
        /// Stored as a string like First and checked the same way by the validator.
        /// </summary>
        public static DependencyProperty LastProperty = DependencyProperty.Register("Last", typeof(string), typeof(SelectObject));

        [LocDescription("PropDesc_SelectObject_Last", typeof(SelectObject))]
        [LocCategory("Parameters", typeof(SelectObject))]
        [LocDisplayName("PropName_SelectObject_Last", typeof(SelectObject))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [CTXPSParameterInfo("last", CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int)]
        public string Last
        {
            get
            {
                return (string)GetValue(LastProperty);
            }
            set
            {
                SetValue(LastProperty, value);
            }
        }

        #endregion

        #region Property Unique

        /// <summary>
        /// Typed as object so that it can hold either a boolean string or a bound value; BindTypes
        /// limits bindings to bool.
        /// </summary>
        public static DependencyProperty UniqueProperty = DependencyProperty.Register("Unique", typeof(object), typeof(SelectObject));

        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDefaultValue(typeof(string), "BoolDropdown_False", typeof(SelectObject))]
        [LocDisplayName("PropName_SelectObject_Unique", typeof(SelectObject))]
        [CTXPSParameterInfo("unique", CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [BindTypesAttribute(new System.Type[] { typeof(bool), typeof(bool) })]
        [LocDescription("PropDesc_SelectObject_Unique", typeof(SelectObject))]
        [LocCategory("Parameters", typeof(SelectObject))]
        public new object Unique
        {
            get
            {
                // Unlike the other getters, this one fills DropDownList with the boolean choices
                // on every read, whatever the validating flag or Parent.
                string[] values = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(values, 0);
                DropDownList.listEntries = values;
                return GetValue(UniqueProperty);
            }
            set
            {
                // A non-null value goes through EditorHelper with both the new and the current
                // value; null falls back to the false string.
                DependencyProperty  depProp = UniqueProperty;
                string trueString = null;
                string falseString = null;
                if (value != null)
                {
                    SetValue(depProp, EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(depProp), this, 
                        depProp, out trueString, out falseString));
                }
                else
                {
                    // Null becomes the same BoolDropdown_False string that the constructor sets
                    // and that LocDefaultValue names, so Unique is not left null by this setter.
                    SetValue(depProp, WFSResources.Properties.Resources.BoolDropdown_False);
                }
            }
        }

        #endregion

        #region Property Input

        /// <summary>
        /// Overrides only to add designer attributes; the value lives in the base class.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDisplayName("PropName_SelectObject_Input", typeof(SelectObject))]
        [LocCategory("Parameters", typeof(SelectObject))]
        [LocDescription("PropDesc_SelectObject_Input", typeof(SelectObject))]
        [ShowInWFSEditors]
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

        #endregion

        #region Property Output

        /// <summary>
        /// ReadOnly hides it from editing in the property grid, while the Output attribute marks it
        /// as the activity's result.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDisplayName("PropName_SelectObject_Output", typeof(SelectObject))]
        [LocCategory("Read_Only_Output", typeof(SelectObject))]
        [LocDescription("PropDesc_SelectObject_Output", typeof(SelectObject))]
        [ShowInWFSEditors]
        [Output]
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
        #endregion

        #endregion


        /// <summary>
        /// Initializes a new instance of the SelectObject class
        /// </summary>
        public SelectObject()
        {
            InitializeComponent();

            // Sets Unique through its setter so that the default matches LocDefaultValue; the
            // non-null path hands the value to EditorHelper.
            Unique = WFSResources.Properties.Resources.BoolDropdown_False;
        }

        /// <summary>
        /// Clears list and fills it with the comma-split entries of includeProps that
        /// PSHelper.PutMatchesInList finds among the Input properties of the given activity. If
        /// list, activity or includeProps is null, or includeProps is blank, it returns at once and
        /// list keeps its old contents. It loads all names into a fresh local list, so the instance
        /// field allProps is not changed.
        /// </summary>
        public void GetIncludeProperties(ActivityBase activity, string includeProps, ref List<string> list)
        {
            if ((list == null) || (activity == null) || (includeProps == null) || (includeProps.Trim().Length == 0))
            {
                return;
            }
            list.Clear();
            string[] rawMatches = includeProps.Split(',');

            List<string> allProps = new List<string>();
            PSHelper.GetPropertiesOfList(activity, PSActivityBase.InputProperty, ref allProps);
            PSHelper.PutMatchesInList(allProps, rawMatches, ref list);
        }
        /// <summary>
        /// Converts Input to a PSObject collection and throws with a localized message naming the
        /// Input property when the result is null or holds no items.
        /// </summary>
        protected override void ExtraParameterValidation()
        {
            System.Collections.ObjectModel.Collection<PSObject> Input = WrapInPSObjectCollectionIfNeeded(this.Input);
            if (Input == null || Input.Count == 0)
                throw new Exception(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties.Resources.ERR_SelectObject_InputRequired,
                        GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_Input)));
        }

        /// <summary>
        /// Gives each new instance the default name selectObject.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "selectObject";
        }
    }

    /// <summary>
    /// Collects design-time errors for a SelectObject that has a parent and returns an empty
    /// collection for any other object. Each error is built as a non-warning with number 101 and
    /// the English property name, so the designer can link it to that property.
    /// </summary>
    public class SelectObjectValidator : ActivityValidator
    {
        /// <summary>
        /// Validate method
        /// </summary>
        /// <param name="manager">ValidationManager</param>
        /// <param name="obj">Object to be validated</param>
        /// <returns>ValidationErrorCollection of any generated errors.</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            //Cast the activity as SelectObject
            SelectObject selectObjectActivity = obj as SelectObject;

            //Declare the ValidationErrorCollection
            ValidationErrorCollection errors = new ValidationErrorCollection();


            //Perform other custom validations
            if ((selectObjectActivity != null) && (selectObjectActivity.Parent != null))
            {

                /************************ INPUT MUST BE COLLECTION OF PSOBJECTS ******************/
#region Input Validation

                if (!GlobalUtilities.BindingValidates(selectObjectActivity, PSActivityBase.InputProperty))
                {
                    // Input is required, so a binding that fails BindingValidates is reported with
                    // a message specific to Input.
                    errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture,
                        V2PSProps.Resources.VALERR_SelectObject_InputRequired,
                        GlobalUtilities.GetPropertyDisplayName(
                        selectObjectActivity, EnglishOnly.ActivityProp_Input)), 101, false, EnglishOnly.ActivityProp_Input));
                }


                
                #endregion

                #region IncludeProperty Validation

                // Optional string check: an empty value passes, and a failure is reported as a bad
                // binding.
                if (!GlobalUtilities.OptionalStringValidates(selectObjectActivity, SelectObject.IncludePropertyProperty))
                {
                    errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture,
                        V2PSProps.Resources.VALERR_BadBinding,
                        GlobalUtilities.GetPropertyDisplayName(
                        selectObjectActivity, EnglishOnly.ActivityProp_IncludeProperty)), 101, false, EnglishOnly.ActivityProp_IncludeProperty));
                }

                #endregion

                #region ExcludeProperty Validation

                if (!GlobalUtilities.OptionalStringValidates(selectObjectActivity, SelectObject.ExcludePropertyProperty))
                {
                    errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture,
                        V2PSProps.Resources.VALERR_BadBinding,
                        GlobalUtilities.GetPropertyDisplayName(
                        selectObjectActivity, EnglishOnly.ActivityProp_ExcludeProperty)), 101, false, EnglishOnly.ActivityProp_ExcludeProperty));
                }

                #endregion

                #region ExpandProperty Validation

                if (!GlobalUtilities.OptionalStringValidates(selectObjectActivity, SelectObject.ExpandPropertyProperty))
                {
                    errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture,
                        V2PSProps.Resources.VALERR_BadBinding,
                        GlobalUtilities.GetPropertyDisplayName(
                        selectObjectActivity, EnglishOnly.ActivityProp_ExpandProperty)), 101, false, EnglishOnly.ActivityProp_ExpandProperty));
                }

                #endregion

                #region First Validation

                // Passes both the current string and the dependency property, so that a literal
                // value and a binding can each be checked as an optional Int32.
                if (!GlobalUtilities.OptionalInt32Validates(selectObjectActivity, selectObjectActivity.First, SelectObject.FirstProperty))
                {
                    errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture,
                        V2PSProps.Resources.VALERR_Invalid_Optional_Int,
                        GlobalUtilities.GetPropertyDisplayName(
                        selectObjectActivity, EnglishOnly.ActivityProp_First)), 101, false, EnglishOnly.ActivityProp_First));
                }

                #endregion

                #region Last Validation

                if (!GlobalUtilities.OptionalInt32Validates(selectObjectActivity, selectObjectActivity.Last, SelectObject.LastProperty))
                {
                    errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture,
                        V2PSProps.Resources.VALERR_Invalid_Optional_Int,
                        GlobalUtilities.GetPropertyDisplayName(
                        selectObjectActivity, EnglishOnly.ActivityProp_Last)), 101, false, EnglishOnly.ActivityProp_Last));
                }

                #endregion

                #region Unique Validation

                // A null Unique is skipped; any other value is checked in its ToString form by
                // BooleanValidates.
                if ((selectObjectActivity.Unique != null) && (!GlobalUtilities.BooleanValidates(selectObjectActivity.Unique.ToString())))
                {
                    errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture,
                        V2PSProps.Resources.VALERR_BAD_BOOL,
                        GlobalUtilities.GetPropertyDisplayName(
                        selectObjectActivity, EnglishOnly.ActivityProp_Unique)), 101, false, EnglishOnly.ActivityProp_Unique));
                }

                #endregion

                #region StopOnError Validation

                // When StopOnError is false, the activity needs a FaultHandlersActivity child
                // holding at least one activity. If Activities is null, no error is added.
                if (!selectObjectActivity.StopOnError)
                {
                    bool seenFauldHandlersChild = false;
                    if (selectObjectActivity.Activities != null)
                    {
                        // Stops at the first FaultHandlersActivity child, and the exact type
                        // comparison ignores subclasses.
                        for (int i = 0; ((i < selectObjectActivity.Activities.Count) && (!seenFauldHandlersChild)); i++)
                        {
                            if (selectObjectActivity.Activities[i].GetType() == typeof(FaultHandlersActivity))
                            {
                                seenFauldHandlersChild = true;

                                CompositeActivity faultHandlers = (CompositeActivity)((object)selectObjectActivity.Activities[i]);
                                if ((faultHandlers.Activities == null) || (faultHandlers.Activities.Count == 0))
                                {
                                    // Reached when the fault handlers child is present but empty;
                                    // seenFauldHandlersChild is already true, so the error below
                                    // is not added as well, and at most one StopOnError error is
                                    // produced.
                                    errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture,
                                        V2PSProps.Resources.VALERR_StopOnError,
                                        GlobalUtilities.GetPropertyDisplayName(
                                        selectObjectActivity, EnglishOnly.ActivityProp_StopOnError)), 101, false, EnglishOnly.ActivityProp_StopOnError));
                                }
                            }
                        }
                        if (!seenFauldHandlersChild)
                        {
                            // Reached when no child is of type FaultHandlersActivity; it gives the
                            // same message as the empty case.
                            errors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture,
                                        V2PSProps.Resources.VALERR_StopOnError,
                                        GlobalUtilities.GetPropertyDisplayName(
                                        selectObjectActivity, EnglishOnly.ActivityProp_StopOnError)), 101, false, EnglishOnly.ActivityProp_StopOnError));
                        }
                    }
                }
                #endregion

            }

            //Return any generated errors.
            return errors;
        }
    }
}
