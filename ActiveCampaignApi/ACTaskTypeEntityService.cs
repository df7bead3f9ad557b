/*
 * Reads deal task types from "dealTasktypes", either all of them or one by id, through the
 * non-paging EntityService base. Each method parses the raw body and deserializes one named
 * property.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ActiveCampaignApi
{
    public class ACTaskTypeEntityService<T> : EntityService<T>
    where T : ACTaskType
    {
        public ACTaskTypeEntityService(IActiveCampaignClient client) :
               base(client, $"dealTasktypes")
        { }

        public async Task<IReadOnlyCollection<ACTaskType>> GetAll()
        {
            var request = new RestRequest("dealTasktypes", Method.GET);
            // The whole list comes from the "dealTasktypes" array of a single response.
            return JsonConvert.DeserializeObject<IReadOnlyCollection<ACTaskType>>(JObject.Parse(await _client.ExecuteRequestWithoutSerialize(request))["dealTasktypes"].ToString(), Converter.Settings);
        }

        public async Task<ACTaskType> GetTaskType(int TaskTypeId)
        {
            var request = new RestRequest($"dealTasktypes/{{tasktypeid}}", Method.GET);
            request.AddUrlSegment("tasktypeid", TaskTypeId.ToString());
            // A single type comes from the singular "dealTasktype" property.
            return JsonConvert.DeserializeObject<ACTaskType>(JObject.Parse(await _client.ExecuteRequestWithoutSerialize(request))["dealTasktype"].ToString(), Converter.Settings);
        }

    }
}
