/*
 * Binds the inherited paging operations to the "accountCustomFieldMeta" resource and adds nothing
 * else.
 */
namespace ActiveCampaignApi
{
    public class ACAccountFieldEntityService<T> : PagingEntityService<T>
    where T : ACAccountField
    { 
         public ACAccountFieldEntityService(IActiveCampaignClient client) :
                base(client, $"accountCustomFieldMeta")
            { }
         
    }
}
