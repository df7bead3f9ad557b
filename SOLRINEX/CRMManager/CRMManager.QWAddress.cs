namespace SOLRINEX.CRMManager
{
    public partial class CRMManager
    {
        /// <summary>
        /// An address of a CRM contact, company or deal, split into the parts of a QuoteWerks
        /// contact section. AddressType names where it comes from (e.g. "Company" or an address
        /// group's name); OriginalAddress is the CRM's text, FormattedAddress the parts on lines.
        /// </summary>
        public class QWAddress
        {
            public string AddressType { get; set; }
            public string Address1 { get; set; }
            public string Address2 { get; set; }
            public string Address3 { get; set; }
            public string City { get; set; }
            public string State { get; set; }
            public string Country { get; set; }
            public string PostalCode { get; set; }
            public string OriginalAddress { get; set; }
            public string FormattedAddress { get; set; }
            public string Phone { get; set; }
            public string PhoneExt { get; set; }
            public string Mobile { get; set; }
            public string Fax { get; set; }
            public string FaxExt { get; set; }
        }
    }
}
