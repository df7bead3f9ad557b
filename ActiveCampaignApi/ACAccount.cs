using System;
using Newtonsoft.Json;

namespace ActiveCampaignApi
{
    /// <summary>
    /// An account (company). Its address lives in the account custom fields
    /// (accountCustomFieldData).
    /// </summary>
    public class ACAccount : BaseEntity
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("accountUrl")]
        public string AccountUrl { get; set; }

        // user id of the owner
        [JsonProperty("owner")]
        public int Owner { get; set; }

        [JsonProperty("contactCount")]
        public int ContactCount { get; set; }

        [JsonProperty("dealCount")]
        public int DealCount { get; set; }

        [JsonProperty("createdTimestamp")]
        public DateTime? CreatedTimestamp { get; set; }

        [JsonProperty("updatedTimestamp")]
        public DateTime? UpdatedTimestamp { get; set; }
    }
}
