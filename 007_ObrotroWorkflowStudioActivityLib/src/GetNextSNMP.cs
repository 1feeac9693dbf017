/*
 * Implements a workflow activity that sends one SNMP GetNext request and stores the values of the
 * returned variable bindings in its Output property, plus a validator that checks its settings at
 * design time. At run time Execute expands string properties, requires a non-empty OID list and a
 * Version matching one of the two entries in versionList, appends ".0" to each OID lacking it, and
 * builds the PDU and packet with the resolved community string before sending it to IPAddress.
 * Community, HiddenPassword and PasswordData are three views over one stored string in
 * CommunityProperty: the setters parse values into an EncryptedPasswordInfo, and the getters
 * rebuild one from that string on each read. The Version getter also publishes versionList to the
 * shared DropDownList editor.
 */
using Obrotro.SNMP.ComplexTypes;
using Obrotro.SNMP.SNMPCommon;
using Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Utilities;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Text.RegularExpressions;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;

namespace Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager
{
    [Designer(typeof(BaseActivityDesigner))]
    [LocDisplayName("ActivityName_GetNext", typeof(GetNextSNMP))]
    [LocDescription("ActivityDesc_GetNext", typeof(GetNextSNMP))]
    [ActivityTreePath("ActivityTreePath_SNMP", typeof(GetNextSNMP))]
    [ActivityValidator(typeof(GetNextSNMPValidator))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_GetNextSNMP_h32bit_32.png", AssemblyType = typeof(GetNextSNMP))]
    [ToolboxBitmap(typeof(GetNextSNMP), "Resources.000_GetNextSNMP_h32bit_16.png")]

    public class GetNextSNMP : ActivityBase
    {
        #region private member
        /// <summary>
        /// Accepted Version strings, filled from resources in the constructor; Execute compares
        /// Version against them case-insensitively, and the Version getter hands them to the
        /// drop-down editor.
        /// </summary>
        private string[] versionList;
        #endregion

        #region constructors
        public GetNextSNMP()
        {
            ///<summary>
            /// Constructor.
            /// </summary>
            this.InitializeComponent();
            // Exactly two entries; Execute rejects any Version that matches neither of them.
            versionList = new string[2];
            versionList[0] = Properties.Resources.VersionStr_One;
            versionList[1] = Properties.Resources.VersionStr_Two;
            // The default version is the first entry; the Version setter also falls back to it for
            // null or empty input.
            this.Version = Properties.Resources.VersionStr_One;
            // Starts with an empty list so the validator and Execute see a list rather than null;
            // both still report an error while it stays empty.
            this.OID = new List<string>();
        }
        #endregion

        #region private members
        /// <summary>
        /// Initilaize component name.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "getNext";
        }
        #endregion

        #region Dependency Properties
        /// <summary>
        /// Define the output parameter.
        /// </summary>
        [LocCategory("ReadOnlyOutput", typeof(GetNextSNMP))]
        [ReadOnly(true)]
        [Output]
        [LocDescription("PropDesc_GetNext_Output", typeof(GetNextSNMP))]
        [BindTypes(new Type[] { typeof(object) })]
        [Browsable(true)]
        [LocDisplayName("PropName_Output", typeof(GetNextSNMP))]
        [ShowInWFSEditors]
        public object Output
        {
            get
            {
                // The stored value is cast to List<object>, the type OutputProperty is registered
                // with and the type Execute writes here.
                return (List<object>)base.GetValue(OutputProperty);
            }
            set
            {
                base.SetValue(OutputProperty, value);
            }
        }
        /// <summary>
        /// Define the IPAddress parameter.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [BindTypes(new Type[] { typeof(string) })]
        [LocDescription("PropDesc_IPAddress", typeof(GetNextSNMP))]
        [LocCategory("Parameters", typeof(GetNextSNMP))]
        [LocDisplayName("PropName_IPAddress", typeof(GetNextSNMP))]

        public string IPAddress
        {
            get
            {
                return (string)this.GetValue(IPAddressProperty);
            }
            set
            {
                this.SetValue(IPAddressProperty, value);
            }
        }
        /// <summary>
        /// Define the Community parameter.
        /// </summary>
        [LocDisplayName("PropName_Community", typeof(GetNextSNMP))]
        [LocDescription("PropDesc_Community", typeof(GetNextSNMP))]
        [Editor(typeof(PasswordEditor), typeof(UITypeEditor))]
        [LocCategory("Parameters", typeof(GetNextSNMP))]
        [Browsable(true)]
        [BindTypes(new Type[] { typeof(string) })]
        public object Community
        {
            get
            {
                // The HiddenPassword getter never returns null, so unless the stored data is of
                // type NotSet (plain text) the caller receives HiddenPassword.ToString() instead of the raw
                // stored string.
                if (HiddenPassword != null && HiddenPassword.encryptionType != CTXPasswordEncryptionType.NotSet)
                {
                    return HiddenPassword.ToString();
                }
                // Plain-text data is returned exactly as stored.
                return base.GetValue(CommunityProperty);
            }
            set
            {
                // A null value is ignored and the stored community is left unchanged.
                if (value != null)
                {
                    EncryptedPasswordInfo newData = new EncryptedPasswordInfo();

                    // Only values SetData accepts are stored; anything it rejects leaves the
                    // current community untouched.
                    if (newData.SetData(value.ToString()))
                    {
                        // check decryption just for validation
                        string sTmp = newData.DecryptPassword();

                        // If the data parses but decrypts to null or empty, the community is
                        // cleared. HiddenPassword = null writes null first, and the following
                        // SetValue replaces it with an empty string.
                        if (sTmp == null || sTmp.Length == 0)
                        {
                            HiddenPassword = null;
                            base.SetValue(CommunityProperty, "");
                            return;
                        }
                        // Storing goes through the HiddenPassword setter, which writes
                        // newData.GetString() into CommunityProperty.
                        HiddenPassword = newData;
                    }
                }
                return;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public EncryptedPasswordInfo HiddenPassword
        {
            get
            {
                // A fresh object is built on every read, so changes to the returned instance are
                // not kept unless it is assigned back through the setter.
                EncryptedPasswordInfo newData = new EncryptedPasswordInfo();

                string sValue = (string)base.GetValue(CommunityProperty);
                if (sValue != null)
                {
                    // this check also initializes the object as well
                    if (newData.SetData(sValue))
                    {
                    }
                }

                // When the stored string is null or SetData rejects it, the caller gets the object
                // in its freshly constructed state.
                return newData;
            }
            set
            {
                if (value != null)
                {
                    // CommunityProperty holds this serialized form, so Community, HiddenPassword
                    // and PasswordData all read back from this one string.
                    base.SetValue(CommunityProperty, value.GetString());
                }
                else
                {
                    base.SetValue(CommunityProperty, null);
                }
            }
        }

        /// <summary>
        /// Visible to designer serialization, so the stored community string is saved and reloaded
        /// through this property, while HiddenPassword is hidden from it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        public string PasswordData
        {
            get
            {
                if (HiddenPassword != null)
                {
                    return HiddenPassword.GetString();
                }
                return null;
            }
            set
            {
                EncryptedPasswordInfo newData = new EncryptedPasswordInfo();

                // Data of type NotSet (plain text), or data SetData rejects, is dropped on load and the
                // current value is kept.
                if (newData.SetData(value) && (newData.encryptionType != CTXPasswordEncryptionType.NotSet))
                {
                    HiddenPassword = newData;
                }
            }

        }

        /// <summary>
        /// OIDs to query. Execute appends ".0" to each entry without that suffix before sending it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [BindTypes(new Type[] { typeof(List<string>) })]
        [LocCategory("Parameters", typeof(GetNextSNMP))]
        [LocDisplayName("PropName_OID", typeof(GetNextSNMP))]
        [Browsable(true)]
        [LocDescription("PropDesc_OID", typeof(GetNextSNMP))]
        [Editor(typeof(Obrotro.WorkflowStudio.ActivityLibrary.CustomPropertyEditors.newTreeSelectEditor), typeof(UITypeEditor))]
        public List<string> OID
        {
            get
            {
                return (List<string>)this.GetValue(OIDProperty);
            }
            set
            {
                this.SetValue(OIDProperty, value);
            }
        }

        /// <summary>
        /// Define the Version parameter.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [BindTypes(new Type[] { typeof(string), typeof(int) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [Browsable(true)]
        [LocDisplayName("PropName_Version", typeof(GetNextSNMP))]
        [LocDescription("PropDesc_Version", typeof(GetNextSNMP))]
        [LocCategory("Parameters", typeof(GetNextSNMP))]
        public object Version
        {
            get
            {
                // Every read sets the static DropDownList.listEntries to this activity's
                // versionList, so the Version editor offers these two entries.
                DropDownList.listEntries = versionList;
                return this.GetValue(VersionProperty);
            }
            set
            {
                // A null or empty value stores the first resource version string. Any other value,
                // including whitespace-only text, is stored as given and is only checked in
                // Execute.
                if (value != null && value.ToString().Length > 0)
                {
                    this.SetValue(VersionProperty, value);
                }
                else
                    this.SetValue(VersionProperty, Properties.Resources.VersionStr_One);
            }
        }

        /// <summary>
        /// Registered types: Output as List&lt;object&gt;, Community as string holding the
        /// serialized password data, and Version as object so it can be bound to a string or an
        /// int.
        /// </summary>
        public static readonly DependencyProperty OutputProperty = DependencyProperty.Register("Output", typeof(List<object>), typeof(GetNextSNMP));
        public static DependencyProperty IPAddressProperty = DependencyProperty.Register("IPAddress", typeof(string), typeof(GetNextSNMP));
        public static DependencyProperty CommunityProperty = DependencyProperty.Register("Community", typeof(string), typeof(GetNextSNMP));
        public static DependencyProperty OIDProperty = DependencyProperty.Register("OID", typeof(List<string>), typeof(GetNextSNMP));
        public static DependencyProperty VersionProperty = DependencyProperty.Register("Version", typeof(object), typeof(GetNextSNMP));
        #endregion

        #region Execution Activity method
        /// <summary>
        /// Execution handler.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            //resolve strings
            ExpandStringProperties(executionContext.Activity);

            // A null list is replaced before the count check, so the empty-list message is thrown
            // instead of a null reference.
            if (OID == null)
            {
                OID = new List<string>();
            }

            if (OID.Count < 1)
            {
                throw new Exception(Properties.Resources.ERR_OIDList_Empty);
            }

            if (Version == null)
            {
                throw new Exception(Properties.Resources.ERR_Version_Empty);
            }

            // Also rejects a Version whose text is empty.
            if (this.Version == null || this.Version.ToString() == "")
            {
                throw new Exception(Properties.Resources.ERR_Version_Empty);
            }

            bool bVerExist = false;
            int cur_idx = 0;
            // Linear, case-insensitive search in which Version is trimmed and the entries are only
            // lower-cased. For example, " X " matches an entry "x". cur_idx is advanced inside the
            // comparison, so the loop ends after the last entry.
            while (cur_idx < this.versionList.Length)
            {
                if (this.Version.ToString().Trim().ToLower() == this.versionList[cur_idx++].ToLower())
                {
                    bVerExist = true;
                    break;
                }
            }

            if (!bVerExist)
            {
                // The message includes the rejected Version value.
                throw new Exception(String.Format(Properties.Resources.ERR_Version0_Invalid, this.Version));
            }

            // initialize the GetNext PDU
            GetNextPDU getpduParam = new GetNextPDU();

            //initialize the Varbind list
            VarBindList vbList = new VarBindList();

            foreach (string oidValue in this.OID)
            {
                if (!oidValue.EndsWith(".0"))
                {
                    vbList.addVarBind(oidValue + ".0");
                }
                else
                {
                    vbList.addVarBind(oidValue);
                }
            }

            // build GetNextPDU pdu with value null, and errorstatus, errorindex 0
            // VarBindlist is obtained from vbList.
            getpduParam.buildPDU(1, 0, 0, vbList);

            // build the SNMP Packet
            SNMPPacket snmpPkt = new SNMPPacket();

            string communityValue = null;          
            // The value placed in the packet is resolved from both the Community text and the
            // parsed HiddenPassword; a null Community stops execution with an error.
            if (this.Community != null)
            {           
                communityValue = GlobalUtilities.GetPasswordValue(this.Community, HiddenPassword);
            }
            else
            {
                throw new Exception(Properties.Resources.ERR_CommunityString_Empty);
            }

            // VersionHandler trims and lower-cases the text, maps "1", "2" and "3" to the matching
            // enum value, and maps any other text to version one.
            snmpPkt.buildPacket(VersionHandler.getVersionTypeEnum(this.Version.ToString()), communityValue, getpduParam);

            // Send the request and receive the response
            SNMPPacket recvPkt = Obrotro.SNMP.SNMPUtilities.SNMPmanager.sendQuery(this.IPAddress, snmpPkt);

            // The reply is read as a ResponsePDU. A nonzero error status becomes an exception that
            // carries the status text and the error index.
            ResponsePDU responsePdu = (ResponsePDU)recvPkt.getPDU(typeof(ResponsePDU));
        
            if (responsePdu.getErrorStatus() != 0)
            {
                throw new Exception(Properties.Resources.ERR + Obrotro.SNMP.SNMPUtilities.SNMPmanager.errorString(responsePdu.getErrorStatus()) + " " + Properties.Resources.ERR_Index + responsePdu.getErrorIndex());
            }
            else
            {
                VarBindList vb = responsePdu.getVarBindList();
                List<object> resultList = new List<object>();
                // Values are collected in the reply's order without their OIDs, so Output[i] is
                // the value of the i-th variable binding of the response.
                for (int index = 0; index < vb.getVarBindCount(); index++)
                {
                    resultList.Add(vb.getVarBind(index).getValue());
                }
                // Output is written only on success, and the activity closes within this single
                // call.
                this.Output = resultList;
                return ActivityExecutionStatus.Closed;
            }
        }
        #endregion
    }

    #region Validator
    /// <summary>
    /// The activity validator validator.
    /// </summary>
    public class GetNextSNMPValidator : ActivityValidator
    {
        /// <summary>
        /// Reports design-time errors for the activity: the Version binding, the IP address, the
        /// community, the OID list and the stop-on-error setting.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            GetNextSNMP agent = obj as GetNextSNMP;
            ValidationErrorCollection result = new ValidationErrorCollection();

            // Checks run only for an activity placed under a parent; otherwise an empty collection
            // is returned.
            if (agent != null && agent.Parent != null)
            {
                ActivityUtilities.LocalUtilities.ValidateObjectBindings(agent, GetNextSNMP.VersionProperty, agent.Version, ref result);

                // Validate the IP address
                if (!GlobalUtilities.StringValidates(agent, agent.IPAddress, GetNextSNMP.IPAddressProperty))
                {
                    result.Add(new ValidationError(String.Format(Properties.Resources.ERR_IPAddressEmpty), 101, false, GetNextSNMP.IPAddressProperty.Name));
                }
                else if (agent.IPAddress != null && !GlobalUtilities.StringContainsBindingString(agent.IPAddress))
                {
                    string pattern = @"^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
                    Regex r = new Regex(pattern);
                    if (!r.IsMatch(agent.IPAddress))
                    {
                        result.Add(new ValidationError(String.Format(Properties.Resources.ERR_InvalidIPAddress), 101, false, GetNextSNMP.IPAddressProperty.Name));
                    }
                }

                // The community is validated through the parsed HiddenPassword object rather than
                // through the Community text.
                if (!GlobalUtilities.PasswordValidates(agent, agent.HiddenPassword, GetNextSNMP.CommunityProperty, null, "Community"))
                {
                    result.Add(new ValidationError(String.Format(Properties.Resources.ERR_CommunityString_Empty), 101, false, GetNextSNMP.CommunityProperty.Name));
                }

                // The empty-list check applies only when OID is not bound; a bound list is checked
                // at run time by Execute.
                if (!agent.IsBindingSet(GetNextSNMP.OIDProperty))
                {
                    if (agent.OID == null)
                    {
                        // A null OID is replaced with an empty list on the activity itself, so
                        // validation can change the activity's state.
                        agent.OID = new List<string>();
                    }

                    if (agent.OID.Count < 1)
                    {
                        result.Add(new ValidationError(Properties.Resources.ERR_OIDList_Empty, 101, false, GetNextSNMP.OIDProperty.Name));
                    }
                }

                ActivityUtilities.LocalUtilities.ValidateStopOnError(agent, ref result);
 

            }
            return result;
        }
    }
    #endregion
}
