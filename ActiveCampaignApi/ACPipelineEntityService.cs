using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace ActiveCampaignApi
{
    /// <summary>
    /// Use this service to handle Pipeline functions (AKA Deal Groups) Note that AC hasn't fully documented
    /// some functions such as listing pipelines. If you're not seeing the appropriate results you might have to
    /// add a slash at the end '/' normally that's how I get missing functions to work.
    /// </summary>
    public class ACPipelineEntityService<TPipeline> : PagingEntityService<TPipeline> where TPipeline : ACPipeline
    {
        /// <summary>
        /// Paging uses "pipelines", while GetAll reads "dealGroups".
        /// </summary>
        public ACPipelineEntityService(IActiveCampaignClient client) : base(client, "pipelines")
        { }
       
        public async Task<ACPipeline> GetByID(int PipelineID)
        {
            RestRequest request = new RestRequest("pipelines/{Id}");
            request.AddParameter("Id", PipelineID.ToString(), ParameterType.UrlSegment);

            // This is the only getter here that uses typed deserialization of the whole response
            // rather than picking out a wrapper property.
            return await _client.ExecuteRequestAsync<ACPipeline>(request);

        }

        /// <summary>
        /// Reads one response from "dealGroups" with no paging loop, then takes its "dealGroups"
        /// array.
        /// </summary>
        public async Task<IReadOnlyCollection<ACPipeline>> GetAll()
        {
            RestRequest request = new RestRequest("dealGroups");

            JObject obj = JObject.Parse(await _client.ExecuteRequestWithoutSerialize(request));
            return JsonConvert.DeserializeObject<IReadOnlyCollection<ACPipeline>>(obj["dealGroups"].ToString(), Converter.Settings);
        }
    }

}
