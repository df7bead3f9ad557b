// Stand-in for QuoteWerks' ItemFunctions object: the line items of the one open document, kept in
// the data file as Document/Items/Item elements (row 1 is the first), with the functions the
// program calls.
using System;
using System.Xml;
using QuoteWerks;

namespace QuoteWerksStandIn
{
    public class ItemFunctions : QuoteWerks._ItemFunctions
    {
        public int LineItemCount
        {
            get { return DataFile.Read(root => DataFile.Element(root, "Document/Items", true).SelectNodes("Item").Count); }
        }

        /// <summary>
        /// 1 when line items were added or changed since the document was last saved, else 0.
        /// </summary>
        public int LineItemsChanged
        {
            get { return DataFile.Read(root => DataFile.Element(root, "Document", true).GetAttribute("ItemsChanged") == "1" ? 1 : 0); }
        }

        /// <summary>
        /// Adds the line at the end, or before row iInsertBeforeRow when bInsertFlag is set, with
        /// its extended amounts; returns its row.
        /// </summary>
        public int AddLineItemToDocument(double dQuantity, string sDescription, double dUnitCost, double dUnitPrice, double dUnitList, string sPriceModifier, string sManufacturer, string sManufacturerPartNumber, string sVendor, bool bTaxable, qwLineTypeConstants iItemType, qwLineAttributeConstants iItemAttributes, bool bInsertFlag, short iInsertBeforeRow)
        {
            return DataFile.Change(root =>
            {
                XmlElement items = DataFile.Element(root, "Document/Items", true);
                XmlElement item = root.OwnerDocument.CreateElement("Item");
                XmlNodeList rows = items.SelectNodes("Item");
                int count = rows.Count;
                bool insert = bInsertFlag && iInsertBeforeRow >= 1 && iInsertBeforeRow <= count;
                if (insert) items.InsertBefore(item, rows[iInsertBeforeRow - 1]); else items.AppendChild(item);

                string[] fields =
                {
                    "QtyBase", dQuantity.ToString(), "QtyTotal", dQuantity.ToString(), "Description", sDescription,
                    "UnitCost", dUnitCost.ToString(), "UnitPrice", dUnitPrice.ToString(), "UnitList", dUnitList.ToString(),
                    "ExtendedCost", (dQuantity * dUnitCost).ToString(), "ExtendedPrice", (dQuantity * dUnitPrice).ToString(), "ExtendedList", (dQuantity * dUnitList).ToString(),
                    "PriceModifier", sPriceModifier, "Manufacturer", sManufacturer, "ManufacturerPartNumber", sManufacturerPartNumber,
                    "Vendor", sVendor, "Taxable", bTaxable.ToString(), "LineType", ((int)iItemType).ToString(), "LineAttributes", ((int)iItemAttributes).ToString()
                };
                for (int i = 0; i < fields.Length; i += 2)
                {
                    DataFile.Entry(item, "Field", true, "Name", fields[i]).InnerText = fields[i + 1];
                }

                DataFile.Element(root, "Document", true).SetAttribute("ItemsChanged", "1");
                return insert ? iInsertBeforeRow : count + 1;
            });
        }

        /// <summary>
        /// "" for a field the line does not hold.
        /// </summary>
        public string LineItemGetValue(short iRow, string sFieldName)
        {
            return DataFile.Read(root =>
            {
                XmlElement field = DataFile.Entry(Row(root, iRow), "Field", false, "Name", sFieldName);
                return field == null ? "" : field.InnerText;
            });
        }

        public void LineItemSetValue(short iRow, string sFieldName, string sValue)
        {
            DataFile.Change(root =>
            {
                DataFile.Entry(Row(root, iRow), "Field", true, "Name", sFieldName).InnerText = sValue ?? "";
                DataFile.Element(root, "Document", true).SetAttribute("ItemsChanged", "1");
                return 0;
            });
        }

        private static XmlElement Row(XmlElement root, short iRow)
        {
            XmlNodeList rows = DataFile.Element(root, "Document/Items", true).SelectNodes("Item");
            if (iRow < 1 || iRow > rows.Count) throw new ArgumentOutOfRangeException("iRow", "The document has no line item " + iRow + ".");
            return (XmlElement)rows[iRow - 1];
        }
    }
}
