using Newtonsoft.Json;

namespace ActiveCampaignApi
{
    /// <summary>
    /// Definition of a contact custom field.
    /// </summary>
    public class ACContactField : BaseEntity
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        //The presented label
        [JsonProperty("title")]
        public string Title { get; set; }

        // text, textarea, date, dropdown, multiselect, radio, checkbox, hidden, datetime
        [JsonProperty("type")]
        public string Type { get; set; }

        // personalisation tag, e.g. %ADDRESS%
        [JsonProperty("perstag")]
        public string Perstag { get; set; }
    }
}
