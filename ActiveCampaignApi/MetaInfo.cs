using Newtonsoft.Json;

namespace ActiveCampaignApi
{
    /// <summary>
    /// The "meta" object of a list response. Total counts every match, not just this page; the
    /// service sends it as a string.
    /// </summary>
    public class MetaInfo
    {
        [JsonProperty("total")]
        public int Total { get; set; }
    }
}
