namespace SOLRINEX.VeldaTro
{
    /// <summary>
    /// The search type a contact lookup starts with: the user's last search, or always
    /// organisations or people.
    /// </summary>
    public enum DefaultSearch
    {
        LastSearch,
        Organization,
        Person
    }
}
