using Newtonsoft.Json;

namespace ActiveCampaignApi
{
    /// <summary>
    /// A task type (Call, Email, ...).
    /// </summary>
    public class ACTaskType : BaseEntity
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }
    }
}
