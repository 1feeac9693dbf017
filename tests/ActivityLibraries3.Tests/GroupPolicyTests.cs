/*
 * Exercises GPOHelper, the Group Policy helpers behind the activities, against policies made
 * through the Group Policy Management COM objects. The tests cover reading a domain from a
 * container path, finding a GPO by GUID or by name, listing and filtering backups, and converting
 * planning options and actions to and from their property-grid text. NewGpo creates and names each
 * policy in a domain that only one test uses. The backup test writes into a temporary folder that
 * it deletes in every case.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using GPMGMTLib;
using Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy;
using Xunit;

namespace ActivityLibraries3.Tests
{
    public class GroupPolicyTests
    {
        /// <summary>
        /// Each test passes its own domain, so the GPOs one test creates can't reach another test's
        /// lookups or counts.
        /// </summary>
        private static GPMGPO NewGpo(string domain, string name)
        {
            GPMGPO gpo = new GPMClass().GetDomain(domain, null, 1).CreateGPO();
            gpo.DisplayName = name;
            return gpo;
        }

        // LinkGPO reads the target container's domain from the DC= parts of its path.
        [Theory]
        [InlineData(",DC=corp,DC=example,DC=com", "corp.example.com")]
        [InlineData("OU=Sales,dc=corp,dc=com", "corp.com")]
        [InlineData("OU=Sales,OU=Europe", "")]
        public void ContainerPathGivesDomain(string path, string domain)
        {
            // Worked cases: the DC= parts of ",DC=corp,DC=example,DC=com" are joined with dots
            // into corp.example.com despite the leading comma, lowercase dc= counts too, and a
            // path with only OU= parts gives empty text.
            Assert.Equal(domain, GPOHelper.GetDomainDNSFromPath(path));
        }

        // The activities find a GPO by GUID before name, and refuse a name that two GPOs share.
        [Fact]
        public void GpoLookupPrefersGuidAndRefusesAmbiguousName()
        {
            // Both GPOs are named Kiosk, so only the GUID can tell them apart.
            GPMGPO first = NewGpo("lookup.test", "Kiosk");
            GPMGPO second = NewGpo("lookup.test", "Kiosk");

            // The GUID is given in lower case and still finds the second GPO, so GUID matching
            // ignores case and wins over the shared name.
            Assert.Equal(second.ID, GPOHelper.GetGPO("lookup.test", "Kiosk", second.ID.ToLowerInvariant()).ID);
            // Without a GUID the shared name is ambiguous and throws ArgumentException; a name
            // that no GPO has throws the same type.
            Assert.Throws<ArgumentException>(() => GPOHelper.GetGPO("lookup.test", "Kiosk", null));
            Assert.Throws<ArgumentException>(() => GPOHelper.GetGPO("lookup.test", "Nothing", null));
            // The IDs differ, which shows that the GUID lookup above really chose the second
            // policy.
            Assert.NotEqual(first.ID, second.ID);
        }

        // RestoreGPO restores, per GPO, only the newest backup that matches its filters.
        [Fact]
        public void RestoreSelectionKeepsNewestMatchingBackupPerGpo()
        {
            // A unique temporary folder keeps the three backups counted below apart from those of
            // any other run.
            string dir = Path.Combine(Path.GetTempPath(), "gpobackups-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                GPMGPO office = NewGpo("backup.test", "Office");
                GPMGPO lab = NewGpo("backup.test", "Lab");
                object progress = null, cancel = null;
                office.Backup(dir, "weekly", ref progress, ref cancel);
                // The pause gives Office's second weekly backup a later time, so "newest" is well
                // defined.
                System.Threading.Thread.Sleep(20);
                GPMBackup newest = (GPMBackup)office.Backup(dir, "weekly", ref progress, ref cancel).Result;
                lab.Backup(dir, "monthly", ref progress, ref cancel);

                Collection<GPMBackup> all = GPOHelper.GetBackupList(dir);
                Assert.Equal(3, all.Count);

                // The domain in upper case and the comment with a capital still match. Of Office's
                // two weekly backups only the newer is kept, and Lab's monthly backup is left out
                // by its comment.
                Collection<GPMBackup> weekly = GPOHelper.FilterBackupList(all, "BACKUP.TEST", null, null, "Weekly", null, null);
                Assert.Equal(newest.ID, Assert.Single(weekly).ID);

                // All three backups are from today, yet the date filter gives two: the newest per
                // GPO, which is Office's second backup and Lab's only one.
                Assert.Equal(2, GPOHelper.FilterBackupList(all, null, null, null, null, DateTime.Now.ToShortDateString(), null).Count);
                // Text that is not a date matches no backup, and no exception is thrown.
                Assert.Empty(GPOHelper.FilterBackupList(all, null, null, null, null, "not a date", null));
            }
            finally
            {
                // The recursive delete in finally removes the backups even when an assertion
                // fails.
                Directory.Delete(dir, true);
            }
        }

        // The planning options are edited as text in the property grid and read back flag by flag.
        [Fact]
        public void PlanningOptionsRoundTripThroughTheirText()
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(RSoPPlanningOptions));
            // ConvertFrom reads a comma-separated list of flag names, with a space after each
            // comma.
            RSoPPlanningOptions options = (RSoPPlanningOptions)converter.ConvertFrom("Assume Slow Link, User Settings");

            Assert.True(options.AssumeSlowLink && options.UserSettings);
            // Flags that are not named come out false, ComputerSettings included.
            Assert.False(options.ComputerSettings || options.AssumeLoopbackMerge || options.AssumeLoopbackReplace);
            // Writing back lists the set flags in the same order and with the same separator, so
            // the text round-trips.
            Assert.Equal("Assume Slow Link, User Settings", converter.ConvertToString(options));
            // With both settings flags cleared and nothing else set, the text is empty.
            Assert.Equal("", converter.ConvertToString(new RSoPPlanningOptions { ComputerSettings = false, UserSettings = false }));
        }

        // SecureGPO's action is chosen by its display name in any case; an enum member name also works.
        [Fact]
        public void ActionIsReadFromItsDisplayName()
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(ActionType));

            Assert.Equal(ActionType.RemoveTrustee, converter.ConvertFrom("remove trustee"));
            Assert.Equal(ActionType.Remove, converter.ConvertFrom("Remove"));
            // The shown text is the display name with its space, not the member name.
            Assert.Equal("Remove Trustee", converter.ConvertToString(ActionType.RemoveTrustee));
        }
    }
}
