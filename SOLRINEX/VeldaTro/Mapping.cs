using System;

namespace SOLRINEX.VeldaTro
{
    /// <summary>
    /// One data-link mapping between a QuoteWerks document field and a CRM field, for an action
    /// (RetrieveSoldTo, RetrieveShipTo, RetrieveBillTo, RetrieveAddress or SaveDocument). The
    /// value members carry the field's value when the mapping is applied.
    /// </summary>
    public class Mapping
    {
        public int Id { get; set; }
        public string Action { get; set; }
        public string QuoteWerksField { get; set; }
        public string QuoteWerksLabel { get; set; }
        public qwType DataType { get; set; }
        public string CRMKey { get; set; }
        public string CRMEntity { get; set; }
        public string CRMFieldName { get; set; }
        public string CRMFieldType { get; set; }
        public bool CRMWritable { get; set; }
        public bool CustomField { get; set; }
        public string StringValue { get; set; }
        public decimal DecimalValue { get; set; }
        public DateTime DateValue { get; set; }
    }
}
