/*
 * Checks three pieces of the report interface library: how an ObjectSelection reacts when its
 * scope is set again, which properties a SelectionTypeAttribute exposes for a proxy type, and how
 * GlobalisedEnumConverter lets a property grid offer and store enum values. Each test works only
 * through public behaviour: events, attribute construction or TypeDescriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Xunit;

namespace ReportCentre.Tests
{
    public class InterfaceTests
    {
        [Fact]
        public void ObjectSelection_NewScopeClearsSelectionsAndNotifies_SameScopeKeepsThem()
        {
            ObjectSelection selection = new ObjectSelection();
            List<object> changes = new List<object>();
            // Every ValueChanged raised is recorded, so the counts below show how many
            // notifications each assignment produced; the three set-up assignments give three.
            selection.ValueChanged += delegate(object sender, ChangeTypeArgs args) { changes.Add(args); };
            selection.Scope = new SelectedObject { FullName = "Farm/A" };
            selection.Selection = new[] { new SelectedObject { FullName = "Farm/A/Server1" } };
            selection.FilteredSelection = new[] { new SelectedObject { FullName = "Farm/A/Server2" } };

            // A scope with the same FullName counts as unchanged even though it is a new object,
            // so both selections survive and no event is added.
            selection.Scope = new SelectedObject { FullName = "Farm/A" };
            Assert.Single(selection.Selection);
            Assert.Single(selection.FilteredSelection);
            Assert.Equal(3, changes.Count);

            // A different scope empties both selections yet raises only one more event, making
            // four in all.
            selection.Scope = new SelectedObject { FullName = "Farm/B" };
            Assert.Empty(selection.Selection);
            Assert.Empty(selection.FilteredSelection);
            Assert.Equal("Farm/B", selection.Scope.FullName);
            Assert.Equal(4, changes.Count);
        }

        /// <summary>
        /// Proxy for the attribute test: Zone is settable and declared here, ReadOnlyValue has no
        /// setter, and the inherited SelectedObject properties are not its own, so only Zone is
        /// expected.
        /// </summary>
        public class ServerProxy : SelectedObject
        {
            public string Zone { get; set; }
            public string ReadOnlyValue { get { return "x"; } }
        }

        [Fact]
        public void SelectionType_ProxyMustBeSelectedObject_AndListsOnlyTheProxysOwnEditableProperties()
        {
            // A proxy type that does not derive from SelectedObject is refused, and an empty type
            // name is treated as missing.
            Assert.Throws<ArgumentException>(() => new SelectionTypeAttribute("Server", typeof(string)));
            Assert.Throws<ArgumentNullException>(() => new SelectionTypeAttribute("", typeof(ServerProxy)));

            SelectionTypeAttribute attribute = new SelectionTypeAttribute("Server", typeof(ServerProxy));
            Assert.Equal(new[] { "Zone" }, Array.ConvertAll(attribute.Properties, p => p.Name));
        }

        /// <summary>
        /// TypeDescriptor finds this TypeConverter attribute on the enum when it builds the
        /// converter for the Order property below.
        /// </summary>
        [TypeConverter(typeof(GlobalisedEnumConverter))]
        public enum OrderBy { ServerName, Availability }

        public class OrderedReport
        {
            public OrderBy Order { get; set; }
        }

        [Fact]
        public void GlobalisedEnumConverter_OffersValuesThatTheGridSetsAndShowsByName()
        {
            OrderedReport report = new OrderedReport();
            PropertyDescriptor order = TypeDescriptor.GetProperties(report)["Order"];
            // The last standard value stands for the item a user would pick in the grid; here it
            // is Availability.
            object chosen = order.Converter.GetStandardValues().Cast<object>().Last();

            order.SetValue(report, chosen);
            Assert.Equal(OrderBy.Availability, report.Order);
            Assert.Equal("Availability", order.Converter.ConvertToString(chosen));
        }
    }
}
