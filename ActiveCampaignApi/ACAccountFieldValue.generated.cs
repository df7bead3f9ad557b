/*
 * Holds one account's value for one custom field, tied to the account by accountId and to the
 * field by its field ids. It also defines Links, the set of URIs that the field and field-value
 * classes share.
 */
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;


using Newtonsoft.Json;
using RestSharp;

namespace ActiveCampaignApi
{
    public class ACAccountFieldValue : BaseEntity
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("accountCustomFieldMetumId")]
        public int AccountCustomFieldMetumId { get; set; }

        [JsonProperty("customFieldId")]
        public int CustomFieldId { get; set; }

        [JsonProperty("createdTimestamp")]
        public DateTimeOffset CreatedTimestamp { get; set; }

        [JsonProperty("updatedTimestamp")]
        public DateTimeOffset UpdatedTimestamp { get; set; }

        /// <summary>
        /// The value is held as a string list through SingleOrArrayConverter&lt;string&gt;, whereas
        /// deal values use the FieldValue struct that keeps either a string or an array.
        /// </summary>
        [JsonProperty("fieldValue")]
        [JsonConverter(typeof(SingleOrArrayConverter<string>))]
        public List<string> FieldValue { get; set; }

        /// <summary>
        /// A null currency is omitted on write and skipped on read.
        /// </summary>
        [JsonProperty("fieldCurrency", NullValueHandling = NullValueHandling.Ignore)]
        public string FieldCurrency { get; set; }

        [JsonProperty("accountId")]
        public int AccountId { get; set; }

        [JsonProperty("links")]
        public Links Links { get; set; }

        // This is for our internal use
        public bool MultiValue { get; set; }
    }

    /// <summary>
    /// Each link is read into a Uri, and a link missing from the JSON stays null.
    /// </summary>
    public class Links
    {
        // uri
        [JsonProperty("lists")]
        public Uri Lists { get; set; }

        // uri
        [JsonProperty("userGroup")]
        public Uri UserGroup { get; set; }

        // uri
        [JsonProperty("dealGroupTotals")]
        public Uri DealGroupTotals { get; set; }

        // uri
        [JsonProperty("dealGroupUsers")]
        public Uri DealGroupUsers { get; set; }

        // uri
        [JsonProperty("configs")]
        public Uri Configs { get; set; }
    }
}
