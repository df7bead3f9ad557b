namespace SelleTo
{
    /// <summary>
    /// The reseller who sold the product, from the product's system settings ResellerCompany,
    /// ResellerEmail, ResellerPhone and ResellerContact. A stored reseller company marks a
    /// reseller sale.
    /// </summary>
    internal class ResellerSettings
    {
        internal ResellerSettings(QuoteWerks.Application QWApp, string ProductName)
        {
            ResellerCompany = QWApp.SystemSettingRead(ProductName, "ResellerCompany");
            ResellerEmail = QWApp.SystemSettingRead(ProductName, "ResellerEmail");
            ResellerPhone = QWApp.SystemSettingRead(ProductName, "ResellerPhone");
            ResellerContact = QWApp.SystemSettingRead(ProductName, "ResellerContact");
        }

        internal bool ResellerSale { get { return ResellerCompany != ""; } }

        internal string ResellerCompany { get; private set; }

        internal string ResellerEmail { get; private set; }

        internal string ResellerPhone { get; private set; }

        internal string ResellerContact { get; private set; }
    }
}
