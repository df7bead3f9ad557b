#pragma warning disable CS1591

namespace QuoteWerks {
    
    
    /// <summary>
    /// The QuoteWerks users: who is logged in, and whether a user has master rights.
    /// </summary>
    public interface _Users {
        
        string LoggedInUser { get; }
        
        bool UserHasMasterRights(string sUserName);
    }
}
