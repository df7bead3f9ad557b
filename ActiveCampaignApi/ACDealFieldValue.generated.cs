/*
 * Maps the dealCustomFieldData list response and its items. Each item's value is a FieldValue
 * holding either one string or a string array.
 */
using Newtonsoft.Json;

namespace ActiveCampaignApi
{
    /// <summary>
    /// Wrapper for the list answer, where the items sit under dealCustomFieldData beside meta.
    /// </summary>
    public class ACDealFieldValues
    {
        [JsonProperty("dealCustomFieldData")]
        public ACDealFieldValue[] DealCustomFieldData { get; set; }

        [JsonProperty("meta")]
        public MetaInfo Meta { get; set; }
    }

    public class ACDealFieldValue : BaseEntity
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("dealCustomFieldMetumId")]
        public int DealCustomFieldMetumId { get; set; }

        [JsonProperty("dealId")]
        public int DealId { get; set; }

        [JsonProperty("customFieldId")]
        public int CustomFieldId { get; set; }

        [JsonProperty("createdTimestamp")]
        public System.DateTimeOffset CreatedTimestamp { get; set; }

        [JsonProperty("updatedTimestamp")]
        public System.DateTimeOffset UpdatedTimestamp { get; set; }

        [JsonProperty("fieldValue")]
        public FieldValue FieldValue { get; set; }

        [JsonProperty("links")]
        public Links Links { get; set; }
    }

    /// <summary>
    /// Only one of the two fields is expected to be set. The implicit operators let callers assign
    /// a string or string[] directly, so FieldValue v = "Red"; sets String.
    /// </summary>
    public struct FieldValue
    {
        public string String;
        public string[] StringArray;

        public static implicit operator FieldValue(string String) => new FieldValue { String = String };
        public static implicit operator FieldValue(string[] StringArray) => new FieldValue { StringArray = StringArray };
    }
}
