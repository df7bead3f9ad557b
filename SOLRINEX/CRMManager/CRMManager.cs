using System;
using System.Collections.Generic;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using SOLRINEX.VeldaTro;

namespace SOLRINEX.CRMManager
{
    /// <summary>
    /// The one way the forms reach the CRM chosen in the settings. ActiveCampaign and Pipedrive
    /// are REST APIs (RestAPI true): the forms call the async members with a cancellation token.
    /// Odoo is XML-RPC (RestAPI false): the forms call the synchronous members, and the async
    /// members that every CRM shares. Each public member hands on to the connected CRM's
    /// implementation in CRMManager.ActiveCampaign.cs, CRMManager.Odoo.cs or
    /// CRMManager.Pipedrive.cs.
    /// </summary>
    public partial class CRMManager
    {
        public enum ConnectedCRM
        {
            ActiveCampaign,
            Odoo,
            Pipedrive
        }

        private VeldaTroSettings _settings;
        /// <summary>
        /// The token of the running async call, used by the CRM requests it makes.
        /// </summary>
        private CancellationToken _token;

        /// <summary>
        /// The CRM and its address come from the settings; DatabaseUser and APIToken are set by
        /// the caller before ConnectionOK or RPCConnectionOK.
        /// </summary>
        public CRMManager(VeldaTroSettings settings)
        {
            _settings = settings;
            CRM = (ConnectedCRM)Enum.Parse(typeof(ConnectedCRM), settings.CRMName);
        }

        #region Properties

        public ConnectedCRM CRM { get; }

        /// <summary>
        /// The CRM's name as the settings, the resources (txtCRMName) and the integration data
        /// hold it.
        /// </summary>
        public string CRMName { get { return CRM.ToString(); } }

        public bool RestAPI { get { return CRM != ConnectedCRM.Odoo; } }

        public string DatabaseUser { get; set; }

        public string APIToken { get; set; }

        /// <summary>
        /// The CRM's count of active users, read by a successful connection check.
        /// </summary>
        public int CRMUsers { get; private set; }

        /// <summary>
        /// The connected CRM's own texts.
        /// </summary>
        public ResourceManager ResourceManager
        {
            get
            {
                switch (CRM)
                {
                    case ConnectedCRM.ActiveCampaign:
                        return SOLRINEX.VeldaTro.App_LocalResources.ActiveCampaign.ResourceManager;
                    case ConnectedCRM.Odoo:
                        return SOLRINEX.VeldaTro.App_LocalResources.Odoo.ResourceManager;
                    default:
                        return SOLRINEX.VeldaTro.App_LocalResources.Pipedrive.ResourceManager;
                }
            }
        }

        /// <summary>
        /// The connected CRM's text for the key, "" where it has none.
        /// </summary>
        public string ResourceHandler(string key)
        {
            return ResourceManager.GetString(key) ?? "";
        }

        #endregion

        #region Capabilities

        /// <summary>
        /// Odoo databases can hold several companies; the settings choose one.
        /// </summary>
        public bool MultiCompanyCRM { get { return CRM == ConnectedCRM.Odoo; } }

        /// <summary>
        /// True when the account does not offer deals (an ActiveCampaign plan without them); read
        /// by the connection check.
        /// </summary>
        public bool DisableDeals { get; private set; }

        public bool ProbabilityEnabled { get { return CRM != ConnectedCRM.ActiveCampaign; } }

        public bool CloseDateEnabled { get { return CRM != ConnectedCRM.ActiveCampaign; } }

        public bool LostReasonRequired { get { return CRM != ConnectedCRM.ActiveCampaign; } }

        /// <summary>
        /// Addresses built from custom fields; Odoo keeps addresses as contacts of their own.
        /// </summary>
        public bool AddressGroupsEnabled { get { return CRM != ConnectedCRM.Odoo; } }

        public bool UploadPDFtoDeal { get { return CRM == ConnectedCRM.Pipedrive; } }

        public bool PinnedNotes { get { return CRM == ConnectedCRM.Pipedrive; } }

        /// <summary>
        /// Only the Pipedrive search asks for persons or organizations.
        /// </summary>
        public bool DefaultSearchSelection { get { return CRM == ConnectedCRM.Pipedrive; } }

        /// <summary>
        /// An ActiveCampaign task always has a due time and an end.
        /// </summary>
        public bool ActivityDurationRequired { get { return CRM == ConnectedCRM.ActiveCampaign; } }

        /// <summary>
        /// The entities whose fields GetFields returns, for the address groups.
        /// </summary>
        public IEnumerable<string> Entities
        {
            get
            {
                switch (CRM)
                {
                    case ConnectedCRM.ActiveCampaign:
                        return new[] { "Contact", "Account", "Deal" };
                    case ConnectedCRM.Odoo:
                        return new[] { "Contact", "Opportunity" };
                    default:
                        return new[] { "Person", "Organization", "Deal" };
                }
            }
        }

