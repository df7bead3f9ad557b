using System.Collections.Generic;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;

namespace ActiveCampaignApi
{
    /// <summary>
    /// This entity service allows you to have actetors on Contacts you can directly feed your data object
    /// to as it is used as a C# generic type. Do not use non-mapped contact fields. Those need to be setup using the ACFieldValues entity
    /// service which is a sub class of this. Those will look like this object.EAV.FieldValue.  So "FirstName" and the like can be accessed
    /// directly. However, Garden, Shoe Size, etc... all those sorts of things need to be added.
    /// 
    /// ActiveCampaign does not allow implict deletion. For more info about these fields
    /// view their API Documentation. http://developers.activecampaign.com/reference#contacts
    /// </summary>
    public class ACContactEntityService<TContact> : PagingEntityService<TContact> where TContact : ACContact
    {
        /// <summary>
        /// Contact service. List paging comes from the base class.
        /// </summary>
        public ACContactEntityService(IActiveCampaignClient client) : base(client, "contacts")
        { }

        public async Task<ACContact> GetByID(int contact_id)
        {
            RestRequest request = new RestRequest("contacts/{Id}");
            request.AddParameter("Id", contact_id.ToString(), ParameterType.UrlSegment);

            JObject obj = JObject.Parse(await _client.ExecuteRequestWithoutSerialize(request));
            // The contact is taken from the "contact" wrapper.
            ACContact ret = JsonConvert.DeserializeObject<ACContact>(obj["contact"].ToString(), Converter.Settings);
            // Parses the field values as well but throws the result away. A missing "fieldValues"
            // property still makes this method throw.
            List<ACContactFieldValue> temp = JsonConvert.DeserializeObject<List<ACContactFieldValue>>(obj["fieldValues"].ToString(), Converter.Settings);
            return ret;
        }

        /// <summary>
        /// Makes the same call as GetByID but returns only the custom field values.
        /// </summary>
        public async Task<List<ACContactFieldValue>> GetCustomFieldsByID(int contact_id)
        {
            RestRequest request = new RestRequest("contacts/{Id}");
            request.AddParameter("Id", contact_id.ToString(), ParameterType.UrlSegment);

            JObject obj = JObject.Parse(await _client.ExecuteRequestWithoutSerialize(request));
            return JsonConvert.DeserializeObject<List<ACContactFieldValue>>(obj["fieldValues"].ToString(), Converter.Settings);
        }

        /// <summary>
        /// This is used to edit the contact using a JSON object. Do not use the format 
        /// "field[%FIELD_ID%,0]" = "fieldValue" in your JSON. You need to add the 
        /// Json here using the format {"email":"someone@example.com","firstName":"Someone","fieldValues":[{"field":"32","value":"Val1"},{"field":"24","value":"1"}]}
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="jsonfields"></param>
        /// <returns></returns>
        public async Task<bool> EditContactByJson(int Id , string jsonfields)
        {

            // PUT sends the caller's JSON unchanged. Any failure throws, so false is never
            // returned.
            RestRequest request = new RestRequest("contacts/{Id}", Method.PUT);
            request.AddUrlSegment("Id", Id.ToString());
            request.AddParameter("application/json", jsonfields, ParameterType.RequestBody);

            APIResult r = await this._client.ExecuteRequestNoPaging(request);

            if (r.Success)
            {
                return true;
            }
            else
            {
                throw new System.Exception("Enexpected Error Editing Contact: " + r.Message);
            }
        }
    }
}
