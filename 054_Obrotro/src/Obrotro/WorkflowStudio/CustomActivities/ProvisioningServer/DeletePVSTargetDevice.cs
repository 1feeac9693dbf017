/*
 * Deletes target devices on a provisioning server through the SOAP client that GetConnectionObject
 * returns from the base class. Execute first expands string properties, then takes one of two
 * paths. When DeviceObject is set, it sends one delete per PVSDevice in that list, filtered only
 * by that device's deviceId. Otherwise it sends a single delete whose filters are the non-empty
 * DeviceName, DeviceID, DeviceMAC and CollectionID values. Each server reply goes through
 * PVSUtility.CheckMapiReturn, and a non-zero return code raises an exception carrying the reply's
 * message, which fails the activity.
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
    /// DeletePVSTargetDevice Activity
    /// </summary>
    [Designer(typeof(Obrotro.WorkflowStudio.CustomActivities.Designers.BaseActivityDesigner))]
    [Obrotro.WorkflowStudio.Common.ActivityTreePath("ActivityTreePath_PVS", typeof(DeletePVSTargetDevice))]
    [Obrotro.WorkflowStudio.Common.LocDisplayName("ActivityName_DeletePVSTargetDevice", typeof(DeletePVSTargetDevice))]
    [Obrotro.WorkflowStudio.Common.LocDescription("ActivityDesc_DeletePVSTargetDevice", typeof(DeletePVSTargetDevice))]
    [ActivityValidator(typeof(DeletePVSTargetDeviceValidator))]
    [Obrotro.WorkflowStudio.CustomActivities.Designers.BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_DeletePVSTargetDevice_h32bit_32.png", AssemblyType = typeof(DeletePVSTargetDevice))]
    [ToolboxBitmap(typeof(DeletePVSTargetDevice), "Resources.000_DeletePVSTargetDevice_h32bit_16.png")]
    public class DeletePVSTargetDevice : PVSActivityBase
    {
        #region Property definition

        /// <summary>
        /// Registered dependency property backing DeviceName. The CLR property below reads and
        /// stores its value through GetValue and SetValue, so workflow bindings and designer
        /// serialization act on the same slot.
        /// </summary>
        public static DependencyProperty DeviceNameProperty = DependencyProperty.Register("DeviceName", typeof(string), typeof(DeletePVSTargetDevice));
        [Obrotro.WorkflowStudio.Common.LocDisplayName("PropName_DeletePVSTargetDevice_DeviceName", typeof(DeletePVSTargetDevice))]
        [Obrotro.WorkflowStudio.Common.LocDescription("PropDesc_DeletePVSTargetDevice_DeviceName", typeof(DeletePVSTargetDevice))]
        [Obrotro.WorkflowStudio.Common.LocCategory("Parameters_DeviceProps", typeof(DeletePVSTargetDevice))]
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
        /// Backing store for DeviceMAC. It is sent under the key deviceMac only when non-empty and
        /// DeviceObject is null.
        /// </summary>
        public static DependencyProperty DeviceMACProperty = DependencyProperty.Register("DeviceMAC", typeof(string), typeof(DeletePVSTargetDevice));
        [Obrotro.WorkflowStudio.Common.LocDisplayName("PropName_DeletePVSTargetDevice_DeviceMAC", typeof(DeletePVSTargetDevice))]
        [Obrotro.WorkflowStudio.Common.LocDescription("PropDesc_DeletePVSTargetDevice_DeviceMAC", typeof(DeletePVSTargetDevice))]
        [Obrotro.WorkflowStudio.Common.LocCategory("Parameters_DeviceProps", typeof(DeletePVSTargetDevice))]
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
        /// Backing store for DeviceID. It is used only on the single-delete path, where it is sent
        /// under the key deviceId.
        /// </summary>
        public static DependencyProperty DeviceIDProperty = DependencyProperty.Register("DeviceID", typeof(string), typeof(DeletePVSTargetDevice));
        [Obrotro.WorkflowStudio.Common.LocDisplayName("PropName_DeletePVSTargetDevice_DeviceID", typeof(DeletePVSTargetDevice))]
        [Obrotro.WorkflowStudio.Common.LocDescription("PropDesc_DeletePVSTargetDevice_DeviceID", typeof(DeletePVSTargetDevice))]
        [Obrotro.WorkflowStudio.Common.LocCategory("Parameters_DeviceProps", typeof(DeletePVSTargetDevice))]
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
        /// Backing store for CollectionID, sent under the key collectionID on the single-delete
        /// path.
        /// </summary>
        public static DependencyProperty CollectionIDProperty = DependencyProperty.Register("CollectionID", typeof(string), typeof(DeletePVSTargetDevice));
        [Obrotro.WorkflowStudio.Common.LocDisplayName("PropName_DeletePVSTargetDevice_CollectionID", typeof(DeletePVSTargetDevice))]
        [Obrotro.WorkflowStudio.Common.LocDescription("PropDesc_DeletePVSTargetDevice_CollectionID", typeof(DeletePVSTargetDevice))]
        [Obrotro.WorkflowStudio.Common.LocCategory("Parameters_DeviceProps", typeof(DeletePVSTargetDevice))]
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
        /// Typed as Object so any bound value can be assigned, but Execute reads it as a
        /// List&lt;PVSDevice&gt;, the same type GetPVSTargetDevices writes to its Output. Any
        /// non-null value switches Execute to the per-device path, and the four text properties
        /// above are then ignored.
        /// </summary>
        public static DependencyProperty DeviceObjectProperty = DependencyProperty.Register("DeviceObject", typeof(Object), typeof(DeletePVSTargetDevice));
        [Obrotro.WorkflowStudio.Common.LocDisplayName("PropName_DeletePVSTargetDevice_DeviceObject", typeof(DeletePVSTargetDevice))]
        [Obrotro.WorkflowStudio.Common.LocDescription("PropDesc_DeletePVSTargetDevice_DeviceObject", typeof(DeletePVSTargetDevice))]
        [Obrotro.WorkflowStudio.Common.LocCategory("Parameters_Device", typeof(DeletePVSTargetDevice))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Obrotro.WorkflowStudio.CustomActivities.Editors.BindTypes(new Type[] { typeof(PVSDevice) })]
        public Object DeviceObject
        {
            get
            {
                return GetValue(DeviceObjectProperty);
            }
            set
            {
                SetValue(DeviceObjectProperty, value);
            }
        }
        #endregion
        /// <summary>
        /// The constructor.
        /// </summary>
        public DeletePVSTargetDevice()
        {
            // Gives each new instance the default name deletePVSTargetDevice.
            this.InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "deletePVSTargetDevice";
        }

        /// <summary>
        /// Execute the activity to do the real work.
        /// </summary>
        /// <param name="executionContext"></param>
        /// <returns></returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Runs before any property is read, so every condition built below uses the values as
            // they stand after expansion.
            this.ExpandStringProperties(executionContext.Activity);
            // A null connection skips all server calls and ends in the ERR_NoPVSConnection
            // exception at the bottom of the method.
            object connection = this.GetConnectionObject();
            if (connection != null)
            {
                CommandSetClient pvsSoapClient = connection as CommandSetClient;

                // One list is reused for every request. Each call turns it into an array with
                // ToArray, so later changes to the list do not touch an array already sent.
                List<KeyValuePair<string, string>> conditions = new List<KeyValuePair<string, string>>();

                

                if (this.DeviceObject != null)
                {
                    List<PVSDevice> dev = this.DeviceObject as List<PVSDevice>;

                   
                    // Devices are deleted one request at a time in list order. An exception on one
                    // item stops the loop, so items before it have already been sent and items
                    // after it are never sent.
                    foreach (PVSDevice item in dev)
                    {
                        // Clearing first keeps the previous item's deviceId out of this request,
                        // so each call carries at most one pair.
                        conditions.Clear();

                        // Only deviceId identifies the device here; the name, MAC and collection
                        // fields of the PVSDevice are not sent.
                        if (!String.IsNullOrEmpty(item.deviceId))
                            conditions.Add(new KeyValuePair<string, string>("deviceId", item.deviceId));

                        SoapServer.MapiReturn ret = pvsSoapClient.ExecuteDelete("device", conditions.ToArray());
                        // The return code is read from the result of CheckMapiReturn, but the
                        // exception text comes from the original reply ret.
                        if (PVSUtility.CheckMapiReturn(ret, pvsSoapClient).returnCode != 0)
                            throw new Exception(ret.message);
                    }
                }
                else
                {
                    // Each non-empty property adds one pair in a fixed order, and null and empty
                    // strings are both skipped. For example, DeviceName vm01 plus a set DeviceMAC
                    // gives two pairs, name first and then MAC.
                    if (!String.IsNullOrEmpty(this.DeviceName))
                        conditions.Add(new KeyValuePair<string, string>("deviceName", this.DeviceName));

                    if (!String.IsNullOrEmpty(this.DeviceID))
                        conditions.Add(new KeyValuePair<string, string>("deviceId", this.DeviceID));

                    if (!String.IsNullOrEmpty(this.DeviceMAC))
                        conditions.Add(new KeyValuePair<string, string>("deviceMac", this.DeviceMAC));

                    if (!String.IsNullOrEmpty(this.CollectionID))
                        conditions.Add(new KeyValuePair<string, string>("collectionID", this.CollectionID));

                    // All collected pairs go out together in one delete request for the device
                    // object type.
                    SoapServer.MapiReturn ret = pvsSoapClient.ExecuteDelete("device", conditions.ToArray());
                    if (PVSUtility.CheckMapiReturn(ret, pvsSoapClient).returnCode != 0)
                        throw new Exception(ret.message);
                }
            }
            else
            {
                // The message comes from the resource string ERR_NoPVSConnection.
                throw new Exception(Properties.Resources.ERR_NoPVSConnection);
            }
            // Returning Closed reports that the activity finished within this call, with no
            // asynchronous work left pending.
            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// get all the supported connection protocol
        /// </summary>
        /// <returns></returns>
        private string[] getConnectProtocols()
        {
            // Builds a new array of three protocol names on every call, so a caller changing it
            // does not affect later calls.
            string[] protocols = { "HTTP", "TCP", "IPC" };
            return protocols;
        }
    }
}