        /// <summary>
        /// DataTable.Select expressions on the CRMFieldType column of the fields GetFields
        /// returns: text, number and date fields of the connected CRM.
        /// </summary>
        public string StringFilterText { get { return FieldTypeFilter("'text','textarea','dropdown','radio','hidden','listbox'", "'char','text','html','selection'", "'varchar','varchar_auto','text','enum','phone','address'"); } }

        public string NumberFilterText { get { return FieldTypeFilter("'currency','number'", "'integer','float','monetary'", "'double','monetary','int'"); } }

        public string DateFilterText { get { return FieldTypeFilter("'date','datetime'", "'date','datetime'", "'date'"); } }

        private string FieldTypeFilter(string activeCampaign, string odoo, string pipedrive)
        {
            return "CRMFieldType IN (" + (CRM == ConnectedCRM.ActiveCampaign ? activeCampaign : CRM == ConnectedCRM.Odoo ? odoo : pipedrive) + ")";
        }

        #endregion

        #region Connection

        /// <summary>
        /// Checks the REST CRM's address and API token, and reads its users.
        /// </summary>
        public async Task<bool> ConnectionOK()
        {
            return CRM == ConnectedCRM.ActiveCampaign ? await ACConnectionOK() : await PipedriveConnectionOK();
        }

        /// <summary>
        /// Logs in to Odoo with the server, database, user and API key, and reads its users.
        /// </summary>
        public bool RPCConnectionOK()
        {
            return OdooConnectionOK();
        }

        /// <summary>
        /// Called when a form has disposed its token source, so no later request uses that token.
        /// </summary>
        public void ClearCancellationToken()
        {
            _token = CancellationToken.None;
        }

        #endregion

        #region Links

        /// <summary>
        /// A document's contact is linked when both ids are numbers; a company id of 0 stands for
        /// a contact without a company.
        /// </summary>
        public bool ValidContactIDs(string CompanyRecId, string ContactRecId)
        {
            int id;
            return int.TryParse(CompanyRecId, out id) && int.TryParse(ContactRecId, out id);
        }

        public string OpenCompanyURL(string CompanyId)
        {
            return RecordURL(CompanyId, "/app/accounts/", "res.partner", "/organization/");
        }

        public string OpenContactURL(string ContactId)
        {
            return RecordURL(ContactId, "/app/contacts/", "res.partner", "/person/");
        }

        public string OpenDealURL(string DealId)
        {
            return RecordURL(DealId, "/app/deals/", "crm.lead", "/deal/");
        }

        /// <summary>
        /// The record's page on the CRM's web address from the settings, "" for an id that is not
        /// a positive number.
        /// </summary>
        private string RecordURL(string Id, string activeCampaignPath, string odooModel, string pipedrivePath)
        {
            int id;
            if (!int.TryParse(Id, out id) || id <= 0)
            {
                return string.Empty;
            }
            string account = _settings.Account.TrimEnd('/');
            switch (CRM)
            {
                case ConnectedCRM.ActiveCampaign:
                    return account + activeCampaignPath + id;
                case ConnectedCRM.Odoo:
                    return account + "/web#id=" + id + "&model=" + odooModel + "&view_type=form";
                default:
                    return account + pipedrivePath + id;
            }
        }

        #endregion

        #region Contacts

        public async Task<List<ContactSearchResult>> ContactSearch(string SearchText, LookupType lookupType, CancellationToken token)
        {
            _token = token;
            return CRM == ConnectedCRM.ActiveCampaign ? await ACContactSearch(SearchText, lookupType) : await PipedriveContactSearch(SearchText, lookupType);
        }

        public List<ContactSearchResult> ContactSearch(string SearchText)
        {
            return OdooContactSearch(SearchText);
        }

        /// <summary>
        /// The addresses of the company, the contact and the deal (0 where there is none), with
        /// those of the address groups where they are given.
        /// </summary>
        public async Task<List<QWAddress>> GetAllAddresses(int CompanyId, int ContactId, int DealId, AddressGroups addressGroups, CancellationToken token)
        {
            _token = token;
            return CRM == ConnectedCRM.ActiveCampaign ? await ACGetAllAddresses(CompanyId, ContactId, DealId, addressGroups) : await PipedriveGetAllAddresses(CompanyId, ContactId, DealId, addressGroups);
        }

        public List<QWAddress> GetAllAddresses(int CompanyId, int ContactId, int DealId)
        {
            return OdooGetAllAddresses(CompanyId, ContactId, DealId);
        }

        public IEnumerable<Company> GetCompanies()
        {
            return OdooGetCompanies();
        }

        #endregion

        #region Fields

