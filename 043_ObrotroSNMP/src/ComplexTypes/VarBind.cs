/*
 * Pairs an OID with a value as a two-element sequence; buildVarBind sets the value to null, as in
 * requests.
 */
using System;
using Obrotro.SNMP.BasicTypes;

namespace Obrotro.SNMP.ComplexTypes
{
    public class VarBind : SNMPSequence
    { 
        public void buildVarBind(string oid)
        {
            insertSNMPObject(0, typeof(SNMPOID), oid);
            insertSNMPObject(1, typeof(SNMPNull), null);
        }

        public string getOID()
        {
            return (string)getSNMPObject(0, typeof(SNMPOID));
        }

        /// <summary>
        /// Hides the base getValue, so the second child's value is returned only through a VarBind
        /// reference; through SNMPObject or SNMPSequence the child list comes back.
        /// </summary>
        public new object getValue()
        {
            if (list.Count != 2)
                throw new Exception(SNMP.Properties.Resource.ERR_ValueField_NotSet);
            return list[1].getValue();
        }
    }
}
