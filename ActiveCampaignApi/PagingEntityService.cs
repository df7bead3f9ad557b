/*
 * Base class for services whose list endpoints return an array under a key named after the
 * resource, together with a "meta" object holding a total. Each list method builds a GET request
 * and funnels into GetAsync(request, ...), which adds limit, offset and sort, parses the body and
 * reports whether more items remain. GetAllAsync(request) repeats this in pages of 20 until none
 * remain. Subclasses set the resource through the constructor and may override the virtual
 * methods.
 */
using RestSharp;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ActiveCampaignApi
{
    /// <summary>
    /// Base abstract class for Services that respond with lists of entities
    /// </summary>
    /// <typeparam name="TEntity"></typeparam>
    public abstract class PagingEntityService<TEntity>
        : EntityServiceBase
        where TEntity : BaseEntity
    {
        /// <summary>
        /// _Resource is both the URL path and, through request.Resource, the JSON key of the item
        /// array.
        /// </summary>
        protected string _Resource;
        public PagingEntityService(IActiveCampaignClient client, string resource)
            : base(client)
        {
            _Resource = resource;
        }

        public virtual async Task<PaginatedResponse<TEntity>> GetAsync(
           int start = 0,
           int limit = 20,
           Sort sort = null)
        {
            var request = new RestRequest($"{_Resource}", Method.GET);

            return await GetAsync(request, start, limit, sort);
        }

        public virtual async Task<PaginatedResponse<TEntity>> GetAsync(
            IRestRequest request,
            int offset = 0,
            int limit = 20,
            Sort sort = null)
        {

            PaginatedResponse<TEntity> paginatedResponse = new PaginatedResponse<TEntity>();

            request.SetQueryParameter("limit", limit.ToString());
            request.SetQueryParameter("offset", offset.ToString());
            if (sort != null) {
                // A sort becomes orders[Field]=direction; with no sort, no order parameter is
                // sent.
                request.SetQueryParameter($"orders[{sort.Field}]", sort.sDirection);
            }

            var response = JObject.Parse(await _client.ExecuteRequestWithoutSerialize(request));
            // The array key is the request's Resource text, so a request on "notes" reads
            // response["notes"].
            var jsonField = request.Resource;

            paginatedResponse.Data = JsonConvert.DeserializeObject<List<TEntity>>(response[jsonField].ToString(), Converter.Settings);
            paginatedResponse.Meta = JsonConvert.DeserializeObject<MetaInfo>(response["meta"].ToString(), Converter.Settings);

            // With Total 45: offset 20 and limit 20 gives 45 > 40, so more items remain; offset 40
            // gives 45 > 60, so paging stops.
            paginatedResponse.MoreItemsInCollection = paginatedResponse.Meta.Total > (offset + limit);

            return paginatedResponse;
        }

        public virtual async Task<IReadOnlyList<TEntity>> FindAsync(
            SearchTerm searchTerm,
            int start = 0,
            int limit = 20,
            Sort sort = null)
        {
            var request = new RestRequest($"{_Resource}", Method.GET);
            // FindAsync, Search and AllForContact all fetch every page through GetAllAsync rather
            // than a single start/limit page.
            request.AddParameter(searchTerm.Field, searchTerm.Value);

            return await GetAllAsync(request, sort);
        }

        public virtual async Task<IReadOnlyList<TEntity>> Search(
            SearchTerm searchTerm,
            int start = 0,
            int limit = 20,
            Sort sort = null)
        {
            var request = new RestRequest($"{_Resource}", Method.GET);
            request.AddParameter("filters[search]", searchTerm.Value);
            request.AddParameter("filters[search_field]", searchTerm.Field);
            // Every search also sends filters[status]=0.
            request.AddParameter("filters[status]", 0);

            return await GetAllAsync(request, sort);

        }

        public virtual async Task<IReadOnlyList<TEntity>> AllForContact(
                     int ContactId,
                     int start = 0,
                     int limit = 20,
                     Sort sort = null)
        {

            var request = new RestRequest($"{_Resource}", Method.GET);
            request.AddParameter("contact", ContactId);

            return await GetAllAsync(request, sort);
        }

        public virtual async Task<PaginatedResponse<TEntity>> ListAinB(
            int Id, 
            int start = 0, 
            int limit = 20, 
            Sort sort = null)
        {


            var request = new RestRequest($"{_Resource}", Method.GET);
            // Id is a URL segment, so it only takes effect when _Resource contains an {Id}
            // placeholder.
            request.AddParameter("Id", Id.ToString(), ParameterType.UrlSegment);


            return await GetAsync(request, start, limit, sort);
        }

        public virtual async Task<IReadOnlyList<TEntity>> GetAllAsync(Sort sort = null)
        {
            var request = new RestRequest($"{_Resource}", Method.GET);
            return await GetAllAsync(request, sort);
        }

        public virtual async Task<IReadOnlyList<TEntity>> GetAllAsync(IRestRequest request, Sort sort = null)
        {
            List<TEntity> combinedList = new List<TEntity>();

            int currentOffset = 0;
            // The page size is fixed at 20. The do-while loop makes at least one request, so an
            // empty collection costs one call and returns an empty list.
            int limit = 20;

            PaginatedResponse<TEntity>  paginated;

            do
            {
                paginated = await GetAsync(request, currentOffset, limit, sort);
                combinedList.AddRange(paginated.Data);
                // Advancing the offset by limit matches the Total > offset + limit test in
                // GetAsync, so no page is skipped or fetched twice.
                currentOffset += limit;
            } while (paginated.MoreItemsInCollection);

            return combinedList;
        }
    }
}
