// Stand-in for the load-balancing appliance that the LorsaLin cmdlets (part 075) configure: no such device
// can be had here. Starts the appliance's SOAP endpoint (urn:NSConfig) on this machine's loopback address.
// Usage: NSConfigAppliance.exe <port> <username> <password>
using System;

namespace NSConfigAppliance
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("Usage: NSConfigAppliance.exe <port> <username> <password>");
                return 2;
            }
            using (ApplianceServer server = new ApplianceServer(int.Parse(args[0]), args[1], args[2]))
            {
                server.Start();
                Console.WriteLine("Appliance SOAP endpoint at " + server.Url + " (Enter stops it)");
                if (Console.ReadLine() == null) System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
            return 0;
        }
    }
}
