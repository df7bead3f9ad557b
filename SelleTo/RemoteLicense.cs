namespace SelleTo
{
    /// <summary>
    /// One QuoteWerks remote licence of the main installation, with the product licence created
    /// for it ("Not Created" when there is none) and that licence's XML.
    /// </summary>
    internal class RemoteLicense
    {
        internal RemoteLicense(string QWRemoteLicense, bool AppPrimaryLicenseReset, string AppRemoteLicense, string LicenseDetails)
        {
            this.QWRemoteLicense = QWRemoteLicense;
            this.AppPrimaryLicenseReset = AppPrimaryLicenseReset;
            this.AppRemoteLicense = AppRemoteLicense;
            this.LicenseDetails = LicenseDetails;
        }

        /// <summary>
        /// The QuoteWerks remote licence key.
        /// </summary>
        internal string QWRemoteLicense { get; set; }

        /// <summary>
        /// The remote installation's ID: the key from character 28 on, as the licence manager
        /// names the remote's settings; "" for a shorter key.
        /// </summary>
        internal string RemoteUniqueID { get { return QWRemoteLicense.Length > 28 ? QWRemoteLicense.Substring(28) : ""; } }

        /// <summary>
        /// Set when the main licence was replaced after this remote licence was created from it.
        /// </summary>
        internal bool AppPrimaryLicenseReset { get; set; }

        internal string AppRemoteLicense { get; set; }

        internal string LicenseDetails { get; set; }
    }
}
