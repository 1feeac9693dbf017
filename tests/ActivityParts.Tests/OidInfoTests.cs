/*
 * Reads the SNMP OID tables through reflection. Call loads the internal OidInfo type from the
 * editors' assembly and invokes a public static parameterless method by name. The tests check
 * known entries in the name-to-OID, OID-to-name, trap and subtree dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Obrotro.WorkflowStudio.ActivityLibrary.CustomPropertyEditors;
using Xunit;

namespace ActivityParts.Tests
{
    // The OID tables behind the SNMP property editors (026): OidInfo is internal, so it is reached
    // through the editors' assembly as the editors themselves call it.
    public class OidInfoTests
    {
        static object Call(string method)
        {
            // With throwOnError set to true, a missing type fails here with an exception instead
            // of a null reference later.
            Type oidInfo = typeof(newTreeSelectEditor).Assembly.GetType("Obrotro.WorkflowStudio.ActivityLibrary.CustomPropertyEditors.Utilities.OidInfo", true);
            // Null target and no arguments: only static methods without parameters can be called
            // this way.
            return oidInfo.GetMethod(method, BindingFlags.Public | BindingFlags.Static).Invoke(null, null);
        }

        [Fact]
        public void NamesAndOidsMapBothWaysWithLeadingDot()
        {
            var byName = (Dictionary<string, string>)Call("ReadOIDs");
            var byOid = (Dictionary<string, string>)Call("ReadOID_name");
            // OIDs are stored with a leading dot, and the reverse table uses the same form for its
            // keys.
            Assert.Equal(".1.3.6.1.2.1.1.5.0", byName["sysName"]);
            Assert.Equal("sysName", byOid[".1.3.6.1.2.1.1.5.0"]);
            Assert.Equal("linkDown", ((Dictionary<string, string>)Call("readTrapOID"))[".1.3.6.1.6.3.1.1.5.3"]);
        }

        [Fact]
        public void TreeGroupsEachNodeUnderTheSubtreeThatHoldsIt()
        {
            var tree = (Dictionary<string, List<string>>)Call("getParentNode");
            Assert.Contains("sysName", tree["system"]);
            Assert.Contains("ifDescr", tree["interfaces"]);
            // Each node sits only under its own subtree, so ifDescr is under interfaces and not
            // under system.
            Assert.DoesNotContain("ifDescr", tree["system"]);
            Assert.Contains("snmpInPkts", tree["snmp"]);
        }
    }
}
