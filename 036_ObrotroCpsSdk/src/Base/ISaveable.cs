using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace Obrotro.CpsSdk.Base {
    /// <summary>
    /// Interface indicating whether a class is "savable" to a farm.
    /// </summary>
    [ComVisible( false )]
    public interface ISaveable {
        /// <summary>
        /// Saves a PropertyObject to the farm.
        /// <para>This method will not throw SerializationExceptions, but 
        /// will throw ArgumentExceptions and FarmExceptions.</para>
        /// </summary>
        void Save();
    }
}
