/*
 * Checks how IMApp, IMPackage and IMPackageGroup link to each other when built from COM objects.
 * Constructing a package from an application collection records the package on each application.
 * Constructing a group records the group on each package and, through them, on the applications.
 * The test also checks how package names are shown and how an IMPackageGroupCollection looks
 * groups up by name.
 */
using System.Collections.Generic;
using System.Linq;
using MetaFrameCOM;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.MfcomClient;
using Xunit;

namespace FarmExtension.Tests
{
    public class InstallationManagerTests
    {
        /// <summary>
        /// Wraps a COM application object with the given id and name. DefaultPackage is set to 0,
        /// which leaves the application without a named default package.
        /// </summary>
        private static IMApp App(ComFactory factory, long id, string name)
        {
            MetaFrameIMAppClass com = new MetaFrameIMAppClass();
            com.AppID = new MetaFrameIDClass { ID64 = id };
            com.name = name;
            com.DefaultPackage = (ulong)0;
            // The ComFactory is passed to IMApp together with the COM object.
            return new IMApp(factory, com);
        }

        /// <summary>
        /// Builds only the COM side of a package. IMPackage wraps it together with its
        /// applications.
        /// </summary>
        private static MetaFrameIMPackageClass Package(long id, string name)
        {
            MetaFrameIMPackageClass com = new MetaFrameIMPackageClass();
            com.PackageID = new MetaFrameIDClass { ID64 = id };
            com.name = name;
            return com;
        }

        [Fact]
        public void PackagesAndGroupsLinkBackToTheirApplications()
        {
            FarmStore.Clear();
            ComFactory factory = new ComFactory("localhost");
            IMApp word = App(factory, 1, "Word");
            IMApp excel = App(factory, 2, "Excel");

            // Packages are built in this order, and each application's Packages list follows it:
            // word gets office, then wordOnly.
            IMPackage office = new IMPackage(Package(10, "Office"), new IMAppCollection(new List<IMApp> { word, excel }));
            IMPackage wordOnly = new IMPackage(Package(11, "WordOnly"), new IMAppCollection(new List<IMApp> { word }));

            Assert.Equal(new[] { office, wordOnly }, word.Packages.ToArray());
            Assert.Equal(new[] { office }, excel.Packages.ToArray());
            // No default package was named, so the first one the application belongs to is used.
            Assert.Same(office, word.DefaultPackage);
            // A package with no group shows just its own name.
            Assert.Equal("Office", office.ToString());

            MetaFrameIMPackagesClass groupCom = new MetaFrameIMPackagesClass();
            groupCom.GroupID = new MetaFrameIDClass { ID64 = 100 };
            groupCom.GroupName = "Desktop";
            // Grouping the packages sets PackageGroup on each one, and ToString then puts the
            // group name in front.
            IMPackageGroup group = new IMPackageGroup(groupCom, new IMPackageCollection(new List<IMPackage> { office, wordOnly }));

            // An application in two packages of the group is listed once.
            Assert.Equal(new[] { word, excel }, group.AppsInGroup.ToArray());
            Assert.Same(group, office.PackageGroup);
            // The group and package names are joined with a backslash.
            Assert.Equal("Desktop\\Office", office.ToString());
            Assert.Contains(group, word.PackageGroups);

            // The second group has a null COM object, so its Name is null.
            IMPackageGroupCollection groups = new IMPackageGroupCollection(new List<IMPackageGroup>
            {
                group,
                new IMPackageGroup(null, new IMPackageCollection(new List<IMPackage>()))
            });
            Assert.Same(group, groups["Desktop"]);
            // Looking up null returns the group whose name is null, not a null result.
            Assert.Null(groups[null].Name);
            // An unknown name gives null rather than an exception.
            Assert.Null(groups["Missing"]);
        }
    }
}
