using System.Collections.Generic;
using System.Linq;

namespace SelleTo
{
    /// <summary>
    /// The licensing of this QuoteWerks installation as QuoteWerks reports it: its primary licence
    /// key, whether it is a subscription, and its remote licence keys (a comma separated list).
    /// Read once, when constructed.
    /// </summary>
    internal class QuoteWerksBackendWrapper
    {
        /// <summary>
        /// Connects to the running QuoteWerks itself.
        /// </summary>
        internal QuoteWerksBackendWrapper() : this(QWHelpers.ConnectToQuoteWerks())
        {
        }

        internal QuoteWerksBackendWrapper(QuoteWerks.Application QWApp)
        {
            PrimaryLicenseKey = Macro(QWApp, "&APP_LicensingPrimaryLicenseKey");
            SubscriptionLicense = QWHelpers.SubscriptionLicense(QWApp);
            RemoteLicenses = Macro(QWApp, "&APP_LicensingRemoteLicenses").Split(',').Select(l => l.Trim()).Where(l => l != "").ToList();
        }

        internal string PrimaryLicenseKey { get; private set; }

        internal bool SubscriptionLicense { get; private set; }

        internal IEnumerable<string> RemoteLicenses { get; private set; }

        internal bool HasRemoteLicenses { get { return RemoteLicenses.Any(); } }

        /// <summary>
        /// QuoteWerks gives an unknown macro back as its own text; that reads as "" here.
        /// </summary>
        private static string Macro(QuoteWerks.Application QWApp, string Name)
        {
            string value = QWApp.GetMacro(Name);
            return value == Name ? "" : value;
        }
    }
}
