using System.Collections.Generic;
using System.Linq;

namespace SOLRINEX.XMLRPCV2.Concrete
{
    /// <summary>
    /// Queries one Odoo model: the records matching RpcFilter, or the model's fields.
    /// </summary>
    public class RpcContext
    {
        private RpcConnection _connection;
        private string _model;

        public RpcFilter RpcFilter { get; set; }

        public RpcContext(RpcConnection connection, string modelName)
        {
            _connection = connection;
            _model = modelName;
            RpcFilter = new RpcFilter();
        }

        /// <summary>
        /// Reads every field of the records matching the filter (search_read).
        /// </summary>
        public IEnumerable<RpcRecord> Execute()
        {
            var result = (object[])_connection.Execute(_model, "search_read", new object[] { RpcFilter.ToDomain() });
            var records = new List<RpcRecord>();
            foreach (Dictionary<string, object> values in result)
            {
                // Odoo sends false for an empty field; it is kept as null, so a boolean field
                // that is false reads as null too.
                var fields = values.Select(v => new RpcField { FieldName = v.Key, Value = false.Equals(v.Value) ? null : v.Value });
                records.Add(new RpcRecord(_connection, _model, (int)values["id"], fields));
            }
            return records;
        }

        /// <summary>
        /// The model's fields (fields_get): FieldName the field's name, Value its description
        /// (a struct with type, string, relation, readonly, ...).
        /// </summary>
        public List<RpcField> GetFields()
        {
            var result = (Dictionary<string, object>)_connection.Execute(_model, "fields_get", new object[0]);
            return result.Select(f => new RpcField { FieldName = f.Key, Value = f.Value }).ToList();
        }
    }

}
