/*
 * Holds a serializable copy of selected fields from a XenAPI host record, so workflow activities
 * can pass host data around without keeping the live XenAPI object. The values are copied once in
 * the constructor. Every setter is private, so the values cannot be changed afterward through the
 * public properties.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.ComponentModel.Design;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using System.Drawing.Design;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;

using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2;
using XenAPI;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    [Serializable]
    public class CTXHost
    {
        /// <summary>
        /// Leaves every property at its default value: null for the strings, 0 for the version
        /// numbers and false for enabled.
        /// </summary>
        public CTXHost()
        {

        }
        /// <summary>
        /// Copies ten fields from aHost one by one, so aHost must not be null because every line
        /// reads from it.
        /// </summary>
        public CTXHost(XenAPI.Session session, XenAPI.Host aHost)
        {
            uuid = aHost.uuid;
            name_label = aHost.name_label;
            name_description = aHost.name_description;

            API_version_major = aHost.API_version_major;
            API_version_minor = aHost.API_version_minor;
            API_version_vendor = aHost.API_version_vendor;
            enabled = aHost.enabled;
            sched_policy = aHost.sched_policy;
            hostname = aHost.hostname;
            address = aHost.address;
            
           
        }
        
        public string uuid { get; private set; }
        public string name_label { get; private set; }
        public string name_description { get; private set; }
        public long API_version_major { get; private set; }
        public long API_version_minor { get; private set; }
        public string API_version_vendor { get; private set; }
        public bool enabled { get; private set; }
        public string sched_policy { get; private set; }
        public string hostname { get; private set; }
        public string address { get; private set; }
    }
}
