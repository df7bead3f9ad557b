/*
 * Wraps the deals endpoint. It reads a deal, its raw JSON or its custom field values from
 * deals/{id}, creates and edits deals from hand-built or caller-supplied JSON, and lists a
 * contact's open deals. Reads parse the response into a JObject and pick out one key, "deal" or
 * "fieldValues". Writes go through ExecuteRequestNoPaging and turn a failed APIResult into an
 * exception carrying its message.
 */
using RestSharp;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ActiveCampaignApi {

    public class ACDealEntityService<TDeal> : PagingEntityService<TDeal> where TDeal : ACDeal {

        public ACDealEntityService(IActiveCampaignClient client) : base(client, "deals") { }

        /// <summary>
        /// Returns the object under the "deal" key of the response; other keys in the answer are
        /// dropped.
        /// </summary>
        public async Task<ACDeal> GetByID(int dealId) {
            RestRequest request = new RestRequest("deals/{dealId}");
            request.AddUrlSegment("dealId", dealId.ToString());

            JObject obj = JObject.Parse(await _client.ExecuteRequestWithoutSerialize(request));
            return JsonConvert.DeserializeObject<ACDeal>(obj["deal"].ToString(), Converter.Settings);
        }

        /// <summary>
        /// Returns the whole parsed response, so callers can reach keys beside "deal", such as
        /// "fieldValues".
        /// </summary>
        public async Task<JObject> GetJsonByID(int DealId)
        {
            RestRequest request = new RestRequest("deals/{Id}");
            request.AddParameter("Id", DealId.ToString(), ParameterType.UrlSegment);
            return JObject.Parse(await _client.ExecuteRequestWithoutSerialize(request));
        }

        /// <summary>
        /// Reads the "fieldValues" array that the deals/{id} response carries next to the deal.
        /// </summary>
        public async Task<List<ACDealFieldValue>> GetCustomFieldsByID(int dealId)
        {
            RestRequest request = new RestRequest("deals/{Id}");
            request.AddParameter("Id", dealId.ToString(), ParameterType.UrlSegment);

            JObject obj = JObject.Parse(await _client.ExecuteRequestWithoutSerialize(request));
            return JsonConvert.DeserializeObject<List<ACDealFieldValue>>(obj["fieldValues"].ToString(), Converter.Settings);
        }

        public async Task<ACDeal> AddDeal(ACDeal Deal)
        {
            // The body nests every field under "deal". Contact, account, group, stage and owner
            // are written as quoted strings, while status and value are written as bare numbers.
            // For contact 12 and value 500, the body starts {"deal": { "contact": "12", and ends
            // "value": 500} }.
            string bodyContent = "{\"deal\": { ";
            bodyContent += "\"contact\": \"" + Deal.Contact.ToString() + "\",";
            bodyContent += "\"account\": \"" + Deal.Account.ToString() + "\",";
            // JsonConvert.ToString makes a quoted, escaped JSON string, so quotes inside a
            // currency or title are escaped rather than ending the string.
            bodyContent += "\"currency\": " + JsonConvert.ToString(Deal.Currency) + ",";
            bodyContent += "\"group\": \"" + Deal.Group.ToString() + "\",";
            bodyContent += "\"stage\": \"" + Deal.Stage.ToString() + "\",";
            bodyContent += "\"owner\": \"" + Deal.Owner.ToString() + "\",";
            bodyContent += "\"status\": " + Deal.Status.ToString() + ",";
            bodyContent += "\"title\": " + JsonConvert.ToString(Deal.Title) + ",";
            bodyContent += "\"value\": " + Deal.Value.ToString();
            bodyContent += "} }";

            RestRequest request = new RestRequest("deals", Method.POST);
            request.AddParameter("application/json", bodyContent, ParameterType.RequestBody);
            APIResult r = await this._client.ExecuteRequestNoPaging(request);


            // On success the message is parsed as the response body, and its "deal" object is
            // returned.
            if (r.Success)
            {
                JObject obj = JObject.Parse(r.Message);
                return JsonConvert.DeserializeObject<ACDeal>(obj["deal"].ToString(), Converter.Settings);
            }

            throw new System.Exception("Unexpedted Error Adding Deal: " + r.Message);
        }


        /// <summary>
        /// Sends the same body shape as AddDeal with PUT to deals/{Deal.Id}, so Id must be set.
        /// Every listed field is sent with the deal's current values.
        /// </summary>
        public async Task<bool> EditDeal(ACDeal Deal)
        {
            string bodyContent = "{\"deal\": { ";
            bodyContent += "\"contact\": \"" + Deal.Contact.ToString() + "\",";
            bodyContent += "\"account\": \"" + Deal.Account.ToString() + "\",";
            bodyContent += "\"currency\": " + JsonConvert.ToString(Deal.Currency) + ",";
            bodyContent += "\"group\": \"" + Deal.Group.ToString() + "\",";
            bodyContent += "\"stage\": \"" + Deal.Stage.ToString() + "\",";
            bodyContent += "\"owner\": \"" + Deal.Owner.ToString() + "\",";
            bodyContent += "\"status\": " + Deal.Status.ToString() + ",";
            bodyContent += "\"title\": " + JsonConvert.ToString(Deal.Title) + ",";
            bodyContent += "\"value\": " + Deal.Value.ToString();
            bodyContent += "} }";

            RestRequest request = new RestRequest("deals/{dealid}", Method.PUT);
            request.AddUrlSegment("dealid", Deal.Id.ToString());
            request.AddParameter("application/json", bodyContent, ParameterType.RequestBody);
            APIResult r = await this._client.ExecuteRequestNoPaging(request);

            // Returns true on success; a failure never returns false but throws.
            if (r.Success)
            {

                return r.Success;
            }

            throw new System.Exception("Unexpedted Error Editing Deal: " + r.Message);
        }

        /// <summary>
        /// Passes the caller's JSON through unchanged, so the caller is responsible for its shape
        /// and escaping.
        /// </summary>
        public async Task<bool> EditDealByJson(int dealid, string jsonfields)
        {
            RestRequest request = new RestRequest("deals/{dealid}", Method.PUT);
            request.AddUrlSegment("dealid", dealid.ToString());
            request.AddParameter("application/json", jsonfields, ParameterType.RequestBody);
            APIResult r = await this._client.ExecuteRequestNoPaging(request);

            if (r.Success)
            {

                return r.Success;
            }

            throw new System.Exception("Unexpedted Error Editing Deal: " + r.Message);
        }

        /// <summary>
        /// Filters by contact id and by status 0, the value these services use for open deals, then
        /// hands the request to GetAllAsync.
        /// </summary>
        public async Task<IReadOnlyList<ACDeal>> OpenDealsForContact(int ContactId)
        {
            RestRequest request = new RestRequest("deals");
            request.AddParameter("contact", ContactId);
            request.AddParameter("status", "0");

            return await this.GetAllAsync(request, null);
        }
    }
}
