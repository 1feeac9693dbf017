/*
 * Workflow activity that registers a provisioning-server target device and then assigns it a vDisk
 * to boot from. Its string properties are set in the designer or bound. At run time Execute gets
 * the service client through the inherited GetConnectionObject and makes two calls in a fixed
 * order: ExecuteAdd for the "device" record, then ExecuteRun of "AssignDiskLocator" for the same
 * device. Each reply goes through PVSUtility.CheckMapiReturn, and a nonzero returnCode stops the
 * activity with an exception, so the second call is made only after the first reports success.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer.Properties;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using SoapServer;

namespace Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer
{
    /// <summary>
    /// The attributes wire the activity into the designer: icons come from embedded PNG resources,
    /// CreatePVSTargetDeviceValidator checks its settings, and the toolbox path, display name and
    /// description are looked up by resource key.
    /// </summary>
    [BaseActivityDesigner(ImageResourceName = "Resources.000_CreatePVSTargetDevice_h32bit_32.png",
        AssemblyType = typeof(CreatePVSTargetDevice))]
    [ActivityValidatorAttribute(typeof(CreatePVSTargetDeviceValidator))]
    [ToolboxBitmap(typeof(CreatePVSTargetDevice), "Resources.000_CreatePVSTargetDevice_h32bit_16.png")]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityTreePath("ActivityTreePath_PVS", typeof(CreatePVSTargetDevice))]
    [LocDisplayName("ActivityName_CreatePVSTargetDevice", typeof(CreatePVSTargetDevice))]
    [LocDescription("ActivityDesc_CreatePVSTargetDevice", typeof(CreatePVSTargetDevice))]
    public class CreatePVSTargetDevice : PVSActivityBase
    {
        /// <summary>
        /// Called from the constructor, so every new instance starts out with this default activity
        /// name.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "createPVSTargetDevice";
        }

        #region Activity Properties

        // Name for the device to add.
        public static DependencyProperty DeviceNameProperty = DependencyProperty.Register("DeviceName", typeof(string), typeof(CreatePVSTargetDevice));
        /// <summary>
        /// Each property keeps its value in the registered DependencyProperty rather than in a
        /// field, which lets the workflow bind it to values from other activities. Visible
        /// serialization keeps the value in the saved workflow, and TextEditor supplies the
        /// property-grid editor.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(CreatePVSTargetDevice))]
        [LocDescription("PropDesc_CreatePVSTargetDevice_DeviceName", typeof(CreatePVSTargetDevice))]
        [LocDisplayName("PropName_CreatePVSTargetDevice_DeviceName", typeof(CreatePVSTargetDevice))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        public string DeviceName
        {
            get
            {
                // The property is registered without a default, so the cast returns null until a
                // value is set.
                return ((string)(base.GetValue(CreatePVSTargetDevice.DeviceNameProperty)));
            }
            set
            {
                base.SetValue(CreatePVSTargetDevice.DeviceNameProperty, value);
            }
        }

        // Mac address of the device to add.
        public static DependencyProperty DeviceMACProperty = DependencyProperty.Register("DeviceMAC", typeof(string), typeof(CreatePVSTargetDevice));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(CreatePVSTargetDevice))]
        [LocDescription("PropDesc_CreatePVSTargetDevice_DeviceMAC", typeof(CreatePVSTargetDevice))]
        [LocDisplayName("PropName_CreatePVSTargetDevice_DeviceMAC", typeof(CreatePVSTargetDevice))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        public string DeviceMAC
        {
            get
            {
                return ((string)(base.GetValue(CreatePVSTargetDevice.DeviceMACProperty)));
            }
            set
            {
                base.SetValue(CreatePVSTargetDevice.DeviceMACProperty, value);
            }
        }

        // Description for the device to add.
        public static DependencyProperty DeviceDescriptionProperty = DependencyProperty.Register("DeviceDescription", typeof(string), typeof(CreatePVSTargetDevice));
        /// <summary>
        /// Filed under OptionalParameters because Execute sends it only when it is non-empty; the
        /// other properties here sit under Parameters and are always sent.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("OptionalParameters", typeof(CreatePVSTargetDevice))]
        [LocDescription("PropDesc_CreatePVSTargetDevice_DeviceDescription", typeof(CreatePVSTargetDevice))]
        [LocDisplayName("PropName_CreatePVSTargetDevice_DeviceDescription", typeof(CreatePVSTargetDevice))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        public string DeviceDescription
        {
            get
            {
                return ((string)(base.GetValue(CreatePVSTargetDevice.DeviceDescriptionProperty)));
            }
            set
            {
                base.SetValue(CreatePVSTargetDevice.DeviceDescriptionProperty, value);
            }
        }

        // The device collection to add the device to.
        public static DependencyProperty CollectionNameProperty = DependencyProperty.Register("CollectionName", typeof(string), typeof(CreatePVSTargetDevice));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(CreatePVSTargetDevice))]
        [LocDescription("PropDesc_CreatePVSTargetDevice_CollectionName", typeof(CreatePVSTargetDevice))]
        [LocDisplayName("PropName_CreatePVSTargetDevice_CollectionName", typeof(CreatePVSTargetDevice))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        public string CollectionName
        {
            get
            {
                return ((string)(base.GetValue(CreatePVSTargetDevice.CollectionNameProperty)));
            }
            set
            {
                base.SetValue(CreatePVSTargetDevice.CollectionNameProperty, value);
            }
        }

        // Site name hosting the device collection.
        public static DependencyProperty SiteNameProperty = DependencyProperty.Register("SiteName", typeof(string), typeof(CreatePVSTargetDevice));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(CreatePVSTargetDevice))]
        [LocDescription("PropDesc_CreatePVSTargetDevice_SiteName", typeof(CreatePVSTargetDevice))]
        [LocDisplayName("PropName_CreatePVSTargetDevice_SiteName", typeof(CreatePVSTargetDevice))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        public string SiteName
        {
            get
            {
                return ((string)(base.GetValue(CreatePVSTargetDevice.SiteNameProperty)));
            }
            set
            {
                base.SetValue(CreatePVSTargetDevice.SiteNameProperty, value);
            }
        }

        // Name for the vDisk to be assigned.
        public static DependencyProperty VDiskNameProperty = DependencyProperty.Register("VDiskName", typeof(string), typeof(CreatePVSTargetDevice));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(CreatePVSTargetDevice))]
        [LocDescription("PropDesc_CreatePVSTargetDevice_VDiskName", typeof(CreatePVSTargetDevice))]
        [LocDisplayName("PropName_CreatePVSTargetDevice_VDiskName", typeof(CreatePVSTargetDevice))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        public string VDiskName
        {
            get
            {
                return ((string)(base.GetValue(CreatePVSTargetDevice.VDiskNameProperty)));
            }
            set
            {
                base.SetValue(CreatePVSTargetDevice.VDiskNameProperty, value);
            }
        }

        // Name for the store assigning the vDisk.
        public static DependencyProperty StoreNameProperty = DependencyProperty.Register("StoreName", typeof(string), typeof(CreatePVSTargetDevice));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("Parameters", typeof(CreatePVSTargetDevice))]
        [LocDescription("PropDesc_CreatePVSTargetDevice_StoreName", typeof(CreatePVSTargetDevice))]
        [LocDisplayName("PropName_CreatePVSTargetDevice_StoreName", typeof(CreatePVSTargetDevice))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        public string StoreName
        {
            get
            {
                return ((string)(base.GetValue(CreatePVSTargetDevice.StoreNameProperty)));
            }
            set
            {
                base.SetValue(CreatePVSTargetDevice.StoreNameProperty, value);
            }
        }

        #endregion

        public CreatePVSTargetDevice()
        {
            InitializeComponent();
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Called before any property is read below, so both service calls use whatever values
            // it leaves in place.
            ExpandStringProperties(executionContext.Activity);

            // Get connection object.
            object conn = GetConnectionObject();
            // conn is null in three cases: no connection was bound, none was found, or the found
            // one had no channel. Each of these goes to the else branch.
            if (conn != null)
            {
                // Step 1: Create the device in the database.
                CommandSetClient pvsTarget = conn as CommandSetClient;
                System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> deviceProps =
                    new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
                // The record is a list of name/value pairs keyed by the server's field names. With
                // an empty DeviceDescription the array holds four pairs: deviceName, deviceMac,
                // collectionName and siteName. With a description it holds five, with description
                // second. Null values in the other properties are still added.
                deviceProps.Add(new System.Collections.Generic.KeyValuePair<string, string>("deviceName", DeviceName));
                if (!String.IsNullOrEmpty(DeviceDescription))
                {
                    deviceProps.Add(new System.Collections.Generic.KeyValuePair<string, string>("description", DeviceDescription));
                }
                deviceProps.Add(new System.Collections.Generic.KeyValuePair<string, string>("deviceMac", DeviceMAC));
                deviceProps.Add(new System.Collections.Generic.KeyValuePair<string, string>("collectionName", CollectionName));
                deviceProps.Add(new System.Collections.Generic.KeyValuePair<string, string>("siteName", SiteName));
                string resultId;

                // resultId receives the server's id for the new record, and the reply's returnCode
                // carries success or failure.
                MapiReturn ret = pvsTarget.ExecuteAdd(out resultId, "device", deviceProps.ToArray());
                // The returnCode tested is the one on the object that CheckMapiReturn gives back,
                // while the exception text is taken from the reply ret itself.
                if (PVSUtility.CheckMapiReturn(ret, pvsTarget).returnCode != 0)
                {
                    throw new Exception(ret.message);
                }

                // Step 2: Assign the device has boot device and assign the vdisk to boot from,
                // no matter the assignment succeeds or not, the device is created in the DB.
                deviceProps.Clear();

                // Because the list was cleared just above, only these five pairs go to the second
                // call. The device is identified by name, collection and site, and the vDisk by
                // diskLocatorName together with storeName.
                deviceProps.Add(new System.Collections.Generic.KeyValuePair<string, string>("deviceName", DeviceName));
                deviceProps.Add(new System.Collections.Generic.KeyValuePair<string, string>("collectionName", CollectionName));
                deviceProps.Add(new System.Collections.Generic.KeyValuePair<string, string>("siteName", SiteName));
                deviceProps.Add(new System.Collections.Generic.KeyValuePair<string, string>("diskLocatorName", VDiskName));
                deviceProps.Add(new System.Collections.Generic.KeyValuePair<string, string>("storeName", StoreName));

                // ExecuteRun sends the command name and its parameters and returns only the status
                // reply, with no id.
                ret = pvsTarget.ExecuteRun("AssignDiskLocator", deviceProps.ToArray());
                if (PVSUtility.CheckMapiReturn(ret, pvsTarget).returnCode != 0)
                {
                    throw new Exception(ret.message);
                }
            }
            else
            {
                // Reached when GetConnectionObject yields null, so neither service call is made.
                throw new Exception(Properties.Resources.ERR_NoPVSConnection);
            }

            // Returned only after both calls succeed; the activity completes synchronously and
            // waits on no events.
            return ActivityExecutionStatus.Closed;
        }


        private string[] getConnectProtocols()
        {
            return new string[] { "HTTP",
                             "TCP",
                             "IPC" };
        }
    }
}
