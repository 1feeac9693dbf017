/*
 * Contract with one Refresh call that returns a Boolean.
 */
using System;

namespace Obrotro.CMI.PSE.Core.Interfaces
{
    public interface IRefreshable
    {
        Boolean Refresh();
    }   
}
