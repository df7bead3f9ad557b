namespace ActiveCampaignApi
{
    /// <summary>
    /// A field name and the value to look for.
    /// </summary>
    public class SearchTerm
    {
        public string Field { get; set; }

        public string Value { get; set; }
    }
}
