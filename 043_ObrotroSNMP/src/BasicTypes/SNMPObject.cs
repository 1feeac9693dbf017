// =========================================================================
// Interface defining the pure virtual methods that any SNMP object must implement.
//

using System;

namespace Obrotro.SNMP.BasicTypes
{
    /// <summary>
    /// Definition of the pure interface for any SNMP Object
    /// </summary>
    public interface SNMPObject
    {
        /// <summary>
        /// Builds the SNMPObject object using the specific value
        /// </summary>
        /// <param name="value">Value to be assigned</param>
        void build(byte[] value);
        
        /// <summary>
        /// Generates the basic encoding rules for the object
        /// </summary>
        /// <returns>Encoding of the object</returns>
        byte[] getBERencoding();

        /// <summary>
        /// Obtains the value of the object 
        /// </summary>
        /// <returns>straight away value of the object</returns>
        object getValue();

        /// <summary>
        /// Sets the value of the object 
        /// </summary>
        /// <param name="value">The value to be stored in the SNMPObject</param>
        void setValue(object value);
    }
}
