/*
 * Holds a serializable snapshot of a XenAPI storage repository record that workflows can pass
 * between activities. It copies a fixed set of fields once at construction and exposes them
 * read-only.
 */
using System;
using Obrotro.WorkflowStudio.Common;
using XenAPI;
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    [Serializable]
    public class CTXSR 
    {
        public CTXSR(){}
        
        /// <summary>
        /// Values are copied when the snapshot is taken, so later changes on the server are not
        /// reflected; a null aSR throws here.
        /// </summary>
        public CTXSR(SR aSR)
        {
            uuid = aSR.uuid;
            name_label = aSR.name_label;
            virtual_allocation = aSR.virtual_allocation;
            physical_utilisation = aSR.physical_utilisation;
            physical_size = aSR.physical_size;
            type = aSR.type;
            content_type = aSR.content_type;  
            shared = aSR.shared;
        }

        /// <summary>
        /// The setters are private, so after construction only this class can change a field.
        /// </summary>
        [LocDescription("PropDesc_SR_UUID", typeof(CTXSR))]
        public string uuid { get;
            private set; }

        [LocDescription("PropDesc_SR_Label", typeof(CTXSR))]
        public string name_label { get;
            private set; }

        [LocDescription("PropDesc_SR_Virtual_Allocation", typeof(CTXSR))]
        public long virtual_allocation { get;
            private set; }

        [LocDescription("PropDesc_SR_Physical_Utilization", typeof(CTXSR))]
        public long physical_utilisation { get;
            private set; }

        [LocDescription("PropDesc_SR_Physical_Size", typeof(CTXSR))]
        public long physical_size { get;
            private set; }

        [LocDescription("PropDesc_SR_Type", typeof(CTXSR))]
        public string type { get;
            private set; }

        [LocDescription("PropDesc_SR_Content_Type", typeof(CTXSR))]
        public string content_type { get;
            private set; }

        [LocDescription("PropDesc_SR_Content_Type", typeof(CTXSR))]
        public bool shared { get;
            private set; }

    }
}
