using System;
using Newtonsoft.Json;

namespace ActiveCampaignApi
{
    /// <summary>
    /// A contact. Custom field values are read separately (ACContactFieldValue).
    /// </summary>
    public class ACContact : BaseEntity
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        // id of the contact's account, 0 when it has none
        [JsonProperty("orgid")]
        public int Orgid { get; set; }

        // name of the contact's account
        [JsonProperty("orgname")]
        public string Orgname { get; set; }

        [JsonProperty("cdate")]
        public DateTime? Cdate { get; set; }

        [JsonProperty("udate")]
        public DateTime? Udate { get; set; }
    }
}
