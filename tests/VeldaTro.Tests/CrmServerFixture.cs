using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VeldaTro.Tests
{
    /// <summary>
    /// Starts the CRM stand-in on a free port with the sample seed; one fresh store per test class.
    /// </summary>
    public class CrmServerFixture : IDisposable
    {
        public CrmServer.Server Server { get; }
        public string Url => Server.Url;

        public CrmServerFixture()
        {
            string seed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json");
            Server = new CrmServer.Server(CrmServer.Server.FreePort(), seed);
            Server.Start();
        }

        public void Dispose() => Server.Dispose();
    }
}
