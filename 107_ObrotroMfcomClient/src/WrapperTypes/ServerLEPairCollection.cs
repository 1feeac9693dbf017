/*
 * Read-only view over a list of server and LEUID pairs that wraps the given list without copying.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Obrotro.MfcomClient.WrapperTypes
{
    public class ServerLEPairCollection : ReadOnlyCollection<ServerLEPair>
    {
        public ServerLEPairCollection(IList<ServerLEPair> list) : base(list)
        {
        }
    }
}
