using RestSharp;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ActiveCampaignApi
{
    /// <summary>
    /// Base abstract class for Services that work on entities that do not need paging
    /// </summary>
    /// <typeparam name="TEntity"></typeparam>
    public abstract class EntityService<TEntity>
        : EntityServiceBase
        where TEntity : BaseEntity
    {
        protected string Resource;
        protected EntityService(IActiveCampaignClient client, string resource)
            : base(client)
        {
            Resource = resource;
        }

        /// <summary>
        /// There is no paging: one request, with no offset or limit added.
        /// </summary>
        public async Task<IReadOnlyList<TEntity>> GetAllAsync()
        {
            var request = new RestRequest($"{Resource}", Method.GET);

            return await GetAllAsync(request);
        }

        protected async Task<IReadOnlyList<TEntity>> GetAllAsync(IRestRequest request)
        {
          // The result is whatever list the client deserializes from the whole response.
          return await _client.ExecuteRequestAsync<List<TEntity>>(request);
        }

    }
}
