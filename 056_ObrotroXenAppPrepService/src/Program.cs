/*
 * Starts the process by handing a single MainService instance to ServiceBase.Run, which then hosts
 * it as a service.
 */
using System.ServiceProcess;

namespace Obrotro.XenAppPrep.Service
{
    internal static class Program
    {
        private static void Main()
        {
            ServiceBase[] materialObjects;
            ServiceBase[] materialObjectsArray = new ServiceBase[] { new MainService() };
            materialObjects = materialObjectsArray;
            ServiceBase.Run(materialObjects);
        }
    }
}
