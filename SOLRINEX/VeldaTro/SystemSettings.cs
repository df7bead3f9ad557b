namespace SOLRINEX.VeldaTro
{
    /// <summary>
    /// QuoteWerks' own settings that the lookup and update windows follow: the default currency,
    /// whether Bill To is hidden, and the section headings. They are read from the QuoteWerks
    /// system settings when the instance is built.
    /// </summary>
    public class SystemSettings
    {
        private const string _QuoteWerks = "QuoteWerks";

        public SystemSettings(QuoteWerks.Application QWApp)
        {
            DefaultCurrency = QWApp.SystemSettingRead(_QuoteWerks, "DefaultCurrency");
            // Only "true" in any case hides the Bill To section.
            HideBillToFields = QWApp.SystemSettingRead(_QuoteWerks, "HideBillToFields").ToLower() == "true";
            // A heading that was never customised reads as empty and falls back to the standard
            // caption.
            SoldToHeading = Heading(QWApp, "SoldToHeading", "Sold To");
            ShipToHeading = Heading(QWApp, "ShipToHeading", "Ship To");
            BillToHeading = Heading(QWApp, "BillToHeading", "Bill To");
        }

        public string DefaultCurrency { get; }
        public bool HideBillToFields { get; }
        public string SoldToHeading { get; }
        public string ShipToHeading { get; }
        public string BillToHeading { get; }

        private string Heading(QuoteWerks.Application QWApp, string key, string standard)
        {
            string heading = QWApp.SystemSettingRead(_QuoteWerks, key);
            return heading == "" ? standard : heading;
        }
    }
}
