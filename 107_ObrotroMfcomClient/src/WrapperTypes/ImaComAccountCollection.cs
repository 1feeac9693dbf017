/*
 * Read-only list of accounts that also carries extra values in internal fields, plus an Incomplete
 * flag that only code inside the assembly can set.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Obrotro.MfcomClient.WrapperTypes
{
    /// <summary>
    ///  Specialized ReadOnlyCollection of Account to contain the extra attributes returned
    ///  from ImaComAccounts::GetAccounts
    /// </summary>
    public class ImaComAccountCollection : ReadOnlyCollection<Account>
    {
        internal ImaCredentials Creds;
        internal AccountAuthority AA;
        internal Account Folder;
        internal int EnumFlags;
        internal string LastDn;
        private bool m_incomplete;

        public ImaComAccountCollection(IList<Account> list)
            : base(list)
        { }

        /// <summary>
        /// Starts empty because it wraps a new Collection that no outside caller holds.
        /// </summary>
        internal ImaComAccountCollection()
            : base(new Collection<Account>())
        { }

        public bool Incomplete
        {
            get { return m_incomplete; }
            internal set { m_incomplete = value; }
        }
    }
}
