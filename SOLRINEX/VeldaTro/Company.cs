namespace SOLRINEX.VeldaTro
{
    /// <summary>
    /// A company of a multi-company CRM.
    /// </summary>
    public class Company
    {
        public int CompanyId { get; set; }
        public string Name { get; set; }
    }
}
