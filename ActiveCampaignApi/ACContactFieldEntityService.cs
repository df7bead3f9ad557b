using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ActiveCampaignApi
{
    /// <summary>
    /// ActiveCampaign does not allow implict deletion. For more info about these fields
    /// view their API Documentation. http://developers.activecampaign.com/reference#field-values
    /// </summary>
    /// 

    public class ACContactFieldEntityService<T> : PagingEntityService<T> where T: ACContactField
    {
        /// <summary>
        /// Paged access to contact custom field definitions, served at "fields".
        /// </summary>
        public ACContactFieldEntityService(IActiveCampaignClient client) : base(client,"fields") { }
    }

}
