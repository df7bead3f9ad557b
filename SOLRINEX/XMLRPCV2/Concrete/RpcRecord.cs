using System.Collections.Generic;
using System.Linq;

namespace SOLRINEX.XMLRPCV2.Concrete
{
    /// <summary>
    /// One record of an Odoo model with its fields. An id below 0 marks a record not yet created.
    /// </summary>
    public class RpcRecord
    {
        private RpcConnection _connection;
        private string _model;
        private int _id;
        private List<RpcField> _fields;
        // The values as last read or saved, so Save writes only what changed.
        private Dictionary<string, object> _saved;

        public RpcRecord(RpcConnection connection, string model, int id, IEnumerable<RpcField> fields)
        {
            _connection = connection;
            _model = model;
            _id = id;
            _fields = fields.ToList();
            _saved = _fields.ToDictionary(f => f.FieldName, f => f.Value);
        }

        // An unknown field gives null, or a field holding defaultValue when one is given.
        public RpcField GetField(string fieldName, object defaultValue = null)
        {
            var field = _fields.FirstOrDefault(f => f.FieldName == fieldName);
            if (field == null && defaultValue != null)
                field = new RpcField { FieldName = fieldName, Value = defaultValue };
            return field;
        }

        public IEnumerable<RpcField> GetFields()
        {
            return _fields;
        }

        /// <summary>
        /// Creates the record when its id is below 0 (and then holds the new id in its "id"
        /// field), else writes the fields changed since it was read.
        /// </summary>
        public void Save()
        {
            var values = new Dictionary<string, object>();
            foreach (var field in _fields)
            {
                if (field.FieldName == "id" || (_id >= 0 && _saved.ContainsKey(field.FieldName) && Equals(_saved[field.FieldName], field.Value)))
                    continue;
                var value = field.Value;
                // Odoo takes false for an empty field and the id alone for a many2one.
                if (value == null)
                    value = false;
                else if (value is object[] && ((object[])value).Length == 2 && ((object[])value)[0] is int)
                    value = ((object[])value)[0];
                values[field.FieldName] = value;
            }

            if (_id < 0)
            {
                _id = (int)_connection.Execute(_model, "create", new object[] { values });
                _fields.RemoveAll(f => f.FieldName == "id");
                _fields.Add(new RpcField { FieldName = "id", Value = _id });
            }
            else if (values.Count > 0)
                _connection.Execute(_model, "write", new object[] { new[] { _id }, values });
            _saved = _fields.ToDictionary(f => f.FieldName, f => f.Value);
        }
    }

}
