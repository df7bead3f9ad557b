#pragma warning disable CS1591

namespace QuoteWerks {
    
    
    /// <summary>
    /// The QuoteWerks users.
    /// </summary>
    public interface _Users {
        
        string LoggedInUser { get; }
    }
}
