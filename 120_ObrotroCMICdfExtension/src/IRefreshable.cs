/*
 * Declares a refresh contract that reports back through a boolean out parameter.
 */
namespace Obrotro.CMI.CdfExtension
{
    internal interface IRefreshable
    {
        void Refresh(out bool bCmoDeleted);
    }
}
