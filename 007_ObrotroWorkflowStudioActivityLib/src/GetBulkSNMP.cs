/*
 * Defines a workflow activity that sends one SNMPv2 GetBulk request and keeps the returned values,
 * plus the validator that checks its settings at design time. The validator reads the activity's
 * dependency properties (IPAddress, OID, Community, NonRepeater, MaxRepetition) and collects
 * errors. Execute checks the same values again at run time and throws instead. The community is
 * kept as one string in CommunityProperty, and Community, HiddenPassword and PasswordData are
 * three views over it, each wrapping or unwrapping it through EncryptedPasswordInfo. Output is
 * written only after a reply whose error status is zero.
 */
#region Namespace References

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Windows.Forms;

using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager;

#endregion

namespace Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager
{
    #region Custom Validator

    /// <summary>
    /// Attached through the ActivityValidator attribute on GetBulkSNMP, so the workflow validation
    /// framework calls Validate for each instance of the activity.
    /// </summary>
    public class GetBulkSNMPValidator : System.Workflow.ComponentModel.Compiler.ActivityValidator
    {
        public override System.Workflow.ComponentModel.Compiler.ValidationErrorCollection Validate(System.Workflow.ComponentModel.Compiler.ValidationManager manager, object obj)
        {
            // The as-cast yields null for any other object type. Then, as for an activity not yet
            // placed under a parent, no checks run and an empty collection is returned.
            GetBulkSNMP callingActivity = (obj as GetBulkSNMP);
            ValidationErrorCollection errs = new System.Workflow.ComponentModel.Compiler.ValidationErrorCollection();

            if (callingActivity != null && callingActivity.Parent != null)
            {
                // For each count property: if it is bound, only the binding's validity is checked;
                // if it is unbound, a null or empty value adds a "must specify a value" error.
                // Whether the text is a number is left to Execute.
                LocalUtilities.ValidateObjectBindings(callingActivity, GetBulkSNMP.MaxRepetitionProperty, callingActivity.MaxRepetition, ref errs);
                LocalUtilities.ValidateObjectBindings(callingActivity, GetBulkSNMP.NonRepeaterProperty, callingActivity.NonRepeater, ref errs);

                // The address format is tested only when StringValidates passes, so at most one
                // address error is added per run.
                if (false == GlobalUtilities.StringValidates(callingActivity, callingActivity.IPAddress, GetBulkSNMP.IPAddressProperty))
                {
                    errs.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Properties.Resources.ERR_IPAddressEmpty), 101, false, GetBulkSNMP.IPAddressProperty.Name));
                }
                else
                {
                    if (callingActivity.IPAddress != null)
                    {
                        // A value holding a binding string is only known at run time, so the
                        // dotted-quad pattern is skipped for it.
                        if (false == GlobalUtilities.StringContainsBindingString(callingActivity.IPAddress))
                        {
                            string strRegex = @"^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
                            Regex re = new Regex(strRegex);

                            if (!(re.IsMatch(callingActivity.IPAddress)))
                            {
                                errs.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Properties.Resources.ERR_InvalidIPAddress), 101, false, GetBulkSNMP.IPAddressProperty.Name));
                            }
                        }
                    }
                }

                // A bound OID list is resolved at run time, so emptiness is only checked for a
                // literal list.
                if (callingActivity.IsBindingSet(GetBulkSNMP.OIDProperty) == false)
                {
                    if (callingActivity.OID == null)
                    {
                        // Validation writes back here: a null list is replaced on the activity
                        // itself with an empty one, so later reads of OID are not null.
                        callingActivity.OID = new System.Collections.Generic.List<string>();
                    }

                    if (callingActivity.OID.Count < 1)
                    {
                        errs.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Properties.Resources.ERR_OIDList_Empty, 101, false, GetBulkSNMP.OIDProperty.Name));
                    }
                }

                // Receives HiddenPassword, a fresh wrapper built from the stored community string,
                // and the fixed label "Community" rather than a looked-up display name.
                if (false == GlobalUtilities.PasswordValidates(callingActivity, callingActivity.HiddenPassword, GetBulkSNMP.CommunityProperty, null, "Community"))
                {
                    errs.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Properties.Resources.ERR_CommunityString_Empty), 101, false, GetBulkSNMP.CommunityProperty.Name));
                }

                // Runs last. When StopOnError is false, it adds an error if the fault-handler
                // child is missing or has no children.
                LocalUtilities.ValidateStopOnError(callingActivity, ref errs);
            }

            // Problems are reported, not thrown. Each error is added with number 101 and marked as
            // not a warning.
            return errs;
        }
    }

    #endregion

    /// <summary>
    /// These attributes connect the class to the designer: the toolbox and designer images, the
    /// validator above, the localized name and description, and the tree path under which the
    /// activity is listed.
    /// </summary>
    [System.Drawing.ToolboxBitmap(typeof(GetBulkSNMP), "Resources.000_GetBulkSNMP_h32bit_16.png")]
    [System.Workflow.ComponentModel.Compiler.ActivityValidator(typeof(GetBulkSNMPValidator))]
    [Obrotro.WorkflowStudio.CustomActivities.Designers.BaseActivityDesigner(ImageResourceName = "Resources.000_GetBulkSNMP_h32bit_32.png", AssemblyType = typeof(GetBulkSNMP))]
    [Obrotro.WorkflowStudio.Common.LocDisplayName("ActivityName_GetBulk", typeof(GetBulkSNMP))]
    [Obrotro.WorkflowStudio.Common.LocDescription("ActivityDesc_GetBulk", typeof(GetBulkSNMP))]
    [Obrotro.WorkflowStudio.Common.ActivityTreePath("ActivityTreePath_SNMP", typeof(GetBulkSNMP))]
    [System.ComponentModel.Designer(typeof(Obrotro.WorkflowStudio.CustomActivities.Designers.BaseActivityDesigner))]
    public class GetBulkSNMP : Obrotro.WorkflowStudio.User.ActivityBase
    {
        #region Dependency Properties

        /// <summary>
        /// Registered as List&lt;object&gt;, while the Output property exposes it as object.
        /// Execute assigns a List&lt;object&gt; of reply values here.
        /// </summary>
        public static readonly DependencyProperty OutputProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Output", typeof(System.Collections.Generic.List<object>), typeof(GetBulkSNMP));

        [LocDescription("PropDesc_GetBulk_Output", typeof(GetBulkSNMP))]
        [LocDisplayName("PropName_Output", typeof(GetBulkSNMP))]
        [LocCategory("ReadOnlyOutput", typeof(GetBulkSNMP))]
        [System.ComponentModel.ReadOnly(true)]
        [Output()]
        [ShowInWFSEditors()]
        [BindTypes(new System.Type[] { typeof(object) })]
        [System.ComponentModel.Browsable(true)]
        public object Output
        {
            get
            {
                // Casts the stored value to List<object>. Before Execute has run it is null, since
                // neither the registration nor the constructor sets a default.
                return (System.Collections.Generic.List<object>)base.GetValue(OutputProperty);
            }
            set
            {
                base.SetValue(OutputProperty, value);
            }
        }

        /// <summary>
        /// The target agent address. It is validated as a dotted quad unless it holds a binding
        /// string, and Execute passes it unchanged to sendQuery.
        /// </summary>
        public static DependencyProperty IPAddressProperty = System.Workflow.ComponentModel.DependencyProperty.Register("IPAddress", typeof(string), typeof(GetBulkSNMP));

        [LocDescription("PropDesc_IPAddress", typeof(GetBulkSNMP))]
        [LocDisplayName("PropName_IPAddress", typeof(GetBulkSNMP))]
        [LocCategory("Parameters", typeof(GetBulkSNMP))]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [BindTypes(new System.Type[] { typeof(string) })]
        [System.ComponentModel.Browsable(true)]
        public string IPAddress
        {
            get
            {
                return (string)base.GetValue(IPAddressProperty);
            }
            set
            {
                base.SetValue(IPAddressProperty, value);
            }
        }

        /// <summary>
        /// The one storage slot for the community, in its stored string form. Each accessor below
        /// reads or writes this slot.
        /// </summary>
        public static DependencyProperty CommunityProperty = System.Workflow.ComponentModel.DependencyProperty.Register("Community", typeof(string), typeof(GetBulkSNMP));

        [LocDescription("PropDesc_Community", typeof(GetBulkSNMP))]
        [LocDisplayName("PropName_Community", typeof(GetBulkSNMP))]
        [LocCategory("Parameters", typeof(GetBulkSNMP))]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.PasswordEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [BindTypes(new System.Type[] { typeof(string) })]
        [System.ComponentModel.Browsable(true)]
        public object Community
        {
            get
            {
                // HiddenPassword never returns null, so this branch depends only on the encryption
                // type. Values not marked NotSet (plain text) come back through
                // HiddenPassword.ToString(), and the others as the raw stored string.
                if (HiddenPassword != null && (Obrotro.WorkflowStudio.Common.CTXPasswordEncryptionType.NotSet != HiddenPassword.encryptionType))
                {
                    return HiddenPassword.ToString();
                }
                else
                {
                    return base.GetValue(CommunityProperty);
                }
            }
            set
            {
                // A null assignment is ignored, and so is any text that SetData rejects; in both
                // cases the stored value stays as it was.
                if (value != null)
                {
                    Obrotro.WorkflowStudio.Common.EncryptedPasswordInfo epi = new Obrotro.WorkflowStudio.Common.EncryptedPasswordInfo();
                    if (epi.SetData(value.ToString()))
                    {
                        string plainTextPassword = epi.DecryptPassword();
                        // If the payload decrypts to nothing, the wrapper is dropped and the
                        // stored value is cleared, so an empty community is not kept in wrapped
                        // form.
                        if (plainTextPassword == null || plainTextPassword.Length == 0)
                        {
                            this.HiddenPassword = null;
                            base.SetValue(GetSNMP.CommunityProperty, "");
                        }
                        else
                        {
                            // HiddenPassword's setter then stores epi.GetString(), the wrapped
                            // form, not the decrypted text.
                            this.HiddenPassword = epi;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Neither serialized nor shown in the grid. It is a decoded view of CommunityProperty used
        /// by Community, PasswordData, the validator and Execute.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public EncryptedPasswordInfo HiddenPassword
        {
            get
            {
                // A new wrapper is built on every read, so changing the returned object does not
                // change the activity; it must be assigned back through the setter. With no stored
                // value, an empty wrapper is returned rather than null.
                Obrotro.WorkflowStudio.Common.EncryptedPasswordInfo epi = new Obrotro.WorkflowStudio.Common.EncryptedPasswordInfo();
                string Community = (string)(base.GetValue(CommunityProperty));
                if (Community != null)
                {
                    epi.SetData(Community);
                }
                return epi;
            }
            set
            {
                if (value != null)
                {
                    // Only the wrapper's GetString() result is kept, so CommunityProperty holds
                    // either a string or null.
                    base.SetValue(CommunityProperty, value.GetString());
                }
                else
                {
                    base.SetValue(CommunityProperty, null);
                }
            }
        }

        /// <summary>
        /// The serialized form of the community. The designer serializer writes this property
        /// rather than HiddenPassword, and on load its setter restores the stored value.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Browsable(false)]
        public string PasswordData
        {
            get
            {
                if (this.HiddenPassword != null)
                {
                    return this.HiddenPassword.GetString();
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Data that SetData rejects, or that is marked NotSet (plain text), is ignored and
                // the current value stays.
                Obrotro.WorkflowStudio.Common.EncryptedPasswordInfo epi = new Obrotro.WorkflowStudio.Common.EncryptedPasswordInfo();
                if (epi.SetData(value))
                {
                    if (Obrotro.WorkflowStudio.Common.CTXPasswordEncryptionType.NotSet != epi.encryptionType)
                    {
                        this.HiddenPassword = epi;
                    }
                }
            }
        }

        /// <summary>
        /// A list of OID strings. The constructor and the validator keep it non-null, and Execute
        /// adds a .0 suffix to each entry that lacks one.
        /// </summary>
        public static DependencyProperty OIDProperty = System.Workflow.ComponentModel.DependencyProperty.Register("OID", typeof(System.Collections.Generic.List<string>), typeof(GetBulkSNMP));

        [LocDescription("PropDesc_OID", typeof(GetBulkSNMP))]
        [LocDisplayName("PropName_OID", typeof(GetBulkSNMP))]
        [LocCategory("Parameters", typeof(GetBulkSNMP))]
        [BindTypes(new System.Type[] { typeof(System.Collections.Generic.List<string>) })]
        [Editor(typeof(Obrotro.WorkflowStudio.ActivityLibrary.CustomPropertyEditors.newTreeSelectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Browsable(true)]
        public System.Collections.Generic.List<string> OID
        {
            get
            {
                return (System.Collections.Generic.List<string>)base.GetValue(OIDProperty);
            }
            set
            {
                base.SetValue(OIDProperty, value);
            }
        }

        /// <summary>
        /// Typed as object so it can hold literal text, the Num0 resource or a binding. The text is
        /// checked as an unsigned 32-bit number only in Execute.
        /// </summary>
        public static DependencyProperty NonRepeaterProperty = System.Workflow.ComponentModel.DependencyProperty.Register("NonRepeater", typeof(object), typeof(GetBulkSNMP));

        [LocDescription("PropDesc_NonRepeater", typeof(GetBulkSNMP))]
        [LocDisplayName("PropName_NonRepeater", typeof(GetBulkSNMP))]
        [LocCategory("Parameters", typeof(GetBulkSNMP))]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [BindTypes(new System.Type[] { typeof(int) })]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Browsable(true)]
        public object NonRepeater
        {
            get
            {
                return base.GetValue(NonRepeaterProperty);
            }
            set
            {
                // Null is replaced by the Num0 resource, so once the property has been assigned,
                // the getter does not return null and Execute's ToString call has a value to work
                // on.
                if (value == null)
                {
                    base.SetValue(NonRepeaterProperty, Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Properties.Resources.Num0);
                }
                else
                {
                    base.SetValue(NonRepeaterProperty, value);
                }
            }
        }

        public static DependencyProperty MaxRepetitionProperty = System.Workflow.ComponentModel.DependencyProperty.Register("MaxRepetition", typeof(object), typeof(GetBulkSNMP));

        [LocDescription("PropDesc_MaxRepetition", typeof(GetBulkSNMP))]
        [LocDisplayName("PropName_MaxRepetition", typeof(GetBulkSNMP))]
        [LocCategory("Parameters", typeof(GetBulkSNMP))]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [BindTypes(new System.Type[] { typeof(int) })]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Browsable(true)]
        public object MaxRepetition
        {
            get
            {
                return base.GetValue(MaxRepetitionProperty);
            }
            set
            {
                // Follows the same null rule as NonRepeater.
                if (value == null)
                {
                    base.SetValue(MaxRepetitionProperty, Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Properties.Resources.Num0);
                }
                else
                {
                    base.SetValue(MaxRepetitionProperty, value);
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Gives each new instance the base name getBulk.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getBulk";
        }

        /// <summary>
        /// These defaults spare Execute and the validator from null values: the OID list starts
        /// empty and both counts start as the Num0 resource.
        /// </summary>
        public GetBulkSNMP()
        {
            InitializeComponent();
            this.OID = new System.Collections.Generic.List<string>();
            this.MaxRepetition = Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Properties.Resources.Num0;
            this.NonRepeater = Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Properties.Resources.Num0;
        }
        #endregion

        #region Overridden Functions
        /// <summary>
        /// Main execution function called by Workflow Studio.
        /// </summary>
        /// <param name="executionContext">contains action context details</param>
        /// <returns>status of activity end execution</returns>
        protected override System.Workflow.ComponentModel.ActivityExecutionStatus Execute(System.Workflow.ComponentModel.ActivityExecutionContext executionContext)
        {
            // Runs before any check, so the checks below see the expanded values rather than the
            // text stored at design time.
            base.ExpandStringProperties(executionContext.Activity);

            if (OID == null)
            {
                OID = new System.Collections.Generic.List<string>();
            }
            if (OID.Count < 1)
            {
                throw new System.Exception(Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Properties.Resources.ERR_OIDList_Empty);
            }
            // Each count is checked as UInt32 text before it is converted. A failure throws with
            // the property's friendly name and ends the activity.
            if (false == Obrotro.WorkflowStudio.Common.GlobalUtilities.IsValidUInt32Value(MaxRepetition.ToString()))
            {
                throw new System.Exception(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Properties.Resources.ERR_UInt0_value, LocalUtilities.GetFriendlyName(this, MaxRepetitionProperty)));
            }
            if (false == Obrotro.WorkflowStudio.Common.GlobalUtilities.IsValidUInt32Value(NonRepeater.ToString()))
            {
                throw new System.Exception(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Properties.Resources.ERR_UInt0_value, LocalUtilities.GetFriendlyName(this, NonRepeaterProperty)));
            }

            Obrotro.SNMP.ComplexTypes.GetBulkPDU getBulkPDU = new Obrotro.SNMP.ComplexTypes.GetBulkPDU();
            Obrotro.SNMP.ComplexTypes.VarBindList vblist = new Obrotro.SNMP.ComplexTypes.VarBindList();
            foreach (string oidValue in OID)
            {
                // Each OID is made to end in .0. For example, 1.3.6.1.2.1.1.1 is sent as
                // 1.3.6.1.2.1.1.1.0, while 1.3.6.1.2.1.1.5.0 is sent as given.
                if (false == (oidValue.EndsWith(".0")))
                {
                    vblist.addVarBind(oidValue + ".0");
                }
                else
                {
                    vblist.addVarBind(oidValue);
                }
            }
            // Both counts are parsed again from their text. The argument order is the fixed 1,
            // then NonRepeater, then MaxRepetition, then the binding list.
            getBulkPDU.buildPDU(1, System.Convert.ToInt32(NonRepeater.ToString()),
                System.Convert.ToInt32(MaxRepetition.ToString()), vblist);

            Obrotro.SNMP.ComplexTypes.SNMPPacket sp = new Obrotro.SNMP.ComplexTypes.SNMPPacket();
            string communityString = null;
            // A null Community stops the run with an exception. Otherwise GetPasswordValue
            // receives both the public value and the wrapper.
            if (Community != null)
            {
                communityString = Obrotro.WorkflowStudio.Common.GlobalUtilities.GetPasswordValue(Community, this.HiddenPassword);
            }
            else
            {
                throw new System.Exception(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Properties.Resources.ERR_CommunityString_Empty));
            }

            // GetBulk is an SNMPv2 operation, so the packet is built as version two. sendQuery
            // then returns the reply packet, from which the response PDU is extracted.
            sp.buildPacket(Obrotro.SNMP.SNMPCommon.snmpVersion.two, communityString, getBulkPDU);
            Obrotro.SNMP.ComplexTypes.SNMPPacket spResponse = Obrotro.SNMP.SNMPUtilities.SNMPmanager.sendQuery(IPAddress, sp);
            Obrotro.SNMP.ComplexTypes.ResponsePDU responsePDU = (Obrotro.SNMP.ComplexTypes.ResponsePDU)spResponse.getPDU(typeof(Obrotro.SNMP.ComplexTypes.ResponsePDU));

            // A nonzero error status throws a message combining the library's text for that status
            // with the error index. In that case Output keeps its earlier value.
            if (responsePDU.getErrorStatus() != 0)
            {
                throw new System.Exception(Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Properties.Resources.ERR + Obrotro.SNMP.SNMPUtilities.SNMPmanager.errorString(responsePDU.getErrorStatus()) + " " +
                    Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Properties.Resources.ERR_Index + responsePDU.getErrorIndex());
            }
            else
            {
                Obrotro.SNMP.ComplexTypes.VarBindList responseVBL = responsePDU.getVarBindList();
                System.Collections.Generic.List<object> vbResult = new System.Collections.Generic.List<object>();

                // Values are collected in reply order, without their OIDs. A GetBulk reply can
                // hold more bindings than were requested, so the list length follows the reply,
                // not OID.Count.
                for (int counter = 0; counter < responseVBL.getVarBindCount(); counter++)
                {
                    vbResult.Add(responseVBL.getVarBind(counter).getValue());
                }
                this.Output = vbResult;
            }
            // Closed is returned only after Output has been set; every failure leaves by exception
            // instead.
            return System.Workflow.ComponentModel.ActivityExecutionStatus.Closed;
        }
        #endregion
    }
}
