using System;
using System.Diagnostics.CodeAnalysis;
using Obrotro.CMI.PSE.BaseClasses;
using System.Collections;

namespace Obrotro.CMI.PSE.Interfaces
{
    /// <summary>
    /// For our work, we difine a collection as a set of cmo objects that we 
    /// index on two axises. At the current time, we need to find the cmo by using
    /// its type/uid combination and also with its uid only. 
    /// 
    /// To this aim we define the ICmoCollection as follow
    /// 
    /// Note that a collection is not really a set, since insertion of duplicates 
    /// is an error and must be explicitly checked using Contains().
    /// </summary>
    public interface ICmoCollection : Obrotro.CMI.PSE.Core.Classes.IMultiIndexSet, IEnumerable
    {
        /// <summary>
        /// There are two lookups: by uid alone, and by type plus uid through CmoIdentifier. Check
        /// Contains before adding, since inserting a duplicate is an error.
        /// </summary>
        bool Contains( long uid );
        bool Contains( Obrotro.CMI.PSE.BaseClasses.CmoIdentifier cmoIdentifier );
        /// <summary>
        /// Removal is by CmoIdentifier only. This interface has no uid-only Remove.
        /// </summary>
        void Remove( Obrotro.CMI.PSE.BaseClasses.CmoIdentifier cmoIdentifier );
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId="Obrotro.CMI.PSE.Core.Interfaces.ICmoCollection.Remove(System.Int64)")]
        CmoBase GetCmoBase( long uid );
    }
}
