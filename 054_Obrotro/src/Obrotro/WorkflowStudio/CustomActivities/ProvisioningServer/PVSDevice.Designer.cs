using System;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Collections.ObjectModel; // For Collection<T>
using System.IO;  // For Path
using System.Xml.Serialization;

using Obrotro.Contracts.ProvisioningServices;
using SoapServer;
using System.Workflow.Activities.Rules;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using ActivityAttributes = Obrotro.WorkflowStudio.CustomActivities.Designers;
using EditorAttributes = Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer
{
    [Serializable]
    public class PVSDevice
    {
        public string deviceId { get; set; }
        public string deviceName { get; set; }
        public string collectionId { get; set; }
        public string collectionName { get; set; }
        public string siteId { get; set; }
        public string siteName { get; set; }
        public string description { get; set; }
        public string deviceMac { get; set; }
        public string bootFrom { get; set; }
        public string className { get; set; }
        public string port { get; set; }
        public string enabled { get; set; }
        public string localDiskEnabled { get; set; }
        public string role { get; set; }
        public string authentication { get; set; }
        public string user { get; set; }
        public string password { get; set; }
        public string active { get; set; }
        public string template { get; set; }
        public string adTimestamp { get; set; }
        public string adSignature { get; set; }
    }

}
