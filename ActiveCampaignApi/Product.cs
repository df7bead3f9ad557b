namespace ActiveCampaignApi
{
    /// <summary>
    /// A product. Only ProductEntityService names it; nothing reads its fields.
    /// </summary>
    public class Product : BaseEntity
    {
    }
}
