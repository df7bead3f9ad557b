/*
 * Writes account custom field values in one bulk PUT to accountCustomFieldData/bulkCreate; list
 * reads are inherited from the paging base. BulkCreate hand-builds a JSON array with one object
 * per value. It throws when the client reports failure.
 */
using System;
using Newtonsoft.Json;
using RestSharp;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace ActiveCampaignApi
{
    public class ACAccountFieldValueEntityService<T> : PagingEntityService<T>
    where T : ACAccountFieldValue
    {
        public ACAccountFieldValueEntityService(IActiveCampaignClient client) :
                base(client, $"accountCustomFieldData")
        { }

        public async Task<bool> BulkCreate(int AccountId, List<ACAccountFieldValue> accountFieldValues)
        {
            // Each object and each value array is closed by first trimming the comma left after
            // its last element, so no dangling comma reaches the JSON.
            char[] charsToTrim = { ',' };
            try
            {
                // Get fields and turn them into Json data
                string jsonFields;

                jsonFields = "[";

                foreach (ACAccountFieldValue AccountFieldValue in accountFieldValues)
                {
                    jsonFields += "{";
                    // Each element's own AccountId and CustomFieldId are written as quoted JSON
                    // strings.
                    jsonFields += $"\"accountId\": \"{AccountFieldValue.AccountId.ToString()}\",";
                    jsonFields += $"\"customFieldId\": \"{AccountFieldValue.CustomFieldId.ToString()}\",";
                    // Multi-value fields become an array of trimmed strings, each quoted and
                    // escaped by JsonConvert.ToString, so [" a ", "b"] is sent as ["a","b"].
                    if (AccountFieldValue.MultiValue)
                    {
                        jsonFields += "\"fieldValue\": [";
                        for (int i = 0; i < AccountFieldValue.FieldValue.Count; i++)
                        {
                            jsonFields += $"{JsonConvert.ToString(AccountFieldValue.FieldValue[i].Trim())},";
                        }
                        // When FieldValue is empty the text ends in "[", so nothing is trimmed and
                        // an empty array is sent.
                        jsonFields = jsonFields.TrimEnd(charsToTrim);
                        jsonFields += "]";
                    }
                    else
                    {
                        // A single-value field sends only the first element of FieldValue, trimmed
                        // and quoted.
                        jsonFields += $"\"fieldValue\": {JsonConvert.ToString(AccountFieldValue.FieldValue[0].Trim())}";
                    }

                    jsonFields += "},";
                }
                // An empty input list produces "[" followed by "]", which is an empty array body.
                jsonFields = jsonFields.TrimEnd(charsToTrim);
                jsonFields += "]";


                var request = new RestRequest("accountCustomFieldData/bulkCreate", Method.PUT);
                request.AddParameter("application/json", jsonFields, ParameterType.RequestBody);

                var response = await _client.ExecuteRequestNoPaging(request);
                if (!response.Success)
                {
                    // The error message embeds the whole request body to show what was rejected.
                    throw new Exception($"Unexpected Error Updating Field with {jsonFields} {response.Message}");
                }

                return true;
            }
            catch (Exception)
            {
                // The bare throw rethrows the same exception with its original stack trace.
                throw;
            }
        }
    }
}
