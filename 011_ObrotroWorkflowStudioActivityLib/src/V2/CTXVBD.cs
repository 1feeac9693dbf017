using System;
using System.Xml.Serialization;
using XenAPI;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    /// <summary>
    /// Local type wrapper for a XenAPI VBD.
    /// </summary>
    [Serializable]
    public class CTXVBD
    {
        /// <summary>
        /// Parameterless constructor for serializers. It leaves the strings null and empty false.
        /// </summary>
        public CTXVBD() { }

        #region " Constructors "

        /// <summary>
        /// Initializes a new instance of the <see cref="CTXVBD"/> class.
        /// </summary>
        /// <param name="vbd">The XenAPI VBD.</param>
        public CTXVBD(VBD vbd)
        {
            // Only these four fields are copied from the XenAPI record. The VDI reference is not
            // kept, and the private setters fix the values after construction.
            device = vbd.device;
            empty = vbd.empty;
            userdevice = vbd.userdevice;
            uuid = vbd.uuid;
        }

        #endregion

        #region " Properties "

        /// <summary>
        /// Gets the device.
        /// </summary>
        /// <value>The device.</value>
        [LocDescription("PropDesc_VBD_Device", typeof(CTXVBD))]
        public string device { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="CTXVBD"/> is empty.
        /// </summary>
        /// <value><c>true</c> if empty; otherwise, <c>false</c>.</value>
        [LocDescription("PropDesc_VBD_Empty", typeof(CTXVBD))]
        public bool empty { get; private set; }

        /// <summary>
        /// Gets the user defined device.
        /// </summary>
        /// <value>The user defined device.</value>
        [LocDescription("PropDesc_VBD_UserDevice", typeof(CTXVBD))]
        public string userdevice { get; private set; }

        /// <summary>
        /// Gets the UUID.
        /// </summary>
        /// <value>The UUID.</value>
        [LocDescription("PropDesc_VBD_UUID", typeof(CTXVBD))]
        public string uuid { get; private set; }

        #endregion
    }
}
