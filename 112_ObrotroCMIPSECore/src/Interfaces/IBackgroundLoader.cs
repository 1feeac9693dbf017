/*
 * Contract with one call that loads background data, optionally recursively, and returns a bool.
 */
namespace Obrotro.CMI.PSE.Core.Interfaces
{
    public interface IBackgroundLoader
    {
        bool LoadBackgroundData(bool recursively);
    }

}
