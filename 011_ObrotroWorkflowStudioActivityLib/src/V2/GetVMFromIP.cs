/*
 * Finds the running XenServer virtual machine that reports a given IP address and exposes it as a
 * workflow output. Execute expands bound strings and opens a session through the base class. It
 * then reads each VM record and skips templates, the control domain and VMs that aren't running.
 * For the rest it loads guest metrics and compares each reported network address with IP. A
 * matching VM is wrapped in a CTXVM and stored in VMOutput, which otherwise stays null; server
 * failures are rewrapped as XenServerException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Xml.Serialization;

using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    [LocDescription("ActivityDesc_GetVMFromIP", typeof(ActivityLibrary.XenServer.V2.GetVMFromIP))]
    [LocDisplayName("ActivityName_GetVMFromIP", typeof(ActivityLibrary.XenServer.V2.GetVMFromIP))]
    [ActivityTreePath("ActivityTreePath_XenServer_VM", typeof(ActivityLibrary.XenServer.V2.GetVMFromIP))]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_GetVM_IPAddress_h32bit_32.png", AssemblyType = typeof(ActivityLibrary.XenServer.V2.GetVMFromIP))]
    [ToolboxBitmap(typeof(ActivityLibrary.XenServer.V2.GetVMFromIP), "Resources.000_GetVM_IPAddress_h32bit_16.png")]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [ActivityReferenceAssemblies(new string[] { "XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc" })]
    [ActivityValidator(typeof(GetVMFromIPValidator))]
    public class GetVMFromIP : XenServerActivityBase
    {
        #region Public Properties

        // Address compared against the guest-metrics network values. It has no DefaultValue, and a
        // null value stops Execute with ArgumentNullException.
        [LocCategory("PropCat_Parameters", typeof(GetVMFromIP))]
        [LocDisplayName("PropName_VMIPAddress", typeof(GetVMFromIP))]
        [LocDescription("PropDesc_VMIPAddress", typeof(GetVMFromIP))]
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        public String IP
        {
            get
            {
                return ((String)(base.GetValue(GetVMFromIP.IPProperty)));
            }
            set
            {
                base.SetValue(GetVMFromIP.IPProperty, value);
            }
        }

        // Holds a single CTXVM or null, and is cleared at the start of each run.
        [LocCategory("PropCat_ListOutput", typeof(GetVMFromIP))]
        [LocDisplayName("PropName_VMOutput", typeof(GetVMFromIP))]
        [LocDescription("PropDesc_VMOutput", typeof(GetVMFromIP))]
        [Browsable(true)]
        [ReadOnly(true)]
        [BindTypes(typeof(CTXVM))]
        [Output]
        public Object VMOutput
        {
            get
            {
                return GetValue(GetVMFromIP.VMOutputProperty);
            }
            set
            {
                SetValue(GetVMFromIP.VMOutputProperty, value);
            }
        }

        #endregion

        #region Public Methods

        // Sets the default activity name getVMFromIP and enables CanAddChildActivities.
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanAddChildActivities = true;
            this.Name = "getVMFromIP";
        }

        public GetVMFromIP() : base()
        {
            InitializeComponent();
        }

        #endregion

        #region Internal Methods

        // Runs synchronously and returns Closed. When nothing matches it still closes normally,
        // leaving VMOutput null.
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Process any Binding Strings
            base.ExpandStringProperties(executionContext.Activity);

            XenAPI.Session session = null;
            try
            {
                // Reset first, so a value from an earlier run cannot survive a run that finds
                // nothing or fails.
                this.VMOutput = null;
                session = GetConnection();
                // The IP check comes after GetConnection, so a connection problem surfaces before
                // a missing address; only null is rejected here, and an empty string passes on to
                // the comparison.
                if (IP == null)
                {
                    throw new ArgumentNullException(ActivityLibrary.XenServer.V2.Properties.Resources.ERR_IP_Prop_Invalid);
                }

                // Each VM gets its own get_record call, so the cost grows with the total number of
                // VMs on the server, not only the running ones.
                List<XenAPI.XenRef<XenAPI.VM>> vm_opaqueRefList = XenAPI.VM.get_all(session);
                XenAPI.VM vm;
                XenAPI.XenRef<XenAPI.VM_guest_metrics> vm_metrics_ref;
                XenAPI.VM_guest_metrics vm_guest_metrics;
                Dictionary<string, string> network_dict = null;
                String strIP = null;
                foreach (XenAPI.XenRef<XenAPI.VM> vm_opaqueRef in vm_opaqueRefList)
                {
                    vm = XenAPI.VM.get_record(session, vm_opaqueRef);

                    // Templates, the control domain and VMs in any power state other than Running
                    // are skipped before any metrics call.
                    if ((!vm.is_a_template) && (!vm.is_control_domain) && (vm.power_state == XenAPI.vm_power_state.Running))
                    {
                        vm_metrics_ref = vm.guest_metrics;
                        // Tools has to be installed and running record type 0x2
                        if (XenServerUtility.IsReferenceValid(vm_metrics_ref))
                        {
                            vm_guest_metrics = XenAPI.VM_guest_metrics.get_record(session, vm_metrics_ref);

                            // Only the values of the networks map are compared with IP; its keys
                            // are not inspected.
                            network_dict = vm_guest_metrics.networks;
                            foreach (String key in network_dict.Keys)
                            {
                                strIP = network_dict[key];
                                if (strIP.CompareTo(IP) == 0)
                                {
                                    this.VMOutput = new CTXVM(session, vm);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (XenAPI.Failure rcfx)
            {
                // Only XenAPI.Failure is rewrapped; the ArgumentNullException above and any other
                // exception type pass through as they are.
                StringBuilder bscErrorMessge = new StringBuilder();
                if (rcfx.Message != null)
                {
                    // The failure message is followed by the ERR_Dot resource and a space; a null
                    // message uses the generic retrieval text instead.
                    bscErrorMessge.Append(rcfx.Message).Append(Properties.Resources.ERR_Dot + " ");
                }
                else
                {
                    bscErrorMessge.Append(Properties.Resources.ERR_VM_Retrieve_Failed);
                }
                throw new XenServerException(bscErrorMessge.ToString(), rcfx); //re-throw the exception
            }
            return ActivityExecutionStatus.Closed;
        }

        #endregion

        #region DependencyProperty Definitions

        // Dependency properties backing IP and VMOutput, registered under names equal to the CLR
        // property names.
        public static DependencyProperty IPProperty = System.Workflow.ComponentModel.DependencyProperty.Register("IP", typeof(String), typeof(GetVMFromIP));
        public static DependencyProperty VMOutputProperty = System.Workflow.ComponentModel.DependencyProperty.Register("VMOutput", typeof(Object), typeof(GetVMFromIP));

        #endregion
    }
}
