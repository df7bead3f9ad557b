/*
 * Reads deal stages, either one by id from dealStages/{id} or all stages of a pipeline. Each call
 * parses the response and deserializes the object or array under its key.
 */
using RestSharp;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ActiveCampaignApi
{
    /// <summary>
    /// Use this service to interface stages. Normall NOT used on as a standalone more for the Pipelines.
    /// </summary>
    public class ACStageEntityService<TStage> : PagingEntityService<TStage> where TStage : ACStage
    {
        public ACStageEntityService(IActiveCampaignClient client) : base(client, "dealStages")
        {}

        public async Task<ACStage> GetByID(int StageID)
        {
            RestRequest request = new RestRequest("dealStages/{Id}");
            request.AddParameter("Id", StageID.ToString(), ParameterType.UrlSegment);

            JObject obj = JObject.Parse(await _client.ExecuteRequestWithoutSerialize(request));
            // The stage sits under "dealStage" in the response.
            return JsonConvert.DeserializeObject<ACStage>(obj["dealStage"].ToString(), Converter.Settings);
        }

        public async Task<IReadOnlyCollection<ACStage>> GetStagesForPipeline(int PipelineId)
        {
            RestRequest request = new RestRequest("dealStages");
            // Filters stages by pipeline id through d_groupid and sorts them by their order field,
            // ascending.
            request.SetQueryParameter("filters[d_groupid]", PipelineId.ToString());
            request.SetQueryParameter("orders[order]", "ASC");

            JObject obj = JObject.Parse(await _client.ExecuteRequestWithoutSerialize(request));
            // An answer without "dealStages" makes obj["dealStages"] null, and calling ToString on
            // it throws.
            return JsonConvert.DeserializeObject<IReadOnlyCollection<ACStage>>(obj["dealStages"].ToString(), Converter.Settings);

        }
    }
}
