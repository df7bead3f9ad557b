/*
 * Declares the line-item operations on the active QuoteWerks document: counting rows, reporting
 * changes, adding an item, and reading or writing one field of a row by its name.
 */
#pragma warning disable CS1591

namespace QuoteWerks {
    
    
    /// <summary>
    /// Functions on the line items of the active document. Values cross as text.
    /// </summary>
    public interface _ItemFunctions {
        
        int LineItemCount { get; }
        
        int LineItemsChanged { get; }
        
        int AddLineItemToDocument(double dQuantity, string sDescription, double dUnitCost, double dUnitPrice, double dUnitList, string sPriceModifier, string sManufacturer, string sManufacturerPartNumber, string sVendor, bool bTaxable, qwLineTypeConstants iItemType, qwLineAttributeConstants iItemAttributes, bool bInsertFlag, short iInsertBeforeRow);
        
        /// <summary>
        /// A cell is picked by a short row index and a field name; LineItemSetValue writes to the
        /// same pair.
        /// </summary>
        string LineItemGetValue(short iRow, string sFieldName);
        
        void LineItemSetValue(short iRow, string sFieldName, string sValue);
    }
}
