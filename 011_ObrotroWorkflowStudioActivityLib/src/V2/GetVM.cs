/*
 * Defines a workflow activity that lists the virtual machines visible to the XenServer session,
 * filtered by kind and by name, and outputs them as a List<CTXVM>. Execute fetches every VM
 * reference and reads each record. It drops control domains and entries of the unwanted kind, then
 * matches the lowered name_label against VMNameFilter, either as a wildcard pattern or as an exact
 * name. VMInclude lives in a plain field, while VMNameFilter and ListOutput are dependency
 * properties, and design-time checks are in GetVMValidator.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.Serializers;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Text.RegularExpressions;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.Runtime;
    using XenAPI;

    [Designer(typeof(BaseActivityDesigner))]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer)), ActivityReferenceAssemblies(new string[] { "XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc" }), ActivityTreePath("ActivityTreePath_XenServer_VM", typeof(GetVM)), BaseActivityDesignerAttribute(ImageResourceName="Resources.000_GetVM_h32bit_32.png", AssemblyType=typeof(GetVM)), LocDescription("ActivityDesc_GetVM", typeof(GetVM)), LocDisplayName("ActivityName_GetVM", typeof(GetVM)), ToolboxBitmap(typeof(GetVM), "Resources.000_GetVM_h32bit_16.png"), ActivityValidator(typeof(GetVMValidator))]
    public class GetVM : XenServerActivityBase
    {
        // Backs VMInclude directly, so its value is held in this field and not read through
        // GetValue like the other properties.
        private VMIncludes _ObjectType = VMIncludes.Both;
        // Registered as object, but Execute always stores a List<CTXVM> in it, which may be empty.
        public static DependencyProperty ListOutputProperty = DependencyProperty.Register("ListOutput", typeof(object), typeof(GetVM));
        public static DependencyProperty VMNameFilterProperty = DependencyProperty.Register("VMNameFilter", typeof(string), typeof(GetVM));

        public GetVM()
        {
            this.InitializeComponent();
            // '*' matches every name, so a new activity returns every VM of the chosen kind.
            this.VMNameFilter = "*";
            this.VMInclude = VMIncludes.Both;
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            base.Name = "getVM";
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            base.ExpandStringProperties(executionContext.Activity);
            try
            {
                Session session = null;
                session = this.GetConnection();
                // One get_record call follows for every reference, including templates and control
                // domains that end up skipped.
                List<XenRef<XenAPI.VM>> records = XenAPI.VM.get_all(session);
                List<CTXVM> vms = new List<CTXVM>();
                foreach (XenRef<XenAPI.VM> recRef in records)
                {
                    XenAPI.VM record = XenAPI.VM.get_record(session, recRef);
                    // Control domains are always skipped, and with Both everything else passes.
                    // Otherwise is_a_template is XORed with (VMInclude == VMs): for VMs, a
                    // template gives true ^ true = false and is dropped, while a normal VM gives
                    // false ^ true = true and is kept. For any other value, only templates pass.
                    if (!record.is_control_domain && ((this.VMInclude == VMIncludes.Both) || (record.is_a_template ^ (this.VMInclude == VMIncludes.VMs))))
                    {
                        // The CTXVM is built before the name test, even for VMs that the filter
                        // then drops.
                        CTXVM ctxvm = new CTXVM(session, record);
                        string vmNameFilter = "*";
                        // A null or empty filter keeps '*', which matches every name.
                        if ((this.VMNameFilter != null) && (this.VMNameFilter.Length > 0))
                        {
                            vmNameFilter = this.VMNameFilter.ToLower();
                        }
                        // With a wildcard, the filter becomes an anchored regex: "*" becomes ".*"
                        // and "?" becomes ".". For example, "web*" becomes "^web.*$". Other
                        // characters match only themselves.
                        if (vmNameFilter.Contains("*") || vmNameFilter.Contains("?"))
                        {
                            // Regex.Escape writes '*' and '?' as '\*' and '\?', so the two Replace
                            // calls must search for those escaped forms.
                            vmNameFilter = string.Format("^{0}$", Regex.Escape(vmNameFilter.ToLower()));
                            vmNameFilter = vmNameFilter.Replace("\\*", ".*");
                            vmNameFilter = vmNameFilter.Replace("\\?", ".");
                            if (Regex.IsMatch(ctxvm.name_label.ToLower(), vmNameFilter, RegexOptions.IgnoreCase))
                            {
                                vms.Add(ctxvm);
                            }
                        }
                        else
                        {
                            // Without wildcards the match is exact but ignores case, since both
                            // sides are lowered. For example, filter 'Web01' matches 'web01' but
                            // not 'web01-old'.
                            if (string.Equals(ctxvm.name_label.ToLower(), vmNameFilter, StringComparison.Ordinal))
                            {
                                vms.Add(ctxvm);
                            }
                        }
                    }
                }
                // Assigned only after the loop, so a Failure partway through leaves ListOutput
                // with its previous value.
                this.ListOutput = vms;
            }
            catch (Failure exFailure)
            {
                // Only XenAPI Failure is wrapped, keeping its message and the Failure as the inner
                // exception; any other exception propagates as it is.
                throw new XenServerException(exFailure.Message, exFailure);
            }
            return ActivityExecutionStatus.Closed;
        }

        // Read by Execute at run time. The default, Both, keeps normal VMs and templates alike.
        [Browsable(true), LocCategory("PropCat_GetVM_Filters", typeof(GetVM)), DefaultValue(VMIncludes.Both), LocDescription("PropDesc_VMInclude", typeof(GetVM)), LocDisplayName("PropName_VMInclude", typeof(GetVM))]
        public VMIncludes VMInclude
        {
            get
            {
                return this._ObjectType;
            }
            set
            {
                this._ObjectType = value;
            }
        }

        [DefaultValue("*"), LocCategory("PropCat_GetVM_Filters", typeof(GetVM)), Editor(typeof(TextEditor), typeof(UITypeEditor)), LocDescription("PropDesc_VMNameFilter", typeof(GetVM)), LocDisplayName("PropName_VMNameFilter", typeof(GetVM)), Browsable(true)]
        public string VMNameFilter
        {
            get
            {
                return (string) base.GetValue(VMNameFilterProperty);
            }
            set
            {
                base.SetValue(VMNameFilterProperty, value);
            }
        }

        [Browsable(true), ReadOnly(true), LocCategory("PropCat_ListOutput", typeof(GetVM)), Output, BindTypes(new Type[] { typeof(CTXVM), typeof(List<CTXVM>) }), LocDescription("PropDesc_ListOutput", typeof(GetVM)), LocDisplayName("PropName_ListOutput", typeof(GetVM))]
        public object ListOutput
        {
            get
            {
                return base.GetValue(ListOutputProperty);
            }
            set
            {
                base.SetValue(ListOutputProperty, value);
            }
        }
    }
}
