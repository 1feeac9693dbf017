/*
 * Tests the naming and parameter rules of CTXServiceInstaller through a nested subclass that makes
 * its protected helpers callable. Installed builds a list of already installed instances, all
 * under the account DOM\svc and numbered by position. The naming helpers scan that list for name
 * clashes, and GetNextInstanceId scans it for the highest number in use.
 */
using System;
using System.Collections.Generic;
using Obrotro.WorkflowStudio.Services.WindowsService;
using Xunit;

namespace WorkflowStudio.Service.Tests
{
    public class ServiceInstallerTests
    {
        // The installer's naming and parameter rules are protected steps of OnBeforeInstall.
        private class Installer : CTXServiceInstaller
        {
            /// <summary>
            /// The index goes by ref because the name helper writes the chosen suffix number back
            /// into it.
            /// </summary>
            public string Name(List<InstanceInfo> instances, string user, ref int index) { return BuildServiceName(instances, user, ref index); }
            public string Display(List<InstanceInfo> instances, string user, int index) { return BuildDisplayName(instances, user, index); }
            public string Parameter(string name, string[] args) { return FindParameter(name, args); }
            public int NextId(List<InstanceInfo> instances) { return GetNextInstanceId(instances); }
        }

        private static List<InstanceInfo> Installed(params string[] names)
        {
            List<InstanceInfo> list = new List<InstanceInfo>();
            foreach (string name in names)
            {
                // Numbering from list.Count gives 0, 1, 2 in order of the names passed in.
                list.Add(new InstanceInfo { serviceName = name, accountName = "DOM\\svc", instance = list.Count });
            }
            return list;
        }

        [Fact]
        public void ServiceNameTakesTheFirstFreeSuffixOfTheAccountIgnoringCase()
        {
            Installer installer = new Installer();
            int index = -1;
            // The backslash of DOM\svc becomes an underscore in the service name.
            Assert.Equal("WorkflowRuntimeHostService_DOM_svc", installer.Name(Installed(), "DOM\\svc", ref index));
            // The index is only set on a clash, so the caller's 0 stands for the unsuffixed name.
            Assert.Equal(-1, index);

            index = 0;
            // The first installed name differs only in case and still clashes, and suffix 1 is
            // taken too, so the result is suffix 2.
            string name = installer.Name(Installed("workflowruntimehostservice_dom_svc", "WorkflowRuntimeHostService_DOM_svc1"), "DOM\\svc", ref index);
            Assert.Equal("WorkflowRuntimeHostService_DOM_svc2", name);
            Assert.Equal(2, index);
            // The display name needs only the index, so a null list is enough here; index 2 adds "
            // #2".
            Assert.EndsWith("DOM_svc #2", installer.Display(null, "DOM\\svc", index));
        }

        [Fact]
        public void ElevenInstancesOfOneAccountAreTheLimit()
        {
            Installer installer = new Installer();
            List<string> names = new List<string> { "WorkflowRuntimeHostService_DOM_svc" };
            // The unsuffixed name plus suffixes 1 to 9 are taken, so 10 is the next free name;
            // once 10 is taken too, that makes eleven instances.
            for (int i = 1; i <= 9; i++)
            {
                names.Add("WorkflowRuntimeHostService_DOM_svc" + i);
            }
            int index = 0;
            Assert.Equal("WorkflowRuntimeHostService_DOM_svc10", installer.Name(Installed(names.ToArray()), "DOM\\svc", ref index));

            names.Add("WorkflowRuntimeHostService_DOM_svc10");
            // Assert.Throws matches the exact type, so the helper must throw a plain Exception and
            // not a subclass.
            Assert.Throws<Exception>(() => installer.Name(Installed(names.ToArray()), "DOM\\svc", ref index));
        }

        [Fact]
        public void ParameterIsMatchedByPrefixAndMustCarryAValue()
        {
            Installer installer = new Installer();
            // The match ignores case and needs the prefix "name=", so "UserName=" answers
            // "username" and the earlier entry wins over "username=other". The value is everything
            // after the first "=", so "password=a=b" gives "a=b". No entry starts with "name=", so
            // that lookup gives null.
            string[] args = { "logfile=x.log", "UserName=DOM\\svc", "username=other", "password=a=b" };
            Assert.Equal("DOM\\svc", installer.Parameter("username", args));
            Assert.Equal("a=b", installer.Parameter("password", args));
            Assert.Null(installer.Parameter("name", args));
            Assert.Null(installer.Parameter("name", null));
            // An argument equal to the bare name with no "=" is an error, not a missing parameter.
            Assert.Throws<ArgumentException>(() => installer.Parameter("name", new[] { "name" }));
        }

        [Fact]
        public void NextInstanceIdIsOneAboveTheHighestInUse()
        {
            Installer installer = new Installer();
            List<InstanceInfo> list = Installed("a", "b", "c");
            // The instance numbers become 0, 5 and 2, so the next is 5 + 1 = 6; an empty list
            // starts at 0.
            list[1].instance = 5;
            Assert.Equal(6, installer.NextId(list));
            Assert.Equal(0, installer.NextId(new List<InstanceInfo>()));
        }
    }
}
