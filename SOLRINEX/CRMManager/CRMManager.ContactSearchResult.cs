namespace SOLRINEX.CRMManager
{
    public partial class CRMManager
    {
        /// <summary>
        /// A contact found in the CRM, with its company. A company without contacts has
        /// ContactId 0, a contact without a company CompanyId 0.
        /// </summary>
        public class ContactSearchResult
        {
            public string CompanyName { get; set; }
            public string ContactName { get; set; }
            public string PrimaryEmail { get; set; }
            public string PrimaryPhone { get; set; }
            public int ContactId { get; set; }
            public int CompanyId { get; set; }
        }
    }
}
