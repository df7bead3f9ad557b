namespace ActiveCampaignApi
{
    /// <summary>
    /// Base class of every ActiveCampaign entity the services work on.
    /// </summary>
    public abstract class BaseEntity
    {
    }
}
