/*
 * Lays out a get-bulk request as four fields at fixed positions: request id, non-repeaters,
 * max-repetitions and the variable binding list. Each getter reads back the field at its position
 * and throws if the stored object there has a different type.
 */
using System;
using System.Collections.Generic;
using Obrotro.SNMP.SNMPCommon;


namespace Obrotro.SNMP.ComplexTypes
{
    public class GetBulkPDU : SNMPSequence
    {
        public GetBulkPDU()
        {
            tag = Convert.ToByte(pduType.getBulk);
        }
        /// <summary>
        /// Called again on a filled PDU, it overwrites the existing fields in place because their
        /// types match.
        /// </summary>
        public void buildPDU(int requestID, int nonRepeaters, int maxRepititions, VarBindList varBindList)
        {
            insertSNMPObject(0, typeof(BasicTypes.SNMPInt), requestID );
            insertSNMPObject(1, typeof(BasicTypes.SNMPInt), nonRepeaters);
            insertSNMPObject(2, typeof(BasicTypes.SNMPInt), maxRepititions);
            // Passes the list's inner child list itself, so the new field and the caller's
            // VarBindList share one list.
            insertSNMPObject(3, typeof(VarBindList), varBindList.getValue());
        }
        public int getRequestID()
        {
            return (int)getSNMPObject(0, typeof(BasicTypes.SNMPInt));
        }
        public int getNonRepeaters()
        {
            return (int)getSNMPObject(1, typeof(BasicTypes.SNMPInt));
        }
        public int getMaxRepititions()
        {
            return (int)getSNMPObject(2, typeof(BasicTypes.SNMPInt));
        }
        public VarBindList getVarBindList()
        {
            VarBindList varBindList = new VarBindList();
            // The type check is exact, so this succeeds only when position 3 holds a plain
            // SNMPSequence, not a VarBindList.
            List<BasicTypes.SNMPObject> list = (List<BasicTypes.SNMPObject>)getSNMPObject(3, typeof(SNMPSequence));
            varBindList.setValue(list);
            
            return varBindList;
        }
    }
}
