using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOLRINEX.VeldaTro;

namespace SOLRINEX.CRMManager
{
    /// <summary>
    /// ActiveCampaign (API v3) through the ActiveCampaignApi services: not written yet.
    /// </summary>
    public partial class CRMManager
    {
        private Task<bool> ACConnectionOK()
        {
            throw new NotImplementedException();
        }

        private Task<List<ContactSearchResult>> ACContactSearch(string SearchText, LookupType lookupType)
        {
            throw new NotImplementedException();
        }

        private Task<List<QWAddress>> ACGetAllAddresses(int CompanyId, int ContactId, int DealId, AddressGroups addressGroups)
        {
            throw new NotImplementedException();
        }

        private Task<List<Mapping>> ACGetMappedFields(DataLink dataLink, int CompanyId, int ContactId, int DealId)
        {
            throw new NotImplementedException();
        }

        private Task<IEnumerable<Field>> ACGetFields()
        {
            throw new NotImplementedException();
        }

        private Task<bool> ACUpdateMappedFieldsToCRM(List<Mapping> mappedValues, int CompanyId, int ContactId, int DealId)
        {
            throw new NotImplementedException();
        }

        private Task<List<DealOpportunity>> ACGetDealsOpps(int CompanyId, int ContactId)
        {
            throw new NotImplementedException();
        }

        private Task<DealOpportunity> ACGetDealOppById(int DealId)
        {
            throw new NotImplementedException();
        }

        private Task<DealOpportunity> ACAddDealOpp(DealOpportunity deal)
        {
            throw new NotImplementedException();
        }

        private Task<bool> ACEditDealOpp(DealOpportunity deal)
        {
            throw new NotImplementedException();
        }

        private Task<IEnumerable<Pipeline>> ACGetAllPipelines()
        {
            throw new NotImplementedException();
        }

        private Task<IEnumerable<Stage>> ACGetStagesForPipeline(int PipelineId)
        {
            throw new NotImplementedException();
        }

        private Task<bool> ACAddNote(Note note)
        {
            throw new NotImplementedException();
        }

        private Task<bool> ACQuoteLinkNoteCreated(int DealId, string DocNo)
        {
            throw new NotImplementedException();
        }

        private Task<IEnumerable<Activity>> ACGetActivitiesForDeal(int DealId)
        {
            throw new NotImplementedException();
        }

        private Task<Activity> ACGetActivity(int ActivityId)
        {
            throw new NotImplementedException();
        }

        private Task<int> ACAddActivity(Activity activity)
        {
            throw new NotImplementedException();
        }

        private Task<bool> ACEditActivity(Activity activity)
        {
            throw new NotImplementedException();
        }

        private Task<bool> ACDeleteActivity(int ActivityId)
        {
            throw new NotImplementedException();
        }

        private Task<IEnumerable<ActivityType>> ACGetActivityTypes()
        {
            throw new NotImplementedException();
        }

        private Task<IEnumerable<User>> ACGetAllUsers()
        {
            throw new NotImplementedException();
        }

        private Task<int> ACGetCurrentUser()
        {
            throw new NotImplementedException();
        }
    }
}
