namespace ActiveCampaignApi
{
    /// <summary>
    /// Outcome of a request whose answer is not a list. Message holds the response body on
    /// success and the error text on failure.
    /// </summary>
    public class APIResult
    {
        public APIResult(bool success)
        {
            Success = success;
        }

        public APIResult(bool success, string message)
        {
            Success = success;
            Message = message;
        }

        public bool Success { get; set; }

        public string Message { get; set; }
    }
}
