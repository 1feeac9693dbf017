/*
 * Holds variable bindings in order. Added bindings are stored as given, while getVarBind wraps a
 * stored plain sequence in a new VarBind that shares its child list.
 */
using System.Collections.Generic;
using Obrotro.SNMP.BasicTypes;

namespace Obrotro.SNMP.ComplexTypes
{
    public class VarBindList : SNMPSequence
    {
        public void addVarBind(VarBind varBind)
        {
            list.Add(varBind);
        }

        public void addVarBind(string oid)
        {
            VarBind varBind = new VarBind();
            varBind.buildVarBind(oid);
            list.Add(varBind);
        }
        
        public VarBind getVarBind(int index)
        {
            VarBind varBind = new VarBind();
            // Only plain SNMPSequence elements pass the exact type check, so a VarBind added
            // through addVarBind is rejected.
            List<SNMPObject> data = (List<SNMPObject>)getSNMPObject(index, typeof(SNMPSequence));
            varBind.setValue(data);
            return varBind;
        }

        public int getVarBindCount()
        {
            return list.Count;
        }
    }
}
