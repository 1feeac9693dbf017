/*
 * Tests the runtime's file-based stores and its subscription matching. A DetailDataSet is opened,
 * shared, saved, closed and reopened. A WFDataDataSet is written with its schema and read back
 * through an XmlDataDocument to check its relations. A tracking profile whose first user track
 * point excludes the record goes to SubscriptionService, to show that a later point still matches.
 * RuntimeDataStorageService adds certificates and then removes one. The constructor creates the
 * unique folder all these files go into, and Dispose deletes it with everything in it.
 */
using System;
using System.Data;
using System.IO;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime.Tracking;
using System.Xml;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using Obrotro.WorkflowStudio.Services.WWFServices;
using Xunit;

namespace WorkflowStudio.Runtime.Tests
{
    public class TrackingStoreTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "wfs-tracking-" + Guid.NewGuid().ToString("N"));

        public TrackingStoreTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes the detail set and store files the tests wrote.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void DetailSetIsSharedWhileOpenAndReloadedFromItsFileAfterTheLastClose()
        {
            // DetailDataSetManager keeps one DetailDataSet per workflow type and opens it once per
            // tracking record.
            DetailDataSet first = new DetailDataSet();
            // Run number 7 and the workflow type name make up the file name checked below.
            first.OpenDataSet("Sales.OrderWorkflow", folder, 7);
            WFActivityDetailDataSet shared = first.DataSet;
            // Opening the same type and run again on the same object yields the same set instance,
            // not a fresh copy.
            first.OpenDataSet("Sales.OrderWorkflow", folder, 7);
            Assert.Same(shared, first.DataSet);

            // Only the columns the test needs are set; ActivityInstanceId is left for the table to
            // fill and is compared after reloading.
            WFActivityDetailDataSet.ActivityInstanceRow row = first.DataSet.ActivityInstance.NewActivityInstanceRow();
            row.WorkflowInstanceInternalId = 1;
            row.QualifiedName = "sendMail";
            row.ContextGuid = Guid.NewGuid();
            row.ParentContextGuid = Guid.NewGuid();
            first.DataSet.ActivityInstance.AddActivityInstanceRow(row);
            first.SaveDataSet();
            // The file is named after the run number and the workflow type.
            Assert.Single(Directory.GetFiles(folder, "7*Sales.OrderWorkflow*"));

            // The set was opened twice, yet the first Close returns true and the second false, and
            // DataSet is cleared, so the next open has to read the file.
            Assert.True(first.CloseDataSet());
            Assert.False(first.CloseDataSet());
            Assert.Null(first.DataSet);

            // A new object holds no open set, so this open reads the saved file.
            DetailDataSet reopened = new DetailDataSet();
            reopened.OpenDataSet("Sales.OrderWorkflow", folder, 7);
            DataRow[] rows = reopened.DataSet.ActivityInstance.Select("WorkflowInstanceInternalId = 1 AND QualifiedName = 'sendMail'");
            WFActivityDetailDataSet.ActivityInstanceRow loaded = Assert.IsType<WFActivityDetailDataSet.ActivityInstanceRow>(Assert.Single(rows));
            // The id kept in the file is the one the first set gave the row.
            Assert.Equal(row.ActivityInstanceId, loaded.ActivityInstanceId);

            // Ids go on from the loaded ones, so a new activity never takes an old one's id.
            WFActivityDetailDataSet.ActivityInstanceRow next = reopened.DataSet.ActivityInstance.NewActivityInstanceRow();
            next.WorkflowInstanceInternalId = 1;
            next.QualifiedName = "approve";
            next.ContextGuid = Guid.NewGuid();
            next.ParentContextGuid = Guid.NewGuid();
            reopened.DataSet.ActivityInstance.AddActivityInstanceRow(next);
            // For example, if the loaded row kept id 0, the new row must receive some other id.
            Assert.NotEqual(loaded.ActivityInstanceId, next.ActivityInstanceId);
        }

        [Fact]
        public void RuntimeStoreWrittenWithItsSchemaReloadsWithItsRelations()
        {
            // As RuntimeDataStorageService registers a deployment and later reads the store back.
            string file = Path.Combine(folder, "0RuntimeDataStore.xml");
            WFDataDataSet written = new WFDataDataSet();
            WFDataDataSet.AccountRow account = written.Account.NewAccountRow();
            // Columns are set by name through the row indexer and read back the same way.
            account["AccountName"] = "DOMAIN\\admin";
            account["AccountSID"] = "S-1-5-21-1";
            written.Account.AddAccountRow(account);
            Guid deploymentId = Guid.NewGuid();
            WFDataDataSet.WorkflowNameRow name = written.WorkflowName.NewWorkflowNameRow();
            // A known GUID is stored so it can be compared after reading.
            name["DeployedWorkflow_ID"] = deploymentId;
            name["WorkflowStrongName"] = "Sales, Version=1.0.0.0";
            name["WorkflowName"] = "Sales.OrderWorkflow";
            written.WorkflowName.AddWorkflowNameRow(name);
            // The typed Add methods take parent rows (the name and the account), which set the
            // keys behind the relations followed later. The remaining values fill the other
            // columns.
            WFDataDataSet.DeployedWorkflowRow deployed = written.DeployedWorkflow.AddDeployedWorkflowRow(name, DateTime.UtcNow, account, "/store/Sales.dll", null, null, false);
            // The schedule row is a child of the deployed row, and the history row hangs off the
            // name row.
            written.WorkflowSchedule.AddWorkflowScheduleRow(deployed, DateTime.UtcNow, account, null, Guid.Empty, Guid.NewGuid(), false, false);
            // Only one flag is passed as true, and it must come back in the Deploy column.
            written.DeploymentHistory.AddDeploymentHistoryRow(Guid.Empty, name, DateTime.UtcNow, account, true, false, false, false, false, false);
            // The schema is written inline ahead of the data.
            written.WriteXml(file, XmlWriteMode.WriteSchema);

            WFDataDataSet read = new WFDataDataSet();
            // XmlDataDocument ties the document to the data set, so loading the file fills read's
            // tables.
            XmlDataDocument document = new XmlDataDocument(read);
            document.Load(file);

            DataRow readName = Assert.Single(read.WorkflowName.Select("WorkflowStrongName = 'Sales, Version=1.0.0.0' AND WorkflowName = 'Sales.OrderWorkflow'"));
            Assert.Equal(deploymentId, (Guid)readName["DeployedWorkflow_ID"]);
            // Relations are looked up by name, and each must yield exactly the one row linked to
            // it when written.
            DataRow readDeployed = Assert.Single(readName.GetChildRows("WorkflowName_DeployedWorkflow"));
            Assert.Equal("DOMAIN\\admin", Assert.Single(readDeployed.GetParentRows("Account_DeployedWorkflow"))["AccountName"]);
            Assert.Single(readDeployed.GetChildRows("DeployedWorkflow_WorkflowSchedule"));
            Assert.True((bool)Assert.Single(readName.GetChildRows("WorkflowName_DeploymentHistory"))["Deploy"]);
        }

        [Fact]
        public void EventSubscriberIsFoundByALaterTrackPointWhenAnEarlierOneExcludesTheRecord()
        {
            TrackingProfile profile = new TrackingProfile();
            profile.Version = new Version(1, 0);
            UserTrackPoint first = new UserTrackPoint();
            // The first point matches only key Other and excludes key Total, so a record keyed
            // Total is turned away by it.
            first.MatchingLocations.Add(new UserTrackingLocation(typeof(object), typeof(Activity)) { KeyName = "Other", MatchDerivedArgumentTypes = true, MatchDerivedActivityTypes = true });
            first.ExcludedLocations.Add(new UserTrackingLocation(typeof(object), typeof(Activity)) { KeyName = "Total", MatchDerivedArgumentTypes = true, MatchDerivedActivityTypes = true });
            UserTrackPoint second = new UserTrackPoint();
            // Only this second point can admit a record keyed Total.
            second.MatchingLocations.Add(new UserTrackingLocation(typeof(object), typeof(Activity)) { KeyName = "Total", MatchDerivedArgumentTypes = true, MatchDerivedActivityTypes = true });
            profile.UserTrackPoints.Add(first);
            profile.UserTrackPoints.Add(second);
            StringWriter text = new StringWriter();
            // The service takes profiles as XML text, so the profile is serialized with the
            // workflow tracking serializer first.
            new TrackingProfileSerializer().Serialize(text, profile);

            Guid tracked = Guid.NewGuid(), observer = Guid.NewGuid();
            TrackingProfileDictionary profiles = new TrackingProfileDictionary();
            // The profile is keyed by the tracked workflow's id, and observer subscribes with the
            // whole dictionary.
            profiles.ProfileDictionary[tracked] = text.ToString();
            SubscriptionService subscriptions = new SubscriptionService();
            subscriptions.Subscribe(observer, profiles);

            // The key is Total, and the value 2.5 is a double, which matches typeof(object)
            // because derived argument types are allowed.
            UserTrackingRecord record = new UserTrackingRecord(typeof(Activity), "report", Guid.NewGuid(), Guid.Empty, DateTime.Now, 1, "Total", 2.5);
            // The observer comes back as the single subscriber; stopping at the first point's
            // exclusion would give none.
            Assert.Equal(new[] { observer }, subscriptions.GetWorkflowSubscribers(tracked, record));
        }

        [Fact]
        public void RemovedCertificateIsGoneFromTheRuntimeConfigStore()
        {
            // The runtime's certificates are kept under its GUID in the XML configuration store.
            RuntimeDataStorageService store = new RuntimeDataStorageService(false, Path.Combine(folder, "RuntimeConfig.xml"), false, folder + Path.DirectorySeparatorChar, "3");
            // The runtime is added before the certificates that are stored under it.
            store.AddRuntime(new GALRETIAWorkflowRuntime { ServerName = Environment.MachineName, ServiceName = "WFSRuntime", WindowsServiceId = 3 });
            // AA11 is marked as the default, and BB22 is the second certificate.
            store.AddCertificate(new[] { new GALRETIARuntimeCertificateInfo { Thumbprint = "AA11", IsDefault = true }, new GALRETIARuntimeCertificateInfo { Thumbprint = "BB22" } });
            store.RemoveCertificate(new GALRETIARuntimeCertificateInfo { Thumbprint = "AA11" }, false);
            DataTable kept = store.GetDataset(true).DataSet.Tables["RuntimeCertificate"];
            // After AA11 is removed, exactly one row is left in RuntimeCertificate, and its
            // thumbprint is in the CertificateThumbprint column.
            Assert.Equal("BB22", Assert.Single(kept.Select())["CertificateThumbprint"]);
        }
    }
}
