/*
 * Implements a workflow activity that waits until an SNMP trap whose OID is in the configured list
 * arrives, then stores that trap's variable-binding values in Output. Execute loops on
 * SNMPmanager.receiveTrap and discards each trap that is neither version one nor version two, or
 * whose derived trap OID is not in OID. For version-one traps, the OID is built from the
 * enterprise OID plus, for enterprise-specific traps, the specific trap ID; for version-two traps,
 * it is read from the second binding. A per-version helper then extracts the values, and the
 * version-two helper skips the first two bindings. A nested validator reports an empty, unbound
 * OID list at design time.
 */
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.SNMP.ComplexTypes;
using Obrotro.SNMP.SNMPCommon;
using Obrotro.SNMP.BasicTypes;

namespace Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager
{
    [LocDescription("ActivityDesc_ReceiveTrap", typeof(ReceiveTrap))]
    [Designer(typeof(BaseActivityDesigner))]
    [ToolboxBitmap(typeof(ReceiveTrap), "Resources.000_ReceiveTrap_h32bit_16.png")]
    [LocDisplayName("ActivityName_ReceiveTrap", typeof(ReceiveTrap))]
    [ActivityTreePath("ActivityTreePath_SNMP", typeof(ReceiveTrap))]
    [ActivityValidator(typeof(ReceiveTrap.ReceiveTrapValidator))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_ReceiveTrap_h32bit_32.png", AssemblyType = typeof(ReceiveTrap))]

    public class ReceiveTrap : ActivityBase
    {
        #region constructors
        private void InitializeComponent()
        {
            this.Name = "receiveTrap";
        }

        public ReceiveTrap()
        {
            this.InitializeComponent();
            // Starts with an empty list so the validator and Execute never begin from null; both
            // still report an error while it stays empty.
            this.OID = new List<string>();
        }
        #endregion

        #region Dependency Properties
        /// <summary>
        /// Output is registered as object, while the getter casts to List&lt;object&gt;, the type
        /// Execute stores.
        /// </summary>
        public static readonly DependencyProperty OutputProperty = DependencyProperty.Register("Output", typeof(object), typeof(ReceiveTrap));
        public static DependencyProperty OIDProperty = DependencyProperty.Register("OID", typeof(List<string>), typeof(ReceiveTrap));
        #endregion

        #region Properties
        /// <summary>
        /// Define the output parameter label.
        /// </summary>
        [LocDisplayName("PropName_Output", typeof(ReceiveTrap))]
        [LocDescription("PropDesc_ReceiveTrap_Output", typeof(ReceiveTrap))]
        [LocCategory("ReadOnlyOutput", typeof(ReceiveTrap))]
        [ReadOnly(true)]
        [BindTypes(new Type[] { typeof(object) })]
        [ShowInWFSEditors]
        [Output]
        [Browsable(true)]
        public object Output
        {
            get
            {
                return (List<object>)base.GetValue(OutputProperty);
            }
            set
            {
                base.SetValue(OutputProperty, value);
            }
        }
        /// <summary>
        /// Define the OID parameter.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [BindTypes(new Type[] { typeof(List<string>) })]
        [LocDescription("PropDesc_Trap_OID", typeof(ReceiveTrap))]
        [LocCategory("Parameters", typeof(ReceiveTrap))]
        [LocDisplayName("PropName_Trap_OID", typeof(ReceiveTrap))]
        [Browsable(true), Editor(typeof(Obrotro.WorkflowStudio.ActivityLibrary.CustomPropertyEditors.newListSelectEditor), typeof(UITypeEditor))]
        public List<string> OID
        {
            // Trap OIDs to wait for. Each is compared by exact, case-sensitive string equality
            // with the OID derived from each received trap.
            get
            {
                return (List<string>)this.GetValue(OIDProperty);
            }
            set
            {
                this.SetValue(OIDProperty, value);
            }
        }
        #endregion

        #region Validator
        /// <summary>
        /// The activity validator validator.
        /// </summary>
        public class ReceiveTrapValidator : ActivityValidator
        {
            public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
            {
                ReceiveTrap agent = obj as ReceiveTrap;
                ValidationErrorCollection result = new ValidationErrorCollection();

                // Checks run only for an activity placed under a parent; otherwise an empty
                // collection is returned.
                if (agent != null && agent.Parent != null)
                {
                    // Only an unbound list is checked. A null list is replaced on the activity
                    // itself, so validation can change the activity's state.
                    if (!agent.IsBindingSet(ReceiveTrap.OIDProperty))
                    {
                        if (agent.OID == null)
                        {
                            agent.OID = new List<string>();
                        }

                        if (agent.OID.Count < 1)
                        {
                            result.Add(new ValidationError(Properties.Resources.ERR_TrapOIDList_Empty, 101, false, ReceiveTrap.OIDProperty.Name));
                        }
                    }

                    ActivityUtilities.LocalUtilities.ValidateStopOnError(agent, ref result);
                 }
                 return result;
             }
        }
        #endregion

        #region Execution Activity method
        /// <summary>
        /// Execution handler.
        /// </summary>
       protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
       {
           //resolve strings
           ExpandStringProperties(executionContext.Activity);

           // Null is normalized to an empty list, so the empty-list error is thrown instead of a
           // null reference.
           if (OID == null)
           {
               OID = new List<string>();
           }

           if (OID.Count < 1)
           {
               throw new Exception(Properties.Resources.ERR_TrapOIDList_Empty);
           }

           bool OIDValid = false;
           SNMPPacket receivedTrap = null;
           snmpVersion version = snmpVersion.invalid;
           // Loops until a trap passes the OID check. Each non-matching trap, and each trap whose
           // version is neither one nor two, is discarded, and the next trap is awaited.
           while (!OIDValid)
           {
               receivedTrap = Obrotro.SNMP.SNMPUtilities.SNMPmanager.receiveTrap();
               version = receivedTrap.getVersion();

               if (version == snmpVersion.one)
               {
                   OIDValid = isReceivedTrapV1Expected(receivedTrap.getPDU(typeof(TrapV1PDU)));
               }
               else if (version == snmpVersion.two)
               {
                   OIDValid = isReceivedTrapV2Expected(receivedTrap.getPDU(typeof(TrapV2PDU)));
               }
           }

           List<object> trapValueList = null;
           // version holds the version of the accepted trap, and the loop only accepts traps of
           // version one or two.
           if (version == snmpVersion.one)
           {
               trapValueList = getValueListTrapV1(receivedTrap.getPDU(typeof(TrapV1PDU)));
           }
           else if (version == snmpVersion.two)
           {
               trapValueList = getValueListTrapV2(receivedTrap.getPDU(typeof(TrapV2PDU)));
           }
           else
           {
               throw new Exception(Properties.Resources.ERR_InvalidTrap_Version + receivedTrap.getVersion());
           }
           this.Output = trapValueList;

           return ActivityExecutionStatus.Closed;
       }
       #endregion

        #region Utility methods

        /// <summary>
        /// Collects every binding value of a version-one trap, in order.
        /// </summary>
        private List<object> getValueListTrapV1(SNMPObject snmpObject)
        {

            // type cast SNMPObject to TrapV1PDU 
            TrapV1PDU receivedTrapV1 = (TrapV1PDU)snmpObject;

            List<object> vlist = new List<object>();

            // iterate through the varbindlist & collect the varbind values 1 by 1
            VarBindList varList = receivedTrapV1.getVarBindList();
            VarBind varBind = null;
            for (int i = 0, count = varList.getVarBindCount(); i < count; i++)
            {
                varBind = varList.getVarBind(i);
                vlist.Add(varBind.getValue());
            }

            return vlist;
        }

        /// <summary>
        /// Binding values of a version-two trap, in order; a trap with two or fewer bindings yields
        /// an empty list.
        /// </summary>
        private List<object> getValueListTrapV2(SNMPObject snmpObject)
        {

            // type cast SNMPObject to TrapV2PDU 
            TrapV2PDU receivedTrapV2 = (TrapV2PDU)snmpObject;

            List<object> vlist = new List<object>();

            // iterate through the varbindlist & collect the varbind values 1 by 1
            VarBindList varList = receivedTrapV2.getVarBindList();
            VarBind varBind = null;
            // Index: 0 - system up time, 1 - trap Oid, 2.. - values which are most likely realevant
            for (int i = 2, count = varList.getVarBindCount(); i < count; i++)
            {
                varBind = varList.getVarBind(i);
                vlist.Add(varBind.getValue());
            }

            return vlist;
        }

        /// <summary>
        /// validate that the trap that was received is as expected by the caller.
        /// </summary>
        private bool isReceivedTrapV1Expected(SNMPObject snmpObject)
        {
            // type cast SNMPObject to TrapV1PDU 
            TrapV1PDU receivedTrapV1 = (TrapV1PDU)snmpObject;
            // For example, enterprise "1.2.3" with generic ID 6 (enterprise-specific in SNMPv1)
            // and specific ID 5 gives "1.2.3.0.5". Any other generic ID leaves just "1.2.3", so
            // such traps match on the enterprise OID alone.
            string enterPriseOID = receivedTrapV1.getEnterpriseOID();
            StringBuilder receivedTrapOID = new StringBuilder(enterPriseOID);

            if (receivedTrapV1.getGenericTrapID() == 6)
            {
                receivedTrapOID.Append(".0." + receivedTrapV1.getSpecifiTrapID());
            }

            if (this.OID.Contains(receivedTrapOID.ToString()))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private bool isReceivedTrapV2Expected(SNMPObject snmpObject)
        {
            //get VarbindList from trapV2 PDU
            TrapV2PDU receivedTrapV2 = (TrapV2PDU)snmpObject;

            //get Trap oid
            VarBindList varList = receivedTrapV2.getVarBindList();
            // Binding 1 carries the trap OID. Its value is cast directly to string, so the cast
            // throws InvalidCastException if the value is of another type.
            VarBind varBind = varList.getVarBind(1);
            string receivedTrapOID = (string)varBind.getValue();
            if (this.OID.Contains(receivedTrapOID.ToString()))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

    }
}
