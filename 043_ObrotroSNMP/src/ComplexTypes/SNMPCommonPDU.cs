/*
 * Gives get, set and version-2 trap PDUs one field layout: request id, error status, error index
 * and variable binding list at positions 0 to 3. The subclasses shown set only the tag.
 */
using System.Collections.Generic;

namespace Obrotro.SNMP.ComplexTypes
{
    public class SNMPCommonPDU : SNMPSequence
    {
        /// <summary>
        /// Fields go in at ascending positions from 0, which insertSNMPObject needs to place each
        /// one correctly.
        /// </summary>
        public void buildPDU(int requestID, int errorStatus, int errorIndex, VarBindList varBindList)
        {
            insertSNMPObject(0, typeof(BasicTypes.SNMPInt), requestID );
            insertSNMPObject(1, typeof(BasicTypes.SNMPInt), errorStatus);
            insertSNMPObject(2, typeof(BasicTypes.SNMPInt), errorIndex);
            // Shares the caller's child list rather than copying it.
            insertSNMPObject(3, typeof(VarBindList), varBindList.getValue());
        }
        public int getRequestID()
        {
            return (int)getSNMPObject(0, typeof(BasicTypes.SNMPInt));
        }
        public int getErrorStatus()
        {
            return (int)getSNMPObject(1, typeof(BasicTypes.SNMPInt));
        }
        public int getErrorIndex()
        {
            return (int)getSNMPObject(2, typeof(BasicTypes.SNMPInt));
        }
        public VarBindList getVarBindList()
        {
            VarBindList varBindList = new VarBindList();
            // Succeeds only if position 3 is exactly an SNMPSequence; a VarBindList stored there
            // fails the type check.
            List<BasicTypes.SNMPObject> list = (List<BasicTypes.SNMPObject>)getSNMPObject(3, typeof(SNMPSequence));
            varBindList.setValue(list);

            return varBindList;
        }
    }
}