        /// <summary>
        /// The values of the data link's Retrieve mappings, read from the company, contact and
        /// deal, for the document.
        /// </summary>
        public async Task<List<Mapping>> GetMappedFields(DataLink dataLink, int CompanyId, int ContactId, int DealId, CancellationToken token)
        {
            _token = token;
            return CRM == ConnectedCRM.ActiveCampaign ? await ACGetMappedFields(dataLink, CompanyId, ContactId, DealId) : await PipedriveGetMappedFields(dataLink, CompanyId, ContactId, DealId);
        }

        /// <summary>
        /// The fields of every entity that mappings and address groups can use.
        /// </summary>
        public async Task<IEnumerable<Field>> GetFields(CancellationToken token)
        {
            _token = token;
            switch (CRM)
            {
                case ConnectedCRM.ActiveCampaign:
                    return await ACGetFields();
                case ConnectedCRM.Odoo:
                    return OdooGetFields();
                default:
                    return await PipedriveGetFields();
            }
        }

        /// <summary>
        /// Writes the document's values of the SaveDocument mappings to the company, contact and
        /// deal.
        /// </summary>
        public async Task<bool> UpdateMappedFieldsToCRM(List<Mapping> mappedValues, int CompanyId, int ContactId, int DealId, CancellationToken token)
        {
            _token = token;
            return CRM == ConnectedCRM.ActiveCampaign ? await ACUpdateMappedFieldsToCRM(mappedValues, CompanyId, ContactId, DealId) : await PipedriveUpdateMappedFieldsToCRM(mappedValues, CompanyId, ContactId, DealId);
        }

        #endregion

        #region Deals

        public async Task<List<DealOpportunity>> GetDealsOpps(int CompanyId, int ContactId, CancellationToken token)
        {
            _token = token;
            return CRM == ConnectedCRM.ActiveCampaign ? await ACGetDealsOpps(CompanyId, ContactId) : await PipedriveGetDealsOpps(CompanyId, ContactId);
        }

        public List<DealOpportunity> GetDealsOpps(int CompanyId, int ContactId)
        {
            return OdooGetDealsOpps(CompanyId, ContactId);
        }

        public async Task<DealOpportunity> GetDealOppById(int DealId, CancellationToken token)
        {
            _token = token;
            return CRM == ConnectedCRM.ActiveCampaign ? await ACGetDealOppById(DealId) : await PipedriveGetDealOppById(DealId);
        }

        public DealOpportunity GetDealOppById(int DealId)
        {
            return OdooGetDealOppById(DealId);
        }

        /// <summary>
        /// Creates the deal and returns it as the CRM holds it; Id 0 when it was not created.
        /// </summary>
        public async Task<DealOpportunity> AddDealOpp(DealOpportunity deal, CancellationToken token)
        {
            _token = token;
            return CRM == ConnectedCRM.ActiveCampaign ? await ACAddDealOpp(deal) : await PipedriveAddDealOpp(deal);
        }

        public DealOpportunity AddDealOpp(DealOpportunity deal)
        {
            return OdooAddDealOpp(deal);
        }

        /// <summary>
        /// Changes the deal with the given Id. Value and Currency are left as they are when
        /// Currency is not set, the close date when ExpectedCloseDate is null, the probability
        /// when Probability is null.
        /// </summary>
        public async Task<bool> EditDealOpp(DealOpportunity deal, CancellationToken token)
        {
            _token = token;
            return CRM == ConnectedCRM.ActiveCampaign ? await ACEditDealOpp(deal) : await PipedriveEditDealOpp(deal);
        }

        public bool EditDealOpp(DealOpportunity deal)
        {
            return OdooEditDealOpp(deal);
        }

        public async Task<IEnumerable<Pipeline>> GetAllPipelines(CancellationToken token)
        {
            _token = token;
            return CRM == ConnectedCRM.ActiveCampaign ? await ACGetAllPipelines() : await PipedriveGetAllPipelines();
        }

        public IEnumerable<Pipeline> GetAllPipelines()
        {
            return OdooGetAllPipelines();
        }

        public async Task<IEnumerable<Stage>> GetStagesForPipeline(int PipelineId, CancellationToken token)
        {
            _token = token;
            return CRM == ConnectedCRM.ActiveCampaign ? await ACGetStagesForPipeline(PipelineId) : await PipedriveGetStagesForPipeline(PipelineId);
        }

        public IEnumerable<Stage> GetStagesForPipeline(int PipelineId)
        {
            return OdooGetStagesForPipeline(PipelineId);
        }

        /// <summary>
        /// The reasons a deal can be lost with; called where LostReasonRequired.
        /// </summary>
        public IEnumerable<LostReason> GetLostReasons()
        {
            return CRM == ConnectedCRM.Odoo ? OdooGetLostReasons() : PipedriveGetLostReasons();
        }

