using System;

using Obrotro.CMI.PSE.BaseClasses;

namespace Obrotro.CMI.PSE.Assembly
{
    /// <summary>
    /// Delegate to process cmos passed in relatively fast query results.
    /// </summary>
    /// <param name="context">Opaque context argument passed to user.</param>
    /// <param name="cmo">NonFarmCmo instance passed back from the query.</param>
    /// <remarks>
    /// Used by SharedMethods to return NonFarmCmo's in a query.
    /// </remarks>
    public delegate void ProcessCmoDelegate(object context, NonFarmCmoBase cmo);
}
