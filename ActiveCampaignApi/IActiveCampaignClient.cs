using RestSharp;
using System.Threading.Tasks;

namespace ActiveCampaignApi
{
    /// <summary>
    /// The client every service sends its requests through.
    /// </summary>
    public interface IActiveCampaignClient
    {
        /// <summary>
        /// Deserializes the whole response body into T with Converter.Settings.
        /// </summary>
        Task<T> ExecuteRequestAsync<T>(IRestRequest request);

        /// <summary>
        /// Returns the response body as it came.
        /// </summary>
        Task<string> ExecuteRequestWithoutSerialize(IRestRequest request);

        /// <summary>
        /// Never throws for a refused request: Message holds the body on success and the error
        /// text on failure.
        /// </summary>
        Task<APIResult> ExecuteRequestNoPaging(IRestRequest request);
    }
}
