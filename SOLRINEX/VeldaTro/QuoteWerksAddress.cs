using static SOLRINEX.CRMManager.CRMManager;

namespace SOLRINEX.VeldaTro
{
    /// <summary>
    /// Writes a contact chosen in the CRM, with one of its addresses, into a contact section
    /// (Sold To, Ship To or Bill To) of the open document's header.
    /// </summary>
    public class QuoteWerksAddress
    {
        private QuoteWerks.Application _QWApp;

        public QuoteWerksAddress(QuoteWerks.Application QWApp)
        {
            _QWApp = QWApp;
        }

        public ContactSearchResult ContactSearchResult { get; set; }
        public QWAddress QWAddress { get; set; }
        public string CMOppRecID { get; set; }

        /// <summary>
        /// The header fields are the section's name without the "cnt" prefix of its ContactType
        /// followed by the field, e.g. SoldToCity. The address's phone is used when it has one,
        /// else the contact's primary phone. The display is refreshed with the last field.
        /// </summary>
        public void Update(QuoteWerks.ContactType contactType)
        {
            string section = contactType.ToString().Substring(3);
            Set(section + "Company", ContactSearchResult.CompanyName);
            Set(section + "Contact", ContactSearchResult.ContactName);
            Set(section + "Email", ContactSearchResult.PrimaryEmail);
            Set(section + "Address1", QWAddress.Address1);
            Set(section + "Address2", QWAddress.Address2);
            Set(section + "Address3", QWAddress.Address3);
            Set(section + "City", QWAddress.City);
            Set(section + "State", QWAddress.State);
            Set(section + "PostalCode", QWAddress.PostalCode);
            Set(section + "Country", QWAddress.Country);
            Set(section + "Phone", string.IsNullOrEmpty(QWAddress.Phone) ? ContactSearchResult.PrimaryPhone : QWAddress.Phone);
            Set(section + "PhoneExt", QWAddress.PhoneExt);
            Set(section + "Mobile", QWAddress.Mobile);
            Set(section + "Fax", QWAddress.Fax);
            Set(section + "FaxExt", QWAddress.FaxExt);
            Set(section + "CMCompanyRecID", ContactSearchResult.CompanyId.ToString());
            _QWApp.DocFunctions.SetDocumentHeaderValue(section + "CMContactRecID", ContactSearchResult.ContactId.ToString(), true);
        }

        private void Set(string field, string value)
        {
            _QWApp.DocFunctions.SetDocumentHeaderValue(field, value ?? "", false);
        }
    }
}
