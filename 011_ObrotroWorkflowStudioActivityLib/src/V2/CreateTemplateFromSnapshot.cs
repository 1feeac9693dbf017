/*
 * Defines a workflow activity that clones a XenServer VM that is both a template and a snapshot
 * into a new template named by TemplateName, then publishes the clone as a CTXVM in VMOutput. At
 * design time the nested validator checks the TemplateName bindings and requires VMInput to be
 * bound. At run time Execute opens a session, checks the inputs again and verifies the
 * snapshot-template flags. It then clones the VM and reads back the new record. XenAPI failures
 * become a XenServerException whose message is built from the failure's description list.
 */
using System.ComponentModel.Design.Serialization;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using System.Drawing.Design;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
using System.Drawing;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    [LocDisplayName("ActivityName_CreateTemplateFromSnapshot", typeof(CreateTemplateFromSnapshot))]
    [LocDescription("ActivityDesc_CreateTemplateFromSnapshot", typeof(CreateTemplateFromSnapshot))]
    [ActivityTreePath("ActivityTreePath_XenServer_VM", typeof(CreateTemplateFromSnapshot))]
    [ActivityValidator(typeof(CreateTemplateFromSnapshotValidator))]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute
    (
        ImageResourceName = "Resources.000_CreateTemplateFromSnapshot_h32bit_32.png",
        AssemblyType = typeof(CreateTemplateFromSnapshot)
    )]
    [ToolboxBitmap(typeof(CreateTemplateFromSnapshot), "Resources.000_CreateTemplateFromSnapshot_h32bit_16.png")]
    [ActivityReferenceAssemblies(new string[] { ReferenceAssemblies.XenServer_V5_0_0_3 })]
    public class CreateTemplateFromSnapshot : XenServerActivityBase
    {
        #region Dependency Properties
        // Dependency properties back the three public properties so the workflow runtime can bind
        // them to values from other activities; VMOutput is marked as an output and is read-only
        // in the designer.
        public static DependencyProperty VMInputProperty = DependencyProperty.Register("VMInput", typeof(CTXVM), typeof(CreateTemplateFromSnapshot));
        public static DependencyProperty TemplateNameProperty = DependencyProperty.Register("TemplateName", typeof(String), typeof(CreateTemplateFromSnapshot));
        public static DependencyProperty VMOutputProperty = DependencyProperty.Register("VMOutput", typeof(CTXVM), typeof(CreateTemplateFromSnapshot));


        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(CreateTemplateFromSnapshot))]
        [BindTypes(new Type[] { typeof(CTXVM) })]
        [LocDisplayName("PropName_VMObjInput", typeof(CreateTemplateFromSnapshot))]
        [LocDescription("PropDesc_VMCreateTemplateFromSnapshotInput", typeof(CreateTemplateFromSnapshot))]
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

        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(CreateTemplateFromSnapshot))]
        [BindTypes(new Type[] { typeof(String) })]
        [Editor(typeof(TextEditor), typeof(UITypeEditor)), LocDisplayName("PropName_TemplateName", typeof(CreateTemplateFromSnapshot))]
        [LocDescription("PropDesc_TemplateName", typeof(CreateTemplateFromSnapshot))]
        public String TemplateName
        {
            get
            {
                return base.GetValue(TemplateNameProperty) as String;
            }
            set
            {
                base.SetValue(TemplateNameProperty, value);
            }
        }

        [Browsable(true)]
        [LocCategory("PropCat_ListOutput", typeof(CreateTemplateFromSnapshot))]
        [ReadOnly(true)]
        [BindTypes(new Type[] { typeof(CTXVM) })]
        [LocDisplayName("PropName_VMObjOutput", typeof(CreateTemplateFromSnapshot))]
        [Output]
        [LocDescription("PropDesc_TemplateOutput", typeof(CreateTemplateFromSnapshot))]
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

        public CreateTemplateFromSnapshot()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Name = "createTemplateFromSnapshot";
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // String properties are expanded first, so TemplateName is checked and used in its
            // expanded form.
            base.ExpandStringProperties(executionContext.Activity);
            try
            {
                XenAPI.Session session = null;
                // The session is requested before the null checks below, so a connection is opened
                // even when the inputs then turn out to be invalid.
                session = GetConnection();
                #region Validation
                if (VMInput == null)
                {
                    throw new ArgumentNullException(Resources.ERR_Need_ValidVM);
                }
                // A null or empty TemplateName is rejected with a message that names the property
                // by its display name, not its internal name.
                if (String.IsNullOrEmpty(TemplateName))
                {
                    throw new Exception(String.Format(Resources.ERR_Value0_IsNull, GlobalUtilities.GetPropertyDisplayName(this, TemplateNameProperty.Name)));
                }
                #endregion

                                

                XenAPI.Session newSession = session;

                // The clone is attempted only when VMInput is flagged as both a template and a
                // snapshot; a plain VM or a plain template ends in a XenServerException.
                if (isValidVM())
                {
                    // The input's UUID is resolved to a server reference and cloned under
                    // TemplateName, and the new record is then fetched so the output reflects the
                    // server's state of the clone.
                    XenAPI.XenRef<XenAPI.VM> templateRef = XenAPI.VM.get_by_uuid(newSession, VMInput.uuid);
                    XenAPI.XenRef<XenAPI.VM> tempFromTemplate = XenAPI.VM.clone(newSession, templateRef, TemplateName);
                    XenAPI.VM newCTXvm = XenAPI.VM.get_record(newSession, tempFromTemplate);
                    CTXVM newVM = new CTXVM(newSession, newCTXvm);
                    // VMOutput is set only on success; after any exception it keeps whatever value
                    // it held before.
                    VMOutput = newVM;
                }
                else
                {
                    throw new XenServerException(Resources.ERR_VMType_NotSnapshot);
                }
            }
            catch (XenAPI.Failure eFailure)
            {
                // Only XenAPI.Failure is wrapped here, and other exceptions pass through
                // unchanged. The description parts are joined with ": " and followed by the
                // ERR_Dot resource and a space, so a list of A, B, C gives "A: B: C" plus that
                // suffix.
                StringBuilder errorMessage = new StringBuilder();
                List<String> eDescs = eFailure.ErrorDescription;
                if (eDescs != null)
                {
                    for (int i = 0; i < eDescs.Count; i++)
                    {
                        errorMessage.Append(eDescs[i]);
                        if (i < eDescs.Count - 1)
                        {
                            errorMessage.Append(": ");
                        }
                    }
                    errorMessage.Append(Resources.ERR_Dot + " ");
                }
                else
                {
                    // When there is no description list, a fixed resource message is used instead.
                    errorMessage.Append(Resources.ERR_IP_Retrieve_Failed);
                }
                // The original failure is kept as the inner exception.
                throw new XenServerException(errorMessage.ToString(), eFailure);
            }
            return ActivityExecutionStatus.Closed;
        }

        #region Custom Methods
        // Returns true only when VMInput has both is_a_template and is_a_snapshot set. VMInput
        // must be non-null, which Execute checks before calling this.
        private bool isValidVM()
        {
            if (VMInput.is_a_template && VMInput.is_a_snapshot)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region Validation
        // Design-time validator. It adds its own checks to the base validator's errors only when
        // the object is a CreateTemplateFromSnapshot placed inside a parent activity.
        public class CreateTemplateFromSnapshotValidator : XenServerActivityBaseValidator
        {
            public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
            {
                CreateTemplateFromSnapshot activity = obj as CreateTemplateFromSnapshot;
                ValidationErrorCollection errors = base.Validate(manager, obj);

                if (activity != null && activity.Parent != null)
                {
                    LocalUtilities.ValidateObjectBindings(activity, TemplateNameProperty, activity.TemplateName, ref errors);
                    // VMInput must be supplied through a binding; a value assigned directly, with
                    // no binding, still produces this error.
                    if (!activity.IsBindingSet(VMInputProperty))
                    {
                        errors.Add(new ValidationError(
                        String.Format(Resources.ERR_Prop0_Must_Set, GlobalUtilities.GetPropertyDisplayName(activity, VMInputProperty.Name)),
                        UtilityErrorNumber.ActivityMissingInput_ERRORNUM,
                        false,
                        VMInputProperty.Name));
                    }
                    LocalUtilities.ValidateStopOnError(activity, ref errors);
                }

                // Errors from every check gather in one collection, which is returned even when it
                // is empty.
                return errors;
            }
        }
        #endregion        
    }
}
