/*
 * Defines a workflow activity that reads a VM's IP addresses from its XenAPI guest metrics and
 * outputs them as a list of strings, plus a design-time validator that requires VMInput to be
 * bound. Execute resolves the VM by UUID, follows its guest_metrics reference and collects the
 * values of the networks map. Any missing step throws.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using XenAPI;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]        //Adopt bindinglist serialization
    [Designer(typeof(BaseActivityDesigner))] //Adopt custom Activity Designer
    [LocDisplayName("ActivityName_GetVMIP", typeof(GetVMIP))]
    [LocDescription("ActivityName_GetVMIP", typeof(GetVMIP))]
    [ActivityTreePath("ActivityTreePath_XenServer_VM", typeof(GetVMIP))]
    [ToolboxBitmap(typeof(GetVMIP), "Resources.000_GetVM_IPAddress_h32bit_16.png")]
    [BaseActivityDesigner(AssemblyType = typeof(GetVMIP), ImageResourceName = "Resources.000_GetVM_IPAddress_h32bit_32.png")]                //allow to define ShapeType property in .wsd file and customize activity shape
    [ActivityReferenceAssemblies("XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc")]  //Auto check-in and add specified assembly references to wfui.xml file. One can specify multiple assemblies by using | as separator.
    [ActivityValidator(typeof(GetVMIPValidator))]
    public class GetVMIP : XenServerActivityBase
    {
        public GetVMIP()
        {
            InitializeComponent();
        }
    
        // Use the DependencyProperty helper to declare and define a property
        // member property with whatever UI characteristics you would like for
        // your new activity.
        // 
        // The arguments to use when calling the helper are:
        //  1) Type - Type of the property.
        //  2) OwnerType - Owning Type name in form of OwnerType.OwnerProperty
        //  3) PropertyName - Name of the property.
        [Browsable(true)]
        [DefaultValue(null)]
        [LocDisplayName("PropName_VMInput", typeof(GetVMIP))]
        [LocDescription("PropDesc_VMInput", typeof(GetVMIP))]
        [LocCategory("PropCat_Parameters", typeof(GetVMIP))]
        [BindTypes(new Type[] {typeof(CTXVM)})]
        public CTXVM VMInput
        {
            get {return (CTXVM)this.GetValue(GetVMIP.VMInputProperty);}
            set {this.SetValue(GetVMIP.VMInputProperty, value);}
        }

    // Defines a design time property that participates in workflow change
        // tracking.
        public static DependencyProperty VMInputProperty = DependencyProperty.Register("VMInput", typeof(CTXVM), typeof(GetVMIP));
        
        /// <summary>
        /// Typed object so it can bind to either a string or a List&lt;string&gt;; Execute always
        /// stores a List&lt;string&gt;.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(true)]
        [LocDescription("PropDesc_IPList", typeof(GetVMIP))]
        [LocDisplayName("PropName_IPList", typeof(GetVMIP))]
        [LocCategory("PropCat_ListOutput", typeof(GetVMIP))]
        [BindTypes(new Type[] { typeof(string), typeof(List<string>) })]
        [Output]
        public object IPList
        {
            get { return this.GetValue(GetVMIP.IPListProperty); }
            set { this.SetValue(GetVMIP.IPListProperty, value); }
        }

    // Defines a design time property that participates in workflow change
        // tracking.
        public static DependencyProperty IPListProperty = DependencyProperty.Register("IPList", typeof(object), typeof(GetVMIP));

        
        
        // Defines what should happen when activity executes.
        // This function should return an ActivityExecutionStatus signifying
        // its result. Typically at the end of this function Closed is returned.
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
           // Expansion runs before the checks, so a bound VMInput is resolved when it is read
           // below.
           ExpandStringProperties(executionContext.Activity);
           

           try
           {
               Session session = null;
               session = GetConnection();

               // A null VM input throws before any XenAPI call is made.
               if (VMInput == null)
               {
                   throw new ArgumentNullException(Resources.ERR_Need_ValidVM_ToGetIP);
               }

               Session xenApiSession = session;
               // The VM is looked up again by UUID, so the result reflects the server's current
               // record and not the snapshot held in CTXVM.
               XenRef<VM> vmRef = VM.get_by_uuid(xenApiSession, VMInput.uuid);
               VM vmObject = VM.get_record(xenApiSession, vmRef);
               XenRef<VM_guest_metrics> vmGuestMetricsRef = vmObject.guest_metrics;
               // A VM without valid guest metrics, for example one that is halted, gets a named
               // error here instead of a failing record fetch.
               if (!XenServerUtility.IsReferenceValid(vmGuestMetricsRef))
               {
                   throw new XenServerException(String.Format(Resources.ERR_NoGuestMetrics, vmObject.name_label));
               }
               VM_guest_metrics vmGuestMetrics = VM_guest_metrics.get_record(xenApiSession, vmGuestMetricsRef);
               Dictionary<String,String> ipList = null;
               ipList = vmGuestMetrics.networks;
               List<string> ips = new List<string>();
               foreach (string key in ipList.Keys)
               {
                   ips.Add(ipList[key]);
               }
               // An empty address list is treated as an error, so IPList is only ever set to a
               // non-empty list.
               if(ips.Count==0)
               {
                   throw new Exception(Resources.ERR_NoIP_For_VM);
               }
             IPList=ips;
           
               }
            catch (Failure xenFailure)
            {
                StringBuilder strBldError = new StringBuilder();
                // Unlike AddNFSSR, this uses the Failure's Message rather than its
                // ErrorDescription parts, so the text becomes Message followed by ERR_Dot and a
                // space.
                String errDetail = xenFailure.Message;
                if (errDetail != null)
                {
                    strBldError.Append(errDetail + Resources.ERR_Dot + " ");
                }
                else
                {
                    strBldError.Append(Resources.ERR_IP_Retrieve_Failed);
                }
                throw new XenServerException(strBldError.ToString(), xenFailure);
            }
            return ActivityExecutionStatus.Closed;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getVMIP";
        }
    }
    public class GetVMIPValidator : XenServerActivityBaseValidator
    {
        /// <summary>
        /// Design-time rules run only when obj is a GetVMIP that has a parent, after base
        /// validation.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            GetVMIP getVMIPActivity = obj as GetVMIP;
            ValidationErrorCollection errors = base.Validate(manager, obj);
            //Dynamic Validation Rules
            if (getVMIPActivity != null && getVMIPActivity.Parent != null)
            {
                // Only a binding counts, so a VM input that is not bound is always reported as
                // error 101, not as a warning.
                if (!getVMIPActivity.IsBindingSet(GetVMIP.VMInputProperty))
                {
                    errors.Add(new ValidationError(String.Format(Resources.ERR_Prop0_Must_Set, GlobalUtilities.GetPropertyDisplayName(getVMIPActivity, GetVMIP.VMInputProperty.Name)), 101, false, GetVMIP.VMInputProperty.Name));
                }
                LocalUtilities.ValidateStopOnError(getVMIPActivity, ref errors); //Validate the common properties
            }

            return errors;
        }
       
    }
}
