/*
 * Lists deal custom field definitions through the paging service at dealCustomFieldMeta.
 */
namespace ActiveCampaignApi {
    public class ACDealFieldEntityService<T> :PagingEntityService<T> where T: ACDealField {
        public ACDealFieldEntityService(IActiveCampaignClient client) : base(client, "dealCustomFieldMeta") {}
    }
}
