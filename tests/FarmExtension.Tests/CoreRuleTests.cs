using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.Validators;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CpsSdk.Common;
using Xunit;

namespace FarmExtension.Tests
{
    /// <summary>Rules of the farm extension's core (112) that its pages and its administrators' permissions rest on.</summary>
    public class CoreRuleTests
    {
        public class LicenceSettings
        {
            public string LicenseServerName { get; set; }
        }

        /// <summary>A licence server name with a space, as the Licence server page binds it: leaving the box writes nothing to the settings.</summary>
        [Fact]
        public void LicenceServerPage_LeavingANameWithASpace_KeepsTheSettingsName()
        {
            LicenceSettings settings = new LicenceSettings { LicenseServerName = "lic01" };
            using (TextBox box = new TextBox())
            {
                DataSourceBindings bindings = new DataSourceBindings(typeof(LicenceSettings));
                IBinding binding = bindings.Add("LicenseServerName", box, "Text");
                binding.Validate += ServerNameValidator.Validate;
                binding.SyncFlag = AutoSync.Both;
                bindings.DataSource = settings;

                box.Text = "lic 02";
                typeof(Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new CancelEventArgs() });

                Assert.Equal("lic01", settings.LicenseServerName);
                Assert.Equal(ValidationState.Invalid, bindings.LastValidationState);
            }
        }

        /// <summary>A copy of an administrator's permissions, one taken away before the copy: undoing the copy's changes gives that permission back.</summary>
        [Fact]
        public void PermissionsCopy_RevertingARemovedTask_BringsThatTaskBack()
        {
            ChangeTrackingCollection<AdminTask> permissions = new ChangeTrackingCollection<AdminTask>();
            permissions.Add(AdminTask.ViewFarm);
            permissions.Add(AdminTask.EditZone);
            permissions.IsDirty = false;
            permissions.Remove(AdminTask.EditZone);

            ChangeTrackingCollection<AdminTask> copy = (ChangeTrackingCollection<AdminTask>)permissions.Clone();
            copy.RevertLastChange();

            Assert.Equal(new[] { AdminTask.EditZone, AdminTask.ViewFarm }, copy.ToArray());
        }
    }
}
