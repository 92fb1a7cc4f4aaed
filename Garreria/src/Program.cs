/*
 * Process entry point that passes a single GARRERIAServiceManager to ServiceBase.Run, which runs
 * it as a service.
 */
using System.ServiceProcess;

namespace Garreria
{
    internal static class Program
    {
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] { new GARRERIAServiceManager() };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
