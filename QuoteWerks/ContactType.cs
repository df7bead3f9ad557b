#pragma warning disable CS1591

namespace QuoteWerks {
    
    
    /// <summary>
    /// The contact sections of a document header.
    /// </summary>
    public enum ContactType {
        
        cntSoldTo,
        
        cntShipTo,
        
        cntBillTo,
    }
}
