using System.Collections.Generic;

namespace ActiveCampaignApi
{
    /// <summary>
    /// One page of a list, with the paging metadata and whether more pages follow.
    /// </summary>
    public class PaginatedResponse<T>
    {
        public List<T> Data { get; set; }

        public MetaInfo Meta { get; set; }

        public bool MoreItemsInCollection { get; set; }
    }
}
