/*
 * Maps an ActiveCampaign user record from JSON by the attribute names. The CRM code joins
 * FirstName and LastName into display names and takes Id as a deal owner.
 */
using Newtonsoft.Json;

namespace ActiveCampaignApi
{
    /// <summary>
    /// A user of the account.
    /// </summary>
    public class ACUser : BaseEntity
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("username")]
        public string Username { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }
    }
}
