namespace SOLRINEX.VeldaTro
{
    /// <summary>
    /// What a contact search looks for. The name plus "Name" is the result grid's column
    /// ("CompanyName", "ContactName"), and the name is stored as the user's last search.
    /// </summary>
    public enum LookupType
    {
        Company,
        Contact
    }
}
