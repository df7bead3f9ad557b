using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOLRINEX.VeldaTro;

namespace SOLRINEX.CRMManager
{
    /// <summary>
    /// Odoo (XML-RPC) through the SOLRINEX.OdooAPI classes: not written yet.
    /// </summary>
    public partial class CRMManager
    {
        private bool OdooConnectionOK()
        {
            throw new NotImplementedException();
        }

        private List<ContactSearchResult> OdooContactSearch(string SearchText)
        {
            throw new NotImplementedException();
        }

        private List<QWAddress> OdooGetAllAddresses(int CompanyId, int ContactId, int DealId)
        {
            throw new NotImplementedException();
        }

        private IEnumerable<Company> OdooGetCompanies()
        {
            throw new NotImplementedException();
        }

        private IEnumerable<Field> OdooGetFields()
        {
            throw new NotImplementedException();
        }

        private List<DealOpportunity> OdooGetDealsOpps(int CompanyId, int ContactId)
        {
            throw new NotImplementedException();
        }

        private DealOpportunity OdooGetDealOppById(int DealId)
        {
            throw new NotImplementedException();
        }

        private DealOpportunity OdooAddDealOpp(DealOpportunity deal)
        {
            throw new NotImplementedException();
        }

        private bool OdooEditDealOpp(DealOpportunity deal)
        {
            throw new NotImplementedException();
        }

        private IEnumerable<Pipeline> OdooGetAllPipelines()
        {
            throw new NotImplementedException();
        }

        private IEnumerable<Stage> OdooGetStagesForPipeline(int PipelineId)
        {
            throw new NotImplementedException();
        }

        private IEnumerable<LostReason> OdooGetLostReasons()
        {
            throw new NotImplementedException();
        }

        private bool OdooAddNote(Note note)
        {
            throw new NotImplementedException();
        }

        private IEnumerable<Activity> OdooGetActivitiesForDeal(int DealId)
        {
            throw new NotImplementedException();
        }

        private Activity OdooGetActivity(int ActivityId)
        {
            throw new NotImplementedException();
        }

        private int OdooAddActivity(Activity activity)
        {
            throw new NotImplementedException();
        }

        private bool OdooEditActivity(Activity activity)
        {
            throw new NotImplementedException();
        }

        private bool OdooDeleteActivity(int ActivityId)
        {
            throw new NotImplementedException();
        }

        private IEnumerable<ActivityType> OdooGetActivityTypes()
        {
            throw new NotImplementedException();
        }

        private IEnumerable<User> OdooGetAllUsers()
        {
            throw new NotImplementedException();
        }

        private int OdooGetCurrentUser()
        {
            throw new NotImplementedException();
        }
    }
}
