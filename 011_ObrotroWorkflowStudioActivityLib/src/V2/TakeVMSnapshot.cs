/*
 * Workflow activity that takes a snapshot of a VM under a given name, optionally quiesced, and
 * outputs the snapshot as a CTXVM. Quiesce is held as an object edited through a drop-down of
 * boolean strings. It is checked as a boolean both at design time by the nested validator and
 * again in Execute. Execute expands string properties, opens a session through the base class and
 * checks its inputs in a fixed order. It then finds the VM by uuid, calls the quiesced or plain
 * snapshot API, and wraps the new snapshot's record. XenAPI failures are rewrapped the same way as
 * in the virtualization-state activity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Text;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using System.Drawing;
using XenAPI;


namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    [Designer(typeof(BaseActivityDesigner))]
    [LocDisplayName("ActivityName_TakeVMSnapshot", typeof(TakeVMSnapshot))]
    [ActivityTreePath("ActivityTreePath_XenServer_VM", typeof(TakeVMSnapshot))]
    [ActivityValidator(typeof(TakeVMSnapshotValidator))]
    [ActivityReferenceAssemblies("XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc")]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [LocDescription("ActivityDesc_TakeVMSnapshot", typeof(TakeVMSnapshot))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_TakeVMSnapshot_h32bit_32.png", AssemblyType = typeof(TakeVMSnapshot))]
    [ToolboxBitmap(typeof(TakeVMSnapshot), "Resources.000_TakeVMSnapshot_h32bit_16.png")]


    public class TakeVMSnapshot : XenServerActivityBase
    {
        /// <summary>
        /// Default Constructor 
        /// </summary>
        public TakeVMSnapshot()
        {
            // InitializeComponent runs first so the default name is set before the drop-down
            // choices and the Quiesce default are applied.
            this.InitializeComponent();
            // The array is static, so each new instance replaces the choices for every instance
            // with a fresh copy of GlobalUtilities.BoolValues.
            dropDownList = new string[GlobalUtilities.BoolValues.GetLength(0)];
            GlobalUtilities.BoolValues.CopyTo(dropDownList, 0);
            // Assigning through the property runs the non-null branch of the setter, so even the
            // default "false" text goes through EditorHelper.
            this.Quiesce = Resources.BoolDropdown_False;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "takeVMSnapshot";
        }

        #region Dependancies and Properties
        /// <summary>
        /// Shared by all instances of this activity. The Quiesce getter hands it to the drop-down
        /// editor.
        /// </summary>
        private static string[] dropDownList = null;

        // VMInput
        public static DependencyProperty VMInputProperty = DependencyProperty.Register("VMInput", typeof(CTXVM), typeof(TakeVMSnapshot));
        [Browsable(true), BindTypes(new Type[] { typeof(CTXVM) })]
        [LocCategory("PropCat_Parameters", typeof(TakeVMSnapshot))]
        [LocDescription("PropDesc_VMSnapshotInput", typeof(TakeVMSnapshot))]
        [LocDisplayName("PropName_VMObjInput", typeof(TakeVMSnapshot))]
        public CTXVM VMInput
        {
            get { return ((CTXVM)(base.GetValue(VMInputProperty))); }
            set { base.SetValue(VMInputProperty, value); }
        }

        // Quiesce
        public static DependencyProperty QuiesceProperty = DependencyProperty.Register("Quiesce", typeof(object), typeof(TakeVMSnapshot));
        /// <summary>
        /// Quiesce is typed as object and has no BindTypes, so its stored value is text from the
        /// drop-down or editor rather than a bool.
        /// </summary>
        [Browsable(true), Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [LocCategory("PropCat_Parameters", typeof(TakeVMSnapshot))]
        [LocDefaultValue(typeof(object), "BoolDropdown_False", typeof(TakeVMSnapshot))]
        [LocDescription("PropDesc_QuiesceSnapshot", typeof(TakeVMSnapshot))]
        [LocDisplayName("PropName_QuiesceSnapshot", typeof(TakeVMSnapshot))]
        public object Quiesce
        {
            get
            {
                // The editor's entries are set each time the property is read, so the drop-down
                // shows these boolean choices when it opens for this property.
                DropDownList.listEntries = dropDownList;
                return base.GetValue(QuiesceProperty);
            }
            set
            {
                // A non-null value is passed through EditorHelper, and the string it returns is
                // what gets stored. A null value resets the property to the localized "false"
                // text, so Quiesce.ToString() in Execute and the validator does not meet null from
                // this setter.
                if (value != null)
                {
                    DependencyProperty prop = TakeVMSnapshot.QuiesceProperty;
                    string configValue;
                    string resolvedValue;
                    string propValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(prop), this, prop, out configValue, out resolvedValue);
                    base.SetValue(prop, propValue);
                }
                else
                    base.SetValue(QuiesceProperty, Resources.BoolDropdown_False);
            }
        }

        // SnapshotName
        public static DependencyProperty SnapshotNameProperty = DependencyProperty.Register("SnapshotName", typeof(string), typeof(TakeVMSnapshot));
        /// <summary>
        /// Must hold text once expanded: the validator requires it through StringValidates, and
        /// Execute rejects null or empty.
        /// </summary>
        [Browsable(true), Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor)), BindTypes(new Type[] { typeof(string) })]
        [LocCategory("PropCat_Parameters", typeof(TakeVMSnapshot))]
        [LocDescription("PropDesc_SnapshotName", typeof(TakeVMSnapshot))]
        [LocDisplayName("PropName_SnapshotName", typeof(TakeVMSnapshot))]
        public string SnapshotName
        {
            get { return ((string)(base.GetValue(SnapshotNameProperty))); }
            set { base.SetValue(SnapshotNameProperty, value); }
        }

        // VMOutput
        public static DependencyProperty VMOutputProperty = DependencyProperty.Register("VMOutput", typeof(CTXVM), typeof(TakeVMSnapshot));
        /// <summary>
        /// Output wrapper for the new snapshot, not for the source VM. Its uuid is the snapshot's
        /// own.
        /// </summary>
        [Browsable(true), BindTypes(new Type[] { typeof(CTXVM) })]
        [LocCategory("PropCat_ListOutput", typeof(TakeVMSnapshot))]
        [Output]
        [ReadOnly(true)]
        [LocDescription("PropDesc_VMSnapshotOutput", typeof(TakeVMSnapshot))]
        [LocDisplayName("PropName_VMObjOutput", typeof(TakeVMSnapshot))]
        public CTXVM VMOutput
        {
            get { return ((CTXVM)(base.GetValue(VMOutputProperty))); }
            set { base.SetValue(VMOutputProperty, value); }
        }
        #endregion

        /// <summary>
        /// Validator Class
        /// Validates that necessary properties are set for the activity
        /// </summary>
        /// <remarks>
        /// This class is referenced using an ActivityValidatorAttribute applied on the
        /// activity class. This is an optional step. If one is not provided, WF will
        /// look for a Validate method on the activity itself
        /// </remarks>
        public class TakeVMSnapshotValidator : XenServerActivityBaseValidator
        {
            /// <summary>
            /// Skips the property checks when the activity has no parent. Errors from all checks
            /// are collected together rather than stopping at the first.
            /// </summary>
            public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
            {
                TakeVMSnapshot activity = obj as TakeVMSnapshot;
                ValidationErrorCollection errors = base.Validate(manager, obj);

                if (activity != null && activity.Parent != null)
                {
                    // The literal text is checked as a boolean only when ValidateObjectBindings
                    // returns false for Quiesce.
                    if (!LocalUtilities.ValidateObjectBindings(activity, TakeVMSnapshot.QuiesceProperty, activity.Quiesce, ref errors))
                        LocalUtilities.ValidateStringAsBoolean(activity, TakeVMSnapshot.QuiesceProperty, activity.Quiesce.ToString(), ref errors);

                    if (!GlobalUtilities.StringValidates(activity, activity.SnapshotName, TakeVMSnapshot.SnapshotNameProperty))
                        errors.Add(new ValidationError(string.Format(Resources.ERR_Prop0_Must_Set, GlobalUtilities.GetPropertyDisplayName(activity, TakeVMSnapshot.SnapshotNameProperty.Name)), 101, false, TakeVMSnapshot.SnapshotNameProperty.Name));
                    // As in the virtualization-state activity, VMInput must be bound; a directly
                    // assigned value is reported as error 101.
                    if (!activity.IsBindingSet(TakeVMSnapshot.VMInputProperty))
                        errors.Add(new ValidationError(string.Format(Resources.ERR_Prop0_Must_Set, GlobalUtilities.GetPropertyDisplayName(activity, TakeVMSnapshot.VMInputProperty.Name)), 101, false, TakeVMSnapshot.VMInputProperty.Name));

                    LocalUtilities.ValidateStopOnError(activity, ref errors);

                }

                return errors;
            }
        }

        /// <summary>
        ///  Execute 
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Expansion runs first, so SnapshotName and Quiesce are checked in their expanded
            // form.
            base.ExpandStringProperties(executionContext.Activity);
            try
            {
                Session session = null;
                session = this.GetConnection();

                // Inputs are checked in the order VMInput, SnapshotName, Quiesce. These exceptions
                // are not XenAPI.Failure, so they leave the method unwrapped.
                if (VMInput == null)
                    throw new ArgumentNullException(Resources.ERR_Need_ValidVM);
                if (String.IsNullOrEmpty(SnapshotName))
                    throw new ArgumentNullException(String.Format(Resources.ERR_Value0_IsNull, GlobalUtilities.GetPropertyDisplayName(this, TakeVMSnapshot.SnapshotNameProperty.Name)));
                if (!GlobalUtilities.BooleanValidates(Quiesce.ToString()))
                    throw new Exception(String.Format(Resources.ERR_Boolean0_Invalid, GlobalUtilities.GetPropertyDisplayName(this, TakeVMSnapshot.QuiesceProperty.Name)));

                Session ctxSession = session;
                // Run-time validation has already passed at this point, so the conversion is
                // applied only to text that BooleanValidates accepted.
                bool quiesce = GlobalUtilities.GetBooleanValue(Quiesce.ToString());
                XenRef<VM> snapshot = null;
                XenRef<VM> vm = VM.get_by_uuid(ctxSession, VMInput.uuid);

                // true calls snapshot_with_quiesce; false calls the plain snapshot call. Both
                // receive the same name and return a reference to the new snapshot VM.
                if (quiesce)
                    snapshot = VM.snapshot_with_quiesce(ctxSession, vm, SnapshotName);
                else
                    snapshot = VM.snapshot(ctxSession, vm, SnapshotName);

                // The snapshot's record is read back so the output reflects what the server
                // created, including its own uuid and is_a_snapshot flag.
                VM virSnapshot = VM.get_record(ctxSession, snapshot);
                CTXVM ctxVM = new CTXVM(ctxSession, virSnapshot);

                this.VMOutput = ctxVM;
            }
            catch (XenAPI.Failure failure)
            {
                // Same formatting as the virtualization-state activity: description entries joined
                // with ": ", then ERR_Dot and a space, or a fixed message when the list is null.
                StringBuilder exceptionMessage = new StringBuilder();

                List<String> errorDescList = failure.ErrorDescription;
                if (errorDescList != null)
                {
                    for (int count = 0; count < errorDescList.Count; count++)
                    {
                        exceptionMessage.Append(errorDescList[count]);
                        if (count < errorDescList.Count - 1)
                        {
                            exceptionMessage.Append(": ");
                        }
                    }

                    exceptionMessage.Append(Resources.ERR_Dot + " ");
                }
                else
                {
                    exceptionMessage.Append(Resources.ERR_IP_Retrieve_Failed);
                }
                throw new XenServerException(exceptionMessage.ToString(), failure);
            }
            // Closed is returned only after VMOutput has been set; every failure path exits by
            // throwing instead.
            return ActivityExecutionStatus.Closed;
        }
    }

}
