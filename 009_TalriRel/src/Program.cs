using System.ServiceProcess;

namespace TalriRel
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[]
            {
                new TalriRel()
            };
            // Run blocks until the service stops and needs the service control manager; starting
            // the exe directly fails.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
