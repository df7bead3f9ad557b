using Newtonsoft.Json;

namespace ActiveCampaignApi
{
    /// <summary>
    /// A pipeline, which the API calls a deal group.
    /// </summary>
    public class ACPipeline : BaseEntity
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("currency")]
        public string Currency { get; set; }
    }
}
