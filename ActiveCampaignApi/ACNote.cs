using System;
using Newtonsoft.Json;

namespace ActiveCampaignApi
{
    /// <summary>
    /// A note; Relid is the id of the record of type Reltype (Deal) it belongs to.
    /// </summary>
    public class ACNote : BaseEntity
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("note")]
        public string Note { get; set; }

        [JsonProperty("relid")]
        public int Relid { get; set; }

        [JsonProperty("reltype")]
        public string Reltype { get; set; }

        [JsonProperty("cdate")]
        public DateTime? Cdate { get; set; }
    }
}
