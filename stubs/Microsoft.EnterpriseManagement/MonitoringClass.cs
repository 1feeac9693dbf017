// Stand-in for the Operations Manager SDK's MonitoringClass, a class of monitored objects that a
// management pack defines: a MonitoringClass element of the ManagementGroup stand-in's file.
using System.Xml.Linq;

namespace Microsoft.EnterpriseManagement.Configuration
{
    public class MonitoringClass
    {
        internal MonitoringClass(XElement element)
        {
            Element = element;
            Name = (string)element.Attribute("Name");
        }

        public string Name { get; private set; }

        internal XElement Element { get; private set; }
    }
}
