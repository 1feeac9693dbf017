/*
 * Runs activities inside real WF3 workflows built from markup. After a completed run it checks
 * what the activities left on their output properties; after a terminated run it checks the
 * message the workflow ended with. Run passes a namespace declaration and the activity elements to
 * WorkflowRunner, waits for the end, and returns completed or terminated event args. Each test
 * then reads its activities back by x:Name from the completed workflow's definition. Domain, zone
 * and controller names are made unique per run, so data left by other runs can't match.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Workflow.Runtime;
using Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary;
using Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy;
using Obrotro.WorkflowStudio.CustomActivities.XenDesktop;
using MetaFrameCOM;
using Obrotro.PS.Commands;
using Obrotro.XenApp.Commands;
using WorkflowRuns;
using Xunit;

namespace ActivityLibraries3.Tests
{
    public class WorkflowRunTests
    {
        /// <summary>Runs a workflow given as markup on the WF3 run time and returns how it ended.</summary>
        private static EventArgs Run(string xmlns, string steps)
        {
            // Result waits for the run to end; the tests expect WorkflowCompletedEventArgs or
            // WorkflowTerminatedEventArgs from it.
            return WorkflowRunner.Start(WorkflowRunner.Flow(xmlns, steps)).Result;
        }

        // CreateGPO creates policies in a domain (the GPMC stand-in), GetGPO lists them back; a name taken ends the workflow.
        [Fact]
        public void GroupPoliciesAreCreatedAndListedInAWorkflow()
        {
            // A fresh domain per run means CreateGPO's name check and GetGPO's listing see only
            // the two policies made here.
            string domain = "wf" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".test";
            // The g prefix maps to the activity assembly's CLR namespace, so the markup can name
            // its activities.
            string xmlns = "xmlns:g=\"clr-namespace:Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy;Assembly=Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy\"";
            // Activities run in document order: Kiosk, then Office, then the listing.
            string steps = "<g:CreateGPO x:Name=\"kiosk\" GPODomain=\"" + domain + "\" GPOName=\"Kiosk\" />"
                + "<g:CreateGPO x:Name=\"office\" GPODomain=\"" + domain + "\" GPOName=\"Office\" />"
                + "<g:GetGPO x:Name=\"all\" GPODomain=\"" + domain + "\" />";
            WorkflowCompletedEventArgs completed = Assert.IsType<WorkflowCompletedEventArgs>(Run(xmlns, steps));

            // GetActivityByName reaches the executed activity through the completed workflow's
            // definition, so its output properties can be read after the run.
            Collection<GPOObject> gpos = Assert.IsType<Collection<GPOObject>>(((GetGPO)completed.WorkflowDefinition.GetActivityByName("all")).GPOOutput);
            // The listing comes back in creation order, with Kiosk first.
            Assert.Equal(new[] { "Kiosk", "Office" }, new[] { gpos[0].DisplayName, gpos[1].DisplayName });
            GPOObject office = (GPOObject)((CreateGPO)completed.WorkflowDefinition.GetActivityByName("office")).GPOObjectOutput;
            // CreateGPO's output is the same policy that GetGPO listed second, matched by ID.
            Assert.Equal(gpos[1].ID, office.ID);
            Assert.Equal(domain, office.DomainName);

            // A second run asks for "kiosk" in the same domain. It clashes with Kiosk, so the
            // duplicate check ignores case and terminates the workflow.
            WorkflowTerminatedEventArgs terminated = Assert.IsType<WorkflowTerminatedEventArgs>(Run(xmlns, "<g:CreateGPO x:Name=\"again\" GPODomain=\"" + domain + "\" GPOName=\"kiosk\" />"));
            // The activity's own message follows "The activity failed: " and quotes the name as it
            // was given.
            Assert.Equal("The activity failed: A GPO named 'kiosk' already exists in the domain '" + domain + "'. Set Allow Duplicates to create another one.", terminated.Exception.Message);
        }

        // ProfileApplication runs an installer in the profiler's target (the streaming SDK stand-in) and saves the profile.
        [Fact]
        public void ApplicationIsProfiledInAWorkflow()
        {
            // One unique temporary folder holds both the installer and the saved profile, and
            // finally deletes it.
            string dir = Path.Combine(Path.GetTempPath(), "profiles-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string setup = Path.Combine(dir, "setup.exe");
                // The installer is an empty file; only its path appears in the profile.
                File.WriteAllText(setup, "");
                string xmlns = "xmlns:a=\"clr-namespace:Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary;Assembly=Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary\"";
                // Languages, target systems and linked profile names are comma-separated lists in
                // the markup.
                string steps = "<a:ProfileApplication x:Name=\"profile\" InstallerFilePath=\"" + setup + "\" InstallerCommandLine=\"/quiet\" ProfileDirectory=\"" + dir + "\""
                    + " ProfileName=\"Office\" Languages=\"English (United States),French (France)\" TargetOS=\"Windows XP Pro,Windows 2003\""
                    + " LinkedProfilesDir=\"/profiles\" LinkedProfilesNames=\"Base,Runtime\" />";
                WorkflowCompletedEventArgs completed = Assert.IsType<WorkflowCompletedEventArgs>(Run(xmlns, steps));

                string profile = ((ProfileApplication)completed.WorkflowDefinition.GetActivityByName("profile")).ProfileFileName;
                // The profile is saved under ProfileDirectory, in a folder named after
                // ProfileName, as ProfileName plus .profile.
                Assert.Equal(Path.Combine(dir, "Office", "Office.profile"), profile);
                // Traced values: each linked name is joined to LinkedProfilesDir with a slash, the
                // two languages become one Target.Languages line in the given order, each target
                // system gets its own Target.OS line, and the installer line is its path, a space
                // and the command line.
                Assert.Equal(new[] { "Profile=Office", "Compatibility=1", "LinkedProfile=/profiles/Base", "LinkedProfile=/profiles/Runtime",
                    "Target.Languages=0409,040C", "Target.OS=2", "Target.OS=4", "Target.Installer=" + setup + " /quiet" }, File.ReadAllLines(profile));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // GetXAServer runs Get-XAServer on the engine stand-in's runspace; the cmdlet lists the farm's servers (the MetaFrameCOM
        // stand-in) of the zone asked for.
        [Fact]
        public void FarmServersOfAZoneAreListedInAWorkflow()
        {
            // The zone name is unique to this run, so only the two servers joined below can match
            // it.
            string zone = "Zone" + Guid.NewGuid().ToString("N").Substring(0, 8);
            FarmStore.JoinServer("XA-" + zone + "-1", zone);
            // A server from another zone, joined between the two, must be left out.
            FarmStore.JoinServer("XA-Other", "Elsewhere");
            FarmStore.JoinServer("XA-" + zone + "-2", zone);
            string xmlns = "xmlns:a=\"clr-namespace:Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary;Assembly=Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary\"";
            WorkflowCompletedEventArgs completed = Assert.IsType<WorkflowCompletedEventArgs>(Run(xmlns, "<a:GetXAServer x:Name=\"servers\" ZoneName=\"" + zone + "\" />"));

            Collection<PSObject> servers = Assert.IsType<Collection<PSObject>>(((GetXAServer)completed.WorkflowDefinition.GetActivityByName("servers")).Output);
            // Output holds PSObjects that wrap XAServer, and the names come back in the order the
            // servers joined.
            Assert.Equal(new[] { "XA-" + zone + "-1", "XA-" + zone + "-2" }, servers.Select(s => ((XAServer)s.BaseObject).ServerName));
            Assert.All(servers, s => Assert.Equal(zone, ((XAServer)s.BaseObject).ZoneName));
        }

        // ConnectToFarm runs New-XdAdminConnection, then GetDesktopGroup runs Get-XdDesktopGroup on that connection (the snap-in added
        // by its registered name); the broker stand-in holds the groups. A timeout that is no integer ends the workflow before any command.
        [Fact]
        public void DesktopGroupsAreListedThroughAFarmConnectionInAWorkflow()
        {
            // Registration must be in place before the first run, since the activities add the
            // snap-in by its registered name.
            new XdCommandsSnapIn().Install(new Hashtable());
            // A unique controller name gives a broker group list that only this test fills.
            string controller = "ddc-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            foreach (string name in new[] { "Sales Desktops", "Lab", "Sales Kiosks" })
                XdBroker.DesktopGroups(controller).Add(new XdDesktopGroup { Name = name });
            string xmlns = "xmlns:d=\"clr-namespace:Obrotro.WorkflowStudio.CustomActivities.XenDesktop;Assembly=Obrotro.WorkflowStudio.CustomActivities.XenDesktop\"";
            WorkflowCompletedEventArgs completed = Assert.IsType<WorkflowCompletedEventArgs>(Run(xmlns,
                "<d:ConnectToFarm x:Name=\"connect\" ControllerName=\"" + controller + "\" OpenTimeoutSeconds=\"30\" /><d:GetDesktopGroup x:Name=\"groups\" NameFilter=\"sales*\" />"));

            // ConnectToFarm's output is a single PSObject that wraps the connection.
            XdAdminConnection connection = (XdAdminConnection)((PSObject)((ConnectToFarm)completed.WorkflowDefinition.GetActivityByName("connect")).Output).BaseObject;
            Assert.Equal(controller, connection.ControllerName);
            // The timeout given as the text "30" is stored as the integer 30.
            Assert.Equal(30, connection.OpenTimeoutSeconds);
            Collection<PSObject> groups = Assert.IsType<Collection<PSObject>>(((GetDesktopGroup)completed.WorkflowDefinition.GetActivityByName("groups")).Output);
            // Matching groups keep the order in which they were added.
            Assert.Equal(new[] { "Sales Desktops", "Sales Kiosks" }, groups.Select(g => ((XdDesktopGroup)g.BaseObject).Name));

            WorkflowTerminatedEventArgs terminated = Assert.IsType<WorkflowTerminatedEventArgs>(Run(xmlns,
                "<d:ConnectToFarm x:Name=\"connect\" ControllerName=\"" + controller + "\" OpenTimeoutSeconds=\"soon\" /><d:GetDesktopGroup x:Name=\"groups\" />"));
            // The message shows the attribute name spaced out, followed by the rejected text.
            Assert.Equal("The value of Open Timeout Seconds is not a valid integer: soon", terminated.Exception.Message);
        }
    }
}
