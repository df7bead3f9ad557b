using System.Linq;
using RestSharp;

namespace ActiveCampaignApi
{
    public static class RestRequestExtensions
    {
        /// <summary>
        /// Adds a query string parameter, replacing one of the same name, so a request sent again
        /// (the next page) carries the new value only.
        /// </summary>
        public static IRestRequest SetQueryParameter(this IRestRequest request, string name, string value)
        {
            foreach (Parameter parameter in request.Parameters.Where(p => p.Type == ParameterType.QueryString && p.Name == name).ToList())
            {
                request.Parameters.Remove(parameter);
            }

            return request.AddQueryParameter(name, value);
        }
    }
}
