namespace ActiveCampaignApi
{
    /// <summary>
    /// Sent as orders[Field]=sDirection.
    /// </summary>
    public class Sort
    {
        public string Field { get; set; }

        // "ASC" or "DESC"
        public string sDirection { get; set; }
    }
}
