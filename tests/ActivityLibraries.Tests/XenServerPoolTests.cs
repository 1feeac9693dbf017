using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using WorkflowRuns;
using XenAPI;
using Xunit;

namespace ActivityLibraries.Tests
{
    /// <summary>011's VM activities on a pool whose guests and templates its user wrote in the pool's file (XENSERVER_POOLS).</summary>
    public class XenServerPoolTests : IDisposable
    {
        private readonly string Pools = Path.Combine(Path.GetTempPath(), "xenserver-pools-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(Pools, true);
        }

        /// <summary>A workflow of ConnectToServer on a new pool address of the file and the given steps; returns the ended workflow.</summary>
        private Activity Run(string steps)
        {
            string address = "xs-" + Guid.NewGuid().ToString("N") + ".example";
            Directory.CreateDirectory(Pools);
            File.WriteAllText(Path.Combine(Pools, address + ".xml"),
                "<Pool>\n  <VM name_label=\"web1\" />\n  <VM name_label=\"web2\" />\n  <VM name_label=\"db1\" />\n  <VM name_label=\"Debian Etch 4.0\" is_a_template=\"true\" />\n</Pool>\n");
            Environment.SetEnvironmentVariable("XENSERVER_POOLS", Pools);
            string xoml = WorkflowRunner.Flow("xmlns:xs=\"clr-namespace:Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2;Assembly=Obrotro.WorkflowStudio.ActivityLibrary.XenServer\"",
                "<xs:ConnectToServer x:Name=\"connect\" HostName=\"" + address + "\" UserName=\"root\" Password=\"" + SecurityElement.Escape(PasswordEditor.EncryptPassword("secret", null)) + "\" />" + steps);
            return WorkflowRunner.Start(xoml).Completed().WorkflowDefinition;
        }

        // GetVM lists the file's guests (not its template), StartVM starts both web VMs and ShutdownVM stops what StartVM hands on.
        [Fact]
        public void StartAndShutdownActOnTheGuestsOfThePoolFile()
        {
            Activity flow = Run("<xs:GetVM x:Name=\"getVM\" VMNameFilter=\"web*\" VMInclude=\"VMs\" />"
                + "<xs:StartVM x:Name=\"startVM\" VMInput=\"{ActivityBind getVM,Path=ListOutput}\" />"
                + "<xs:ShutdownVM x:Name=\"shutdownVM\" VMInput=\"{ActivityBind startVM,Path=VMOutput}\" />");

            List<CTXVM> started = (List<CTXVM>)((StartVM)flow.GetActivityByName("startVM")).VMOutput;
            Assert.Equal(new[] { "web1", "web2" }, started.Select(vm => vm.name_label).OrderBy(n => n));
            Assert.All(started, vm => Assert.Equal(vm_power_state.Running, vm.power_state));
            List<CTXVM> stopped = (List<CTXVM>)((ShutdownVM)flow.GetActivityByName("shutdownVM")).VMOutput;
            Assert.Equal(started.Select(vm => vm.uuid), stopped.Select(vm => vm.uuid));
            Assert.All(stopped, vm => Assert.Equal(vm_power_state.Halted, vm.power_state));
        }

        // CreateVM clones the file's template into a new VM, provisions it and starts it.
        [Fact]
        public void CreateVMMakesARunningGuestFromTheTemplateOfThePoolFile()
        {
            Activity flow = Run("<xs:GetVM x:Name=\"getTemplate\" VMNameFilter=\"Debian*\" VMInclude=\"Templates\" />"
                + "<xs:CreateVM x:Name=\"createVM\" VMName=\"web3\" VMDescription=\"third web server\" VMTemplate=\"{ActivityBind getTemplate,Path=ListOutput}\" StartAutomatically=\"True\" />");

            CTXVM created = Assert.Single((List<CTXVM>)((CreateVM)flow.GetActivityByName("createVM")).NewVMOutput);
            Assert.Equal("web3", created.name_label);
            Assert.False(created.is_a_template);
            Assert.Equal(vm_power_state.Running, created.power_state);
        }
    }
}
