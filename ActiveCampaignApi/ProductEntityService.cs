/*
 * Pages through the products endpoint using only the inherited paging service.
 */
namespace ActiveCampaignApi {
    public class ProductEntityService<TProduct> :  PagingEntityService<TProduct> where TProduct: Product {
        public ProductEntityService(IActiveCampaignClient client) : base(client, "products") { }
    }
}
