/*
 * Wraps the "accounts" resource: list paging comes from the base class, and the added methods
 * fetch one account by id, either as a typed object or as raw JSON, replace an account's fields
 * with caller-built JSON, and filter all accounts by name prefix. Reads parse the raw response
 * text returned by ExecuteRequestWithoutSerialize. The edit goes through ExecuteRequestNoPaging
 * and checks its Success flag.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ActiveCampaignApi
{
    public class ACAccountEntityService<TAccount> : PagingEntityService<TAccount>
    where TAccount : ACAccount
    {
        public ACAccountEntityService(IActiveCampaignClient client) :
               base(client, $"accounts")
        { }


        public async Task<ACAccount> GetByID(int OrgID)
        {
            var request = new RestRequest($"accounts/{{Id}}", Method.GET);
            request.AddParameter("Id", OrgID.ToString(), ParameterType.UrlSegment);

            // Only the "account" property of the parsed body is deserialized; if that key is
            // absent the indexer yields null and ToString throws.
            return JsonConvert.DeserializeObject<ACAccount>(JObject.Parse(await _client.ExecuteRequestWithoutSerialize(request))["account"].ToString(), Converter.Settings);
        }

        public async Task<JObject> GetJsonByID(int OrgId)
        {
            var request = new RestRequest($"accounts/{{Id}}", Method.GET);
            request.AddParameter("Id", OrgId.ToString(), ParameterType.UrlSegment);

            // Unlike GetByID, the whole parsed body is returned with its wrapper property still in
            // place.
            return JObject.Parse(await _client.ExecuteRequestWithoutSerialize(request));
        }

        public async Task<bool> EditOrgByJson(int Id, String jsonfields)
        {

            var request = new RestRequest($"accounts/{{Id}}", Method.PUT);
            request.AddUrlSegment("Id", Id.ToString());
            // jsonfields becomes the request body verbatim, so the caller must supply complete
            // JSON, including any wrapper object.
            request.AddParameter("application/json", jsonfields, ParameterType.RequestBody);

            var response = await _client.ExecuteRequestNoPaging(request);
            if (response.Success)
            {
                return true;
            }

            // Failure throws instead of returning false, so a completed call always returns true.
            throw new Exception($"Unexpected Error Editing Account: {response.Message}");

        }

        /// <summary>
        /// Finds the Accounts whose name starts with the supplied value, ignoring case
        /// </summary>
        /// <param name="SearchValue">Value to search for</param>
        /// <returns>List of matching Accounts</returns>
        public async Task<IReadOnlyList<ACAccount>> FindByName(string SearchValue)
        {
            // Every page of accounts is fetched before filtering locally. Both sides are
            // lowercased, so "ac" matches "Acme", and a name shorter than the search value is
            // dropped before Substring can throw.
            return (await base.GetAllAsync()).Where(x => x.Name.Length >= SearchValue.Length
                    && x.Name.Substring(0, SearchValue.Length).ToLower() == SearchValue.ToLower())
                    .ToList().AsReadOnly();
        }

    }
}
