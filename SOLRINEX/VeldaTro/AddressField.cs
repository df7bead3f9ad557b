namespace SOLRINEX.VeldaTro
{
    /// <summary>
    /// The CRM field that fills one part of an address group: its display name and its key.
    /// </summary>
    public class AddressField
    {
        public AddressField(string Name, string Key)
        {
            this.Name = Name;
            this.Key = Key;
        }

        public string Name { get; set; }
        public string Key { get; set; }
    }
}
