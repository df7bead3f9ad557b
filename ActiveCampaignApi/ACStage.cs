using Newtonsoft.Json;

namespace ActiveCampaignApi
{
    /// <summary>
    /// A stage of a pipeline; Group is the pipeline's id.
    /// </summary>
    public class ACStage : BaseEntity
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("group")]
        public int Group { get; set; }

        // Display the stages in the specified order.
        [JsonProperty("order")]
        public int Order { get; set; }
    }
}
