using System.Collections.Generic;

namespace SOLRINEX.XMLRPCV2.Concrete
{
    /// <summary>
    /// Builds an Odoo search domain. Odoo reads it in prefix form: And() and Or() join the next
    /// two terms, and terms left over are joined by AND.
    /// </summary>
    public class RpcFilter
    {
        private List<object> _domain = new List<object>();

        public RpcFilter Equal(string fieldName, object value)
        {
            return Add(fieldName, "=", value);
        }
        public RpcFilter NotEqual(string fieldName, object value)
        {
            return Add(fieldName, "!=", value);
        }
        // Case-insensitive "contains"; % and _ in the value are wildcards.
        public RpcFilter ILike(string fieldName, object value)
        {
            return Add(fieldName, "ilike", value);
        }
        public RpcFilter And()
        {
            _domain.Add("&");
            return this;
        }
        public RpcFilter Or()
        {
            _domain.Add("|");
            return this;
        }

        private RpcFilter Add(string fieldName, string op, object value)
        {
            _domain.Add(new object[] { fieldName, op, value });
            return this;
        }

        internal object[] ToDomain()
        {
            return _domain.ToArray();
        }
    }

}
