/*
 * Posts a contact's custom field values to the fieldValues endpoint, one request per value. It
 * stops with an exception at the first request that fails.
 */
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;

namespace ActiveCampaignApi
{
    public class ACContactFieldValueEntityService<T> : PagingEntityService<T> where T: ACContactFieldValue
    {
        public ACContactFieldValueEntityService(IActiveCampaignClient client) : base(client, "fieldValues") { }


        /// <summary>
        /// This will allow you to create or Update a contact field
        /// </summary>
        /// <param name="ContactId">Contact ID to add the field value too.</param>
        /// <param name="fieldValues">Actual values to add to the fields.</param>
        /// <returns></returns>

        public async Task<bool> CreateUpdate(int ContactId, System.Collections.Generic.List<ACContactFieldValue> fieldValues)
        {
            // The body is rebuilt for each value, so each POST carries exactly one fieldValue
            // object.
            string jsonFields = "";
            foreach (ACContactFieldValue fieldValue in fieldValues)
            {
                jsonFields += "{ \"fieldValue\": { ";
                jsonFields += "\"contact\": " + fieldValue.Contact.ToString() + ",";
                jsonFields += "\"field\": " + fieldValue.Field.ToString() + ",";
                // JsonConvert.ToString quotes and escapes the text, so a value like a"b goes out
                // as "a\"b". Only the String part of Value is sent.
                jsonFields += "\"value\": " + JsonConvert.ToString(fieldValue.Value.String) + " } }";

                RestRequest request = new RestRequest("fieldValues", Method.POST);
                request.AddParameter("application/json", jsonFields, ParameterType.RequestBody);

                APIResult r = await this._client.ExecuteRequestNoPaging(request);

                // Values before the failing one have already been sent and are not undone.
                if (!r.Success)
                {
                    throw new System.Exception("Unexpected Error Updating Field with " + jsonFields + " " + r.Message);
                }

                jsonFields = "";

            }

            // An empty list sends nothing and still returns true.
            return true;
        }
    }
}
