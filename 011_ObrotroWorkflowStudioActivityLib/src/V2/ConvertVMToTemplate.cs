/*
 * Turns a halted, ordinary XenServer VM into a template and outputs a freshly read wrapper of the
 * result. Execute opens a session through the base class, rejects a null VMInput, and then asks
 * isValidVM. That check has three outcomes: it returns true for a halted VM, throws for any other
 * power state, and returns false for a template or snapshot, which Execute turns into a type
 * error. XenAPI Failure errors are joined into a single XenServerException message. The nested
 * validator runs at design time and requires VMInput to be bound.
 */
using System.ComponentModel.Design.Serialization;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Collections.Generic;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using System.Text;

using XenAPI;
using Obrotro.WorkflowStudio.ActivityLibrary;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Resources = Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties.Resources;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    /// <summary>
    /// The validator named here is the nested ConvertVMToTemplateValidator, so design-time checks
    /// live inside this class.
    /// </summary>
    [ActivityValidator(typeof(ConvertVMToTemplate.ConvertVMToTemplateValidator))]
    [ActivityTreePath("ActivityTreePath_XenServer_VM", typeof(ConvertVMToTemplate))]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [LocDisplayName("ActivityName_ConvertVMToTemplate", typeof(ConvertVMToTemplate))]
    [LocDescription("ActivityDesc_ConvertVMToTemplate", typeof(ConvertVMToTemplate))]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(AssemblyType = typeof(ConvertVMToTemplate), ImageResourceName = "Resources.000_ConvertVMToTemplate_h32bit_32.png")]
    [ToolboxBitmap(typeof(ConvertVMToTemplate), "Resources.000_ConvertVMToTemplate_h32bit_16.png")]    
    [ActivityReferenceAssemblies(@"XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc")]
    public class ConvertVMToTemplate : XenServerActivityBase
    {
        #region Constructors

        public ConvertVMToTemplate()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Backing store for VMInput; the validator tests IsBindingSet against this field, so the
        /// property must be supplied through a binding.
        /// </summary>
        public static DependencyProperty VMInputProperty = 
            DependencyProperty.Register("VMInput", typeof(CTXVM), typeof (ConvertVMToTemplate));
        [LocCategory("PropCat_Parameters", typeof(ConvertVMToTemplate))]
        [LocDisplayName("PropName_VMObjInput", typeof(ConvertVMToTemplate))]
        [LocDescription("PropDesc_VMConvertVMToTemplateInput", typeof(ConvertVMToTemplate))]
        [BindTypes(new Type[] { typeof(CTXVM) })]  // let the designer know what type(s) of runtime property to expect
        [Browsable(true)]
        public CTXVM VMInput
        {
            get
            {
                return ((CTXVM)(base.GetValue(VMInputProperty)));
            }
            set
            {
                base.SetValue(VMInputProperty, value);
            }
        }

        /// <summary>
        /// Written only at the end of a successful conversion; if Execute throws, any earlier value
        /// stays in place.
        /// </summary>
        public static DependencyProperty VMOutputProperty = 
            DependencyProperty.Register("VMOutput", typeof(CTXVM), typeof (ConvertVMToTemplate));
        [LocCategory("PropCat_ListOutput", typeof(ConvertVMToTemplate))]
        [LocDisplayName("PropName_VMObjOutput", typeof(ConvertVMToTemplate))]
        [LocDescription("PropDesc_TemplateOutput_FromVM", typeof(ConvertVMToTemplate))]
        [BindTypes(new Type[] { typeof(CTXVM) })]  // let the designer know what type(s) of runtime property to expect
        [Browsable(true)]
        [ReadOnly(true)]
        [Output()]     // Specify that this property is an output property of this activity
        public CTXVM VMOutput
        {
            get
            {
                return ((CTXVM)(base.GetValue(VMOutputProperty)));
            }
            set
            {
                base.SetValue(VMOutputProperty, value);
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// The order matters: connection, null check, state check, flag change, then re-read.
        /// isValidVM dereferences VMInput, so the null check has to come before it.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            //ensure any embedded constants get expanded - also takes care of situation where
            //only expected type is known from set datatype for property with no value
            base.ExpandStringProperties(executionContext.Activity);
            try
            {
                // Get a connection to the server
                Session session = null;
                // The connection is opened before VMInput is examined, so a missing input is only
                // reported after a session exists.
                session = GetConnection();

                // ArgumentNullException is not a XenAPI Failure, so it passes through the catch
                // below unchanged.
                if (VMInput == null)
                {
                    throw new ArgumentNullException(Properties.Resources.ERR_Need_ValidVM);
                }

                Session sess = session;

                // validate state of VM
                if (isValidVM())
                {
                    // Convert VM to template
                    XenRef<VM> templateRef = VM.get_by_uuid(sess, VMInput.uuid);
                    // The VM is looked up again by uuid so the flag is set on the server's current
                    // reference. isValidVM, however, judged the cached fields on VMInput.
                    VM.set_is_a_template(sess, templateRef.opaque_ref, true);
                    // The record is read again after the flag change, so the output wrapper shows
                    // is_a_template as true rather than the input's stale state.
                    VM vmRecord = VM.get_record(sess, templateRef.opaque_ref);
                    
                    CTXVM vmResult = new CTXVM(sess, vmRecord);
                    
                    VMOutput = vmResult;
                }
                else
                {
                    // Reached only when isValidVM returns false, that is, when the input is
                    // already a template or a snapshot.
                    throw new XenServerException(Properties.Resources.ERR_VMType_NotVM);
                }
            }
            catch (Failure f)
            {
                // Joins the XenAPI error descriptions with ": " and then appends the ERR_Dot text
                // and a space. For example, ["A","B","C"] becomes "A: B: C" followed by ERR_Dot
                // and " ".
                StringBuilder messageBuilder = new StringBuilder();
                List<string> messages = f.ErrorDescription;
                if (messages != null)
                {
                    for (int i = 0; i < messages.Count; i++)
                    {
                        messageBuilder.Append(messages[i]);
                        if (i < messages.Count - 1)
                        {
                            messageBuilder.Append(": ");
                        }
                    }
                    messageBuilder.Append(Resources.ERR_Dot + " ");
                }
                else
                {
                    // If the Failure carries no description list, a fixed resource message is used
                    // instead.
                    messageBuilder.Append(Resources.ERR_IP_Retrieve_Failed);
                }
                // The original Failure is kept as the inner exception, so the server's details
                // survive the rewrap.
                throw new XenServerException(messageBuilder.ToString(), f);
            }

            return ActivityExecutionStatus.Closed;

        }

        /// <summary>
        /// Uses the properties held by the VMInput object, not server state read now. A halted
        /// normal VM returns true, a non-halted normal VM throws with its name and the required
        /// state, and a template or snapshot returns false.
        /// </summary>
        private bool isValidVM()
        {
            if (!VMInput.is_a_template && !VMInput.is_a_snapshot)
            {
                if (VMInput.power_state == vm_power_state.Halted)
                {
                    return true;
                }
                else
                {
                    throw new XenServerException(string.Format(Resources.ERR_Invalid0_PowerState , VMInput.name_label, vm_power_state.Halted.ToString()));
                }
            }
            else
            {
                return false;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "convertVMToTemplate";
        }
        #endregion

        /// <summary>
        /// Runs only for an activity that has a parent, so a stand-alone instance gets only the
        /// base checks. Error 101 with isWarning false blocks the build when VMInput is unbound.
        /// </summary>
        public class ConvertVMToTemplateValidator : XenServerActivityBaseValidator
        {
            public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
            {
                ConvertVMToTemplate activity = obj as ConvertVMToTemplate;
                ValidationErrorCollection errors = base.Validate(manager, obj);
                // if activity is not null, validate.  Else do nothing...
                if (activity != null && activity.Parent != null)
                {
                    // Check if VMInput is set to be a minimal required value
                    if (!activity.IsBindingSet(ConvertVMToTemplate.VMInputProperty))
                    {
                        errors.Add(new ValidationError(string.Format(Properties.Resources.ERR_Prop0_Must_Set, GlobalUtilities.GetPropertyDisplayName(activity, ConvertVMToTemplate.VMInputProperty.Name)), 101, false, ConvertVMToTemplate.VMInputProperty.Name));
                    }
                    LocalUtilities.ValidateStopOnError(activity, ref errors);
                }
                return errors;
            }
        }


    }
}
