/*
 * Contract exposing a settable dirty flag and a settable DirtyableState.
 */
using Obrotro.CMI.PSE.Core.Classes;

namespace Obrotro.CMI.PSE.Core.Interfaces
{
    public interface IDirtyable
    {
        bool IsDirty                { get; set; }
        DirtyableState DirtyState   { get; set; }
    }

}
