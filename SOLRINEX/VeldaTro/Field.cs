namespace SOLRINEX.VeldaTro
{
    /// <summary>
    /// A field of a CRM entity, offered for mappings and address groups.
    /// </summary>
    public class Field
    {
        public string Entity { get; set; }
        public string Key { get; set; }
        public string Name { get; set; }
        public string FieldType { get; set; }
        public bool Writable { get; set; }
        public bool CustomField { get; set; }
    }
}
