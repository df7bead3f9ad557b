using RestSharp;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ActiveCampaignApi
{
    /// <summary>
    /// ActiveCampaign does not allow implict deletion. For more info about these fields
    /// view their API Documentation. http://developers.activecampaign.com/reference#contacts
    /// </summary>
    /// 
    public class ACUserEntityService<TUser> : PagingEntityService<TUser> where TUser : ACUser
    {
        /// <summary>
        /// Paged access to account users.
        /// </summary>
        public ACUserEntityService(IActiveCampaignClient client) : base(client, "users")
        { }

        /// <summary>
        /// Get a list of users. This request does not require any parameters.
        /// </summary>
        /// <returns></returns>

        public async Task<List<ACUser>> GetUsers()
        {
            RestRequest request = new RestRequest("users");

            JObject obj = JObject.Parse(await _client.ExecuteRequestWithoutSerialize(request));
            return JsonConvert.DeserializeObject<List<ACUser>>(obj["users"].ToString(), Converter.Settings);
        }

        public async Task<ACUser> GetCurrentUser()
        {
            // "users/me" returns the user whose credentials the client is using.
            RestRequest request = new RestRequest("users/me");

            JObject obj = JObject.Parse(await _client.ExecuteRequestWithoutSerialize(request));
            return JsonConvert.DeserializeObject<ACUser>(obj["user"].ToString(), Converter.Settings);
        }
    }
}
