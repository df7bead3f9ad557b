/*
 * Reads sale.order quotations and their sale.order.line rows over a connection supplied at
 * construction. Quotes for a partner are queried on the server, and narrowing them to one
 * opportunity happens afterwards in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SOLRINEX.XMLRPCV2.Concrete;

namespace SOLRINEX.OdooAPI
{
    public class OdooSales
    {
        private RpcConnection _OdooConnection;
        public OdooSales(RpcConnection odooConnection)
        {
            _OdooConnection = odooConnection;
        }
        public RpcRecord GetQuotation(int QuoteId)
        {
            RpcContext context = new RpcContext(this._OdooConnection, "sale.order");
            context.RpcFilter.Equal("id", QuoteId);
            // Gives null when no order has this id.
            return context.Execute().ToList().FirstOrDefault();
        }
        public List<RpcRecord> GetQuoteLines(int QuoteId)
        {
            RpcContext context = new RpcContext(this._OdooConnection, "sale.order.line");
            // Returns every line whose order_id equals QuoteId, or an empty list when there are
            // none.
            context.RpcFilter.Equal("order_id", QuoteId);
            return context.Execute().ToList();
        }
        public List<RpcRecord> GetQuotes(int ContactId, int OpportunityId)
        {
            // Quotes are based on the Contact ID only, but if an Opportunity is set limit the record set.
            RpcContext context = new RpcContext(this._OdooConnection, "sale.order");
            context.RpcFilter.Equal("partner_id", ContactId);
            var q = context.Execute().ToList();
            if (OpportunityId != 0)
            {
                // Walks backwards so that RemoveAt does not shift quotes that have not been
                // checked yet.
                for (var i = q.Count - 1; i >= 0; i--)
                {
                    var quote = q[i];
                    // Quotes with no opportunity keep Opp at 0, so they are dropped whenever
                    // OpportunityId is set; for OpportunityId 12, only quotes whose opportunity
                    // array starts with 12 remain.
                    var Opp = 0;
                    if (quote.GetField("opportunity_id", null).Value != null)
                    {
                        var opportunity = (object[])quote.GetField("opportunity_id", null).Value;
                        // The first element of opportunity_id is the opportunity's id.
                        Opp = Convert.ToInt32(opportunity[0]);
                    }

                    if (Opp != OpportunityId) q.RemoveAt(i);
                }
            }
            return q;
        }
    }
}
