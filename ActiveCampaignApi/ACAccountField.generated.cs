/*
 * Describes one custom field definition for accounts as a Newtonsoft.Json-mapped object. It holds
 * the field's label, type, options, default, form visibility, requirement flag, display order,
 * timestamps and links.
 */
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;


using Newtonsoft.Json;
using RestSharp;

namespace ActiveCampaignApi
{
    public class ACAccountField : BaseEntity
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        //The presented label for admin
        [JsonProperty("fieldLabel")]
        public string FieldLabel { get; set; }

        [JsonProperty("fieldType")]
        public string FieldType { get; set; }

        /// <summary>
        /// Options and default are read and written through SingleOrArrayConverter&lt;string&gt;
        /// into string lists.
        /// </summary>
        [JsonProperty("fieldOptions")]
        [JsonConverter(typeof(SingleOrArrayConverter<string>))]
        public List<string> FieldOptions { get; set; }

        /// <summary>
        /// With NullValueHandling.Ignore, a null default is left out when serializing, and a JSON
        /// null leaves the list unset on reading.
        /// </summary>
        [JsonProperty("fieldDefault", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(SingleOrArrayConverter<string>))]
        public List<string> FieldDefault { get; set; }

        // is this field visible
        [JsonProperty("isFormVisible")]
        public int IsFormVisible { get; set; }

        // is this field required to be completed.
        [JsonProperty("isRequired")]
        public int IsRequired { get; set; }

        // Display the fields in the specified order.
        [JsonProperty("displayOrder")]
        public int DisplayOrder { get; set; }

        /// <summary>
        /// Created and updated times keep their offset as DateTimeOffset.
        /// </summary>
        [JsonProperty("createdTimestamp")]
        public DateTimeOffset CreatedTimestamp { get; set; }

        [JsonProperty("updatedTimestamp")]
        public DateTimeOffset UpdatedTimestamp { get; set; }

        [JsonProperty("links")]
        public Links Links { get; set; }
    }

}
