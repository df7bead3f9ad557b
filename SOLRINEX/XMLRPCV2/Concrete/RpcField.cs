namespace SOLRINEX.XMLRPCV2.Concrete
{
    /// <summary>
    /// One field of an Odoo record: a many2one value is an [id, name] object[], an empty value
    /// is null.
    /// </summary>
    public class RpcField
    {
        public string FieldName { get; set; }
        public object Value { get; set; }
    }

}
