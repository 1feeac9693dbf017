using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using Obrotro.WorkflowStudio.ActivityLibrary.Networking.SNMPManager;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using WorkflowRuns;
using Xunit;

// Mono makes its DPAPI key on first use without a lock: tests that protect passwords at once would make two keys.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ActivityLibraries.Tests
{
    /// <summary>A workflow as the designer compiles one: the OIDs to read come in as a parameter, the values go out.</summary>
    public class SnmpWorkflow : SequentialWorkflowActivity
    {
        public static DependencyProperty OidsProperty = DependencyProperty.Register("Oids", typeof(List<string>), typeof(SnmpWorkflow));

        public SnmpWorkflow()
        {
            Name = "SnmpWorkflow";
            // The community as the designer's password editor stores it: encrypted.
            GetSNMP get = new GetSNMP { Name = "get", IPAddress = "127.0.0.1", Version = " 2 ", Community = PasswordEditor.EncryptPassword("wfs-ops", null) };
            get.SetBinding(GetSNMP.OIDProperty, new ActivityBind("SnmpWorkflow", "Oids"));
            get.SetBinding(GetSNMP.OutputProperty, new ActivityBind("SnmpWorkflow", "Values"));
            Activities.Add(get);
        }

        public List<string> Oids { get { return (List<string>)GetValue(OidsProperty); } set { SetValue(OidsProperty, value); } }
        public object Values { get; set; }
    }

    public class SNMPManagerTests
    {
        // GetSNMP asks the SNMP agent of this machine (Debian's snmpd, started here on 127.0.0.1:161 with its own
        // configuration) for the system location and contact, with SNMPv2c; the OIDs are in the form its tree select editor gives.
        [Fact]
        public void GetSNMPReadsTheAgentsValuesInOrder()
        {
            string config = Path.GetTempFileName();
            File.WriteAllText(config, "agentaddress udp:127.0.0.1:161\nrocommunity wfs-ops 127.0.0.1\nsysLocation Rack 7, Lab North\nsysContact ops@example.test\n");
            using (Process agent = Process.Start(new ProcessStartInfo("/usr/sbin/snmpd", "-f -C -c " + config + " -Lf /dev/null") { UseShellExecute = false }))
            {
                try
                {
                    WaitForAgent();
                    Dictionary<string, object> parameters = new Dictionary<string, object> { { "Oids", new List<string> { ".1.3.6.1.2.1.1.6", ".1.3.6.1.2.1.1.4.0" } } };
                    WorkflowCompletedEventArgs completed = WorkflowRunner.Start(typeof(SnmpWorkflow), parameters).Completed();
                    Assert.Equal(new object[] { "Rack 7, Lab North", "ops@example.test" }, (List<object>)completed.OutputParameters["Values"]);

                    // An empty OID list is the activity's own error, and ends the workflow.
                    parameters["Oids"] = new List<string>();
                    WorkflowTerminatedEventArgs terminated = Assert.IsType<WorkflowTerminatedEventArgs>(WorkflowRunner.Start(typeof(SnmpWorkflow), parameters).Result);
                    Assert.StartsWith("The OID List is empty.", terminated.Exception.Message);
                }
                finally
                {
                    agent.Kill();
                    File.Delete(config);
                }
            }
        }

        /// <summary>The agent is up once it holds its port (127.0.0.1:161 in the kernel's table of UDP sockets).</summary>
        private static void WaitForAgent()
        {
            for (int i = 0; i < 50 && !File.ReadAllText("/proc/net/udp").Contains("0100007F:00A1"); i++)
            {
                Thread.Sleep(100);
            }
        }
    }
}
