using System;
using Newtonsoft.Json;

namespace ActiveCampaignApi
{
    /// <summary>
    /// A value of a contact custom field. Value is read as a string or an array (FieldValue).
    /// </summary>
    public class ACContactFieldValue : BaseEntity
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("contact")]
        public int Contact { get; set; }

        [JsonProperty("field")]
        public int Field { get; set; }

        [JsonProperty("value")]
        public FieldValue Value { get; set; }

        [JsonProperty("cdate")]
        public DateTime? Cdate { get; set; }

        [JsonProperty("udate")]
        public DateTime? Udate { get; set; }
    }
}
