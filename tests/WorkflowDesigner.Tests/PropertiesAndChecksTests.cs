/*
 * Checks two helpers. AssemblyHelper.GetProperties loads SampleWorkflow's assembly from its file
 * and returns parallel arrays with one entry per declared public instance property. The arrays
 * hold the names, type names, password flags, primitive flags and default values. The classes
 * above supply a static CountProperty field and an Editor attribute for it to find. CheckHelper
 * turns a service pack string into a number and reports which service pack, if any, an operating
 * system version still needs.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Obrotro.WorkflowStudio.Common;
using PreInstaller;
using Xunit;

namespace WorkflowDesigner.Tests
{
    public class SampleWorkflow
    {
        /// <summary>
        /// Count's default, 7, is read from this field's DefaultMetadata.DefaultValue and returned
        /// as the string "7"; Secret and Site have no such field and get null.
        /// </summary>
        public static readonly SampleProperty CountProperty = new SampleProperty(7);

        public int Count { get; set; }

        /// <summary>
        /// The editor is given only by type name, so the attribute is built without loading that
        /// assembly; GetProperties marks Secret as a password from it.
        /// </summary>
        [Editor("Obrotro.WorkflowStudio.CustomActivities.Editors.PasswordEditor, Obrotro.WorkflowStudio.CustomActivities.Editors", "System.Drawing.Design.UITypeEditor, System.Drawing")]
        public string Secret { get; set; }

        public Uri Site { get; set; }
    }

    // Read by name, the way a workflow's DependencyProperty and its metadata are.
    public class SampleProperty
    {
        public SampleProperty(object value) { DefaultMetadata = new SampleMetadata { DefaultValue = value }; }
        public SampleMetadata DefaultMetadata { get; private set; }
    }

    public class SampleMetadata
    {
        public object DefaultValue { get; set; }
    }

    public class PropertiesAndChecksTests
    {
        // Building a project turns the workflow's primitive and string properties into its
        // parameters, with password flags and default values.
        [Fact]
        public void WorkflowPropertiesGiveTypesPasswordFlagsAndDefaults()
        {
            string[] names, types, defaults;
            bool[] passwords, primitives;
            new AssemblyHelper().GetProperties(typeof(SampleWorkflow).Assembly.Location, typeof(SampleWorkflow).FullName,
                BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public, false,
                out names, out types, out passwords, out primitives, out defaults);

            Assert.Equal(new[] { "Count", "Secret", "Site" }, names);
            Assert.Equal(new[] { "System.Int32", "System.String", "System.Uri" }, types);
            Assert.Equal(new[] { false, true, false }, passwords);
            // String counts as primitive here, alongside Int32, while Uri does not.
            Assert.Equal(new[] { true, true, false }, primitives);
            Assert.Equal(new[] { "7", null, null }, defaults);
        }

        [Fact]
        public void OperatingSystemNeedsItsServicePack()
        {
            // Version 5.1 still needs a service pack with Service Pack 1 and needs none with
            // Service Pack 2. Version 6.0 with an empty service pack string needs one, and 6.1 at
            // 0 needs none.
            Assert.NotNull(CheckHelper.RequiredServicePack(new Version(5, 1), CheckHelper.ServicePackNumber("Service Pack 1")));
            Assert.Null(CheckHelper.RequiredServicePack(new Version(5, 1), CheckHelper.ServicePackNumber("Service Pack 2")));
            Assert.NotNull(CheckHelper.RequiredServicePack(new Version(6, 0), CheckHelper.ServicePackNumber("")));
            Assert.Null(CheckHelper.RequiredServicePack(new Version(6, 1), 0));
        }
    }
}
