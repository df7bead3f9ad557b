/*
 * Gives callers a small front over the host application's item functions, to read the document's
 * line item count and change flag and to add a line item; each property and the add method goes
 * through the application object passed to the constructor, and nothing is cached.
 */
using QuoteWerks;
using System;

namespace SelleTo
{
    public class DocumentItems
    {
        private Application _QWApp;
        public DocumentItems(Application QWApp)
        {
            _QWApp = QWApp;
        }
        public int LineItemCount { get { return _QWApp.ItemFunctions.LineItemCount; } }
        /// <summary>
        /// The flag counts as true only when it equals exactly 1, so 0, -1 or any other value reads
        /// as false.
        /// </summary>
        public bool LineItemsChanged { get { return _QWApp.ItemFunctions.LineItemsChanged == 1; } }

        public int AddLineItemToDocument(double Quantity,
        String Description,
        double UnitCost,
        double UnitPrice,
        double UnitList,
        String PriceModifier,
        String Manufacturer,
        String ManufacturerPartNumber,
        String Vendor,
        Boolean Taxable,
        qwLineTypeConstants ItemType,
        qwLineAttributeConstants ItemAttributes,
        Boolean InsertFlag,
        Int16 InsertBeforeRow)
        {
            // Passes every argument through unchanged and in the same order, and returns the
            // application's result as it is.
            return _QWApp.ItemFunctions.AddLineItemToDocument(Quantity, Description, UnitCost, UnitPrice, UnitList, PriceModifier, Manufacturer, ManufacturerPartNumber, Vendor, Taxable, ItemType, ItemAttributes, InsertFlag, InsertBeforeRow);
        }
    }
}
