/*
 * Defines a workflow activity that lists the items of its List input in a selection dialog and
 * stores what the user picks as output, plus validators for it and for a message-box activity. At
 * design time, reading ListPropertyName, RequireSelection or AllowDuplicates also refills static
 * entry arrays used by their property-grid editors. At run time Execute expands string properties,
 * enumerates List, builds one display row per item from the named properties, then either shows a
 * modal form or, when the process is not interactive, matches UnattendedSelection against the
 * rows. UserOptionValidator raises the activity's public validating flag around its read of
 * ListPropertyName so that getter skips its editor refresh.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Forms;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2;
using Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2.Properties;
using Obrotro.WorkflowStudio.User;
using UserOptionForm = Obrotro.WorkflowStudio.CustomActivities.Forms.UserOption;

namespace Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2
{
    /// <summary>
    /// The attributes attach the designer, the UserOptionValidator defined below, the toolbox and
    /// designer images, the tree path and the localized name and description.
    /// </summary>
    [Designer(typeof(UserInteractionActivityDesigner))]
    [ActivityValidator(typeof(UserOptionValidator))]
    [ToolboxBitmap(typeof(UserOption), "Resources.UserOption16.png")]
    [Obrotro.WorkflowStudio.CustomActivities.Designers.BaseActivityDesigner(ImageResourceName = "Resources.UserOption32.png", AssemblyType = typeof(UserOption))]
    [Obrotro.WorkflowStudio.Common.ActivityTreePath("ActivityTreePath_WorkflowControlDebugging", typeof(UserOption))]
    [Obrotro.WorkflowStudio.Common.LocDisplayName("ActivityName_UserOption", typeof(UserOption))]
    [Obrotro.WorkflowStudio.Common.LocDescription("ActivityDesc_UserOption", typeof(UserOption))]
    public class UserOption : UIActivityBase
    {
        /// <summary>
        /// Each public property below is backed by one of these registrations; List,
        /// RequireSelection, AllowDuplicates and SelectedItem are typed object so they can hold a
        /// bound value, a string or a collection.
        /// </summary>
        public static DependencyProperty MessageProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Message", typeof(System.String), typeof(UserInteraction.V2.UserOption));
        public static DependencyProperty UnattendedSelectionProperty = DependencyProperty.Register("UnattendedSelection", typeof(System.String), typeof(UserInteraction.V2.UserOption));
        public static DependencyProperty WindowTitleProperty = DependencyProperty.Register("WindowTitle", typeof(System.String), typeof(UserInteraction.V2.UserOption));
        public static DependencyProperty ListProperty = System.Workflow.ComponentModel.DependencyProperty.Register("List", typeof(object), typeof(UserInteraction.V2.UserOption));
        public static DependencyProperty ListPropertyNameProperty = DependencyProperty.Register("ListPropertyName", typeof(System.String), typeof(UserInteraction.V2.UserOption));
        public static DependencyProperty RequireSelectionProperty = DependencyProperty.Register("RequireSelection", typeof(object), typeof(UserInteraction.V2.UserOption));
        public static DependencyProperty AllowDuplicatesProperty = DependencyProperty.Register("AllowDuplicates", typeof(object), typeof(UserInteraction.V2.UserOption));
        public static DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(UserInteraction.V2.UserOption));

        /// <summary>
        /// Set to true by UserOptionValidator only while it reads ListPropertyName; while true,
        /// that getter returns the stored value without touching List, listProps or the static
        /// editor entries.
        /// </summary>
        public bool validating;

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "userOption";
        }

        /// <summary>
        /// Scratch list refilled from the List value on each ListPropertyName read; after a read it
        /// holds only the property names not yet chosen, which become the column editor's entries.
        /// </summary>
        List<string> listProps = new List<string>();

		/// <summary>
		/// The defaults set here are strings; RequireSelection and AllowDuplicates go through their
		/// setters, so even these defaults pass through EditorHelper before being stored.
		/// </summary>
		public UserOption()
        {
            this.InitializeComponent();
            this.Message = "";
            this.WindowTitle = "";
            this.AllowDuplicates = "True";
            this.RequireSelection = "False";
        }

        [LocDisplayName("PropName_Message", typeof(UserOption))]
        [LocCategory("Parameters", typeof(UserOption))]
        [LocDefaultValue("")]
        [LocDescription("PropDesc_Message", typeof(UserOption))]
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        public string Message
        {
            get { return ((string)(base.GetValue(UserOption.MessageProperty))); }
            set { base.SetValue(UserOption.MessageProperty, value); }
        }

        [Browsable(false)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("Parameters", typeof(UserOption))]
        [LocDisplayName("PropName_UnattendedSelection", typeof(UserOption))]
        [LocDescription("PropDesc_UserOption_UnattendedSelection", typeof(UserOption))]
        [LocDefaultValue("")]
        public string UnattendedSelection
        {
            get { return (string)base.GetValue(UserOption.UnattendedSelectionProperty); }
            set { base.SetValue(UserOption.UnattendedSelectionProperty, value); }
        }

        [Browsable(true)]
        [LocDefaultValue("")]
        [LocCategory("Parameters", typeof(UserOption))]
        [LocDisplayName("PropName_WindowTitle", typeof(UserOption))]
        [LocDescription("PropDesc_WindowTitle", typeof(UserOption))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        public string WindowTitle
        {
            get { return ((string)(base.GetValue(UserOption.WindowTitleProperty))); }
            set { base.SetValue(UserOption.WindowTitleProperty, value); }
        }

        [LocCategory("Parameters", typeof(UserOption))]
        [LocDefaultValue(null)]
        [Browsable(true)]
        [LocDisplayName("PropName_List", typeof(UserOption))]
        [LocDescription("PropDesc_List", typeof(UserOption))]
        public object List
        {
            get { return (base.GetValue(UserOption.ListProperty)); }
            set { base.SetValue(UserOption.ListProperty, value); }
        }

        [LocCategory("Parameters", typeof(UserOption))]
        [Editor(typeof(PropertyColumnEditor), typeof(UITypeEditor))]
        [LocDisplayName("PropName_ListPropertyName", typeof(UserOption))]
        [LocDescription("PropDesc_ListPropertyName", typeof(UserOption))]
        [Browsable(true)]
        public string ListPropertyName
        {
            // Returns the stored comma list with names no longer offered by List dropped, e.g.
            // stored "Name,Id,Size" with List properties Name, Id, Status returns "Name,Id" and
            // leaves Status as the only editor entry; the stored value itself is not changed by a
            // read.
            get
            {                
                string v = ((string)(base.GetValue(UserOption.ListPropertyNameProperty)));
                // If we are currently validating, there is no need to fetch and show the
                // editor for the list of available properties.
                if (!validating)
                {
                    // Fills listProps with the property names found on the current List value.
                    PSHelper.GetPropertiesOfList(this, UserOption.ListProperty, ref this.listProps);
                    List<string> missingProps = new List<string>();
                    List<string> validProps = new List<string>();
                    // A null or empty stored value means nothing is chosen, so every property of
                    // List ends up offered in the editor; entries are compared exactly as split,
                    // without trimming.
                    if (!String.IsNullOrEmpty(v))
                        validProps.AddRange(v.Split(','));
                    foreach (String prop in validProps)
                    {
                        if (!listProps.Contains(prop))
                            missingProps.Add(prop);
                    }
                    // The comma string is rebuilt only when something was dropped; otherwise v is
                    // returned exactly as stored.
                    if (missingProps.Count > 0)
                    {
                        foreach (String prop in missingProps)
                        {
                            validProps.Remove(prop);
                        }
                        v = "";
                        foreach (String prop in validProps)
                        {
                            if (v.Length > 0)
                                v += ",";
                            v += prop;
                        }
                    }
                    // Removing the chosen names leaves only unchosen ones, so the editor never
                    // offers a property that is already in the list.
                    foreach (String prop in validProps)
                    {
                        listProps.Remove(prop);
                    }
                    String[] arr = new String[listProps.Count];
                    listProps.CopyTo(arr, 0);
                    // listEntries is static and shared, so whichever property read ran last
                    // decides what the editor shows.
                    PropertyColumnEditor.listEntries = arr;
                }
                
                return v;
            }
            set { base.SetValue(UserOption.ListPropertyNameProperty, value); }
        }

        [LocDescription("PropDesc_RequireSelection", typeof(UserOption))]
        [LocDefaultValue(typeof(String), "BoolDropdown_False", typeof(UserOption))]
        [LocCategory("Parameters", typeof(UserOption))]
        [LocDisplayName("PropName_RequireSelection", typeof(UserOption))]
        [Browsable(true)]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        public object RequireSelection
        {
            get
            {
                // Each read copies GlobalUtilities.BoolValues into the static DropDownList entries
                // so the dropdown editor offers boolean choices; the stored value is returned
                // unchanged.
                string[] arr = new String[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(arr, 0);
                DropDownList.listEntries = arr;
                return base.GetValue(UserOption.RequireSelectionProperty);
            }
            // A non-null value is passed with the current stored value to EditorHelper, whose
            // returned string is stored; null resets to "False", the same as the constructor
            // default.
            set
            {
                DependencyProperty prop = UserOption.RequireSelectionProperty;
                if (value != null)
                {
                    String valuestring;
                    String resolved;
                    object oval = base.GetValue(prop);
                    object tval = value;
                    String cvalue = EditorHelper.GetStringPropertyValueWithTextEditor(tval, oval, this, prop, out resolved, out valuestring);
                    base.SetValue(prop, cvalue);
                }
                else
                {
                    base.SetValue(prop, "False");
                }
            }
        }

        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDefaultValue(typeof(String), "BoolDropdown_True", typeof(UserOption))]
        [LocCategory("Parameters", typeof(UserOption))]
        [LocDisplayName("PropName_AllowDuplicates", typeof(UserOption))]
        [LocDescription("PropDesc_AllowDuplicates", typeof(UserOption))]
        [Browsable(true)]
        public object AllowDuplicates
        {
            // Same side effect as the RequireSelection getter: the shared dropdown entries are
            // reset to the boolean values on every read.
            get
            {
                string[] arr = new String[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(arr, 0);
                DropDownList.listEntries = arr;
                return base.GetValue(UserOption.AllowDuplicatesProperty);
            }
            // Mirrors the RequireSelection setter, except that null resets to "True", matching the
            // constructor default.
            set
            {
                DependencyProperty prop = UserOption.AllowDuplicatesProperty;
                if (value != null)
                {
                    String valuestring;
                    String resolved;
                    object oval = base.GetValue(prop);
                    object tval = value;
                    String cvalue = EditorHelper.GetStringPropertyValueWithTextEditor(tval, oval, this, prop, out resolved, out valuestring);
                    base.SetValue(prop, cvalue);
                }
                else
                {
                    base.SetValue(prop, "True");
                }
            }
        }

        /// <summary>
        /// Interactive runs store a Collection&lt;object&gt; of the chosen items here; unattended
        /// runs store the trimmed UnattendedSelection string instead.
        /// </summary>
        [Browsable(true)]
        [Output]
        [LocDescription("PropDesc_SelectedItems", typeof(UserOption))]
        [ReadOnly(true)]
        [Category("Read-Only Output")]
        [LocDisplayName("PropName_SelectedItems", typeof(UserOption))]
        public object SelectedItem
        {
            get { return (base.GetValue(UserOption.SelectedItemProperty)); }
            set { base.SetValue(UserOption.SelectedItemProperty, value); }
        }

        /// <summary>
        /// Builds the rows from List, then either shows the dialog or applies UnattendedSelection;
        /// every failure and a cancelled dialog end in an exception rather than a status.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Called before any property is read below, so all later reads see whatever this base
            // step writes back.
            base.ExpandStringProperties(executionContext.Activity);
            BindingList<StringEdit> itemList = new BindingList<StringEdit>();
            // The result of HandleInputCollection is enumerated twice below, once to size the
            // objects array and once to build the rows.
            IEnumerable list = this.HandleInputCollection(List, false);
            if (list == null)
            {
                throw new ArgumentNullException("The \"List\" property cannot be null.");
            }

            // itemList is still empty here, so count starts at zero and ends as the number of
            // enumerated items, e.g. three items give an objects array of length three.
            int count = itemList.Count;
            foreach (object x in list)
            {
                count++;
            }

            object[] objects = new object[count];
            // idx advances only when a row is actually added, so objects[k] and itemList[k] always
            // describe the same item; skipped items leave unused null slots at the end.
            int idx = itemList.Count;
            string[] names = null;
            // The first name picks the row text and the rest become extra columns, e.g.
            // "Name,Id,Status" shows Name as the item and Id and Status beside it; with no names
            // the form gets null columns.
            if (ListPropertyName != null)
                names = ListPropertyName.Split(',');
            UserOptionForm ui = new UserOptionForm();
            ui.InitializeColumns(names);
            
            // Build the list of information based on the property seleted
            foreach (object x in list)
            {
                // Without usable property names the row text is simply the item's ToString.
                string sx = x.ToString();
                String[] props = null;
                    
                if (ListPropertyName != null && ListPropertyName.Trim().Length > 0)
                {
                    if (names != null)
                    {
                        // If the first named property yields null, the row keeps the item's
                        // ToString and gets no extra columns; e.g. an item with Name "a" and Id 5
                        // under "Name,Id" becomes text "a" with columns ["5"].
                        object val = GetObjectProps(names[0].Trim(), x);
                        if (val != null)
                        {
                            sx = val.ToString();
                            props = new String[names.Length - 1];
                            for (int i = 1; i < names.Length; i++)
                            {
                                // A failing or null extra property becomes an empty cell, so one
                                // bad column never drops the row; a failure on the first name is
                                // not caught here.
                                try
                                {
                                    object v = GetObjectProps(names[i].Trim(), x);
                                    props[i - 1] = (v != null ? v.ToString() : "");
                                }
                                catch (Exception)
                                {
                                    props[i - 1] = "";
                                }
                            }
                        }
                    }
                    else
                    {
                        sx = "null";
                    }
                }


                // Items whose text is empty are left out of itemList, the form and objects alike.
                if (sx.Length > 0)
                {
                    StringEdit s = new StringEdit(sx);
                    itemList.Add(s);
                    // The form gets trimmed text while itemList keeps the untrimmed StringEdit,
                    // which the output fallback below uses.
                    ui.AddToList(s.Value.Trim(), props);
                    objects[idx] = x;
                    idx++;
                }
            }

            // Chooses between showing the dialog and matching UnattendedSelection, based on
            // whether the process runs interactively.
            if (Environment.UserInteractive)
            {
                // The empty-list check applies only to the dialog path; the unattended path fails
                // through the SelectedItem check below instead.
                if (itemList.Count == 0)
                {
                    throw new Exception(
                        "You must supply at least one option in the 'Option List' property."
                        );
                }
                // A null or blank title is replaced by a fixed default, otherwise the trimmed
                // title is used.
                if ((WindowTitle == null) || (WindowTitle.Trim().Length == 0))
                {
                    ui.WindowTitle = "Workflow Studio";
                }
                else
                {
                    ui.WindowTitle = WindowTitle.Trim();
                }

                ui.Message = Message.Trim();
                // The stored string is parsed with GlobalUtilities.GetBooleanValue; null counts as
                // false here, while for AllowDuplicates below null counts as true, matching the
                // setter defaults.
                if (RequireSelection != null)
                    ui.RequireSelection = GlobalUtilities.GetBooleanValue(RequireSelection.ToString());
                else
                    ui.RequireSelection = false;

                // With retvalue empty, the first row's trimmed text is preselected in the form.
                String retvalue = "";
                if (retvalue.Length > 0)
                    ui.SelectItemByValue(retvalue);
                else
                    ui.SelectItemByValue(itemList[0].Value.Trim());

                if (AllowDuplicates != null)
                    ui.AllowDuplicates = GlobalUtilities.GetBooleanValue(AllowDuplicates.ToString());
                else
                    ui.AllowDuplicates = true;
                // display the form

                ui.StartPosition = FormStartPosition.CenterScreen;
                DialogResult result = DialogResult.None;
                // Shown modally with OwnerWindow as owner, so Execute blocks here until the form
                // closes.
                result = ui.ShowDialog(OwnerWindow);
                
                // if the form is OK then define the SelectedItem property
                if (result == DialogResult.OK)
                {
                    Collection<object> output = new Collection<object>();
                    // Each returned index is used as a position in both objects and itemList,
                    // which were filled in step; a null objects slot falls back to the row's
                    // StringEdit text, and no selection yields an empty collection.
                    int[] indexes = ui.GetSelectedIndexes();

                    if (indexes.Length > 0)
                    {
                        foreach (int i in indexes)
                        {
                            if (objects != null)
                            {
				                if (objects[i] == null)
                                    output.Add(itemList[i].ToString());
                                else
                                    output.Add(objects[i]);
                            }
                            else 
                            {
                                output.Add(itemList[i].ToString());
                            }

                        }
                    }

                    SelectedItem = output;
                }
                else
                {
                    // Any result other than OK aborts the activity with an exception, so
                    // cancelling is handled like a fault.
                    throw new Exception("User Cancelled.");
                }
            }
            else
            {
                // The trimmed setting is compared with each trimmed row text; on the first match
                // the trimmed setting string, not the original item, is stored, e.g. " b "
                // matching row "b" stores "b".
                if (UnattendedSelection != null)
                {
                    foreach (StringEdit x in itemList)
                    {
                        if (x.Value.Trim() == UnattendedSelection.Trim())
                        {
                            SelectedItem = UnattendedSelection.Trim();
                            break;
                        }
                    }
                }
                // No match leaves SelectedItem unset and raises an error naming the unattended
                // selection.
                if (SelectedItem == null)
                {
                    throw new Exception("The unattended selection specified is not a valid value in the selection list.");
                }
            }

            // Closed means the activity finishes within this call.
            return ActivityExecutionStatus.Closed;
        }
    }

    /// <summary>
    /// Validates MessageBox activities; any other object, or one without a parent, yields an empty
    /// collection.
    /// </summary>
    public class MessageBoxValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            UserInteraction.V2.MessageBox mb = obj as UserInteraction.V2.MessageBox;
            ValidationErrorCollection errs = new ValidationErrorCollection();

            if ((mb != null) && (mb.Parent != null)) //don't validate property if design mode
            {
                // The text is always checked, the caption string only when no binding is set, and
                // the caption binding separately; the caption string error is flagged as a warning
                // through the third constructor argument.
                if (!GlobalUtilities.StringValidates(mb, mb.MessageBoxText, UserInteraction.V2.MessageBox.MessageBoxTextProperty))
                {
                    errs.Add(new ValidationError(Resources.VALERR_MessageBoxText, 101, false, EnglishOnly.Activity_Prop_MessageBoxText));
                }
                if (!mb.IsBindingSet(UserInteraction.V2.MessageBox.MessageBoxCaptionProperty))
                {
                    if (!GlobalUtilities.StringValidates(mb,mb.MessageBoxCaption,UserInteraction.V2.MessageBox.MessageBoxCaptionProperty))
                    {
                        errs.Add(new ValidationError(Resources.VALERR_MessageBoxCaption, 101, true, EnglishOnly.Activity_Prop_MessageBoxCaption));
                    }
                }
                if (!GlobalUtilities.OptionalBindingValidates(mb, UserInteraction.V2.MessageBox.MessageBoxCaptionProperty))
                {
                    errs.Add(new ValidationError(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_BadBinding_Mandatory, new Object[]{ GlobalUtilities.GetPropertyDisplayName(mb,EnglishOnly.Activity_Prop_MessageBoxCaption) }), 101, false, EnglishOnly.Activity_Prop_MessageBoxCaption));
                }

                // With StopOnError off, a FaultHandlersActivity child holding at least one
                // activity is required; the loop stops at the first handler found, and a missing
                // or empty one adds the same error.
                if (!mb.StopOnError)
                {
                    bool found = false;
                    if (mb.Activities != null)
                    {
                        for (int i = 0; ((i < mb.Activities.Count) && (!found)); i++)
                        {
                            if (mb.Activities[i].GetType() == typeof(FaultHandlersActivity))
                            {
                                found = true;
                                CompositeActivity ha = (FaultHandlersActivity)mb.Activities[i];
                                if ((null == ha.Activities) || (0 == ha.Activities.Count))
                                {
                                    errs.Add(new ValidationError(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError, new Object[] { GlobalUtilities.GetPropertyDisplayName(mb, EnglishOnly.ActivityProp_StopOnError) }), 101, false, EnglishOnly.ActivityProp_StopOnError));
                                }
                            }
                        }
                        if (!found)
                        {
                            errs.Add(new ValidationError(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError, new Object[] { GlobalUtilities.GetPropertyDisplayName(mb, EnglishOnly.ActivityProp_StopOnError) }), 101, false, EnglishOnly.ActivityProp_StopOnError));
                        }
                    }
                 }
            }

            return errs;
        }
    }

    /// <summary>
    /// Applies the same parent check as MessageBoxValidator, so an activity without a parent
    /// returns no errors.
    /// </summary>
    public class UserOptionValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            UserOption uo = obj as UserOption;
            ValidationErrorCollection errs = new ValidationErrorCollection();

            if ((uo != null) && (uo.Parent != null)) //don't validate property if design mode
            {
                // An invalid List binding is an error; the WindowTitle check below adds only a
                // warning.
                if (!GlobalUtilities.IsValidBinding(uo, UserOption.ListProperty))
                {
                    errs.Add(new ValidationError(Resources.VALERR_List, 101, false, EnglishOnly.Activity_Prop_List));
                }
                // The title is reported when its optional binding is invalid, or when it is
                // unbound and its string fails validation.
                if ((!(GlobalUtilities.OptionalBindingValidates(uo, UserOption.WindowTitleProperty)))
                    || ((!(uo.IsBindingSet(UserOption.WindowTitleProperty)))
                    && (!(GlobalUtilities.StringValidates(uo, uo.WindowTitle, UserOption.WindowTitleProperty)))))
                {
                    errs.Add(new ValidationError(Resources.VALERR_WindowTitle, 101, true, EnglishOnly.Activity_Prop_WindowTitle));
                }
                if (!(GlobalUtilities.StringValidates(uo, uo.Message, UserOption.MessageProperty)))
                {
                    errs.Add(new ValidationError(Resources.VALERR_Message, 101, false, EnglishOnly.Activity_Prop_Message));
                }

                // ListPropertyName is a combo box in designer which provide all properties available
                // based on the property in List.  We can't just check for StringValidates.  We have
                // to verify whether the entry exist in the combo box otherwise it will create error
                // while in validation from console mode.  The combo list contains property available
                // in the actvity designer but not in validation model. Besides, we need to provide
                // migration for older versions in which the property value is arbitary string entered
                // and not a property available in the list.
                uo.validating = true;
                // ListPropertyName is checked only when List yields properties; reading it with
                // validating set returns the raw stored value and leaves the editor entries alone.
                List<string> entries = new List<string>();
                PSHelper.GetPropertiesOfList(uo, UserOption.ListProperty, ref entries);
                if (entries.Count > 0 && !(GlobalUtilities.StringValidates(uo, uo.ListPropertyName, UserOption.ListPropertyNameProperty)))
                {
                    errs.Add(new ValidationError(Resources.VALERR_ListPropertyName, 101, false, EnglishOnly.Activity_Prop_ListPropertyName));
                }
                // Cleared so later designer reads of ListPropertyName refresh the editor entries
                // again.
                uo.validating = false;
                // Reading RequireSelection and AllowDuplicates here also resets the shared
                // dropdown entries as a side effect of their getters.
                if ((uo.RequireSelection != null) && (!GlobalUtilities.BooleanValidates(uo.RequireSelection.ToString())))
                {
                    errs.Add(new ValidationError(Resources.VALERR_RequireSelection, 101, false, EnglishOnly.Activity_Prop_RequireSelection));
                }
                if ((uo.AllowDuplicates != null) && (!GlobalUtilities.BooleanValidates(uo.AllowDuplicates.ToString())))
                {
                    errs.Add(new ValidationError(Resources.VALERR_AllowDuplicates, 101, false, EnglishOnly.Activity_Prop_AllowDuplicates));
                }

                // Same fault-handler rule as in MessageBoxValidator: with StopOnError off, a
                // non-empty FaultHandlersActivity child is required.
                if (!uo.StopOnError)
                {
                    bool found = false;
                    if (uo.Activities != null)
                    {
                        for (int i = 0; ((i < uo.Activities.Count) && (!found)); i++)
                        {
                            if (uo.Activities[i].GetType() == typeof(FaultHandlersActivity))
                            {
                                found = true;
                                CompositeActivity ha = (FaultHandlersActivity)uo.Activities[i];
                                if ((null == ha.Activities) || (0 == ha.Activities.Count))
                                {
                                    errs.Add(new ValidationError(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError, new Object[] { GlobalUtilities.GetPropertyDisplayName(uo, EnglishOnly.ActivityProp_StopOnError) }), 101, false, EnglishOnly.ActivityProp_StopOnError));
                                }
                            }
                        }
                        if (!found)
                        {
                            errs.Add(new ValidationError(String.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError, new Object[] { GlobalUtilities.GetPropertyDisplayName(uo, EnglishOnly.ActivityProp_StopOnError) }), 101, false, EnglishOnly.ActivityProp_StopOnError));
                        }
                    }
                }
            }

            return errs;
        }
    }
}
