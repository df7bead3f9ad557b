using Newtonsoft.Json;
using RestSharp;
using System;
using System.Threading.Tasks;

namespace ActiveCampaignApi
{
    /// <summary>
    /// RestSharp client on the account's API v3 (https://youraccount.api-us1.com/api/3/). Every
    /// request carries the API token in the Api-Token header.
    /// </summary>
    public class ActiveCampaignClient : IActiveCampaignClient
    {
        private readonly RestClient _client;

        /// <param name="apiUrl">The account's API URL, e.g. https://youraccount.api-us1.com</param>
        /// <param name="apiToken">The user's API token (Settings, Developer)</param>
        public ActiveCampaignClient(string apiUrl, string apiToken)
        {
            _client = new RestClient($"{apiUrl}/api/3/");
            _client.AddDefaultHeader("Api-Token", apiToken);
        }

        public async Task<T> ExecuteRequestAsync<T>(IRestRequest request)
        {
            return JsonConvert.DeserializeObject<T>(await ExecuteRequestWithoutSerialize(request), Converter.Settings);
        }

        /// <summary>
        /// Callers parse the body straight away, so a failed request (a refused token, a missing
        /// record) throws with the error text rather than handing them an error body.
        /// </summary>
        public async Task<string> ExecuteRequestWithoutSerialize(IRestRequest request)
        {
            IRestResponse response = await _client.ExecuteAsync(request);
            if (!response.IsSuccessful)
            {
                throw new Exception($"ActiveCampaign request {request.Resource} failed: {ErrorText(response)}");
            }

            return response.Content;
        }

        public async Task<APIResult> ExecuteRequestNoPaging(IRestRequest request)
        {
            IRestResponse response = await _client.ExecuteAsync(request);
            if (response.IsSuccessful)
            {
                return new APIResult(true, response.Content);
            }

            return new APIResult(false, ErrorText(response));
        }

        /// <summary>
        /// The transport error when there was no answer, else the status and ActiveCampaign's
        /// error body.
        /// </summary>
        private static string ErrorText(IRestResponse response)
        {
            if (response.ResponseStatus != ResponseStatus.Completed)
            {
                return response.ErrorMessage;
            }

            return $"{(int)response.StatusCode} {response.StatusDescription} {response.Content}";
        }
    }
}
