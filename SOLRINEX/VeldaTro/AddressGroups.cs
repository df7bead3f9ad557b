/*
 * Keeps the product's address groups in a DataTable that has one row per group. The table is
 * loaded from a QuoteWerks system setting, or built with empty columns when that setting is empty.
 * Add, Edit and Delete only change rows in memory, and Save writes the table back as XML with its
 * schema. Fill turns a group's twelve address fields into two columns each.
 */
using System.Data;
using System.IO;
using SOLRINEX.VeldaTro.App_LocalResources;

namespace SOLRINEX.VeldaTro
{
    using CRMManager = SOLRINEX.CRMManager.CRMManager;

    /// <summary>
    /// The address groups of the product, kept as the XML of AddressGroupTable in the QuoteWerks
    /// system setting "AddressGroups". Each address part has a FieldName and a FieldKey column,
    /// e.g. CityFieldName and CityFieldKey. Add, Edit and Delete change the table; only Save
    /// stores it.
    /// </summary>
    public class AddressGroups
    {
        private QuoteWerks.Application _QWApp;
        private string _ProductName = LocalResources.txtAppName;
        private const string _SettingsName = "AddressGroups";
        /// <summary>
        /// These are the twelve address parts, in the order Fill reads a group's fields. Each part
        /// gives a FieldName and a FieldKey column, so a new table has 3 + 24 = 27 columns.
        /// </summary>
        private static readonly string[] _Parts = { "Address1", "Address2", "Address3", "City", "State", "PostalCode", "Country", "Phone", "PhoneExt", "Mobile", "Fax", "FaxExt" };

        public AddressGroups(QuoteWerks.Application QWApp, CRMManager crmManager)
        {
            _QWApp = QWApp;
            AddressGroupTable = new DataTable("AddressGroup");
            string groups = _QWApp.SystemSettingRead(_ProductName, _SettingsName);
            // An empty setting means nothing has been saved yet, so the columns are built here.
            // Otherwise the schema that Save wrote brings them back.
            if (groups != "")
            {
                AddressGroupTable.ReadXml(new StringReader(groups));
            }
            else
            {
                AddressGroupTable.Columns.Add("Id", typeof(int));
                AddressGroupTable.Columns.Add("AddressGroupName", typeof(string));
                AddressGroupTable.Columns.Add("Entity", typeof(string));
                foreach (string part in _Parts)
                {
                    AddressGroupTable.Columns.Add(part + "FieldName", typeof(string));
                    AddressGroupTable.Columns.Add(part + "FieldKey", typeof(string));
                }
            }
        }

        public DataTable AddressGroupTable { get; }

        /// <summary>
        /// Adds a row without checking the Id, so a repeated Id gives two rows, and Edit and Delete
        /// then match both.
        /// </summary>
        public void Add(AddressGroup addressGroup)
        {
            DataRow row = AddressGroupTable.NewRow();
            AddressGroupTable.Rows.Add(Fill(row, addressGroup));
        }

        /// <summary>
        /// Replaces the stored values of the group with the same Id.
        /// </summary>
        public void Edit(AddressGroup addressGroup)
        {
            // With no matching row nothing changes; with several matches, each row is overwritten.
            foreach (DataRow row in AddressGroupTable.Select("Id = " + addressGroup.Id))
            {
                Fill(row, addressGroup);
            }
        }

        public void Delete(int Id)
        {
            // Rows are removed while looping over the array that Select returned, not the Rows
            // collection itself, so the loop is not disturbed.
            foreach (DataRow row in AddressGroupTable.Select("Id = " + Id))
            {
                AddressGroupTable.Rows.Remove(row);
            }
        }

        public void Save()
        {
            StringWriter sw = new StringWriter();
            AddressGroupTable.WriteXml(sw, XmlWriteMode.WriteSchema);
            _QWApp.SystemSettingWrite(_ProductName, _SettingsName, sw.ToString());
        }

        private DataRow Fill(DataRow row, AddressGroup addressGroup)
        {
            row["Id"] = addressGroup.Id;
            row["AddressGroupName"] = addressGroup.AddressGroupName;
            row["Entity"] = addressGroup.Entity;
            // This order must match _Parts. For example, index 3 is City, written to CityFieldName
            // and CityFieldKey. Every part must be set, because its Name and Key are read.
            AddressField[] fields = { addressGroup.Address1, addressGroup.Address2, addressGroup.Address3, addressGroup.City, addressGroup.State, addressGroup.PostalCode, addressGroup.Country, addressGroup.Phone, addressGroup.PhoneExt, addressGroup.Mobile, addressGroup.Fax, addressGroup.FaxExt };
            for (int i = 0; i < _Parts.Length; i++)
            {
                row[_Parts[i] + "FieldName"] = fields[i].Name;
                row[_Parts[i] + "FieldKey"] = fields[i].Key;
            }
            return row;
        }
    }
}
