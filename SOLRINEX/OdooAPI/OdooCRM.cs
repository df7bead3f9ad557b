/*
 * Wraps the CRM models crm.lead, crm.team, crm.stage and crm.lost.reason in query methods and one
 * create method, all sharing the RpcConnection given to the constructor. Each method builds a
 * fresh RpcContext for one model, may add a filter, runs it and turns the result into a list.
 * Lookups by id take the first record, or null when nothing matches. Stage filtering by team
 * happens in memory after the query. OdooRecord is a separate holder that pairs an entity name
 * with a record.
 */
using System.Collections.Generic;
using System.Linq;
using SOLRINEX.XMLRPCV2.Concrete;

namespace SOLRINEX.OdooAPI
{
    public class OdooCRM
    {
        /// <summary>
        /// The one connection used by every query and by the lost-reason record created here; it is
        /// set once in the constructor.
        /// </summary>
        private RpcConnection _OdooConnection;
        public OdooCRM(RpcConnection odooConnection)
        {
            _OdooConnection = odooConnection;
        }
        /// <summary>
        /// Contact must be valid
        /// </summary>
        /// <param name="SearchValue"></param>
        /// <returns></returns>
        public List<RpcRecord> SearchOpportunities(string SearchValue)
        {
            RpcContext context = new RpcContext(this._OdooConnection, "crm.lead");
            // SearchValue is compared as text against the partner's id, so it has to hold a
            // partner id such as "42" and not a name.
            context.RpcFilter.Equal("partner_id.id", SearchValue);
            return context.Execute().ToList();
        }
        public List<RpcRecord> GetOpportunitiesByContactID(int ContactId)
        {
            RpcContext context = new RpcContext(this._OdooConnection, "crm.lead");
            // The integer id is turned into a string before filtering, matching how
            // SearchOpportunities passes its value.
            context.RpcFilter.Equal("partner_id.id", ContactId.ToString());

            return context.Execute().ToList();
        }

        public RpcRecord GetOpportunity(int OpportunityId)
        {
            RpcContext context = new RpcContext(this._OdooConnection, "crm.lead");
            // Need to include both the Active and Non Active Filters
            context.RpcFilter.Or().Equal("id", OpportunityId).And().Equal("id", OpportunityId).Equal("active", false);
            // Gives null when no lead has this id.
            return context.Execute().ToList().FirstOrDefault();
        }
        public List<RpcRecord> GetSalesTeams()
        {
            RpcContext context = new RpcContext(this._OdooConnection, "crm.team");
            return context.Execute().ToList();
        }
        public List<RpcRecord> GetStages()
        {
            RpcContext context = new RpcContext(this._OdooConnection, "crm.stage");
            return context.Execute().ToList();
        }
        public List<RpcRecord> GetStagesByTeam(int TeamId)
        {
            RpcContext context = new RpcContext(this._OdooConnection, "crm.stage");
            var lStages = context.Execute().ToList();
            // Walks backwards so that RemoveAt does not shift records that have not been checked
            // yet.
            for (var i = lStages.Count - 1; i >= 0; i--)
            {
                var oRecord = lStages[i];
                // Stages with no team are kept, so the result holds shared stages plus those that
                // belong to TeamId.
                if (oRecord.GetField("team_id", null).Value != null)
                {
                    // team_id comes back as an array whose first element is the team's id; for
                    // TeamId 3, a stage with team id 5 is removed and one with 3 is kept.
                    var foundTeam = (object[])oRecord.GetField("team_id", null).Value;
                    if (int.Parse(foundTeam[0].ToString()) != TeamId)
                        lStages.RemoveAt(i);
                }
            }
            return lStages;
        }

        public RpcRecord GetStagesById(int StageId)
        {
            RpcContext context = new RpcContext(this._OdooConnection, "crm.stage");
            context.RpcFilter.Equal("id", StageId);
            return context.Execute().ToList().FirstOrDefault();
        }
        // This collects the Lost Reasons for application use
        public List<RpcRecord> LostReasons()
        {
            RpcContext context = new RpcContext(this._OdooConnection, "crm.lost.reason");
            return context.Execute().ToList();
        }
        public RpcRecord AddLostReason(string Reason)
        {
            // This will save the Lost Reason
            var lField = new List<RpcField>
            {
                new RpcField()
                {
                    FieldName = "name",
                    Value = Reason
                }
            };
            
            // Built with id -1 and only the name field; Save is called before the same instance is
            // returned to the caller.
            var odooReason = new RpcRecord(this._OdooConnection, "crm.lost.reason", -1, lField);
            odooReason.Save();
            return odooReason;
        }
        public RpcRecord GetLostReason(int LostReasonId)
        {
            RpcContext context = new RpcContext(this._OdooConnection, "crm.lost.reason");
            context.RpcFilter.Equal("id", LostReasonId);

            // Gives null when no lost reason has this id.
            return context.Execute().ToList().FirstOrDefault();
        }
    }
    /// <summary>
    /// Plain data holder that pairs an Entity name with an RpcRecord and has no behaviour of its
    /// own.
    /// </summary>
    public class OdooRecord
    {
        public OdooRecord()
        { }

        public string Entity { get; set; }
        public RpcRecord RpcRecord { get; set; }
    }

}
