/*
 * Runs the workflow runtime host as a Windows service, picking its constructor from the
 * command-line arguments and passing that single instance to the service control manager.
 */
using System;
using System.ServiceProcess;

namespace Obrotro.WorkflowStudio.Services.WindowsService
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            ServiceBase[] serviceToRun;
            // Fewer than two arguments, including none, fall through to the parameterless
            // constructor.
            if (args != null && args.Length >= 2)
            {
                if (args[0].Equals(EnglishOnly.Param_Default, StringComparison.OrdinalIgnoreCase))
                {
                    // After the default keyword, a third argument is needed to pass the second and
                    // third values with true; otherwise defaults apply.
                    serviceToRun = args.Length >= 3
                        ? new ServiceBase[] { new WorkflowRuntimeHostService(args[1], args[2], true) }
                        : new ServiceBase[] { new WorkflowRuntimeHostService() };
                }
                else
                {
                    // Any other first word passes the first two values with false.
                    serviceToRun = new ServiceBase[] { new WorkflowRuntimeHostService(args[0], args[1], false) };
                }
            }
            else 
            {
                serviceToRun = new ServiceBase[] { new WorkflowRuntimeHostService() };
            }
            ServiceBase.Run(serviceToRun);
        }
    }
}
