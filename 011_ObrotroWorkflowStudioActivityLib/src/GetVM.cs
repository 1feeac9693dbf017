/*
 * Defines the workflow activity that lists virtual machines on a XenServer host and outputs them
 * as CTXVM snapshots. Execute gets its connection from the base class, fetches every VM reference
 * and then each record, skips control domains, applies the VMInclude type filter and then the name
 * filter, and writes the resulting list to ListOutput. The name test is built as a text condition
 * and handed to GlobalUtilities.IsConditionTrue.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Diagnostics;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Collections.Generic;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;

using XenAPI;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer
{
    [BaseActivityDesigner(ImageResourceName = @"Resources.000_GetVM_h32bit_32.png", AssemblyType = typeof(GetVM))]
    [ActivityTreePath("Obrotro XenServer/VM")]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityReferenceAssemblies("XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc")]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [ActivityValidator(typeof(GetVMValidator))]
    [System.Drawing.ToolboxBitmap(typeof(GetVM), "Resources.000_GetVM_h32bit_16.png")]
    [DisplayName("Get VM")]
    [Description("Returns one or more XenServer vitual machine objects. Automatically binds to the first XenServer connection object preceding this activity.")]
    public class GetVM : XenServerActivityBase
    {
        public static DependencyProperty VMNameFilterProperty = DependencyProperty.Register("VMNameFilter", typeof(System.String), typeof(GetVM));
        public static DependencyProperty ListOutputProperty = DependencyProperty.Register("ListOutput", typeof(System.Object), typeof(GetVM));

        /// <summary>
        /// VMInclude is backed by this plain field, not by a DependencyProperty like the other
        /// properties.
        /// </summary>
        private VMIncludes _ObjectType = VMIncludes.Both;
        /// <summary>
        /// Holds the connection obtained during the latest Execute and is replaced on each run.
        /// </summary>
        private Session connObject;

        [DebuggerNonUserCode()]
        private void InitializeComponent()
        {
            this.Name = "getVM";
        }

        #region Constructors

        public GetVM()
        {
            InitializeComponent();
            // These defaults match the DefaultValue attributes, so the designer shows them as
            // unchanged.
            VMNameFilter = "*";
            VMInclude = VMIncludes.Both;
        }

        #endregion

        #region Properties
        [Category("Filters")]
        [Browsable(true)]
        [DefaultValue(VMIncludes.Both)]
        [Description("Specifies the types to include in return from GetVM. Defaults to 'Both'.")]
        [DisplayName("Include")]
        public VMIncludes VMInclude
        {
            get { return _ObjectType; }
            set { _ObjectType = value; }
        }

        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [DefaultValue("*")]
        [Category("Filters")]
        [DisplayName("VM Name")]
        [Description("Specifies the names of the virtual machines to be retrieved.")]
        public string VMNameFilter
        {
            get
            {
                return ((string)(base.GetValue(GetVM.VMNameFilterProperty)));
            }
            set
            {
                base.SetValue(GetVM.VMNameFilterProperty, value);
            }
        }

        [Browsable(true)]
        [DisplayName("Virtual Machines")]
        [Output]
        [Category("Read-Only Output")]
        [Description("Contains a list of one or more virtual machines on the XenServer host that match the criteria in 'VM Name Filter' and 'VM Property Filter'. This is a read-only output parameter.")]
        [BindTypes(typeof(CTXVM), typeof(List<CTXVM>))]
        [ReadOnly(true)]
        public object ListOutput
        {
            get
            {
                return base.GetValue(GetVM.ListOutputProperty);
            }
            set
            {
                base.SetValue(GetVM.ListOutputProperty, value);
            }
        }

        #endregion

        #region Activity Execution Methods

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            ExpandStringProperties(executionContext.Activity);
            try
            {
                // GetConnection is inherited and decides which connection this activity uses; the
                // result is kept in connObject.
                connObject = GetConnection();

                // get_all returns references only, so each record is then fetched with get_record,
                // one call per VM.
                List<XenRef<VM>> Virtual_machines = VM.get_all(connObject);
                List<CTXVM> sdkVMList = new List<CTXVM>();

                foreach (XenRef<VM> item in Virtual_machines)
                {
                    VM _VM = VM.get_record(connObject, item);
                    // Control domains are skipped whatever the filters say.
                    if (!_VM.is_control_domain)
                    {
                        // Both accepts any record; VMs accepts only non-templates and Templates
                        // only templates.
                        if (VMInclude == VMIncludes.Both || (!_VM.is_a_template && VMInclude == VMIncludes.VMs) || (_VM.is_a_template && VMInclude == VMIncludes.Templates))
                        {
                            CTXVM _CTXVM = new CTXVM(connObject, _VM);
                            // A null or empty filter falls back to "*", the same as the
                            // constructor's default.
                            string _vmName = "*";

                            if (VMNameFilter != null && VMNameFilter.Length > 0)
                                _vmName = VMNameFilter;

                            // Both the filter and the VM name are lowercased, so case is ignored;
                            // for example filter "Web*" and name "WebServer01" become the
                            // condition "webserver01 -like web*".
                            string _NameRegexPattern = _vmName.ToLower();

                            string strConditionOperator = " -eq ";
                            // Any * or ? selects the -like operator; otherwise -eq is used, as in
                            // "db01 -eq db01".
                            if (_NameRegexPattern.Contains("*") || _NameRegexPattern.Contains("?"))
                                strConditionOperator = " -like ";

                            if (GlobalUtilities.IsConditionTrue(_CTXVM.name_label.ToLower() + strConditionOperator + _NameRegexPattern))
                            {
                                sdkVMList.Add(_CTXVM);
                            }
                        }
                    }

                }
                // The list is assigned even when empty, so a run with no matches still replaces
                // any earlier output.
                ListOutput = sdkVMList;
            }
            catch (Failure ex)
            {
                // XenAPI failures are rethrown as XenServerException with the same message,
                // keeping the original as the inner exception.
                throw new XenServerException(ex.Message, ex);
            }
            return ActivityExecutionStatus.Closed;
        }
        #endregion
    }
}
