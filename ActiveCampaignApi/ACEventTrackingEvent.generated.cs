/*
 * Names one tracked event. The constructor taking a name sets Name, which serializes as "name".
 */
using Newtonsoft.Json.Converters;


using Newtonsoft.Json;
using RestSharp;

namespace ActiveCampaignApi
{
    public class ACEventTrackingEvent : BaseEntity
    {
        public ACEventTrackingEvent() { }

        public ACEventTrackingEvent(string eventName)
        {
            Name = eventName;
        }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
