/*
 * Reads mail activities and activity types over a connection supplied at construction. Activities
 * are fetched for one record id under a fixed res_model_id. Activity types are either listed, with
 * an optional model filter applied in memory, or looked up by name to get their id.
 */
using System.Collections.Generic;
using System.Linq;
using SOLRINEX.XMLRPCV2.Concrete;

namespace SOLRINEX.OdooAPI
{
    public class OdooMail
    {
        private RpcConnection _OdooConnection;
        public OdooMail(RpcConnection odooConnection)
        {
            _OdooConnection = odooConnection;
        }
        public List<RpcRecord> GetActivities(int OpportunityId)
        {
            RpcContext context = new RpcContext(this._OdooConnection, "mail.activity");
            context.RpcFilter.And().Equal("res_model_id", 483).Equal("res_id", OpportunityId);
            return context.Execute().ToList();
        }
        public List<RpcRecord> GetActivityTypes(string Model = "")
        {
            RpcContext context = new RpcContext(this._OdooConnection, "mail.activity.type");
            var lTypes = context.Execute().ToList();
            // now remove any that do not match the Model if specified
            for (var i = lTypes.Count - 1; i >= 0; i--)
            {
                var oRecord = lTypes[i];
                // Types with no res_model are always kept. When Model is empty, every type tied to
                // a model is removed; otherwise only types tied to a different model are removed,
                // so Model "crm.lead" keeps generic types and crm.lead types.
                if (((oRecord.GetField("res_model", null).Value != null) && (Model != string.Empty) && (oRecord.GetField("res_model", null).Value.ToString() != Model)) || ((oRecord.GetField("res_model", null).Value != null) && (Model == string.Empty)))
                    lTypes.RemoveAt(i);
            }
            return lTypes;
        }
        public int GetActivityTypeId(string Type)
        {
            RpcContext context = new RpcContext(this._OdooConnection, "mail.activity.type");
            context.RpcFilter.Equal("name", Type);
            // First throws InvalidOperationException when no type has this name, and the (int)
            // cast needs the id to be a boxed int.
            RpcRecord rpcRecord = context.Execute().ToList().First();
            return (int)rpcRecord.GetField("id", null).Value;
        }
    }

}
