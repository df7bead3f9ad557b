/*
 * Reads and bulk-creates deal custom field values at dealCustomFieldData. Reads go through
 * FromJson, whose settings register FieldValueConverter, so each fieldValue lands in the
 * FieldValue struct whether it is a JSON string, array or null. Writes build a JSON array by hand
 * and post it to bulkCreate in one request, throwing with the body and message if the request
 * fails.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System;
using Newtonsoft.Json.Converters;
using System.Globalization;
using RestSharp;
using System.Threading.Tasks;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ActiveCampaignApi
{

    public class ACDealFieldValueEntityService<T> : PagingEntityService<T> where T : ACDealFieldValue
    {

        public ACDealFieldValueEntityService(IActiveCampaignClient client) : base(client, "dealCustomFieldData")
        { }

        /// <summary>
        /// Adds one parameter named by searchTerm.Field with searchTerm.Value. It then returns the
        /// DealCustomFieldData items of the parsed response as a list.
        /// </summary>
        public async Task<List<ACDealFieldValue>> GetAllDealFields(SearchTerm searchTerm)
        {

            RestRequest request = new RestRequest("dealCustomFieldData");
            request.AddParameter(searchTerm.Field, searchTerm.Value);

            string result = await this._client.ExecuteRequestWithoutSerialize(request);

            return ACDealFieldValueEntityService<T>.FromJson(result).DealCustomFieldData.ToList();
        }

        public async Task<bool> BulkCreate(int DealId, List<ACDealFieldValue> fieldValues)
        {
            char[] charsToTrim = { ',' };
            string jsonFields = "[";

            foreach (ACDealFieldValue fieldValue in fieldValues)
            {
                jsonFields += "{";
                // Ids are sent as quoted strings, and only the String part of FieldValue is
                // written, escaped by JsonConvert.ToString.
                jsonFields += "\"dealId\": \"" + fieldValue.DealId.ToString() + "\",";
                jsonFields += "\"customFieldId\": \"" + fieldValue.CustomFieldId.ToString() + "\",";
                jsonFields += "\"fieldValue\": " + JsonConvert.ToString(fieldValue.FieldValue.String) + " },";
            }

            // Two values build "[{...},{...}," and trimming the final comma gives "[{...},{...}]".
            // An empty list gives "[]".
            jsonFields = jsonFields.TrimEnd(charsToTrim) + "]";

            RestRequest request = new RestRequest("dealCustomFieldData/bulkCreate", Method.POST);
            request.AddParameter("application/json", jsonFields, ParameterType.RequestBody);

            APIResult r = await this._client.ExecuteRequestNoPaging(request);

            // One request covers all values, so a failure reports the whole body in the exception.
            if (!r.Success)
            {
                throw new Exception("Unexpected Error Updating Field with " + jsonFields + " " + r.Message);
            }
            else
            {
                return true;
            }

        }

        /// <summary>
        /// Uses the nested Converter's settings, so FieldValue tokens are handled by
        /// FieldValueConverter.
        /// </summary>
        public static ACDealFieldValues FromJson(string json) => JsonConvert.DeserializeObject<ACDealFieldValues>(json, ACDealFieldValueEntityService<T>.Converter.Settings);

        // The folowwing will allow for a deserializer to handle varibles where the field varies between a list and a string.

        internal static class Converter
        {
            /// <summary>
            /// Metadata names such as $id are read as plain properties. DateParseHandling.None
            /// keeps date-looking text as string tokens, so FieldValueConverter sees strings.
            /// IsoDateTimeConverter with AssumeUniversal reads timestamps without an offset as UTC.
            /// </summary>
            public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
            {
                MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
                DateParseHandling = DateParseHandling.None,
                Converters =
                {
                    FieldValueConverter.Singleton,
                    new IsoDateTimeConverter { DateTimeStyles = DateTimeStyles.AssumeUniversal, },
                },
            };
        }

        internal class FieldValueConverter : JsonConverter
        {
            public static readonly FieldValueConverter Singleton = new FieldValueConverter();

            /// <summary>
            /// Also claims FieldValue?, so nullable members go through the same reading.
            /// </summary>
            public override bool CanConvert(Type t) => t == typeof(FieldValue) || t == typeof(FieldValue?);

            public override object ReadJson(JsonReader reader, Type t, object existingValue, JsonSerializer serializer)
            {
                switch (reader.TokenType)
                {
                    // Date tokens are accepted too, and both token kinds become the String member.
                    case JsonToken.String:
                    case JsonToken.Date:
                        {
                            var value = serializer.Deserialize<string>(reader);
                            return new FieldValue { String = value };
                        }
                    case JsonToken.StartArray:
                        {
                            var arrayValue = serializer.Deserialize<string[]>(reader);
                            return new FieldValue { StringArray = arrayValue };
                        }
                    // A JSON null becomes an empty String, so reading never leaves both members
                    // null. Numbers, booleans and objects fall through to the exception.
                    case JsonToken.Null:
                        {
                            return new FieldValue { String = "" };
                        }
                }
                throw new Exception("Cannot unmarshal type FieldValue");
            }

            public override void WriteJson(JsonWriter writer, object untypedValue, JsonSerializer serializer)
            {
                var value = (FieldValue)untypedValue;

                // String wins if both members are set; with neither set, writing throws.
                if (value.String != null)
                {
                    serializer.Serialize(writer, value.String);
                    return;
                }

                if (value.StringArray != null)
                {
                    serializer.Serialize(writer, value.StringArray);
                    return;
                }

                throw new Exception("Cannot marshal type FieldValue");
            }
        }

        /// <summary>
        /// Converts a long to and from JSON string form, so "42" reads as 42 and 42 writes as "42".
        /// Text that is not an integer throws.
        /// </summary>
        internal class ParseStringConverter : JsonConverter
        {
            public static readonly ParseStringConverter Singleton = new ParseStringConverter();

            public override bool CanConvert(Type t) => t == typeof(long) || t == typeof(long?);

            public override object ReadJson(JsonReader reader, Type t, object existingValue, JsonSerializer serializer)
            {
                // A null token gives null for long? targets.
                if (reader.TokenType == JsonToken.Null) return null;
                var value = serializer.Deserialize<string>(reader);
                long l;
                if (Int64.TryParse(value, out l))
                {
                    return l;
                }
                throw new Exception("Cannot unmarshal type long");
            }

            public override void WriteJson(JsonWriter writer, object untypedValue, JsonSerializer serializer)
            {
                if (untypedValue == null)
                {
                    serializer.Serialize(writer, null);
                    return;
                }
                var value = (long)untypedValue;
                serializer.Serialize(writer, value.ToString());
                return;
            }
        }

    }
}
