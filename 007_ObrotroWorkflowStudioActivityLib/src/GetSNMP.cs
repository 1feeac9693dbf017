/*
 * Defines a workflow activity that sends an SNMP get request for a list of OIDs to one IP address
 * and stores the returned values in Output, together with the validator that checks its settings
 * at design time. Execute expands bound string properties first. It then checks the OID list, the
 * version and the community, builds a GetPDU and wraps it in a packet. After sending the query it
 * either throws on an error status or copies each returned value into a new list. The community
 * lives in CommunityProperty as a single string, and the Community, HiddenPassword and
 * PasswordData properties are three views that read and write that one value.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Diagnostics;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Properties;

using GALRETIAActivityLibrary = Obrotro.WorkflowStudio.ActivityLibrary;
using GALRETIACommon = Obrotro.WorkflowStudio.Common;
using GALRETIAActivities = Obrotro.WorkflowStudio.CustomActivities;
using ActLibProps = Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Properties;
using GALRETIAPropertyEditors = Obrotro.WorkflowStudio.CustomActivities.Editors;

using GALRETIANetworkUtilities = Obrotro.SNMP.SNMPUtilities;
using ActLibUtils = Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager.Utilities;

namespace Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager
{
    /// <summary>
    /// Activity whose Execute does all its work synchronously and returns Closed, so it never stays
    /// in the executing state.
    /// </summary>
    [ToolboxBitmap(typeof(GetSNMP), "Resources.000_GetSNMP_h32bit_16.png")]
    [LocDescription("ActivityDesc_Get", typeof(GetSNMP))]
    [LocDisplayName("ActivityName_Get", typeof(GetSNMP))]
    [ActivityTreePath("ActivityTreePath_SNMP", typeof(GetSNMP))]
    [ActivityValidator(typeof(GetSNMPValidator))]
    [GALRETIAActivities.Designers.BaseActivityDesigner(AssemblyType = typeof(GetSNMP), ImageResourceName = "Resources.000_GetSNMP_h32bit_32.png")]
    [System.ComponentModel.Designer(typeof(GALRETIAActivities.Designers.BaseActivityDesigner))]
    public class GetSNMP : User.ActivityBase
    {
        #region Properties

        /// <summary>
        /// Execute stores a new list here on each successful run, with one entry per variable
        /// binding in the order the response lists them.
        /// </summary>
        public static readonly DependencyProperty OutputProperty = DependencyProperty.Register("Output",
            typeof(List<object>), typeof(GetSNMP));
        [GALRETIAActivities.Editors.Output]
        [GALRETIAActivities.Editors.BindTypes(typeof(object))]
        [GALRETIAActivities.Editors.ShowInWFSEditors]
        [LocDisplayName("PropName_Output", typeof(GetSNMP))]
        [LocDescription("PropDesc_Get_Output", typeof(GetSNMP))]
        [LocCategory("ReadOnlyOutput", typeof(GetSNMP))]
        [ReadOnly(true)]
        [Browsable(true)]
        public object Output
        {
            get
            {
                return (List<object>)GetValue(OutputProperty);
            }
            set
            {
                SetValue(OutputProperty, value);
            }
        }

        /// <summary>
        /// Passed unchanged to SNMPmanager.sendQuery; the validator checks its dotted-quad form
        /// only when it holds no binding string.
        /// </summary>
        public static DependencyProperty IPAddressProperty =
            DependencyProperty.Register("IPAddress", typeof(string), typeof(GetSNMP));
        [GALRETIAActivities.Editors.BindTypes(typeof(string))]
        [Editor(typeof(GALRETIAPropertyEditors.TextEditor),typeof(UITypeEditor))]
        [LocDisplayName("PropName_IPAddress", typeof(GetSNMP))]
        [LocDescription("PropDesc_IPAddress", typeof(GetSNMP))]
        [LocCategory("Parameters", typeof(GetSNMP))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string IPAddress
        {
            get
            {
                return ((string)GetValue(IPAddressProperty));
            }
            set
            {
                SetValue(IPAddressProperty, value);
            }
        }

        /// <summary>
        /// Holds the serialized string of an EncryptedPasswordInfo (from GetString), an empty
        /// string after an empty password was set, or null.
        /// </summary>
        public static DependencyProperty CommunityProperty =
            DependencyProperty.Register("Community", typeof(string), typeof(GetSNMP));
        [GALRETIAActivities.Editors.BindTypes(typeof(string))]
        [Editor(typeof(GALRETIAPropertyEditors.PasswordEditor), typeof(UITypeEditor))]
        [LocDisplayName("PropName_Community", typeof(GetSNMP))]
        [LocDescription("PropDesc_Community", typeof(GetSNMP))]
        [LocCategory("Parameters", typeof(GetSNMP))]
        [Browsable(true)]
        public object Community
        {
            get  //for UI display
            {
                // HiddenPassword never returns null, because its getter always builds a new
                // wrapper. Every read of Community therefore reparses the stored string. Only
                // NotSet (plain text) values are shown as the raw stored string.
                if (HiddenPassword != null && HiddenPassword.encryptionType !=
                    GALRETIACommon.CTXPasswordEncryptionType.NotSet)
                {
                    //We don't want to show encrypted data on the UI
                    return HiddenPassword.ToString();
                }
                else
                {
                    return GetValue(CommunityProperty);
                }
            }
            set //for UI display
            {
                // A null value is ignored, and so is a value whose SetData fails; in both cases
                // the stored community stays as it was.
                if (value != null)
                {
                    GALRETIACommon.EncryptedPasswordInfo pass = new GALRETIACommon.EncryptedPasswordInfo();

                    //If the password is an empty string encryptData will return a data string where the value has 
                    //been encrypted but DecryptPassword will return an empty space string so we need to account for that.
                    if (pass.SetData(value.ToString()))
                    {
                        string actualPwd = pass.DecryptPassword();
                        // An empty decrypted password clears the community instead of storing an
                        // encrypted empty value.
                        if (actualPwd == null || actualPwd.Length == 0)
                        {
                            // Order matters: the HiddenPassword setter writes null, and the next
                            // line overwrites it so the stored value ends up as string.Empty, not
                            // null.
                            HiddenPassword = null;
                            SetValue(CommunityProperty, string.Empty);
                        }
                        else
                        {
                            // Goes through the HiddenPassword setter, which stores
                            // pass.GetString() rather than the raw value passed in.
                            HiddenPassword = pass;     
                        }
                    }
                }
            }
        }

        /* This is the property that is bound by the dependency property. Basically its a wrapper object
           that has the extra properties encryption type and source. It is hidden from the UI */
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] 
        [Browsable(false)]
        public GALRETIACommon.EncryptedPasswordInfo HiddenPassword
        {
            get
            {
                // A fresh wrapper is parsed from the stored string on every read, so changing the
                // returned object has no effect until it is assigned back to HiddenPassword.
                GALRETIACommon.EncryptedPasswordInfo pass = new GALRETIACommon.EncryptedPasswordInfo();
                string passString = (string)GetValue(CommunityProperty);
                if (passString != null)
                {
                    pass.SetData(passString);
                }
                return pass;
            }
            set
            {
                if (value != null)
                {
                    // Only the serialized string is kept; the wrapper object itself is not
                    // retained.
                    SetValue(CommunityProperty, value.GetString());
                }
                else
                {
                    SetValue(CommunityProperty, null);
                }
            }
        }

        /* This is the public property exposed to serializer code and strips out the EncryptedPasswordInfo wrapper
         * if needed */
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string PasswordData
        {
            get
            {
                if (HiddenPassword != null)
                {
                    // Returns the wrapper rebuilt from the stored string, serialized again, so the
                    // serializer writes the encrypted form rather than the UI text.
                    return HiddenPassword.GetString();
                }
                else
                {
                    return null;
                }
            }
            set
            {
                GALRETIACommon.EncryptedPasswordInfo pass = new GALRETIACommon.EncryptedPasswordInfo();
                // Values that fail to parse, or that parse as NotSet (plain text), are dropped
                // silently. In both cases the current community stays as it was.
                if (pass.SetData(value))
                {
                    // We don't want to end up with encryptionType as NotSet (plain text)
                    if (pass.encryptionType != GALRETIACommon.CTXPasswordEncryptionType.NotSet)
                    {
                        HiddenPassword = pass;
                    }
                }
            }
        }

        /// <summary>
        /// List of OIDs to query; Execute appends ".0" to any entry that does not already end with
        /// it.
        /// </summary>
        public static DependencyProperty OIDProperty =
            DependencyProperty.Register("OID", typeof(List<string>), typeof(GetSNMP));
        [GALRETIAActivities.Editors.BindTypes(typeof(List<string>))]
        [Editor(typeof(GALRETIAActivityLibrary.CustomPropertyEditors.newTreeSelectEditor), typeof(UITypeEditor))]
        [LocDisplayName("PropName_OID", typeof(GetSNMP))]
        [LocDescription("PropDesc_OID", typeof(GetSNMP))]
        [LocCategory("Parameters", typeof(GetSNMP))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public List<string> OID
        {
            get
            {
                return ((List<string>)GetValue(OIDProperty));
            }
            set
            {
                SetValue(OIDProperty, value);
            }
        }

        /// <summary>
        /// Typed as object so it can be bound to either a string or an int; Execute compares its
        /// ToString() form against versionList.
        /// </summary>
        public static DependencyProperty VersionProperty =
            DependencyProperty.Register("Version", typeof(object), typeof(GetSNMP));
        [GALRETIAActivities.Editors.BindTypes(typeof(string), typeof(int))]
        [Editor(typeof(GALRETIAPropertyEditors.DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropName_Version", typeof(GetSNMP))]
        [LocDescription("PropDesc_Version", typeof(GetSNMP))]
        [LocCategory("Parameters", typeof(GetSNMP))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object Version
        {
            get
            {
                // Publishes this activity's choices into the editor's static list on every read,
                // so the drop-down shows whichever instance read Version last.
                GALRETIAPropertyEditors.DropDownList.listEntries = versionList;
                return GetValue(VersionProperty);
            }
            set
            {
                // A null or empty value falls back to the first version string instead of being
                // stored.
                if (value != null && value.ToString().Length > 0)
                {
                    SetValue(VersionProperty, value);
                }
                else
                {
                    SetValue(VersionProperty, Resources.VersionStr_One);
                }
            }
        }

        /* Setting this property to false prevents the child activity tree from navigating
         * to the parent of this activity */
        [Browsable(false)]
        public bool CanSelectParent
        {
            get
            {
                return false;
            }
        }

        #endregion

        /// <summary>
        /// The two accepted version strings, filled in by the constructor and used by both the
        /// Version getter and Execute.
        /// </summary>
        private string[] versionList;

        // Constructor
        public GetSNMP()
            : base()
        {
            InitializeComponent();
            // The list is built before Version is assigned below, so the Version getter finds
            // versionList already filled.
            this.versionList = new string[2];
            this.versionList[0] = Resources.VersionStr_One;
            this.versionList[1] = Resources.VersionStr_Two;

            this.Version = Resources.VersionStr_One;
            // Starts with an empty OID list so the editor and the validator never see null on a
            // new activity.
            this.OID = new List<string>();
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "get";
        }

        /// <summary>
        /// This method executes the activity
        /// </summary>
        /// <param name="executionContext">Execution context for the current activity</param>
        /// <returns>ExecutionStatus enumeration indicating whether the activity has closed or is
        /// executing
        /// </returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            //Expand the properties having binding strings and replace 
            //the marked hooks with the values represented by binding strings.
            this.ExpandStringProperties(executionContext.Activity);

            //The OIDS need to be refreshed everytime from the (expanded binding)property.
            if (OID == null)
            {
                // Binding expansion can leave OID null, so an empty list is put in its place
                // before the count check below.
                OID = new List<string>();
            }

            if (OID.Count < 1) //List of OIDs is empty. The list is populated by using Tree Select
            {
                throw new Exception(Resources.ERR_OIDList_Empty);
            }

            if (Version == null || Version.ToString() == "") 
            {
                throw new Exception(Resources.ERR_Version_Empty);
            }

            bool valueFound = false;
            int indx = 0;

            // Matching trims and lowercases Version but only lowercases each entry. For example, "
            // ABC " becomes "abc" and matches an entry "Abc", while an entry with its own
            // surrounding spaces could never match.
            while (indx < versionList.Length)
            {
                if (Version.ToString().Trim().ToLower() == versionList[indx].ToLower())
                {
                    valueFound = true;
                    break;
                }
                else
                {
                    indx++;
                }
            }

            if (!valueFound)
            {
                // The error message includes the untrimmed Version value as it was given.
                throw new Exception(string.Format(Resources.ERR_Version0_Invalid, Version));
            }

            Obrotro.SNMP.ComplexTypes.GetPDU getPDU = new Obrotro.SNMP.ComplexTypes.GetPDU();
            Obrotro.SNMP.ComplexTypes.VarBindList vbList = new Obrotro.SNMP.ComplexTypes.VarBindList();

            // Each OID is queried as a scalar instance: "1.3.6.1.2.1.1.1" is sent as
            // "1.3.6.1.2.1.1.1.0", while an OID ending in ".10" also gets ".0" because only the
            // last two characters are tested. A null entry throws NullReferenceException here.
            foreach (string locOID in OID)
            {
                if (!locOID.EndsWith(".0"))
                {
                    vbList.addVarBind(locOID + ".0");
                }
                else
                {
                    vbList.addVarBind(locOID);
                }
            }

            getPDU.buildPDU(1, 0, 0, vbList);
            Obrotro.SNMP.ComplexTypes.SNMPPacket packet = new Obrotro.SNMP.ComplexTypes.SNMPPacket();

            string community = null;
            // The Community getter returns either the raw stored string or the wrapper's text, and
            // GetPasswordValue is given both it and the parsed wrapper to produce the plain
            // community string.
            if (Community != null)
            {
                community = 
                    GALRETIACommon.GlobalUtilities.GetPasswordValue(Community, HiddenPassword); 
            }
            else
            {
                throw new Exception(Resources.ERR_CommunityString_Empty);
            }

            // VersionHandler maps the version text, already checked against versionList, to the
            // packet's version enum.
            packet.buildPacket(ActLibUtils.VersionHandler.getVersionTypeEnum(
                Version.ToString()), community, getPDU);

            Obrotro.SNMP.ComplexTypes.SNMPPacket response = GALRETIANetworkUtilities.SNMPmanager.sendQuery(
                this.IPAddress, packet);

            // The response packet's PDU is requested as a ResponsePDU and cast to that type.
            Obrotro.SNMP.ComplexTypes.ResponsePDU responsePDU =
                (Obrotro.SNMP.ComplexTypes.ResponsePDU)response.getPDU(typeof(Obrotro.SNMP.ComplexTypes.ResponsePDU));

            // A nonzero error status ends the run with an exception holding the status text and
            // error index, and Output keeps whatever value it had before.
            if (responsePDU.getErrorStatus() != 0)
            {
                throw new Exception(Resources.ERR + GALRETIANetworkUtilities.SNMPmanager.errorString(
                    responsePDU.getErrorStatus()) + " " + Resources.ERR_Index + responsePDU.getErrorIndex());
            }
            else
            {
                Obrotro.SNMP.ComplexTypes.VarBindList vbl = responsePDU.getVarBindList();

                List<object> outputList = new List<object>();
                // Copies only the values, not their OIDs, so callers must match entries to the OID
                // list by position.
                for (int idx = 0; idx < vbl.getVarBindCount(); idx++)
                {
                    outputList.Add(vbl.getVarBind(idx).getValue());
                }

                Output = outputList;

                return ActivityExecutionStatus.Closed;
            }
        }

    }

    public class GetSNMPValidator : ActivityValidator
    {
        /// <summary>
        /// Our validation goes here.
        /// </summary>
        /// <param name="manager">ValidationManager </param>
        /// <param name="obj">The activity associated with this validator.</param>
        /// <returns>ValidationErrorCollection</returns>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Objects that are not a GetSNMP get an empty error collection.
            GetSNMP activity = obj as GetSNMP;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            // Validation runs only once the activity has a parent, so an activity standing on its
            // own always passes.
            if (activity != null && activity != null && activity.Parent != null)
            {
                // Version bindings are checked by the shared helper against VersionProperty.
                GALRETIAActivityLibrary.ActivityUtilities.LocalUtilities.ValidateObjectBindings(
                    activity, GetSNMP.VersionProperty ,activity.Version, ref validationErrors);
                // A bound OID list is resolved only at run time, so the empty-list check applies
                // just to lists entered directly.
                if (!activity.IsBindingSet(GetSNMP.OIDProperty)) //check list ONLY if NO BindingSet
                {
                    if (activity.OID == null)
                    {
                        // The validator itself replaces a null OID with an empty list, which then
                        // fails the count check below.
                        activity.OID = new List<string>();
                    }

                    if (activity.OID.Count < 1)
                    {
                        ValidationError ve = new ValidationError(
                            Resources.ERR_OIDList_Empty, 101);

                        ve.PropertyName = GetSNMP.OIDProperty.Name;

                        validationErrors.Add(ve);
                    }
                }
                // When StringValidates fails, an empty-address error is added and the format check
                // is skipped.
                if (!GALRETIACommon.GlobalUtilities.StringValidates(activity, activity.IPAddress, 
                    GetSNMP.IPAddressProperty))
                {
                    validationErrors.Add(new ValidationError(String.Format(Resources.ERR_IPAddressEmpty, new object[0]),
                        101,false, GetSNMP.IPAddressProperty.Name));
                }
                else if (activity.IPAddress != null && !GALRETIACommon.GlobalUtilities
                    .StringContainsBindingString(activity.IPAddress))
                {
                    String regexIPAdd = "^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])" + 
                        "(\\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
                    Regex checkIPAdr = new Regex(regexIPAdd);
                    // Values that contain a binding string never reach this check, because their
                    // real address is only known after expansion.
                    if (!checkIPAdr.IsMatch(activity.IPAddress))
                    {
                        validationErrors.Add(new ValidationError(string.Format(
                            Resources.ERR_InvalidIPAddress, new object[0]), 101, 
                            false, GetSNMP.IPAddressProperty.Name));
                    }
                }

                // Checking of the community string. Do not do E/D if it contains 
                // binding strings.
                if (!GALRETIACommon.GlobalUtilities.PasswordValidates(activity, 
                    activity.HiddenPassword, GetSNMP.CommunityProperty,null, "Community"))
                {
                    // PasswordValidates receives the parsed wrapper, and a failure is reported
                    // against the Community property name.
                    validationErrors.Add(new ValidationError(string.Format(
                        Resources.ERR_CommunityString_Empty, new object[0]), 101, 
                        false, GetSNMP.CommunityProperty.Name));
                }

                // StopOnError is checked last, after all the parameter errors have been added.
                GALRETIAActivityLibrary.ActivityUtilities.LocalUtilities.ValidateStopOnError(activity,
                    ref validationErrors);
            }
            // Returns every error collected, or an empty collection when all checks pass.
            return validationErrors;
        }
    }
}
