// Stand-in for the Operations Manager SDK's MonitoringClass, a class of monitored objects that a
// management pack defines, held by the in-memory ManagementGroup stand-in.
namespace Microsoft.EnterpriseManagement.Configuration
{
    public class MonitoringClass
    {
        internal MonitoringClass(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
