using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ActiveCampaignApi
{
    public class ACContactDealsAssociatedEntityService<TDeal> : PagingEntityService<TDeal> where TDeal : ACDeal
    {
       
        /// <summary>
        /// This route template keeps its {Id} segment unfilled, so base paging calls cannot supply
        /// a contact id. GetOpenDeals builds its own request.
        /// </summary>
        public ACContactDealsAssociatedEntityService(IActiveCampaignClient client) :base (client,"contacts/{Id}/deals") { }

        /// <summary>
        /// This will list all the OPEN deals that are associated to a specific contact
        /// </summary>
        /// <param name="contact_id"></param>
        /// <returns>Will return an emptry list of deals if no open deals can be found for the contact.</returns>

        public async Task<IReadOnlyCollection<ACDeal>> GetOpenDeals(int contact_id)
        {
            RestRequest request = new RestRequest("contacts/{Id}/deals");
            request.AddParameter("Id",contact_id.ToString(),ParameterType.UrlSegment);
            // Open deals have status 0, as in OpenDealsForContact in the deal service.
            request.SetQueryParameter("status", "0");

            // The answer holds the list under "deals", beside "meta".
            var deals = JObject.Parse(await _client.ExecuteRequestWithoutSerialize(request))["deals"]?.ToObject<List<ACDeal>>(JsonSerializer.Create(Converter.Settings));

            // A null response becomes an empty list, so callers never receive null.
            if (deals != null)
                return deals.AsReadOnly();

            return new List<ACDeal>();



        }
    }
}
