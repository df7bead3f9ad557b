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
            // The status filter is the text "open", while OpenDealsForContact in the deal service
            // uses "0".
            request.SetQueryParameter("status", "open");

            var deals = await _client.ExecuteRequestAsync<List<ACDeal>>(request);

            // A null response becomes an empty list, so callers never receive null.
            if (deals != null)
                return deals.AsReadOnly();

            return new List<ACDeal>();



        }
    }
}
