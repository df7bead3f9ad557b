using System;

namespace CrmServer
{
    /// <summary>
    /// Stand-in for the CRM services VeldaTro talks to (ActiveCampaign, Pipedrive, Odoo), for
    /// runs and tests on this machine: CrmServer.exe PORT SEEDFILE serves them on 127.0.0.1:PORT
    /// until Enter is pressed or the process is stopped.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: mono CrmServer.exe PORT SEEDFILE");
                return 2;
            }

            using (Server server = new Server(int.Parse(args[0]), args[1]))
            {
                server.Start();
                Console.WriteLine("CRM stand-in listening on " + server.Url);
                if (Console.In.ReadLine() == null)
                    System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
            return 0;
        }
    }
}
