using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SOLRINEX.VeldaTro;

namespace SOLRINEX.CRMManager
{
    /// <summary>
    /// Pipedrive (API v1): not written yet.
    /// </summary>
    public partial class CRMManager
    {
        private Task<bool> PipedriveConnectionOK()
        {
            throw new NotImplementedException();
        }

        private Task<List<ContactSearchResult>> PipedriveContactSearch(string SearchText, LookupType lookupType)
        {
            throw new NotImplementedException();
        }

        private Task<List<QWAddress>> PipedriveGetAllAddresses(int CompanyId, int ContactId, int DealId, AddressGroups addressGroups)
        {
            throw new NotImplementedException();
        }

        private Task<List<Mapping>> PipedriveGetMappedFields(DataLink dataLink, int CompanyId, int ContactId, int DealId)
        {
            throw new NotImplementedException();
        }

        private Task<IEnumerable<Field>> PipedriveGetFields()
        {
            throw new NotImplementedException();
        }

        private Task<bool> PipedriveUpdateMappedFieldsToCRM(List<Mapping> mappedValues, int CompanyId, int ContactId, int DealId)
        {
            throw new NotImplementedException();
        }

        private Task<List<DealOpportunity>> PipedriveGetDealsOpps(int CompanyId, int ContactId)
        {
            throw new NotImplementedException();
        }

        private Task<DealOpportunity> PipedriveGetDealOppById(int DealId)
        {
            throw new NotImplementedException();
        }

        private Task<DealOpportunity> PipedriveAddDealOpp(DealOpportunity deal)
        {
            throw new NotImplementedException();
        }

        private Task<bool> PipedriveEditDealOpp(DealOpportunity deal)
        {
            throw new NotImplementedException();
        }

        private Task<IEnumerable<Pipeline>> PipedriveGetAllPipelines()
        {
            throw new NotImplementedException();
        }

        private Task<IEnumerable<Stage>> PipedriveGetStagesForPipeline(int PipelineId)
        {
            throw new NotImplementedException();
        }

        private Task<bool> PipedriveAddNote(Note note)
        {
            throw new NotImplementedException();
        }

        private Task<bool> PipedriveQuoteLinkNoteCreated(int DealId, string DocNo)
        {
            throw new NotImplementedException();
        }

        private Task<IEnumerable<Activity>> PipedriveGetActivitiesForDeal(int DealId)
        {
            throw new NotImplementedException();
        }

        private Task<Activity> PipedriveGetActivity(int ActivityId)
        {
            throw new NotImplementedException();
        }

        private Task<int> PipedriveAddActivity(Activity activity)
        {
            throw new NotImplementedException();
        }

        private Task<bool> PipedriveEditActivity(Activity activity)
        {
            throw new NotImplementedException();
        }

        private Task<bool> PipedriveDeleteActivity(int ActivityId)
        {
            throw new NotImplementedException();
        }

        private Task<IEnumerable<ActivityType>> PipedriveGetActivityTypes()
        {
            throw new NotImplementedException();
        }

        private Task<IEnumerable<User>> PipedriveGetAllUsers()
        {
            throw new NotImplementedException();
        }

        private Task<int> PipedriveGetCurrentUser()
        {
            throw new NotImplementedException();
        }

        private IEnumerable<LostReason> PipedriveGetLostReasons()
        {
            throw new NotImplementedException();
        }

        private Task<bool> PipedriveAddFileToDeal(int DealId, string FilePath)
        {
            throw new NotImplementedException();
        }
    }
}
