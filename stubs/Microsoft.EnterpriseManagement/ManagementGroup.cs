// Stand-in for the Operations Manager SDK's ManagementGroup, the connection to a Root Management
// Server, which cannot be had here. Each server name is one XML file, <server name>.xml, in the folder
// that the SCOM_MANAGEMENT_GROUPS environment value names (~/.local/share/ManagementGroups when it is
// unset): its MonitoringClass elements stand for the classes of the imported management packs, their
// MonitoringObject elements for the discovered objects, and the events inserted into an object are
// written under it. A server without its file cannot be reached.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;

namespace Microsoft.EnterpriseManagement
{
    public class ManagementGroup
    {
        private readonly string path;
        private readonly XDocument document;

        public ManagementGroup(string serverName)
        {
            if (string.IsNullOrEmpty(serverName))
            {
                throw new ArgumentNullException("serverName");
            }
            string folder = Environment.GetEnvironmentVariable("SCOM_MANAGEMENT_GROUPS");
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ManagementGroups");
            }
            path = Path.Combine(folder, serverName + ".xml");
            document = XDocument.Load(path);
        }

        /// <summary>
        /// The classes of that name; ObjectNotFoundException when no imported management pack defines it.
        /// </summary>
        public ReadOnlyCollection<MonitoringClass> GetMonitoringClasses(string name)
        {
            List<MonitoringClass> classes = document.Root.Elements("MonitoringClass")
                .Where(c => (string)c.Attribute("Name") == name)
                .Select(c => new MonitoringClass(c)).ToList();
            if (classes.Count == 0)
            {
                throw new ObjectNotFoundException(string.Format("No management pack imported into {0} defines the class {1}.", path, name));
            }
            return classes.AsReadOnly();
        }

        public ReadOnlyCollection<PartialMonitoringObject> GetPartialMonitoringObjects(MonitoringClass monitoringClass)
        {
            return monitoringClass.Element.Elements("MonitoringObject").Select(o => new PartialMonitoringObject(this, o)).ToList().AsReadOnly();
        }

        internal void Save()
        {
            document.Save(path);
        }
    }
}
