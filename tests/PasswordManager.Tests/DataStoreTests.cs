/*
 * Runs ApplicationManager and TemplateManager against a real file store in a fresh temporary
 * folder. xUnit builds a new instance for each test, so the constructor creates a new store and
 * Dispose deletes its folder afterwards. NewApp builds a minimal host application with one page
 * and one field, which every test uses. The tests cover case-insensitive name clashes, fresh page
 * Guids on copy and on template use, skipping and reporting a file that cannot be read, refusing a
 * store of another data version, and validation before anything is written.
 */
using System;
using System.IO;
using System.Linq;
using Obrotro.PasswordManager.Admin.BusinessLayer;
using Obrotro.PasswordManager.Admin.Entities;
using Obrotro.PasswordManager.Admin.Entities.Exceptions;
using Obrotro.PasswordManager.Admin.Utilities.Exceptions;
using Xunit;

namespace PasswordManager.Tests
{
    public class DataStoreTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes, so each test instance gets its own
        /// folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "pmtests-" + Guid.NewGuid().ToString("N"));
        private readonly IStorageReference store;
        private readonly ApplicationManager manager = new ApplicationManager();

        public DataStoreTests()
        {
            store = new StorageReference(folder);
            // Tests later write straight into this folder's Applications subfolder and
            // DataStore.xml, beside what the store itself writes.
            store.Create();
        }

        public void Dispose()
        {
            // The recursive delete also removes the files the tests wrote in by hand.
            Directory.Delete(folder, true);
        }

        private static IApplication NewApp(string name)
        {
            Obrotro.PasswordManager.Admin.Entities.Application app = new Obrotro.PasswordManager.Admin.Entities.Application();
            app.Name = name;
            // Host type, so the pages below are HostPage and the casts to IHostPage work.
            app.Type = AppType.Host;
            HostPage page = new HostPage();
            page.Name = "Logon";
            page.WindowTitle = "Terminal";
            page.PreKey = "{ENTER}";
            page.Fields.Add(new HostField { Name = "User", ControlOrder = 0 });
            app.Pages.Add(page);
            return app;
        }

        [Fact]
        public void CreateRenameCopyDelete_KeepTheStoreInStep()
        {
            manager.CreateApplication(store, NewApp("Payroll"), null);
            // Asking for "PAYROLL" finds "Payroll", so name lookup ignores case.
            IApplication app = manager.ReadApplicationByName(store, "PAYROLL", true);
            // The same app object is then copied and deleted, which relies on it still pointing at
            // the renamed entry.
            manager.RenameApplication(store, app, "Payroll 2", null);
            manager.CopyApplication(store, app, "Payroll 3", null);

            string[] names = manager.ReadAllApplications(store, true).Select(a => a.Name).ToArray();
            // After the rename and the copy, exactly these two names are listed, in this order.
            Assert.Equal(new[] { "Payroll 2", "Payroll 3" }, names);
            IHostPage original = (IHostPage)manager.ReadApplicationByName(store, "Payroll 2", false).Pages.Single();
            IHostPage copied = (IHostPage)manager.ReadApplicationByName(store, "Payroll 3", false).Pages.Single();
            // The copy gets new page Guids, while the page's content (PreKey, fields) is carried
            // over.
            Assert.NotEqual(original.Guid, copied.Guid);
            Assert.Equal("{ENTER}", copied.PreKey);
            Assert.Equal("User", copied.Fields.Single().Name);

            manager.DeleteApplication(store, app, null);
            // After the delete, a lookup by name throws EntityNotFoundException instead of
            // returning null.
            Assert.Throws<EntityNotFoundException>(() => manager.ReadApplicationByName(store, "Payroll 2", false));
        }

        [Fact]
        public void NamesAreUniqueRegardlessOfCase()
        {
            manager.CreateApplication(store, NewApp("Payroll"), null);
            manager.CreateApplication(store, NewApp("Mail"), null);
            // "payroll" clashes with the existing "Payroll".
            Assert.Throws<EntityAlreadyExistsException>(() => manager.CreateApplication(store, NewApp("payroll"), null));
            // A rename to "PAYROLL" clashes too, even when it is requested through a new object
            // named "Mail".
            Assert.Throws<EntityAlreadyExistsException>(() => manager.RenameApplication(store, NewApp("Mail"), "PAYROLL", null));
        }

        [Fact]
        public void UnreadableDefinition_IsSkippedAndReportedWithTheOthers()
        {
            manager.CreateApplication(store, NewApp("Payroll"), null);
            // The truncated XML cannot be parsed.
            File.WriteAllText(Path.Combine(folder, "Applications", "broken.xml"), "<Application");

            // The exception still carries in ValidEntities the applications that did load.
            EntityEnumerationException ex = Assert.Throws<EntityEnumerationException>(() => manager.ReadAllApplications(store, true));
            Assert.Equal("Payroll", ((IApplicationList)ex.ValidEntities).Single().Name);
        }

        [Fact]
        public void StoreOfAnotherDataVersion_IsRefused()
        {
            // A store file declaring version 2 is refused when the store is read.
            File.WriteAllText(Path.Combine(folder, "DataStore.xml"), "<DataStore version=\"2\" />");
            Assert.Throws<DataVersionException>(() => manager.ReadAllApplications(store, true));
        }

        [Fact]
        public void InvalidApplication_IsNotWritten()
        {
            // The colon in the name and UseAltTab on a host page each produce a separate issue.
            IApplication app = NewApp("Pay:roll");
            ((IHostPage)app.Pages.Single()).UseAltTab = true;

            ValidationException ex = Assert.Throws<ValidationException>(() => manager.CreateApplication(store, app, null));
            // Each issue shows as its Target followed by its Code, and both are reported together,
            // in this order.
            Assert.Equal(new[] { "ApplicationNameContainsIllegalCharacter", "HostFormUseAltTabCannotBeUsed" },
                ex.Issues.Select(i => i.Target + i.Code).ToArray());
            // Validation fails before writing, so the store stays empty.
            Assert.Empty(manager.ReadAllApplications(store, true));
        }

        [Fact]
        public void TemplateMakesApplicationsOfItsOwn()
        {
            manager.CreateApplication(store, NewApp("Payroll"), null);
            TemplateManager templates = new TemplateManager();
            templates.SaveAsTemplate(store, manager.ReadApplicationByName(store, "Payroll", true), "Host logon", false);
            // Template names clash regardless of case, so "host LOGON" is refused.
            Assert.Throws<EntityAlreadyExistsException>(() => templates.SaveAsTemplate(store, NewApp("Payroll"), "host LOGON", false));

            // The new application is written to the store, which the read by name below confirms.
            IApplication made = templates.CreateApplicationFromTemplate(store, "Host logon", "Mail");
            Assert.Equal(new[] { "Host logon" }, templates.ReadAllTemplateNames(store).ToArray());
            Assert.Equal("Mail", manager.ReadApplicationByName(store, "Mail", false).Name);
            // Pages made from the template get new Guids rather than the source application's.
            Assert.NotEqual(manager.ReadApplicationByName(store, "Payroll", false).Pages.Single().Guid, made.Pages.Single().Guid);
        }
    }
}
