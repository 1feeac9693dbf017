/*
 * Exposes an object's own typed key and its parent's typed key, both read-only.
 */
using Obrotro.CpsSdk;

namespace Obrotro.CMI.DWExtension.BaseTypes
{
    public interface IKeyHolder
    {
        TypedKeyBase Key 
        { 
            get; 
        }
        TypedKeyBase ParentKey 
        { 
            get; 
        }
    }
}
