namespace ActiveCampaignApi
{
    /// <summary>
    /// Base abstract class for Services that support entities in ActiveCampaign
    /// </summary>
    public abstract class EntityServiceBase
    {
        /// <summary>
        /// Every service uses this client. The constructor stores it without a null check.
        /// </summary>
        protected readonly IActiveCampaignClient _client;
        public EntityServiceBase(IActiveCampaignClient client)
        {
            _client = client;
        }
    }
}
