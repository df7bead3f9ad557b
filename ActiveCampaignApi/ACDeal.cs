using System;
using Newtonsoft.Json;

namespace ActiveCampaignApi
{
    /// <summary>
    /// A deal. Group is the pipeline; Status is 0 open, 1 won, 2 lost; Value is in cents.
    /// </summary>
    public class ACDeal : BaseEntity
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("contact")]
        public int Contact { get; set; }

        [JsonProperty("account")]
        public int Account { get; set; }

        [JsonProperty("group")]
        public int Group { get; set; }

        [JsonProperty("stage")]
        public int Stage { get; set; }

        // user id of the owner
        [JsonProperty("owner")]
        public int Owner { get; set; }

        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("value")]
        public long Value { get; set; }

        // lower-case ISO code, e.g. usd
        [JsonProperty("currency")]
        public string Currency { get; set; }

        // win probability
        [JsonProperty("percent")]
        public int Percent { get; set; }

        [JsonProperty("cdate")]
        public DateTime? Cdate { get; set; }

        [JsonProperty("mdate")]
        public DateTime? Mdate { get; set; }

        // due date of the next task
        [JsonProperty("nextdate")]
        public DateTime? Nextdate { get; set; }
    }
}
