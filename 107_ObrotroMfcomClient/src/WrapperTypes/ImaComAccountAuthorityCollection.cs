/*
 * Read-only view over a list of account authorities; changes to the wrapped list still show
 * through.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Obrotro.MfcomClient.WrapperTypes
{
    public class ImaComAccountAuthorityCollection : ReadOnlyCollection<AccountAuthority>
    {
        public ImaComAccountAuthorityCollection(IList<AccountAuthority> list)
            : base(list)
        {
        }
    }
}
