/*
 * Runs the virtual machine activities against a simulated pool described by an XML file, and
 * checks the message a terminated workflow carries when the server refuses a VM operation. Each
 * test writes a pool file named after a unique host address into a per-instance temp folder and
 * points XENSERVER_POOLS at that folder. It then connects, lists the VM, and acts on the listed VM
 * twice. xUnit builds a new class instance for each test, so Dispose removes that test's folder
 * afterwards.
 */
using System;
using System.IO;
using System.Security;
using System.Workflow.Runtime;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using WorkflowRuns;
using Xunit;

namespace ActivityLibraries.Tests
{
    /// <summary>011's refusal of an operation that the VM's power state or the server does not allow, as the workflow's user reads it.</summary>
    public class XenServerRefusalTests : IDisposable
    {
        /// <summary>
        /// Unique per instance, so tests never read each other's pool files.
        /// </summary>
        private readonly string Pools = Path.Combine(Path.GetTempPath(), "xenserver-pools-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(Pools, true);
        }

        // The second StartVM finds web1 running: the workflow ends with the message of ERR_Prop0_Op_NA, naming the VM.
        [Fact]
        public void StartVMOnARunningVMEndsTheWorkflowWithThePowerStateMessage()
        {
            string address = "xs-" + Guid.NewGuid().ToString("N") + ".example";
            Directory.CreateDirectory(Pools);
            // The file name matches HostName below, so the connect step finds this pool with its
            // single VM web1.
            File.WriteAllText(Path.Combine(Pools, address + ".xml"), "<Pool>\n  <VM name_label=\"web1\" />\n</Pool>\n");
            Environment.SetEnvironmentVariable("XENSERVER_POOLS", Pools);
            // The password goes through PasswordEditor.EncryptPassword and then
            // SecurityElement.Escape, because the encrypted text lands inside an XML attribute.
            string xoml = WorkflowRunner.Flow("xmlns:xs=\"clr-namespace:Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2;Assembly=Obrotro.WorkflowStudio.ActivityLibrary.XenServer\"",
                "<xs:ConnectToServer x:Name=\"connect\" HostName=\"" + address + "\" UserName=\"root\" Password=\"" + SecurityElement.Escape(PasswordEditor.EncryptPassword("secret", null)) + "\" />"
                + "<xs:GetVM x:Name=\"getVM\" VMNameFilter=\"web1\" VMInclude=\"VMs\" />"
                + "<xs:StartVM x:Name=\"startVM\" VMInput=\"{ActivityBind getVM,Path=ListOutput}\" />"
                + "<xs:StartVM x:Name=\"startAgain\" VMInput=\"{ActivityBind getVM,Path=ListOutput}\" />");

            // The first StartVM succeeds, so the refusal comes from startAgain, which gets the
            // same ListOutput.
            WorkflowTerminatedEventArgs terminated = Assert.IsType<WorkflowTerminatedEventArgs>(WorkflowRunner.Start(xoml).Result);
            Assert.Equal("Operation not allowed on VM web1 in its current power state.", terminated.Exception.Message);
        }

        // The first library's StartVM, given a VM deleted after it was listed, ends the workflow with the server's failure code.
        [Fact]
        public void StartVMOnADeletedVMEndsTheWorkflowWithTheServerFailure()
        {
            string address = "xs-" + Guid.NewGuid().ToString("N") + ".example";
            Directory.CreateDirectory(Pools);
            File.WriteAllText(Path.Combine(Pools, address + ".xml"), "<Pool>\n  <VM name_label=\"web1\" />\n</Pool>\n");
            Environment.SetEnvironmentVariable("XENSERVER_POOLS", Pools);
            // This namespace has no V2, so it picks the first library; its GetVM takes no
            // VMInclude.
            string xoml = WorkflowRunner.Flow("xmlns:xs=\"clr-namespace:Obrotro.WorkflowStudio.ActivityLibrary.XenServer;Assembly=Obrotro.WorkflowStudio.ActivityLibrary.XenServer\"",
                "<xs:ConnectToServer x:Name=\"connect\" HostName=\"" + address + "\" UserName=\"root\" Password=\"" + SecurityElement.Escape(PasswordEditor.EncryptPassword("secret", null)) + "\" />"
                + "<xs:GetVM x:Name=\"getVM\" VMNameFilter=\"web1\" />"
                + "<xs:DeleteVM x:Name=\"deleteVM\" VMInput=\"{ActivityBind getVM,Path=ListOutput}\" />"
                + "<xs:StartVM x:Name=\"startVM\" VMInput=\"{ActivityBind getVM,Path=ListOutput}\" />");

            WorkflowTerminatedEventArgs terminated = Assert.IsType<WorkflowTerminatedEventArgs>(WorkflowRunner.Start(xoml).Result);
            // This library reports the server's bare failure code as the message, where V2 gives a
            // full sentence naming the VM.
            Assert.Equal("UUID_INVALID", terminated.Exception.Message);
        }
    }
}
