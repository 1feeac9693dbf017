/*
 * Declares a thread-start delegate that takes an activation context.
 */
namespace Obrotro.CMI.PSE.Core.Interfaces
{   
    public delegate void TaskThreadStart(Classes.ActivateContext context);
}
