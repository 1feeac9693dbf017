/*
 * Looks up target devices on a provisioning server and exposes them as a list of PVSDevice objects
 * on Output. Execute expands string properties, gets the SOAP client from the base class, turns
 * every non-empty filter property into a key/value condition, and sends one get request for the
 * device object type. After PVSUtility.CheckMapiReturn accepts the reply, each returned row of
 * key/value pairs is copied field by field into a new PVSDevice. The resulting List<PVSDevice> is
 * the type that the DeviceObject property of DeletePVSTargetDevice reads, so the two activities
 * can be chained by binding.
 */
using Obrotro.WorkflowStudio.CustomActivities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;

namespace Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer
{
    /// <summary>
    ///  Provisioning Server GetPVSTargetDevices Activity
    /// </summary>
    [Designer(typeof(Obrotro.WorkflowStudio.CustomActivities.Designers.BaseActivityDesigner))]
    [Obrotro.WorkflowStudio.Common.ActivityTreePath("ActivityTreePath_PVS", typeof(GetPVSTargetDevices))]
    [Obrotro.WorkflowStudio.Common.LocDisplayName("ActivityName_GetPVSTargetDevices", typeof(GetPVSTargetDevices))]
    [Obrotro.WorkflowStudio.Common.LocDescription("ActivityDesc_GetPVSTargetDevices", typeof(GetPVSTargetDevices))]
    [ActivityValidator(typeof(GetPVSTargetDevicesValidator))]
    [Obrotro.WorkflowStudio.CustomActivities.Designers.BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_GetTargetDevices_h32bit_32.png", AssemblyType = typeof(GetPVSTargetDevices))]
    [ToolboxBitmap(typeof(GetPVSTargetDevices), "Resources.000_GetTargetDevices_h32bit_16.png")]
    public class GetPVSTargetDevices : PVSActivityBase
    {
        #region Property definition

        /// <summary>
        /// Dependency property backing DeviceID. Like every filter property here, it is stored
        /// through GetValue and SetValue so the designer can bind or serialize it, and it is sent
        /// as deviceId only when non-empty.
        /// </summary>
        public static DependencyProperty DeviceIDProperty = DependencyProperty.Register("DeviceID", typeof(string), typeof(GetPVSTargetDevices));
        [Obrotro.WorkflowStudio.Common.LocDisplayName("PropName_GetPVSTargetDevices_DeviceID", typeof(GetPVSTargetDevices))]
        [Obrotro.WorkflowStudio.Common.LocDescription("PropDesc_GetPVSTargetDevices_DeviceID", typeof(GetPVSTargetDevices))]
        [Obrotro.WorkflowStudio.Common.LocCategory("Parameter_DeviceReleted", typeof(GetPVSTargetDevices))]
        [Editor(typeof(Editors.TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string DeviceID
        {
            get
            {
                return (string)GetValue(DeviceIDProperty);
            }
            set
            {
                SetValue(DeviceIDProperty, value);
            }
        }

        /// <summary>
        /// Backing store for DeviceName, sent under the key deviceName when non-empty.
        /// </summary>
        public static DependencyProperty DeviceNameProperty = DependencyProperty.Register("DeviceName", typeof(string), typeof(GetPVSTargetDevices));
        [Obrotro.WorkflowStudio.Common.LocDisplayName("PropName_GetPVSTargetDevices_DeviceName", typeof(CreatePVSTargetDevice))]
        [Obrotro.WorkflowStudio.Common.LocDescription("PropDesc_GetPVSTargetDevices_DeviceName", typeof(CreatePVSTargetDevice))]
        [Obrotro.WorkflowStudio.Common.LocCategory("Parameter_DeviceReleted", typeof(GetPVSTargetDevices))]
        [Editor(typeof(Editors.TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string DeviceName
        {
            get
            {
                return (string)GetValue(DeviceNameProperty);
            }
            set
            {
                SetValue(DeviceNameProperty, value);
            }
        }

        /// <summary>
        /// Backing store for DeviceMAC, sent under the key deviceMac when non-empty.
        /// </summary>
        public static DependencyProperty DeviceMACProperty = DependencyProperty.Register("DeviceMAC", typeof(string), typeof(GetPVSTargetDevices));
        [Obrotro.WorkflowStudio.Common.LocDisplayName("PropName_GetPVSTargetDevices_DeviceMAC", typeof(CreatePVSTargetDevice))]
        [Obrotro.WorkflowStudio.Common.LocDescription("PropDesc_GetPVSTargetDevices_DeviceMAC", typeof(CreatePVSTargetDevice))]
        [Obrotro.WorkflowStudio.Common.LocCategory("Parameter_DeviceReleted", typeof(GetPVSTargetDevices))]
        [Editor(typeof(Editors.TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string DeviceMAC
        {
            get
            {
                return (string)GetValue(DeviceMACProperty);
            }
            set
            {
                SetValue(DeviceMACProperty, value);
            }
        }

        /// <summary>
        /// Backing store for CollectionID, sent under the key collectionId. It shares one designer
        /// category with the collection name and site properties below it.
        /// </summary>
        public static DependencyProperty CollectionIDProperty = DependencyProperty.Register("CollectionID", typeof(string), typeof(GetPVSTargetDevices));
        [Obrotro.WorkflowStudio.Common.LocDisplayName("PropName_GetPVSTargetDevices_CollectionID", typeof(GetPVSTargetDevices))]
        [Obrotro.WorkflowStudio.Common.LocDescription("PropDesc_GetPVSTargetDevices_CollectionID", typeof(GetPVSTargetDevices))]
        [Obrotro.WorkflowStudio.Common.LocCategory("Parameters_Collection", typeof(GetPVSTargetDevices))]
        [Editor(typeof(Editors.TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string CollectionID
        {
            get
            {
                return (string)GetValue(CollectionIDProperty);
            }
            set
            {
                SetValue(CollectionIDProperty, value);
            }
        }

        /// <summary>
        /// Backing store for CollectionName, sent under the key collectionName.
        /// </summary>
        public static DependencyProperty CollectionNameProperty = DependencyProperty.Register("CollectionName", typeof(string), typeof(GetPVSTargetDevices));
        [Obrotro.WorkflowStudio.Common.LocDisplayName("PropName_GetPVSTargetDevices_CollectionName", typeof(GetPVSTargetDevices))]
        [Obrotro.WorkflowStudio.Common.LocDescription("PropDesc_GetPVSTargetDevices_CollectionName", typeof(GetPVSTargetDevices))]
        [Obrotro.WorkflowStudio.Common.LocCategory("Parameters_Collection", typeof(GetPVSTargetDevices))]
        [Editor(typeof(Editors.TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string CollectionName
        {
            get
            {
                return (string)GetValue(CollectionNameProperty);
            }
            set
            {
                SetValue(CollectionNameProperty, value);
            }
        }

        /// <summary>
        /// Backing store for SiteName, sent under the key siteName.
        /// </summary>
        public static DependencyProperty SiteNameProperty = DependencyProperty.Register("SiteName", typeof(string), typeof(GetPVSTargetDevices));
        [Obrotro.WorkflowStudio.Common.LocDisplayName("PropName_GetPVSTargetDevices_SiteName", typeof(GetPVSTargetDevices))]
        [Obrotro.WorkflowStudio.Common.LocDescription("PropDesc_GetPVSTargetDevices_SiteName", typeof(GetPVSTargetDevices))]
        [Obrotro.WorkflowStudio.Common.LocCategory("Parameters_Collection", typeof(GetPVSTargetDevices))]
        [Editor(typeof(Editors.TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string SiteName
        {
            get
            {
                return (string)GetValue(SiteNameProperty);
            }
            set
            {
                SetValue(SiteNameProperty, value);
            }
        }

        /// <summary>
        /// Backing store for SiteID, sent under the key siteId; it is the last pair added to the
        /// conditions.
        /// </summary>
        public static DependencyProperty SiteIDProperty = DependencyProperty.Register("SiteID", typeof(string), typeof(GetPVSTargetDevices));
        [Obrotro.WorkflowStudio.Common.LocDisplayName("PropName_GetPVSTargetDevices_SiteID", typeof(GetPVSTargetDevices))]
        [Obrotro.WorkflowStudio.Common.LocDescription("PropDesc_GetPVSTargetDevices_SiteID", typeof(GetPVSTargetDevices))]
        [Obrotro.WorkflowStudio.Common.LocCategory("Parameters_Collection", typeof(GetPVSTargetDevices))]
        [Editor(typeof(Editors.TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string SiteID
        {
            get
            {
                return (string)GetValue(SiteIDProperty);
            }
            set
            {
                SetValue(SiteIDProperty, value);
            }
        }

        /// <summary>
        /// Output is marked read-only and as an output in the property grid, so users bind to it
        /// rather than type a value. BindTypes advertises PVSDevice as the type it carries.
        /// </summary>
        [Obrotro.WorkflowStudio.Common.LocDisplayName("PropName_GetPVSTargetDevices_Output", typeof(GetPVSTargetDevices))]
        [Obrotro.WorkflowStudio.Common.LocDescription("PropDesc_GetPVSTargetDevices_Output", typeof(GetPVSTargetDevices))]
        [Obrotro.WorkflowStudio.Common.LocCategory("ReadOnly", typeof(GetPVSTargetDevices))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Obrotro.WorkflowStudio.CustomActivities.Editors.OutputAttribute]
        [Obrotro.WorkflowStudio.CustomActivities.Editors.ShowInWFSEditors]
        [ReadOnly(true)]
        [Obrotro.WorkflowStudio.CustomActivities.Editors.BindTypes(new Type[] { typeof(PVSDevice) })]
        public override object Output
        {
            get
            {
                // Storage stays in the base class; this override only changes the attributes the
                // designer sees.
                return base.Output;
            }
            set
            {
                base.Output = value;
            }
        }

        #endregion
        /// <summary>
        /// Constructor.
        /// </summary>
        public GetPVSTargetDevices()
        {
            // Gives each new instance the default name getPVSTargetDevice.
            this.InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getPVSTargetDevice";
        }

        /// <summary>
        /// Execute the activity.
        /// </summary>
        /// <param name="executionContext"></param>
        /// <returns></returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Expansion runs before any filter property is read, so the conditions below use the
            // expanded values.
            this.ExpandStringProperties(executionContext.Activity);
            // Without a connection, no request is sent and the method throws the
            // ERR_NoPVSConnection message.
            object connection = this.GetConnectionObject();
            if (connection != null)
            {
                CommandSetClient pvsSoapClient = connection as CommandSetClient;
                // Each non-empty property adds one pair, always in the order deviceId, deviceName,
                // deviceMac, collectionId, collectionName, siteName, siteId. Null and empty
                // strings are both skipped, so with all seven blank the request goes out with an
                // empty condition array. For example, DeviceName vm01 and SiteName s1 give two
                // pairs: deviceName, then siteName.
                List<KeyValuePair<string, string>> conditions = new List<KeyValuePair<string, string>>();
                if (!String.IsNullOrEmpty(this.DeviceID))
                    conditions.Add(new KeyValuePair<string, string>("deviceId", this.DeviceID));

                if (!String.IsNullOrEmpty(this.DeviceName))
                    conditions.Add(new KeyValuePair<string, string>("deviceName", this.DeviceName));

                if (!String.IsNullOrEmpty(this.DeviceMAC))
                    conditions.Add(new KeyValuePair<string, string>("deviceMac", this.DeviceMAC));

                if (!String.IsNullOrEmpty(this.CollectionID))
                    conditions.Add(new KeyValuePair<string, string>("collectionId", this.CollectionID));

                if (!String.IsNullOrEmpty(this.CollectionName))
                    conditions.Add(new KeyValuePair<string, string>("collectionName", this.CollectionName));

                if (!String.IsNullOrEmpty(this.SiteName))
                    conditions.Add(new KeyValuePair<string, string>("siteName", this.SiteName));

                if (!String.IsNullOrEmpty(this.SiteID))
                    conditions.Add(new KeyValuePair<string, string>("siteId", this.SiteID));

                // Declared without a value because ExecuteGet assigns it through its out parameter
                // before it is read.
                KeyValuePair<string, string>[][] result;
                // The get request fills result through the out parameter. The remaining arguments
                // are fixed values and do not vary with the activity's properties.
                SoapServer.MapiReturn ret = pvsSoapClient.ExecuteGet(out result, "device", conditions.ToArray(), null, true, null);
                // A non-zero return code from CheckMapiReturn ends the activity with the reply's
                // message. Output is not assigned in that case, so it keeps whatever value it held
                // before.
                if (PVSUtility.CheckMapiReturn(ret, pvsSoapClient).returnCode != 0)
                    throw new Exception(ret.message);
                // A fresh list is built on each execution, so earlier results are replaced rather
                // than appended to. An empty result gives an empty list rather than null.
                List<PVSDevice> info = new List<PVSDevice>();
                // Each inner array of result is one device row, and each row yields exactly one
                // PVSDevice, in the same order as the rows of result.
                foreach (KeyValuePair<string, string>[] array in result)
                {
                    PVSDevice item = new PVSDevice();
                    // Pairs are matched by exact, case-sensitive key. A key repeated in a row
                    // overwrites the earlier value, and a key missing from the row leaves that
                    // field at the default of a new PVSDevice.
                    foreach (KeyValuePair<string, string> pair in array)
                    {
                        // Keys not listed below fall through the switch, which has no default, and
                        // are dropped. For example, a row of deviceId d1, deviceName vm01 and an
                        // unlisted key x yields a device with only deviceId and deviceName set.
                        switch (pair.Key)
                        {
                            // The order of the cases has no effect, because a switch on strings
                            // matches by value.
                            case "deviceId":
                                item.deviceId = pair.Value;
                                break;
                            case "deviceName":
                                item.deviceName = pair.Value;
                                break;
                            case "deviceMac":
                                item.deviceMac = pair.Value;
                                break;
                            // From here on, each value is copied as it arrives, with no parsing of
                            // flags, numbers or timestamps in this method.
                            case "active":
                                item.active = pair.Value;
                                break;
                            case "adSignature":
                                item.adSignature = pair.Value;
                                break;
                            case "adTimestamp":
                                item.adTimestamp = pair.Value;
                                break;
                            case "authentication":
                                item.authentication = pair.Value;
                                break;
                            case "bootFrom":
                                item.bootFrom = pair.Value;
                                break;
                            case "className":
                                item.className = pair.Value;
                                break;
                            case "collectionId":
                                item.collectionId = pair.Value;
                                break;
                            case "collectionName":
                                item.collectionName = pair.Value;
                                break;
                            case "description":
                                item.description = pair.Value;
                                break;
                            case "enabled":
                                item.enabled = pair.Value;
                                break;
                            case "localDiskEnabled":
                                item.localDiskEnabled = pair.Value;
                                break;
                            case "password":
                                item.password = pair.Value;
                                break;
                            case "port":
                                item.port = pair.Value;
                                break;
                            case "role":
                                item.role = pair.Value;
                                break;
                            case "siteId":
                                item.siteId = pair.Value;
                                break;
                            case "siteName":
                                item.siteName = pair.Value;
                                break;
                            case "template":
                                item.template = pair.Value;
                                break;
                            case "user":
                                item.user = pair.Value;
                                break;
                        }
                    }
                    // The item is added even if no key in the row matched, so the row count and
                    // the list count stay equal.
                    info.Add(item);
                }
                // Output is set only after every row has been converted, so a consumer never sees
                // a partly built list.
                this.Output = info;
            }
            else
            {
                throw new Exception(Properties.Resources.ERR_NoPVSConnection);
            }
            // Returning Closed tells the runtime the activity finished synchronously within this
            // call.
            return ActivityExecutionStatus.Closed;
        }
    }
}
