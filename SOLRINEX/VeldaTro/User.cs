namespace SOLRINEX.VeldaTro
{
    /// <summary>
    /// A CRM user; the e-mail finds the user logged in to QuoteWerks.
    /// </summary>
    public class User
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
    }
}
