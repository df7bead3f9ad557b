/*
 * Keeps the product's data-link mappings in a DataTable that has one row per mapping. The table is
 * loaded from a QuoteWerks system setting, or built with empty columns when that setting is empty.
 * Add and Delete only change rows in memory, and Save writes the whole table back as XML with its
 * schema.
 */
using System.Data;
using System.IO;
using SOLRINEX.VeldaTro.App_LocalResources;

namespace SOLRINEX.VeldaTro
{
    using CRMManager = SOLRINEX.CRMManager.CRMManager;

    /// <summary>
    /// The data-link mappings of the product, kept as the XML of MappingTable in the QuoteWerks
    /// system setting "DataLinkMappings". Add and Delete change the table; only Save stores it.
    /// </summary>
    public class DataLink
    {
        private QuoteWerks.Application _QWApp;
        private string _ProductName = LocalResources.txtAppName;
        private const string _SettingsName = "DataLinkMappings";

        public DataLink(QuoteWerks.Application QWApp, CRMManager crmManager)
        {
            _QWApp = QWApp;
            MappingTable = new DataTable("Mapping");
            string mappings = _QWApp.SystemSettingRead(_ProductName, _SettingsName);
            if (mappings != "")
            {
                // The stored XML carries its schema, so the columns come back with their types.
                MappingTable.ReadXml(new StringReader(mappings));
            }
            else
            {
                // These columns are built only when nothing is stored yet. Their names must match
                // the ones Add writes and the ones in the stored schema.
                MappingTable.Columns.Add("Id", typeof(int));
                MappingTable.Columns.Add("QuoteWerksField", typeof(string));
                MappingTable.Columns.Add("QuoteWerksLabel", typeof(string));
                MappingTable.Columns.Add("Action", typeof(string));
                MappingTable.Columns.Add("CRMEntity", typeof(string));
                MappingTable.Columns.Add("CRMFieldName", typeof(string));
                MappingTable.Columns.Add("CRMFieldType", typeof(string));
                MappingTable.Columns.Add("CRMWritable", typeof(bool));
                MappingTable.Columns.Add("DataType", typeof(string));
                MappingTable.Columns.Add("CRMKey", typeof(string));
            }
        }

        public DataTable MappingTable { get; }

        public void Add(Mapping mapping)
        {
            // DataType is stored as the name of its qwType member. CustomField and the value
            // members of the mapping are not kept in the table.
            DataRow row = MappingTable.NewRow();
            row["Id"] = mapping.Id;
            row["QuoteWerksField"] = mapping.QuoteWerksField;
            row["QuoteWerksLabel"] = mapping.QuoteWerksLabel;
            row["Action"] = mapping.Action;
            row["CRMEntity"] = mapping.CRMEntity;
            row["CRMFieldName"] = mapping.CRMFieldName;
            row["CRMFieldType"] = mapping.CRMFieldType;
            row["CRMWritable"] = mapping.CRMWritable;
            row["DataType"] = mapping.DataType.ToString();
            row["CRMKey"] = mapping.CRMKey;
            // Ids are not checked, so a repeated Id adds a second row, and Delete later removes
            // both.
            MappingTable.Rows.Add(row);
        }

        /// <summary>
        /// Removes every mapping with this Id.
        /// </summary>
        public void Delete(int Id)
        {
            // Select returns an array, so removing its rows inside the loop is allowed.
            foreach (DataRow row in MappingTable.Select("Id = " + Id))
            {
                MappingTable.Rows.Remove(row);
            }
        }

        public void Save()
        {
            StringWriter sw = new StringWriter();
            // WriteSchema keeps the column types in the XML, so the constructor's ReadXml restores
            // them.
            MappingTable.WriteXml(sw, XmlWriteMode.WriteSchema);
            _QWApp.SystemSettingWrite(_ProductName, _SettingsName, sw.ToString());
        }
    }
}
