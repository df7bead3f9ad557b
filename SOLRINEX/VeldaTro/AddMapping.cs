/*
 * Lets the user build one Mapping that links a QuoteWerks document field to a CRM field for a
 * chosen action. Load selects the placeholder action and creates an empty Mapping. Shown builds a
 * fixed table of QuoteWerks fields, then awaits the CRM manager's field list under the shared
 * cancellation token and fills a second table from it. Each combo is bound to a filtered copy of
 * its master table: the action decides which QuoteWerks rows are offered, and the chosen
 * QuoteWerks field's data type (plus CRM writability for SaveDocument) decides which CRM rows are
 * offered. Add copies the selected rows into the Mapping, sets MappingAdded and closes, while Add,
 * Cancel and a load failure all cancel and dispose the token source and clear the manager's token
 * before closing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SOLRINEX.VeldaTro.App_LocalResources;

namespace SOLRINEX.VeldaTro
{
    using CRMManager = SOLRINEX.CRMManager.CRMManager;
    /// <summary>
    /// Controls unlock in stages: picking an action enables the QuoteWerks combo, picking a
    /// QuoteWerks field enables the CRM combo, and Add is enabled only when both combos hold a
    /// value.
    /// </summary>
    public class AddMapping : Form
    {
        /// <summary>
        /// Supplies the CRM field list, the per-type filter texts used in FilterCRMFields, the CRM
        /// name shown in the label and the token reset done on every close path.
        /// </summary>
        private CRMManager _CRMManager;
        private QuoteWerks.Application _QWApp;
        /// <summary>
        /// Raw result of GetFields; each item is copied into _CRMFieldsTable, which is what the
        /// combos actually read.
        /// </summary>
        private IEnumerable<Field> _CRMFields;
        /// <summary>
        /// Master list of every QuoteWerks field. The combo is bound to filtered copies, and
        /// lookups by field name in FilterCRMFields and btnAdd_Click go back to this table.
        /// </summary>
        private DataTable _QuoteWerksFields;
        /// <summary>
        /// Master list of CRM fields, created in Shown and still empty while GetFields is pending,
        /// so a QuoteWerks field picked during loading finds no CRM rows.
        /// </summary>
        private DataTable _CRMFieldsTable;
        /// <summary>
        /// Highest mapping Id known to the code that opened the dialog; the new mapping's Id is
        /// derived from it.
        /// </summary>
        private int _HighestMappingId;
        //CancellationTokenSource for task cancellation
        private static CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// Created empty in Load and filled only by a successful Add; before that it holds no field
        /// data.
        /// </summary>
        public Mapping mapping;
        /// <summary>
        /// Set to true only after Add has filled mapping; Cancel, a load failure or closing the
        /// window leave it false.
        /// </summary>
        public bool MappingAdded;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox cmbQuoteWerksFields;
        private System.Windows.Forms.Label lblQuoteWerksField;
        private System.Windows.Forms.Label lblCRMField;
        private System.Windows.Forms.ComboBox cmbCRMFields;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Label lblLoading;
        private System.Windows.Forms.ComboBox cmbAction;
        private System.Windows.Forms.Label lblAction;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Same text as the first Action item and the first QuoteWerks row, so comparing a combo's
        /// text with it detects that nothing has been chosen yet.
        /// </summary>
        private string SelectText = "****Select****";

        /// <summary>
        /// Supplies the window title and the help shown by the title-bar help button.
        /// </summary>
        UIManager uIManager = new UIManager("AddMapping");
       
        /// <summary>
        /// The token source is created here, before Shown starts loading, because Shown passes its
        /// token to GetFields and every close path cancels it.
        /// </summary>
        public AddMapping(QuoteWerks.Application QWApp, CRMManager cRMManager, int HighestMappingId)
        {
            InitializeComponent();
            cancellationTokenSource = new CancellationTokenSource();
            this.Icon = (System.Drawing.Icon)LocalResources.ResourceManager.GetObject("MelroRio");
            this.Text = uIManager.WindowTitle;
            uIManager.EventSourceOK = false;
            _QWApp = QWApp;
            _CRMManager = cRMManager;
            // The label names the connected CRM, e.g. a CRMName of "Sales" gives "Sales Field".
            lblCRMField.Text = cRMManager.CRMName + " Field";
            _HighestMappingId = HighestMappingId;
        }


        /// <summary>
        /// Builds the QuoteWerks field table in display order and binds the filtered copy. The
        /// placeholder row comes first and is writable and not an address row, so it survives both
        /// filters and stays at index 0, which the handlers treat as "nothing chosen".
        /// </summary>
        public void InitialiseQuoteWerksFields()
        {
            _QuoteWerksFields = new DataTable();
            InitialiseQuoteWerksFieldTable(_QuoteWerksFields);
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, SelectText, qwType.qwText, true));
            // The customer-facing URL row is added only when GetMacro returns something other than
            // the macro text itself. Because it is read-only, it is offered only for SaveDocument.
            if (_QWApp.GetMacro("&DH_&QuoteValetCustomerFacingURL") != "&DH_&QuoteValetCustomerFacingURL")
            {
                _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "&DH_&QuoteValetCustomerFacingURL", qwType.qwText, false));
            }
            // Rows starting with "***" are writable address rows. GetQWLabel skips the label
            // lookup for them, and FilterQuoteWerksFields hides them (along with the three Mobile
            // rows flagged the same way) when the action is SaveDocument.
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "***Address1", qwType.qwText, true, true));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "***Address2", qwType.qwText, true, true));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "***Address3", qwType.qwText, true, true));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "***City", qwType.qwText, true, true));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "***Company", qwType.qwText, true, true));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "***Contact", qwType.qwText, true, true));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "***Country", qwType.qwText, true, true));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "***Email", qwType.qwText, true, true));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "***Fax", qwType.qwText, true, true));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "***FaxExt", qwType.qwText, true, true));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "***Mobile", qwType.qwText, true, true));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "***Phone", qwType.qwText, true, true));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "***PhoneExt", qwType.qwText, true, true));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "***PostalCode", qwType.qwText, true, true));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "***State", qwType.qwText, true, true));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "***Title", qwType.qwText, true, true));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "AlternateCurrencyIdentifier", qwType.qwText));
            // Rows passed Writable false, such as BaseCurrency, DocNo or GrandTotal, are listed
            // only for SaveDocument.
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "BaseCurrency", qwType.qwText, false));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "BillToAddress1", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "BillToAddress2", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "BillToAddress3", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "BillToCity", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "BillToCompany", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "BillToContact", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "BillToCountry", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "BillToEmail", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "BillToFax", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "BillToFaxExt", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "BillToMobile", qwType.qwText, true, true));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "BillToPhone", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "BillToPhoneExt", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "BillToPostalCode", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "BillToState", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "BillToTitle", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "ClosingNotes", qwType.qwText));
            // The data type stored on each row later picks the CRM filter: qwDate rows are matched
            // against the manager's DateFilterText, qwNumber rows against NumberFilterText and
            // qwText rows against StringFilterText.
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomDate01", qwType.qwDate));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomDate02", qwType.qwDate));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomDate03", qwType.qwDate));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomDate04", qwType.qwDate));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomDate05", qwType.qwDate));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomMemo01", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomMemo02", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomMemo03", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomMemo04", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomMemo05", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomNumber01", qwType.qwNumber));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomNumber02", qwType.qwNumber));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomNumber03", qwType.qwNumber));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomNumber04", qwType.qwNumber));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomNumber05", qwType.qwNumber));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText01", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText02", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText03", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText04", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText05", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText06", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText07", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText08", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText09", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText10", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText11", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText12", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText13", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText14", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText15", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText16", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText17", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText18", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText19", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText20", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText21", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText22", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText23", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText24", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText25", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText26", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText27", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "CustomText28", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "DocNo", qwType.qwText, false));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "DocDate", qwType.qwDate, false));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "DocDueDate", qwType.qwDate, false));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "DocName", qwType.qwText, false));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "DocType", qwType.qwText, false));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "ExpirationDate", qwType.qwDate, false));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "FOB", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "GrandTotal", qwType.qwNumber, false));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "LocalTaxRate", qwType.qwNumber, true));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "ProfitAmount", qwType.qwNumber, false));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "ProfitMargin", qwType.qwText, false));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "ProjectNo", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "SalesRep", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "ShipToAddress1", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "ShipToAddress2", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "ShipToAddress3", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "ShipToCity", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "ShipToCompany", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "ShipToContact", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "ShipToCountry", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "ShipToEmail", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "ShipToFax", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "ShipToFaxExt", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "ShipToMobile", qwType.qwText, true, true));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "ShipToPhone", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "ShipToPhoneExt", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "ShipToPostalCode", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "ShipToState", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "ShipToTitle", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "ShipVia", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "SoldToAccountNumber", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "SoldToAddress1", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "SoldToAddress2", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "SoldToAddress3", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "SoldToCity", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "SoldToCompany", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "SoldToContact", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "SoldToCountry", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "SoldToEmail", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "SoldToFax", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "SoldToFaxExt", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "SoldToMobile", qwType.qwText, true, true));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "SoldToPhone", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "SoldToPhoneExt", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "SoldToPONumber", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "SoldToPostalCode", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "SoldToPriceProfile", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "SoldToState", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "SoldToTitle", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "SubTotal", qwType.qwNumber, false));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "Terms", qwType.qwText));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "TotalCost", qwType.qwNumber, false));
            _QuoteWerksFields.Rows.Add(AddNewQWRow(_QuoteWerksFields, "TotalTax", qwType.qwNumber, false));

            // At this point the action is usually still the placeholder, so the Writable filter
            // applies until the action handler rebinds the list.
            cmbQuoteWerksFields.DataSource = FilterQuoteWerksFields();
            cmbQuoteWerksFields.DisplayMember = "QuoteWerksName";
            cmbQuoteWerksFields.ValueMember = "QuoteWerksField";
        }

        /// <summary>
        /// Defines the schema shared by the master table and every filtered copy; ToDataTable
        /// relies on the columns matching so that ImportRow carries every value across.
        /// </summary>
        private void InitialiseQuoteWerksFieldTable(DataTable dataTable)
        {
            dataTable.Columns.Add(new DataColumn("QuoteWerksField"));
            dataTable.Columns.Add(new DataColumn("QuoteWerksLabel"));
            dataTable.Columns.Add(new DataColumn("DataType", typeof(qwType)));
            dataTable.Columns.Add(new DataColumn("QuoteWerksName"));
            dataTable.Columns.Add(new DataColumn("Writable", typeof(bool)));
            dataTable.Columns.Add(new DataColumn("AddressField", typeof(bool)));
        }

        /// <summary>
        /// Builds a row without adding it, so the caller adds it. Writable defaults to true and
        /// AddressField to false, so a bare call such as "CustomText01" gives a writable,
        /// non-address row.
        /// </summary>
        private DataRow AddNewQWRow(DataTable t, String Field, qwType type, bool Writable = true, bool AddressField = false)
        {
            var dr = t.NewRow();
            dr["QuoteWerksField"] = Field;
            dr["QuoteWerksLabel"] = GetQWLabel(Field);
            dr["DataType"] = type;
            // When no customised label was found, GetQWLabel returns the field string itself and
            // the display name is just the field. Otherwise the name reads like
            // "Region(CustomText01)" for a CustomText01 labelled "Region".
            if (dr["QuoteWerksField"] == dr["QuoteWerksLabel"])
            {
                dr["QuoteWerksName"] = dr["QuoteWerksField"];
            } else
            {
                dr["QuoteWerksName"] = dr["QuoteWerksLabel"]?.ToString() + "(" + dr["QuoteWerksField"]?.ToString() + ")";
            }
            dr["Writable"] = Writable;
            dr["AddressField"] = AddressField;
            return dr;
        }

        /// <summary>
        /// Reads the user's label customisation for the field and returns the field name when none
        /// is set. Field needs at least three characters for Substring(0,3); FOB is the shortest
        /// one listed.
        /// </summary>
        private String GetQWLabel(String Field)
        {
            string Label = "";
            if(Field.Substring(0,3) != "***")
            {
                Label = _QWApp.SystemSettingRead("DocumentHeaders Label Customizations", Field);
            }
           
            if (Label == "")
            {
                return Field;
            }
            return Label;
        }

        /// <summary>
        /// The CRM columns are created without a type, so they hold text; btnAdd_Click parses
        /// CRMWritable and CustomField back with bool.Parse.
        /// </summary>
        private void InitialiseCRMFields(DataTable dt)
        {
            dt.Columns.Add(new DataColumn("CRMEntity"));//1
            dt.Columns.Add(new DataColumn("CRMKey"));//2
            dt.Columns.Add(new DataColumn("CRMName"));//3
            dt.Columns.Add(new DataColumn("CRMDisplay"));//4
            dt.Columns.Add(new DataColumn("CRMFieldType"));//5
            dt.Columns.Add(new DataColumn("CRMWritable"));//6
            dt.Columns.Add(new DataColumn("CustomField"));//7

        }

        /// <summary>
        /// Fields are loaded after the form is visible, so the user sees the Loading label while
        /// GetFields runs. A load cancelled by Cancel or Add ends quietly, as those have already
        /// released the token source and closed the dialog. Any other failure shows error 4001,
        /// cancels and disposes the token source, clears the manager's token and closes the
        /// dialog. Because this is async void, nothing propagates to the caller.
        /// </summary>
        private async void AddMapping_Shown(object sender, EventArgs e)
        {
            try{
            // The QuoteWerks list is built and bound before the CRM table exists, and the CRM
            // combo is hidden behind the Loading label until the await completes.
            InitialiseQuoteWerksFields();
            _CRMFieldsTable = new DataTable();
            this.InitialiseCRMFields(_CRMFieldsTable);
            cmbCRMFields.Visible = false;
            lblLoading.Visible = true;
            // While this awaits, the message loop keeps running, so the user can change the action
            // or QuoteWerks field; those handlers then filter the still-empty CRM table.
            _CRMFields = await _CRMManager.GetFields(cancellationTokenSource.Token);
                foreach (Field item in _CRMFields)
                {
                    DataRow newRow = _CRMFieldsTable.NewRow();
                    newRow["CRMEntity"] = item.Entity;
                    newRow["CRMKey"] = item.Key;
                    newRow["CRMName"] = item.Name;
                    // Display text has the form "Entity - Name", e.g. "Contact - Email";
                    // btnAdd_Click splits it at the hyphen to recover the entity.
                    newRow["CRMDisplay"] = item.Entity + " - " + item.Name;
                    newRow["CRMFieldType"] = item.FieldType;
                    newRow["CRMWritable"] = item.Writable;
                    newRow["CustomField"] = item.CustomField;
                    _CRMFieldsTable.Rows.Add(newRow);
                }
            // The first CRM list reflects whatever QuoteWerks field is selected when loading
            // finishes, not only the one that was selected when loading began.
            cmbCRMFields.DataSource = FilterCRMFields();
            cmbCRMFields.DisplayMember = "CRMDisplay";
            cmbCRMFields.ValueMember = "CRMKey";
            cmbCRMFields.BindingContext = this.BindingContext;
            // A QuoteWerks field picked while loading can be added once its CRM fields are listed.
            btnAdd.Enabled = cmbCRMFields.Enabled && BothFieldsSelected();
            lblLoading.Visible = false;
            cmbCRMFields.Visible = true;
            }catch(OperationCanceledException) when (cancellationTokenSource.IsCancellationRequested)
            {
                // Cancel or Add has already disposed the token source and closed the dialog.
            }catch(Exception ex)
            {
                // handle any errors.
                SelleTo.MessageController.ShowMessage(this, "Unexpected Error (4001): " + ex.Message, "");
                // Same teardown as Cancel and Add, so the manager is not left holding a token from
                // a closed dialog.
                cancellationTokenSource.Cancel();
                cancellationTokenSource.Dispose();
                _CRMManager.ClearCancellationToken();
                this.Close();
            }
        }

        /// <summary>
        /// For SaveDocument every non-address row is offered, read-only ones included. Any other
        /// action, including the placeholder, offers only rows flagged writable, address rows among
        /// them.
        /// </summary>
        private DataTable FilterQuoteWerksFields()
        {
            if (cmbAction.Text == "SaveDocument")
            {
                return ToDataTable(_QuoteWerksFields.Select("AddressField = false"));
                
            }
            return ToDataTable(_QuoteWerksFields.Select("Writable = true"));
            
        }

        /// <summary>
        /// Copies the selected rows, in their existing order, into a fresh table with the
        /// QuoteWerks schema, so the combo is bound to a copy and never to the master table.
        /// </summary>
        private DataTable ToDataTable(DataRow[] dataRows)
        {
            DataTable t = new DataTable();
            InitialiseQuoteWerksFieldTable(t);
            foreach (DataRow dr in dataRows)
            {
                t.ImportRow(dr);
             }
            return t;
            
        }

        /// <summary>
        /// Returns a new table for the CRM combo. When no QuoteWerks field is chosen, it holds a
        /// single placeholder row whose key is "none". Otherwise it holds the CRM rows that pass
        /// the type filter.
        /// </summary>
        private DataTable FilterCRMFields()
        {

            DataTable t = new DataTable();
            InitialiseCRMFields(t);

            if (cmbQuoteWerksFields.SelectedIndex == 0 || cmbQuoteWerksFields.Text == SelectText || cmbQuoteWerksFields.Text == "")
            {
                var r = t.NewRow();
                r["CRMName"] = SelectText;
                r["CRMKey"] = "none";
                t.Rows.Add(r);
                return t;
            }
            else
            {
                // Looks up the chosen field's master row by its value to read its data type.
                DataRow QuoteWerksSelected = _QuoteWerksFields.Select("QuoteWerksField ='" + cmbQuoteWerksFields.SelectedValue?.ToString() + "'").FirstOrDefault();
                String selectFilter = "";
                // For SaveDocument only writable CRM fields are kept. For example, a
                // CustomNumber01 field gives "CRMWritable = true AND " followed by the manager's
                // NumberFilterText.
                if (cmbAction.Text == "SaveDocument")
                {
                    selectFilter = "CRMWritable = true AND ";
                }
                qwType dataType = (qwType)QuoteWerksSelected["DataType"];
                switch (dataType)
                {
                    case qwType.qwText:
                        selectFilter = selectFilter + _CRMManager.StringFilterText;
                        foreach (DataRow dr in _CRMFieldsTable.Select(selectFilter).OrderBy(e => e["CRMName"]).ToArray())
                        {
                            t.ImportRow(dr);
                        }
                        break;
                    case qwType.qwNumber:
                        selectFilter = selectFilter + _CRMManager.NumberFilterText;
                        foreach (DataRow dr in _CRMFieldsTable.Select(selectFilter).OrderBy(e => e["CRMName"]).ToArray())
                        {
                            t.ImportRow(dr);
                        }
                        break;
                    case qwType.qwDate:
                        selectFilter = selectFilter  + _CRMManager.DateFilterText;
                        foreach (DataRow dr in _CRMFieldsTable.Select(selectFilter).OrderBy(e => e["CRMName"]).ToArray())
                        {
                            t.ImportRow(dr);
                        }
                        break;
                    // Any other data type lists the whole CRM table with no filter applied.
                    default:
                        t = _CRMFieldsTable;
                        break;
                }
            }
            // The final list is ordered by entity and then by name, so all rows of one entity sit
            // together, alphabetised by name, whatever order the filter produced.
            DataView dataView = t.DefaultView;
            dataView.Sort = "CRMEntity, CRMName";
            return dataView.ToTable();
        }

        /// <summary>
        /// Runs before Shown. Setting the action index fires the action handler while
        /// _QuoteWerksFields is still null, so nothing is bound yet. The empty mapping is created
        /// here, and btnAdd_Click relies on it.
        /// </summary>
        private void AddMapping_Load(object sender, EventArgs e)
        {
            btnAdd.Enabled = false;
            cmbAction.SelectedIndex = 0;
            mapping = new Mapping();
        }

        private void cmbQuoteWerksFields_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Assumes a QuoteWerks value is selected; that read happens before the try, so a failure
        /// there is not reported by the message below.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            mapping.QuoteWerksField = cmbQuoteWerksFields.SelectedValue.ToString();
            
            try
            {
                DataRow QuoteWerksSelected = _QuoteWerksFields.Select("QuoteWerksField ='" + mapping.QuoteWerksField + "'").FirstOrDefault();
                // The new Id is one more than the highest Id passed to the constructor.
                mapping.Id = _HighestMappingId + 1;
                mapping.QuoteWerksLabel = QuoteWerksSelected.Field<String>("QuotewerksLabel");
                mapping.DataType = QuoteWerksSelected.Field<qwType>("DataType");
                mapping.Action = cmbAction.Text;
                // The entity is the display text up to the first hyphen; "Contact - Email" gives
                // "Contact " and, together with the selected key, picks the CRM row.
                string Entity = cmbCRMFields.Text.Substring(0, cmbCRMFields.Text.IndexOf("-"));
                DataRow CRMFieldSelected = _CRMFieldsTable.Select("CRMEntity = '" + Entity + "' and CRMKey ='" + cmbCRMFields.SelectedValue.ToString() + "'").FirstOrDefault();
                mapping.CRMKey = cmbCRMFields.SelectedValue.ToString();
                mapping.CRMFieldName = CRMFieldSelected.Field<String>("CRMName");
                mapping.CRMEntity = CRMFieldSelected.Field<String>("CRMEntity");
                mapping.CRMFieldType = CRMFieldSelected.Field<String>("CRMFieldType");
                // The CRM columns hold text such as "True", so the flags are parsed back, and any
                // other text throws into the catch below.
                mapping.CRMWritable = bool.Parse(CRMFieldSelected["CRMWritable"].ToString());
                mapping.CustomField = bool.Parse(CRMFieldSelected["CustomField"].ToString());
                MappingAdded = true;
                // The token is cancelled before closing, so a load still in progress ends through
                // Shown's cancellation filter.
                cancellationTokenSource.Cancel();
                cancellationTokenSource.Dispose();
                _CRMManager.ClearCancellationToken();
                this.Close();
            }
            catch (Exception ex)
            {
                // The failure is shown, and the dialog stays open.
                SelleTo.MessageController.ShowMessage(this, "Error creating mapping - " + ex.Message, "");
            }
        }

        /// <summary>
        /// The placeholder CRM row has the value "none", so it counts as selected; an empty
        /// filtered list has no selected value and returns false. Both operands are evaluated
        /// because &amp; does not short-circuit.
        /// </summary>
        private bool BothFieldsSelected()
        {
            if (cmbQuoteWerksFields.SelectedValue != null & cmbCRMFields.SelectedValue != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Cancels any pending GetFields call, releases the token source and clears the manager's
        /// token before closing. MappingAdded stays false.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            cancellationTokenSource.Cancel();
            cancellationTokenSource.Dispose();
            _CRMManager.ClearCancellationToken();
            this.Close();
        }

        /// <summary>
        /// Choosing the placeholder action locks both field combos and Add. Any other action
        /// unlocks only the QuoteWerks combo; the CRM combo is unlocked when a QuoteWerks field is
        /// picked. Once the table exists, the QuoteWerks list is rebound so it matches the new
        /// action's filter.
        /// </summary>
        private void cmbAction_SelectedValueChanged(object sender, EventArgs e)
        {
            if (cmbAction.Text != SelectText)
            {
                cmbQuoteWerksFields.Enabled = true;
            }
            else
            {
                cmbQuoteWerksFields.Enabled = false;
                cmbCRMFields.Enabled = false;
                btnAdd.Enabled = false;
            }
            if (_QuoteWerksFields != null) {
                cmbQuoteWerksFields.DataSource = FilterQuoteWerksFields();
            }
        }

        private void cmbQuoteWerksFields_SelectedValueChanged(object sender, EventArgs e)
        {
            // The first row, a blank text or the placeholder text all count as "nothing chosen".
            // In that case the CRM combo and Add button are disabled and the CRM list is reset to
            // the placeholder row. The CRM list is rebound first, so Add is enabled only when the
            // new list (empty while the fields load, or when none has the field's type) has a row.
            cmbCRMFields.DataSource = FilterCRMFields();
            if (cmbQuoteWerksFields.SelectedIndex != 0 && cmbQuoteWerksFields.Text != SelectText && cmbQuoteWerksFields.Text != "")
            {
                cmbCRMFields.Enabled = true;
                btnAdd.Enabled = BothFieldsSelected();
            }
            else
            {
                cmbCRMFields.Enabled = false;
                btnAdd.Enabled = false;
            }
        }

        /// <summary>
        /// Help is shown for the current CRM manager.
        /// </summary>
        private void AddMapping_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            uIManager.DisplayHelp(_CRMManager);
        }

        /// <summary>
        /// Releases the designer components. The token source is released by the close paths, not
        /// here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls. Both field combos start disabled, the Action list starts with the
        /// placeholder text, and the Load, Shown and help-button events are wired here, with Load
        /// running before Shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbQuoteWerksFields = new System.Windows.Forms.ComboBox();
            this.lblQuoteWerksField = new System.Windows.Forms.Label();
            this.lblCRMField = new System.Windows.Forms.Label();
            this.cmbCRMFields = new System.Windows.Forms.ComboBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lblLoading = new System.Windows.Forms.Label();
            this.cmbAction = new System.Windows.Forms.ComboBox();
            this.lblAction = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cmbQuoteWerksFields
            // 
            this.cmbQuoteWerksFields.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbQuoteWerksFields.Enabled = false;
            this.cmbQuoteWerksFields.FormattingEnabled = true;
            this.cmbQuoteWerksFields.Location = new System.Drawing.Point(139, 63);
            this.cmbQuoteWerksFields.Name = "cmbQuoteWerksFields";
            this.cmbQuoteWerksFields.Size = new System.Drawing.Size(342, 21);
            this.cmbQuoteWerksFields.TabIndex = 0;
            this.cmbQuoteWerksFields.SelectedValueChanged += new System.EventHandler(this.cmbQuoteWerksFields_SelectedValueChanged);
            // 
            // lblQuoteWerksField
            // 
            this.lblQuoteWerksField.AutoSize = true;
            this.lblQuoteWerksField.Location = new System.Drawing.Point(21, 66);
            this.lblQuoteWerksField.Name = "lblQuoteWerksField";
            this.lblQuoteWerksField.Size = new System.Drawing.Size(92, 13);
            this.lblQuoteWerksField.TabIndex = 1;
            this.lblQuoteWerksField.Text = "QuoteWerks Field";
            // 
            // lblCRMField
            // 
            this.lblCRMField.AutoSize = true;
            this.lblCRMField.Location = new System.Drawing.Point(21, 108);
            this.lblCRMField.Name = "lblCRMField";
            this.lblCRMField.Size = new System.Drawing.Size(56, 13);
            this.lblCRMField.TabIndex = 2;
            this.lblCRMField.Text = "CRM Field";
            // 
            // cmbCRMFields
            // 
            this.cmbCRMFields.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCRMFields.Enabled = false;
            this.cmbCRMFields.FormattingEnabled = true;
            this.cmbCRMFields.Items.AddRange(new object[] {
            "Select..."});
            this.cmbCRMFields.Location = new System.Drawing.Point(139, 105);
            this.cmbCRMFields.Name = "cmbCRMFields";
            this.cmbCRMFields.Size = new System.Drawing.Size(342, 21);
            this.cmbCRMFields.TabIndex = 3;
            // 
            // btnAdd
            // 
            this.btnAdd.Enabled = false;
            this.btnAdd.Location = new System.Drawing.Point(466, 155);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lblLoading
            // 
            this.lblLoading.AutoSize = true;
            this.lblLoading.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblLoading.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblLoading.Location = new System.Drawing.Point(136, 106);
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Size = new System.Drawing.Size(71, 15);
            this.lblLoading.TabIndex = 5;
            this.lblLoading.Text = "Loading...";
            // 
            // cmbAction
            // 
            this.cmbAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAction.FormattingEnabled = true;
            this.cmbAction.Items.AddRange(new object[] {
            "****Select****",
            "RetrieveSoldTo",
            "RetrieveShipTo",
            "RetrieveBillTo",
            "RetrieveAddress",
            "SaveDocument"});
            this.cmbAction.Location = new System.Drawing.Point(139, 25);
            this.cmbAction.Name = "cmbAction";
            this.cmbAction.Size = new System.Drawing.Size(121, 21);
            this.cmbAction.TabIndex = 6;
            this.cmbAction.SelectedValueChanged += new System.EventHandler(this.cmbAction_SelectedValueChanged);
            // 
            // lblAction
            // 
            this.lblAction.AutoSize = true;
            this.lblAction.Location = new System.Drawing.Point(21, 28);
            this.lblAction.Name = "lblAction";
            this.lblAction.Size = new System.Drawing.Size(37, 13);
            this.lblAction.TabIndex = 7;
            this.lblAction.Text = "Action";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(385, 155);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // AddMapping
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(553, 190);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblAction);
            this.Controls.Add(this.cmbAction);
            this.Controls.Add(this.lblLoading);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.cmbCRMFields);
            this.Controls.Add(this.lblCRMField);
            this.Controls.Add(this.lblQuoteWerksField);
            this.Controls.Add(this.cmbQuoteWerksFields);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddMapping";
            this.Text = "Add Mapping";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.AddMapping_HelpButtonClicked);
            this.Load += new System.EventHandler(this.AddMapping_Load);
            this.Shown += new System.EventHandler(this.AddMapping_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


    }
}