        /// <summary>
        /// Uploads the file to the deal; called where UploadPDFtoDeal.
        /// </summary>
        public async Task<bool> AddFileToDeal(int DealId, string FilePath, CancellationToken token)
        {
            _token = token;
            return await PipedriveAddFileToDeal(DealId, FilePath);
        }

        #endregion

        #region Notes

        public async Task<bool> AddNote(Note note, CancellationToken token)
        {
            _token = token;
            switch (CRM)
            {
                case ConnectedCRM.ActiveCampaign:
                    return await ACAddNote(note);
                case ConnectedCRM.Odoo:
                    return OdooAddNote(note);
                default:
                    return await PipedriveAddNote(note);
            }
        }

        /// <summary>
        /// True when the deal already has a note that links to the document.
        /// </summary>
        public async Task<bool> QuoteLinkNoteCreated(int DealId, string DocNo, CancellationToken token)
        {
            _token = token;
            return CRM == ConnectedCRM.ActiveCampaign ? await ACQuoteLinkNoteCreated(DealId, DocNo) : await PipedriveQuoteLinkNoteCreated(DealId, DocNo);
        }

        #endregion

        #region Activities

        public async Task<IEnumerable<Activity>> GetActivitiesForDeal(int DealId, CancellationToken token)
        {
            _token = token;
            return CRM == ConnectedCRM.ActiveCampaign ? await ACGetActivitiesForDeal(DealId) : await PipedriveGetActivitiesForDeal(DealId);
        }

        public IEnumerable<Activity> GetActivitiesForDeal(int DealId)
        {
            return OdooGetActivitiesForDeal(DealId);
        }

        public async Task<Activity> GetActivity(int ActivityId, CancellationToken token)
        {
            _token = token;
            return CRM == ConnectedCRM.ActiveCampaign ? await ACGetActivity(ActivityId) : await PipedriveGetActivity(ActivityId);
        }

        public Activity GetActivity(int ActivityId)
        {
            return OdooGetActivity(ActivityId);
        }

        /// <summary>
        /// Creates the activity on its deal and returns its id, 0 when it was not created.
        /// </summary>
        public async Task<int> AddActivity(Activity activity, CancellationToken token)
        {
            _token = token;
            switch (CRM)
            {
                case ConnectedCRM.ActiveCampaign:
                    return await ACAddActivity(activity);
                case ConnectedCRM.Odoo:
                    return OdooAddActivity(activity);
                default:
                    return await PipedriveAddActivity(activity);
            }
        }

        /// <summary>
        /// Changes the activity with the given Id. Only what is set is changed: an activity with
        /// just Id and Done true is marked as done.
        /// </summary>
        public async Task<bool> EditActivity(Activity activity, CancellationToken token)
        {
            _token = token;
            switch (CRM)
            {
                case ConnectedCRM.ActiveCampaign:
                    return await ACEditActivity(activity);
                case ConnectedCRM.Odoo:
                    return OdooEditActivity(activity);
                default:
                    return await PipedriveEditActivity(activity);
            }
        }

        public async Task<bool> DeleteActivity(int ActivityId, CancellationToken token)
        {
            _token = token;
            switch (CRM)
            {
                case ConnectedCRM.ActiveCampaign:
                    return await ACDeleteActivity(ActivityId);
                case ConnectedCRM.Odoo:
                    return OdooDeleteActivity(ActivityId);
                default:
                    return await PipedriveDeleteActivity(ActivityId);
            }
        }

        public async Task<IEnumerable<ActivityType>> GetActivityTypes(CancellationToken token)
        {
            _token = token;
            return CRM == ConnectedCRM.ActiveCampaign ? await ACGetActivityTypes() : await PipedriveGetActivityTypes();
        }

        public IEnumerable<ActivityType> GetActivityTypes()
        {
            return OdooGetActivityTypes();
        }

        #endregion

        #region Users

        public async Task<IEnumerable<User>> GetAllUsers(CancellationToken token)
        {
            _token = token;
            return CRM == ConnectedCRM.ActiveCampaign ? await ACGetAllUsers() : await PipedriveGetAllUsers();
        }

        public IEnumerable<User> GetAllUsers()
        {
            return OdooGetAllUsers();
        }

        /// <summary>
        /// The CRM id of the user whose API token is in use.
        /// </summary>
        public async Task<int> GetCurrentUser(CancellationToken token)
        {
            _token = token;
            switch (CRM)
            {
                case ConnectedCRM.ActiveCampaign:
                    return await ACGetCurrentUser();
                case ConnectedCRM.Odoo:
                    return OdooGetCurrentUser();
                default:
                    return await PipedriveGetCurrentUser();
            }
        }

        public int GetCurrentUser()
        {
            return OdooGetCurrentUser();
        }

        #endregion
    }
}
