using System;
using Newtonsoft.Json;

namespace ActiveCampaignApi
{
    /// <summary>
    /// A deal task; Relid is the deal's id. Status is 0 open, 1 done.
    /// </summary>
    public class ACTask : BaseEntity
    {
        [JsonProperty("id")]
        public int? Id { get; set; }

        [JsonProperty("relid")]
        public int Relid { get; set; }

        [JsonProperty("reltype")]
        public string Reltype { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("note")]
        public string Note { get; set; }

        [JsonProperty("status")]
        public int? Status { get; set; }

        [JsonProperty("duedate")]
        public DateTime? DueDate { get; set; }

        // end date: due date plus the duration
        [JsonProperty("edate")]
        public DateTime? Edate { get; set; }

        // user id of the assignee
        [JsonProperty("assignee")]
        public int? Assignee { get; set; }

        [JsonProperty("assigned_date")]
        public DateTime? AssignedDate { get; set; }

        // task type id
        [JsonProperty("dealTasktype")]
        public int? DealTasktype { get; set; }

        [JsonProperty("cdate")]
        public DateTime? Cdate { get; set; }
    }
}
