using System;
using System.IO;
using Xunit;

namespace VeldaTro.Tests
{
    /// <summary>
    /// The QuoteWerks stand-in's data for one test: written to its own temp file, which
    /// QUOTEWERKS_DATA points at until disposed.
    /// </summary>
    public sealed class QuoteWerksData : IDisposable
    {
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "QuoteWerks-" + Guid.NewGuid().ToString("N") + ".xml");

        public QuoteWerksData(string xml)
        {
            File.WriteAllText(Path, xml);
            Environment.SetEnvironmentVariable("QUOTEWERKS_DATA", Path);
        }

        /// <summary>
        /// Connects as the program does (CreateObject through QWHelpers).
        /// </summary>
        public QuoteWerks.Application Connect()
        {
            QuoteWerks.Application app = SelleTo.QWHelpers.ConnectToQuoteWerks();
            Assert.NotNull(app);
            return app;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("QUOTEWERKS_DATA", null);
            File.Delete(Path);
        }
    }
}
