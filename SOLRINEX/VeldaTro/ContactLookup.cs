/*
 * Searches a connected CRM for companies or contacts and writes a chosen contact's address, deal
 * and mapped fields into the open QuoteWerks document. A search fills the contact grid; selecting
 * one contact loads its deals through GetDeals, then its addresses and mapped fields, each into a
 * DataTable bound to a grid. The Sold To, Ship To and Bill To buttons copy the selected address
 * and that section's mapped fields into the document. ResetForm rebuilds all tables and sets two
 * loading flags that mute the grids' selection handlers, and one static cancellation source serves
 * every REST call until Close cancels it.
 */
using SOLRINEX.CRMManager;
using SelleTo;
using QuoteWerks;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using static SOLRINEX.CRMManager.CRMManager;
using static System.Convert;

namespace SOLRINEX.VeldaTro
{
    using CRMManager = SOLRINEX.CRMManager.CRMManager;
    public partial class ContactLookup : Form
    {
        #region VariableDeclarations

        private readonly string _APIToken;
        private IContainer components;
        private string _ProductName = SOLRINEX.VeldaTro.App_LocalResources.LocalResources.txtAppName;
        private QuoteWerks.Application _QWApp;
        /// <summary>
        /// Holds the list returned by the last search; btnSearch_Click replaces it and copies each
        /// entry into _DisplayResults, so the grid shows rows of that table, not this list.
        /// </summary>
        private List<ContactSearchResult> _ContactSearchResults = new List<ContactSearchResult>();
        /// <summary>
        /// The four DataTables back the four grids. ResetForm replaces each with a new, empty table
        /// and rebinds it, so a reference taken before a reset points at a table that is no longer
        /// shown.
        /// </summary>
        private System.Data.DataTable _DisplayResults;
        private System.Data.DataTable _DisplayAddresses;
        private System.Data.DataTable _DisplayDeals;
        private System.Data.DataTable _MappedFields;
        /// <summary>
        /// Company or Contact, set only by the two radio button handlers; it picks the REST search
        /// type and the column the results are sorted on.
        /// </summary>
        private LookupType lookupType;
        /// <summary>
        /// While true, dgvContactList_SelectionChanged returns at once. ResetForm sets it before
        /// rebinding, so the selection events raised by binding a table load nothing;
        /// btnSearch_Click clears it once the results are in.
        /// </summary>
        private bool _loadingContactTable = false;
        /// <summary>
        /// While true, dgvDeals_SelectionChanged returns at once. It stays set from ResetForm until
        /// dgvContactList_SelectionChanged finishes, so the row GetDeals selects does not start a
        /// second load of addresses and fields.
        /// </summary>
        private bool _loadingDealsTable = false;
        /// <summary>
        /// Read from system settings only when several add buttons are shown; the button
        /// SizeChanged handlers use it to place Ship To against Bill To or, when Bill To is hidden,
        /// against All.
        /// </summary>
        private bool _HideBillToFields;
        /// <summary>
        /// When set, only the Sold To button is shown, with configured text, and a Sold To click
        /// closes the form afterwards.
        /// </summary>
        private bool _SingleButtonAdd;
        private CRMManager _crmManager;
        /// <summary>
        /// A deal whose currency differs from this value sets the document's alternate currency in
        /// btnSoldTo_Click.
        /// </summary>
        private string _defaultCurrency;
        private UserSettings us;
        private readonly UIManager uIManager;
        /// <summary>
        /// Static, so one source is shared by all instances of this form and each constructor
        /// replaces it. REST searches and the address and mapped-field loads take its token;
        /// btnClose_Click cancels and disposes it.
        /// </summary>
        private static CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// Document header used to read the current Sold To deal id, so GetDeals can preselect that
        /// deal, and to write the deal id, currency and integration data on Sold To.
        /// </summary>
        private SelleTo.DocumentHeader _dh;
        private VeldaTroSettings Settings;
        /// <summary>
        /// Carries the selected contact, deal id and address between the grids and the document;
        /// each add button sets its QWAddress and calls Update for one section.
        /// </summary>
        private QuoteWerksAddress _QuoteWerksAddress;

        #endregion VariableDeclarations

        #region ContactLookup_Constructor

        /// <summary>
        /// Builds the form around a QuoteWerks application and a CRM manager. It sets the layout
        /// for the CRM, reads user and system settings, resets the grids and checks the default
        /// radio button. Checking a radio button raises its CheckedChanged handler, which sets
        /// lookupType; with the search box still empty, that handler only resets the form. Any
        /// exception is logged under 2038 when event logging is on and then shown, and the form is
        /// left partly set up.
        /// </summary>
        public ContactLookup(QuoteWerks.Application QWApp, CRMManager cRMManager)
        {
            try
            {
                InitializeComponent();
                // Created before anything else so that every later REST call from this form has a
                // live token; it replaces the source of any earlier instance.
                cancellationTokenSource = new CancellationTokenSource();
                Icon = SOLRINEX.VeldaTro.App_LocalResources.LocalResources.MelroRio;
                // Both start empty; the caller can set them before the form loads, and
                // ContactLookup_Load copies the one that matches the checked radio button into the
                // search box.
                PreviousCompany = "";
                PreviousContact = "";
                _QWApp = QWApp;
                _crmManager = cRMManager;// add Pipedrive as CRMManager in design mode to get this to recognise the resource strings
                // The UI manager supplies the window title and the help for the contact search
                // screen of this CRM.
                uIManager = new UIManager("ContactSearch", cRMManager);
                // For the two CRMs handled below, the Organization/Person choice is hidden, and
                // the search box is moved to the grid's left edge and widened: 26 + 389 = 415, the
                // same right edge the designer gives it (264 + 151).
                switch (cRMManager.CRM)
                {
                    case ConnectedCRM.ActiveCampaign:
                        {
                            gbLookup.Visible = false;
                            txtSearchField.Left = 26;
                            txtSearchField.Width = 389;
                            _ = SOLRINEX.VeldaTro.App_LocalResources.ActiveCampaign.ResourceManager; // used to get resources used during design
                            break;
                        }
                    case ConnectedCRM.Odoo:
                        {
                            gbLookup.Visible = false;
                            txtSearchField.Left = 26;
                            txtSearchField.Width = 389;
                            _ = SOLRINEX.VeldaTro.App_LocalResources.Odoo.ResourceManager; // used to get resources used during design
                            break;
                        }
                    default:
                        {
                            _ = SOLRINEX.VeldaTro.App_LocalResources.Pipedrive.ResourceManager; // used to get resources used during design mode
                            break;
                        }
                }
                this.Text = uIManager.WindowTitle;
                tabDetails.DrawMode = TabDrawMode.OwnerDrawFixed;
                // tabDetails_DrawItem is called only because OwnerDrawFixed is set on the line
                // above.
                tabDetails.DrawItem += new DrawItemEventHandler(tabDetails_DrawItem);
                _dh = new SelleTo.DocumentHeader(QWApp);

                us = new UserSettings(QWApp,
                    _crmManager.CRMName);
                _APIToken = us.APIToken;
                // Creates and binds the four empty tables and leaves the add buttons disabled
                // until a contact is chosen.
                ResetForm();

                // A fixed default search checks its own radio button. Any other setting falls back
                // to the type stored as the last search, which btnClose_Click saves when the
                // default is LastSearch.
                switch (us.DefaultSearch)
                {
                    case DefaultSearch.Organization:
                        {
                            rbOrganization.Checked = true;
                            break;
                        }
                    case DefaultSearch.Person:
                        {
                            rbPerson.Checked = true;
                            break;
                        }
                    default:
                        {
                            if (us.LastSearch == LookupType.Contact)
                            { rbPerson.Checked = true; }
                            else
                            { rbOrganization.Checked = true; }

                            break;
                        }
                }

                this.Settings = new VeldaTroSettings(QWApp);

                SystemSettings ss = new SystemSettings(QWApp);

                // In single-button mode All, Bill To and Ship To are hidden and Sold To takes the
                // configured caption. Otherwise the three headings come from system settings, and
                // Bill To is shown unless those settings hide it.
                _SingleButtonAdd = Settings.SingleButtonAdd;
                if (_SingleButtonAdd)
                {
                    btnAll.Visible = false;
                    btnBillTo.Visible = false;
                    btnShipTo.Visible = false;
                    _SingleButtonAdd = Settings.SingleButtonAdd;
                    btnSoldTo.Text = Settings.SingleButtonAddText;
                }
                else
                {
                    _HideBillToFields = ss.HideBillToFields;
                    btnBillTo.Visible = !_HideBillToFields;

                    btnBillTo.Text = ss.BillToHeading;
                    btnShipTo.Text = ss.ShipToHeading;
                    btnSoldTo.Text = ss.SoldToHeading;

                }

                _defaultCurrency = ss.DefaultCurrency;

                // Created last, after _QWApp is set; the selection handlers fill it and the add
                // buttons write it out.
                _QuoteWerksAddress = new QuoteWerksAddress(_QWApp);
            }
            catch (System.Exception ex)
            {
                // us is checked for null here only, because the exception may come before the user
                // settings are created.
                if (us != null && us.EventViewerEnabled)
                {
                    SOLRINEXFunctions.WriteToEventLog(_ProductName, ex.ToString(),
                        EventLogEntryType.Error, 2038);
                }

                MessageController.ShowMessage(this, "Unexpected Error(2038): " +
                    ex.Message,
                    SystemIcons.Error, _ProductName);
            }
        }

        #endregion ContactLookup_Constructor

        #region ContactLookup_Properties

        /// <summary>
        /// Search text for each lookup type. The radio handlers swap the box between the two when
        /// it still holds the other one: with PreviousCompany "A" and PreviousContact "B",
        /// switching to Person while the box reads "A" sets it to "B".
        /// </summary>
        public string PreviousCompany { get; set; }
        public string PreviousContact { get; set; }

        #endregion ContactLookup_Properties

        #region ContactLookup_WindowsControlEvents

        /// <summary>
        /// Runs a search for the text in the box and fills the contact grid. The REST path passes
        /// lookupType and the shared token and is awaited; the other path calls a synchronous
        /// overload with the text only. With one match the selection handler is called directly to
        /// load its details. With several, the selection is cleared so the user picks one. With
        /// none, the add buttons stay disabled and a message shows. Failures are logged under 2036
        /// when event logging is on.
        /// </summary>
        private async void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Refresh paints the message before the search, because the synchronous path
                // blocks the UI thread until it returns.
                lblProcessingMessage.Text = "Loading...";
                this.Refresh();
                // Starts from fresh tables, which also sets both loading flags, so binding the
                // results starts no detail loads.
                ResetForm();
                _ContactSearchResults = _crmManager.RestAPI
                    ? await _crmManager.ContactSearch(txtSearchField.Text, lookupType, cancellationTokenSource.Token)
                    : _crmManager.ContactSearch(txtSearchField.Text);

                foreach (ContactSearchResult Result in _ContactSearchResults)
                {
                    System.Data.DataRow dr = _DisplayResults.NewRow();
                    dr["CompanyName"] = Result.CompanyName;
                    dr["ContactName"] = Result.ContactName;
                    dr["PrimaryEmail"] = Result.PrimaryEmail;
                    dr["PrimaryPhone"] = Result.PrimaryPhone;
                    dr["ContactId"] = Result.ContactId;
                    dr["CompanyId"] = Result.CompanyId;

                    _DisplayResults.Rows.Add(dr);
                }

                // The grid is bound to _DisplayResults, so its row count reflects the rows just
                // added.
                if (dgvContactList.RowCount == 0)
                {
                    lblMessage.Text = "No results found!!!";
                    lblMessage.Visible = true;
                    DisableButton(btnSoldTo);
                    DisableButton(btnShipTo);
                    DisableButton(btnBillTo);
                    DisableButton(btnAll);
                    DisableButton(btnClearDeals);
                }
                else
                {
                    // The sort column name is the LookupType name plus "Name": Company gives
                    // "CompanyName" and Contact gives "ContactName", so the enum names must match
                    // those column names.
                    dgvContactList.Sort(dgvContactList.Columns[Enum.GetName(typeof(LookupType), lookupType) + "Name"], ListSortDirection.Ascending);
                    lblMessage.Visible = false;
                    // With several rows, the grid's automatic first-row selection is cleared, and
                    // the selection handler's no-selection check keeps the details empty until the
                    // user clicks a row.
                    if (dgvContactList.RowCount > 1)
                    { dgvContactList.ClearSelection(); }
                    else
                    {
                        // With one row, the flag is cleared first and the handler is called
                        // directly, because the selection event raised while binding was ignored
                        // under the loading flag.
                        _loadingContactTable = false;
                        dgvContactList_SelectionChanged(new object(), new EventArgs());
                    }
                    EnableButton(btnSoldTo);
                    EnableButton(btnShipTo);
                    EnableButton(btnBillTo);
                    EnableButton(btnAll);
                }
                // Cleared on every path here, so from now on user clicks in the contact grid load
                // details.
                _loadingContactTable = false;
                lblProcessingMessage.Text = "";
            }
            catch (Exception ex)
            {
                if (us.EventViewerEnabled)
                {
                    SOLRINEXFunctions.WriteToEventLog(_ProductName, ex.ToString(),
                        EventLogEntryType.Error, 2036);
                }

                MessageController.ShowMessage(this, "Unexpected Error(2036): " +
                    ex.Message,
                    SystemIcons.Error, _ProductName);
            }
        }

        /// <summary>
        /// Switching to Organization sets the lookup type and, if the box still holds the contact
        /// text, puts the company text in its place, then searches again or just clears the grids.
        /// </summary>
        private void rbOrganization_CheckedChanged(object sender, EventArgs e)
        {
            if (rbOrganization.Checked)
            {
                lookupType = LookupType.Company;
                if (txtSearchField.Text == PreviousContact)
                { txtSearchField.Text = PreviousCompany; }

                // The search resets the form itself. Resetting after it would wipe the results of
                // a search that has already finished, as the non-REST one has on return.
                if (txtSearchField.Text != "")
                { btnSearch.PerformClick(); }
                else
                { ResetForm(); }
            }
        }

        /// <summary>
        /// Mirror of the Organization handler for contacts. Work is done only for the button that
        /// becomes checked, since the one being unchecked also raises CheckedChanged.
        /// </summary>
        private void rbPerson_CheckedChanged(object sender, EventArgs e)
        {
            if (rbPerson.Checked)
            {
                lookupType = LookupType.Contact;

                if (txtSearchField.Text == PreviousCompany)
                { txtSearchField.Text = PreviousContact; }

                if (txtSearchField.Text != "")
                { btnSearch.PerformClick(); }
                else
                { ResetForm(); }
            }
        }

        /// <summary>
        /// Closes the form after saving the current lookup type when needed. A new UserSettings is
        /// created for the check, and LastSearch is saved only when the stored default-search
        /// choice is LastSearch. Loads given the shared token can then stop; an
        /// OperationCanceledException is swallowed in GetAllAddresses and GetMappedFields.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            UserSettings userSettings = new UserSettings(_QWApp, _crmManager.CRMName);
            if (userSettings.DefaultSearch == DefaultSearch.LastSearch)
            {
                userSettings.LastSearch = rbOrganization.Checked
                    ? LookupType.Company
                    : LookupType.Contact;

                userSettings.Save();
            }

            // The source is disposed right after it is cancelled, and the CRM manager is told to
            // clear its token before the form closes.
            cancellationTokenSource.Cancel();
            cancellationTokenSource.Dispose();
            _crmManager.ClearCancellationToken();
            Close();
        }

        /// <summary>
        /// Defines the six contact columns and binds them. The two id columns stay hidden but are
        /// read back by SetContactFields, the detail loads and the open-in-CRM menu items. Columns
        /// are hidden after binding because the grid generates its columns from the table.
        /// </summary>
        private void InitialiseResultTable()
        {
            _DisplayResults.Columns.Add(new System.Data.DataColumn("CompanyName", typeof(string)));
            _DisplayResults.Columns.Add(new System.Data.DataColumn("ContactName", typeof(string)));
            _DisplayResults.Columns.Add(new System.Data.DataColumn("PrimaryEmail", typeof(string)));
            _DisplayResults.Columns.Add(new System.Data.DataColumn("PrimaryPhone", typeof(string)));
            _DisplayResults.Columns.Add(new System.Data.DataColumn("ContactId", typeof(int)));
            _DisplayResults.Columns.Add(new System.Data.DataColumn("CompanyId", typeof(int)));
            dgvContactList.DataSource = _DisplayResults;

            dgvContactList.Columns["ContactId"].Visible = false;
            dgvContactList.Columns["CompanyId"].Visible = false;
            SetColumnWidthsContacts();
        }

        /// <summary>
        /// Fifteen columns, of which only AddressType, Address1, City and State stay visible. The
        /// others travel in each row so SetAddressFields can rebuild a full address from the
        /// selected row, and SetColumnWidthsAddresses counts on exactly eleven hidden columns.
        /// </summary>
        private void InitialiseAddressTable()
        {
            _DisplayAddresses.Columns.Add(new System.Data.DataColumn("AddressType", typeof(string)));
            _DisplayAddresses.Columns.Add(new System.Data.DataColumn("Address1", typeof(string)));
            _DisplayAddresses.Columns.Add(new System.Data.DataColumn("Address2", typeof(string)));
            _DisplayAddresses.Columns.Add(new System.Data.DataColumn("Address3", typeof(string)));
            _DisplayAddresses.Columns.Add(new System.Data.DataColumn("City", typeof(string)));
            _DisplayAddresses.Columns.Add(new System.Data.DataColumn("State", typeof(string)));
            _DisplayAddresses.Columns.Add(new System.Data.DataColumn("Country", typeof(string)));
            _DisplayAddresses.Columns.Add(new System.Data.DataColumn("PostalCode", typeof(string)));

            _DisplayAddresses.Columns.Add(new System.Data.DataColumn("OriginalAddress", typeof(string)));
            _DisplayAddresses.Columns.Add(new System.Data.DataColumn("FormattedAddress", typeof(string)));

            _DisplayAddresses.Columns.Add(new System.Data.DataColumn("Phone", typeof(string)));
            _DisplayAddresses.Columns.Add(new System.Data.DataColumn("PhoneExt", typeof(string)));

            _DisplayAddresses.Columns.Add(new System.Data.DataColumn("Mobile", typeof(string)));

            _DisplayAddresses.Columns.Add(new System.Data.DataColumn("Fax", typeof(string)));
            _DisplayAddresses.Columns.Add(new System.Data.DataColumn("FaxExt", typeof(string)));
            dgvAddressList.DataSource = _DisplayAddresses;

            dgvAddressList.Columns["Address2"].Visible = false;
            dgvAddressList.Columns["Address3"].Visible = false;
            dgvAddressList.Columns["Country"].Visible = false;
            dgvAddressList.Columns["PostalCode"].Visible = false;

            dgvAddressList.Columns["OriginalAddress"].Visible = false;
            dgvAddressList.Columns["FormattedAddress"].Visible = false;

            dgvAddressList.Columns["Phone"].Visible = false;
            dgvAddressList.Columns["PhoneExt"].Visible = false;

            dgvAddressList.Columns["Mobile"].Visible = false;

            dgvAddressList.Columns["Fax"].Visible = false;
            dgvAddressList.Columns["FaxExt"].Visible = false;

            SetColumnWidthsAddresses();
        }

        /// <summary>
        /// DataType is stored as qwType so UpdateMappedFields can switch on it and pick
        /// StringValue, DecimalValue or DateValue. Only Action, QuoteWerksLabel and StringValue are
        /// shown.
        /// </summary>
        private void InitialiseMappedFieldsTable()
        {
            _MappedFields.Columns.Add(new System.Data.DataColumn("Action"));
            _MappedFields.Columns.Add(new System.Data.DataColumn("QuoteWerksField"));
            _MappedFields.Columns.Add(new System.Data.DataColumn("QuoteWerksLabel"));
            _MappedFields.Columns.Add(new System.Data.DataColumn("DataType", typeof(qwType)));
            _MappedFields.Columns.Add(new System.Data.DataColumn("StringValue"));
            _MappedFields.Columns.Add(new System.Data.DataColumn("DecimalValue", typeof(decimal)));
            _MappedFields.Columns.Add(new System.Data.DataColumn("DateValue", typeof(DateTime)));
            dgvMappedFields.DataSource = _MappedFields;

            dgvMappedFields.Columns["QuoteWerksField"].Visible = false;
            dgvMappedFields.Columns["DataType"].Visible = false;
            dgvMappedFields.Columns["DecimalValue"].Visible = false;
            dgvMappedFields.Columns["DateValue"].Visible = false;

            SetColumnWidthsMappedFields();
        }

        /// <summary>
        /// DealID and cc_email are hidden. The id is read back on selection and on Sold To, and
        /// cc_email is copied into the document's integration data on Sold To. Dates show as
        /// day/month/year, and values use the current culture's currency format.
        /// </summary>
        private void InitialiseDealsTable()
        {
            _DisplayDeals.Columns.Add(new System.Data.DataColumn("DealID", typeof(int)));
            _DisplayDeals.Columns.Add(new System.Data.DataColumn("Title"));
            _DisplayDeals.Columns.Add(new System.Data.DataColumn("Value", typeof(decimal)));
            _DisplayDeals.Columns.Add(new System.Data.DataColumn("Currency"));
            _DisplayDeals.Columns.Add(new System.Data.DataColumn("AddTime", typeof(DateTime)));
            _DisplayDeals.Columns.Add(new System.Data.DataColumn("cc_email"));
            dgvDeals.DataSource = _DisplayDeals;

            dgvDeals.Columns["DealID"].Visible = false;

            dgvDeals.Columns["AddTime"].DefaultCellStyle.Format = "dd/MM/yyyy";
            dgvDeals.Columns["Value"].DefaultCellStyle.Format = "c";
            dgvDeals.Columns["Value"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            dgvDeals.Columns["AddTime"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;


            dgvDeals.Columns["cc_email"].Visible = false;

            SetColumnWidthsDeals();
        }

        /// <summary>
        /// Splits the grid width evenly across the visible columns, less one pixel per gap between
        /// them. With six columns, two hidden and a width of 500: (500 - (4 - 1)) / 4 = 124 with
        /// integer division. Hidden columns get the same width, which does not show.
        /// </summary>
        private void SetColumnWidthsContacts()
        {
            int NonResizableCount = 2;
            int ColumnsWidth = (dgvContactList.Width - ((dgvContactList.Columns.Count - NonResizableCount) - 1)) / (dgvContactList.Columns.Count - NonResizableCount);
            foreach (DataGridViewColumn column in dgvContactList.Columns)
            {
                column.Width = ColumnsWidth;
            }
        }

        /// <summary>
        /// Uses the same split as the contact grid, with eleven hidden columns and an allowance of
        /// 5, then scales three columns. At width 490: (490 - (4 - 5)) / 4 = 491 / 4 = 122.
        /// AddressType gets round(91.5) = 92, Address1 round(213.5) = 214, State 61 and City 122,
        /// because Math.Round rounds halves to even. If a column is shown or hidden,
        /// NonResizableCount must change with it or the divisor is wrong.
        /// </summary>
        private void SetColumnWidthsAddresses()
        {
            int NonResizableCount = 11;
            int ColumnsWidth = (dgvAddressList.Width - ((dgvAddressList.Columns.Count - NonResizableCount) - 5)) / (dgvAddressList.Columns.Count - NonResizableCount);
            foreach (DataGridViewColumn column in dgvAddressList.Columns)
            {
                switch (column.Name)
                {
                    case "AddressType":
                        {
                            column.Width = (int)Math.Round((double)ColumnsWidth * 0.75);
                            break;
                        }
                    case "Address1":
                        {
                            column.Width = (int)Math.Round((double)ColumnsWidth * 1.75);
                            break;
                        }
                    case "State":
                        {
                            column.Width = (int)Math.Round((double)ColumnsWidth * 0.50);
                            break;
                        }
                    default:
                        {
                            column.Width = ColumnsWidth;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Shares the width 25/25/50 between Action, label and value, and hidden columns drop to
        /// their minimum width. At width 490, 122.5 rounds to 122 (half to even) and the value
        /// column gets 245.
        /// </summary>
        private void SetColumnWidthsMappedFields()
        {
            foreach (DataGridViewColumn column in dgvMappedFields.Columns)
            {
                switch (column.Name)
                {
                    case "Action":
                        column.Width = Convert.ToInt32(Math.Round(dgvMappedFields.Width * 0.25, 0));
                        break;

                    case "QuoteWerksLabel":
                        column.Width = Convert.ToInt32(Math.Round(dgvMappedFields.Width * 0.25, 0));
                        break;

                    case "StringValue":
                        column.Width = Convert.ToInt32(Math.Round(dgvMappedFields.Width * 0.5, 0));
                        break;

                    default:
                        column.Width = column.MinimumWidth;
                        break;
                }
            }
        }

        /// <summary>
        /// Title takes 40% and value, currency and date take 20% each; at width 490 that is 196 and
        /// 98 each. The hidden id and cc_email columns drop to their minimum width.
        /// </summary>
        private void SetColumnWidthsDeals()
        {
            foreach (DataGridViewColumn column in dgvDeals.Columns)
            {
                switch (column.Name)
                {
                    case "Title":
                        column.Width = Convert.ToInt32(Math.Round(dgvDeals.Width * 0.4, 0));
                        break;

                    case "Value":
                        column.Width = Convert.ToInt32(Math.Round(dgvDeals.Width * 0.2, 0));
                        break;

                    case "Currency":
                        column.Width = Convert.ToInt32(Math.Round(dgvDeals.Width * 0.2, 0));
                        break;

                    case "AddTime":
                        column.Width = Convert.ToInt32(Math.Round(dgvDeals.Width * 0.2, 0));
                        break;

                    default:
                        column.Width = column.MinimumWidth;
                        break;
                }
            }
        }

        /// <summary>
        /// Every grid is re-split on each form resize, including the grids on tabs that are not
        /// shown.
        /// </summary>
        private void ContactLookup_Resize(object sender, EventArgs e)
        {
            SetColumnWidthsContacts();
            SetColumnWidthsAddresses();
            SetColumnWidthsMappedFields();
            SetColumnWidthsDeals();
        }

        /// <summary>
        /// Keeps Search disabled while the box is empty. This also stops the Return key from
        /// searching on an empty box, because PerformClick skips a disabled button.
        /// </summary>
        private void txtSearchField_TextChanged(object sender, EventArgs e)
        {
            if (txtSearchField.Text == "")
            {
                DisableButton(btnSearch);
                return;
            }

            EnableButton(btnSearch);
        }

        /// <summary>
        /// Pairs with DisableButton: the colours change together with Enabled so the two states
        /// look distinct.
        /// </summary>
        private void EnableButton(Button btn)
        {
            btn.Enabled = true;
            btn.ForeColor = SystemColors.ControlText;
            btn.BackColor = SystemColors.Control;
        }

        private void DisableButton(Button btn)
        {
            btn.Enabled = false;
            btn.ForeColor = SystemColors.GrayText;
            btn.BackColor = SystemColors.ControlLightLight;
        }

        /// <summary>
        /// On load, removes the deals tab when the CRM has deals disabled and applies captions from
        /// the CRM's resources. It then puts the previous text for the checked type into the box
        /// and searches at once when that text is non-empty. Failures are logged under 2037.
        /// </summary>
        private void ContactLookup_Load(object sender, EventArgs e)
        {
            try
            {
                txtSearchField.Focus();
                Icon = SOLRINEX.VeldaTro.App_LocalResources.LocalResources.MelroRio;
                if (_crmManager.DisableDeals)
                {
                    // Removing the tab leaves Addresses at index 0 and Fields at 1; GetDeals,
                    // which picks tabs by index, returns before reaching that code when deals are
                    // disabled.
                    tabDetails.TabPages.Remove(tabpgDeals);
                }
                else
                {
                    DisableButton(btnAll);
                    DisableButton(btnSoldTo);
                    DisableButton(btnShipTo);
                    DisableButton(btnBillTo);
                    DisableButton(btnClearDeals);
                }


                // The deals tab caption comes from CRM resources, while
                // tabDetails_SelectedIndexChanged matches the literal "Deals", so that handler
                // resizes the deals grid only when the resource text is exactly that.
                tabpgDeals.Text = _crmManager.ResourceManager.GetString("txttabpgDeals");
                btnClearDeals.Text = _crmManager.ResourceManager.GetString("txtClearDeals");
                tsmiOpenCompany.Text = _crmManager.ResourceManager.GetString("txtOpenCompany");
                tsmiOpenContact.Text = _crmManager.ResourceManager.GetString("txtOpenContact");
                tsmiOpenDeal.Text = _crmManager.ResourceManager.GetString("txtOpenDeal");
                // Only required as this panel comes from the class library and creats and error if not done
                dgvContactList.ContextMenuStrip = new ContextMenuStrip();
                dgvDeals.ContextMenuStrip = new ContextMenuStrip();


                // Setting the text raises TextChanged, which enables Search before the click
                // below.
                txtSearchField.Text = rbOrganization.Checked
                    ? PreviousCompany
                    : PreviousContact;

                if (txtSearchField.Text != "")
                { btnSearch.PerformClick(); }
            }
            catch (System.Exception ex)
            {
                if (us.EventViewerEnabled)
                {
                    SOLRINEXFunctions.WriteToEventLog(_ProductName, ex.ToString(),
                        EventLogEntryType.Error, 2037);
                }

                MessageController.ShowMessage(this, "Unexpected Error(2037): " +
                    ex.Message,
                    SystemIcons.Error, _ProductName);
            }
        }

        /// <summary>
        /// Loads all details for the selected contact. It stores the contact in _QuoteWerksAddress
        /// and loads its deals, then loads addresses and mapped fields for the selected deal, or
        /// for deal 0 when there are no deals or deals are disabled. _loadingDealsTable stays set
        /// throughout, so GetDeals selecting a deal row does not start the deals handler. The add
        /// buttons are enabled only after all loads finish. Failures are logged and shown under
        /// 2038, the same code as the constructor.
        /// </summary>
        private async void dgvContactList_SelectionChanged(object sender, EventArgs e)
        {
            if (_loadingContactTable)
            { return; }

            // Nothing loads while no row is selected, as after the user deselects the contact or
            // after a search with several matches.
            if (dgvContactList.RowCount == 0 || dgvContactList.SelectedRows.Count == 0)
            { return; }

            try
            {
                if (dgvContactList.SelectedRows.Count > 0)
                {
                    // The contact menu is attached only once a row is selected, since its items
                    // read the selected row's ids.
                    dgvContactList.ContextMenuStrip = cnmuContactList;
                }

                _loadingDealsTable = true;
                lblMessage.Text = "";

                // The contact is stored first, so every later add button uses the contact from
                // this selection.
                _QuoteWerksAddress.ContactSearchResult = SetContactFields();

                // GetDeals returns the number of deal rows and selects a deal row; that row's id
                // then drives the address and field loads.
                if (await GetDeals(int.Parse(dgvContactList.SelectedRows[0].Cells["CompanyId"].Value.ToString()),
                int.Parse(dgvContactList.SelectedRows[0].Cells["ContactId"].Value.ToString())
                ) > 0 && _crmManager.DisableDeals == false)
                {
                    dgvDeals.ContextMenuStrip = cnmuDeals;
                    await GetAllAddresses(int.Parse(dgvContactList.SelectedRows[0].Cells["CompanyId"].Value.ToString()),
                        int.Parse(dgvContactList.SelectedRows[0].Cells["ContactId"].Value.ToString()),
                        int.Parse(dgvDeals.SelectedRows[0].Cells["DealId"].Value.ToString()));

                    await GetMappedFields(int.Parse(dgvContactList.SelectedRows[0].Cells["CompanyId"].Value.ToString()),
                        int.Parse(dgvContactList.SelectedRows[0].Cells["ContactId"].Value.ToString()),
                        int.Parse(dgvDeals.SelectedRows[0].Cells["DealId"].Value.ToString()));
                }
                else
                {
                    // With no deals, the deals menu is replaced with an empty one, Clear Deal is
                    // hidden, and deal id 0 is passed in place of a deal.
                    dgvDeals.ContextMenuStrip = new ContextMenuStrip();
                    btnClearDeals.Visible = false;
                    await GetAllAddresses(int.Parse(dgvContactList.SelectedRows[0].Cells["CompanyId"].Value.ToString()),
                        int.Parse(dgvContactList.SelectedRows[0].Cells["ContactId"].Value.ToString()), 0);

                    await GetMappedFields(int.Parse(dgvContactList.SelectedRows[0].Cells["CompanyId"].Value.ToString()),
                        int.Parse(dgvContactList.SelectedRows[0].Cells["ContactId"].Value.ToString()), 0);
                }

                // From here on, user changes in the deals grid reload addresses and fields.
                _loadingDealsTable = false;

                EnableButton(btnAll);
                EnableButton(btnSoldTo);
                EnableButton(btnShipTo);
                EnableButton(btnBillTo);
                EnableButton(btnClearDeals);
            }
            catch (System.Exception ex)
            {
                if (us.EventViewerEnabled)
                {
                    SOLRINEXFunctions.WriteToEventLog(_ProductName, ex.ToString(),
                        EventLogEntryType.Error, 2038);
                }

                MessageController.ShowMessage(this, "Unexpected Error(2038): " +
                    ex.Message,
                    SystemIcons.Error, _ProductName);
            }
        }

        /// <summary>
        /// Reloads addresses and mapped fields when the user picks or clears a deal. When no deal
        /// is selected, as after Clear Deal, the stored deal id becomes "0" and the loads use deal
        /// 0; otherwise the deal's id is stored and used. The add buttons are disabled first and
        /// GetMappedFields enables them again. Failures are logged and shown under 2039.
        /// </summary>
        private async void dgvDeals_SelectionChanged(object sender, EventArgs e)
        {
            if (_loadingDealsTable)
            { return; }

            try
            {
                DisableButton(btnAll);
                DisableButton(btnSoldTo);
                DisableButton(btnShipTo);
                DisableButton(btnBillTo);
                DisableButton(btnClearDeals);

                if (dgvDeals.SelectedRows.Count == 0)
                {
                    _QuoteWerksAddress.CMOppRecID = "0";
                    await GetAllAddresses(int.Parse(dgvContactList.SelectedRows[0].Cells["CompanyId"].Value.ToString()),
                        int.Parse(dgvContactList.SelectedRows[0].Cells["ContactId"].Value.ToString()), 0);

                    await GetMappedFields(int.Parse(dgvContactList.SelectedRows[0].Cells["CompanyId"].Value.ToString()),
                        int.Parse(dgvContactList.SelectedRows[0].Cells["ContactId"].Value.ToString()), 0);

                    btnClearDeals.Visible = false;
                }
                else
                {
                    _QuoteWerksAddress.CMOppRecID = dgvDeals.SelectedRows[0].Cells["DealId"].Value.ToString();
                    await GetAllAddresses(int.Parse(dgvContactList.SelectedRows[0].Cells["CompanyId"].Value.ToString()),
                        int.Parse(dgvContactList.SelectedRows[0].Cells["ContactId"].Value.ToString()),
                        int.Parse(dgvDeals.SelectedRows[0].Cells["DealId"].Value.ToString()));

                    await GetMappedFields(int.Parse(dgvContactList.SelectedRows[0].Cells["CompanyId"].Value.ToString()),
                        int.Parse(dgvContactList.SelectedRows[0].Cells["ContactId"].Value.ToString()),
                        int.Parse(dgvDeals.SelectedRows[0].Cells["DealId"].Value.ToString()));

                    btnClearDeals.Visible = true;
                }
            }
            catch (System.Exception ex)
            {
                if (us.EventViewerEnabled)
                {
                    SOLRINEXFunctions.WriteToEventLog(_ProductName, ex.ToString(),
                        EventLogEntryType.Error, 2039);
                }

                MessageController.ShowMessage(this, "Unexpected Error(2039): " +
                    ex.Message,
                    SystemIcons.Error, _ProductName);
            }
        }

        /// <summary>
        /// Replaces the address table with the addresses for a company, contact and deal. When
        /// address groups are enabled in the CRM manager, an AddressGroups object is built and
        /// passed to the REST call; the synchronous call takes the ids only. lblMessage is appended
        /// to rather than replaced, so "No deals found!!!" and the address message can show
        /// together. A cancel ends the load silently, and other errors are logged under 2018.
        /// </summary>
        private async Task<int> GetAllAddresses(int CompanyId, int ContactId, int DealId)
        {
            lblProcessingMessage.Text = "Loading Addresses...";
            // Refresh paints the loading text before a synchronous CRM call blocks the UI thread.
            this.Refresh();
            _DisplayAddresses.Rows.Clear();

            try
            {
                AddressGroups addressGroups = _crmManager.AddressGroupsEnabled
                    ? new AddressGroups(_QWApp, _crmManager)
                    : null;

                List<QWAddress> Addresses = _crmManager.RestAPI
                        ? await _crmManager.GetAllAddresses(CompanyId, ContactId, DealId, addressGroups, cancellationTokenSource.Token)
                        : _crmManager.GetAllAddresses(CompanyId, ContactId, DealId);

                foreach (QWAddress Address in Addresses)
                {
                    System.Data.DataRow dr = _DisplayAddresses.NewRow();
                    dr["AddressType"] = Address.AddressType;
                    dr["Address1"] = Address.Address1;
                    dr["Address2"] = Address.Address2;
                    dr["Address3"] = Address.Address3;
                    dr["City"] = Address.City;
                    dr["State"] = Address.State;
                    dr["Country"] = Address.Country;
                    dr["PostalCode"] = Address.PostalCode;

                    dr["FormattedAddress"] = Address.FormattedAddress;
                    dr["OriginalAddress"] = Address.OriginalAddress;

                    dr["Phone"] = Address.Phone;
                    dr["PhoneExt"] = Address.PhoneExt;

                    dr["Mobile"] = Address.Mobile;

                    dr["Fax"] = Address.Fax;
                    dr["FaxExt"] = Address.FaxExt;

                    _DisplayAddresses.Rows.Add(dr);
                }

                if (dgvAddressList.RowCount == 0)
                {
                    lblMessage.Text += " No addresses found!!!";
                    lblMessage.Visible = true;
                }
                else
                {
                    // Addresses are shown in ascending order of Address1, and the message label is
                    // hidden only when no earlier message is set.
                    dgvAddressList.Sort(dgvAddressList.Columns["Address1"], ListSortDirection.Ascending);
                    if (lblMessage.Text == "")
                    { lblMessage.Visible = false; }
                }
            }
            catch (OperationCanceledException)
            { }
            catch (Exception ex)
            {
                if (us.EventViewerEnabled)
                {
                    SOLRINEXFunctions.WriteToEventLog(_ProductName, ex.ToString(),
                        EventLogEntryType.Error, 2018);
                }

                MessageController.ShowMessage(this, "Unexpected Error(2018): " +
                    ex.Message,
                    SystemIcons.Error, _ProductName);
            }
            lblProcessingMessage.Text = "";
            return _DisplayAddresses.Rows.Count;
        }

        /// <summary>
        /// Replaces the mapped-field table with the values the CRM manager maps for a company,
        /// contact and deal, through a DataLink built for this application and CRM. Without the
        /// REST API the list stays empty. The add buttons are enabled once the rows are added,
        /// whether or not any rows came back; a cancel leaves them as they were, and other errors
        /// are logged under 2005.
        /// </summary>
        private async Task<int> GetMappedFields(int CompanyId, int ContactId, int DealId)
        {
            lblProcessingMessage.Text = "Loading Mapped Fields...";

            try
            {
                _MappedFields.Rows.Clear();
                List<Mapping> Mappings = new List<Mapping>();

                SOLRINEX.VeldaTro.DataLink datalink = new SOLRINEX.VeldaTro.DataLink(_QWApp, _crmManager);

                Mappings = _crmManager.RestAPI
                    ? await _crmManager.GetMappedFields(datalink, CompanyId, ContactId, DealId, cancellationTokenSource.Token)
                    : new List<Mapping>();

                foreach (Mapping mapping in Mappings)
                {
                    System.Data.DataRow dr = _MappedFields.NewRow();
                    dr["Action"] = mapping.Action;
                    dr["QuoteWerksField"] = mapping.QuoteWerksField;
                    dr["QuoteWerksLabel"] = mapping.QuoteWerksLabel;
                    dr["DataType"] = mapping.DataType;
                    dr["StringValue"] = mapping.StringValue;
                    dr["DecimalValue"] = mapping.DecimalValue;
                    dr["DateValue"] = mapping.DateValue;

                    _MappedFields.Rows.Add(dr);
                }
                {
                    EnableButton(btnAll);
                    EnableButton(btnSoldTo);
                    EnableButton(btnShipTo);
                    EnableButton(btnBillTo);
                    EnableButton(btnClearDeals);
                }
            }
            catch (OperationCanceledException)
            { }
            catch (Exception ex)
            {
                if (us.EventViewerEnabled)
                {
                    SOLRINEXFunctions.WriteToEventLog(_ProductName, ex.ToString(),
                        EventLogEntryType.Error, 2005);
                }

                MessageController.ShowMessage(this, "Unexpected Error(2005): " +
                    ex.Message,
                    SystemIcons.Error, _ProductName);
            }
            lblProcessingMessage.Text = "";
            return _MappedFields.Rows.Count;
        }

        /// <summary>
        /// Return in the search box clicks Search, which does nothing while the box is empty and
        /// Search is disabled.
        /// </summary>
        private void txtSearchField_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btnSearch.PerformClick();
            }
        }

        /// <summary>
        /// Writes the Sold To section. With a deal selected, its id becomes the document's Sold To
        /// deal id and the integration data gets the CRM name and the deal's cc_email; with none,
        /// the deal id is cleared. The selected address and the mapped fields that apply to Sold To
        /// are then written. In single-button mode the form closes afterwards, and any error is
        /// shown under 2013 and closes the form.
        /// </summary>
        private void btnSoldTo_Click(object sender, EventArgs e)
        {
            lblProcessingMessage.Text = "Adding...";
            try
            {
                string sDealId = "";

                if (dgvDeals.SelectedRows.Count != 0)
                {
                    sDealId = dgvDeals.SelectedRows[0].Cells["DealId"].Value.ToString();
                    _dh.SoldToCMOppRecID = sDealId;

                    // A deal in the default currency leaves the document's alternate currency as
                    // it was.
                    if (dgvDeals.SelectedRows[0].Cells["Currency"].Value.ToString() != _defaultCurrency)
                    { _dh.AlternateCurrency = dgvDeals.SelectedRows[0].Cells["Currency"].Value.ToString(); }

                    
                    // The integration data is rebuilt from the document's current value for this
                    // CRM, changed, and written back whole.
                    IntegrationData integrationData = new IntegrationData(_dh.IntegrationData, _crmManager.CRM);
                    integrationData.LinkedCRM = _crmManager.CRM.ToString();
                    integrationData.cc_email = dgvDeals.SelectedRows[0].Cells["cc_email"].Value.ToString();
                    _dh.IntegrationData = integrationData.Value; // new json value
                }
                else
                { _dh.SoldToCMOppRecID = sDealId; }

                _QuoteWerksAddress.QWAddress = SetAddressFields();
                // The mapped fields are written after the address.
                _QuoteWerksAddress.Update(QuoteWerks.ContactType.cntSoldTo);

                UpdateMappedFields(QuoteWerks.ContactType.cntSoldTo);

                lblProcessingMessage.Text = "";

                if (_SingleButtonAdd)
                { btnClose.PerformClick(); }
            }
            catch (System.Exception ex)
            {
                MessageController.ShowMessage(this, "Unexpected Error(2013): " +
                    ex.Message,
                    SystemIcons.Error, _ProductName);

                Close();
            }
        }

        /// <summary>
        /// Writes the selected address and the Ship To mapped fields; unlike Sold To, no deal data
        /// is written. An error is shown under 2014 and closes the form.
        /// </summary>
        private void btnShipTo_Click(object sender, EventArgs e)
        {
            try
            {
                _QuoteWerksAddress.QWAddress = SetAddressFields();
                _QuoteWerksAddress.Update(QuoteWerks.ContactType.cntShipTo);

                UpdateMappedFields(QuoteWerks.ContactType.cntShipTo);
            }
            catch (System.Exception ex)
            {
                MessageController.ShowMessage(this, "Unexpected Error(2014): " +
                    ex.Message,
                    SystemIcons.Error, _ProductName);

                Close();
            }
        }

        /// <summary>
        /// Writes the selected address and the Bill To mapped fields; no deal data is written. An
        /// error is shown under 2015 and closes the form.
        /// </summary>
        private void btnBillTo_Click(object sender, EventArgs e)
        {
            try
            {
                _QuoteWerksAddress.QWAddress = SetAddressFields();
                _QuoteWerksAddress.Update(QuoteWerks.ContactType.cntBillTo);

                UpdateMappedFields(QuoteWerks.ContactType.cntBillTo);
            }
            catch (System.Exception ex)
            {
                MessageController.ShowMessage(this, "Unexpected Error(2015): " +
                    ex.Message,
                    SystemIcons.Error, _ProductName);

                Close();
            }
        }

        /// <summary>
        /// Runs Sold To, Ship To and Bill To in that order, then Close. PerformClick raises Click
        /// only for a button that is visible and enabled, so a hidden Bill To is skipped.
        /// </summary>
        private void btnAll_Click(object sender, EventArgs e)
        {
            btnSoldTo.PerformClick();
            btnShipTo.PerformClick();
            btnBillTo.PerformClick();
            btnClose.PerformClick();
        }

        /// <summary>
        /// Copies the selected contact row into a new ContactSearchResult. The ids are parsed from
        /// the cell text, so those cells must hold whole numbers. A selected row is required, which
        /// the caller has checked.
        /// </summary>
        private ContactSearchResult SetContactFields()
        {
            ContactSearchResult sr = new ContactSearchResult();
            sr.CompanyName = dgvContactList.SelectedRows[0].Cells["CompanyName"].Value.ToString();
            sr.ContactName = dgvContactList.SelectedRows[0].Cells["ContactName"].Value.ToString();
            sr.PrimaryEmail = dgvContactList.SelectedRows[0].Cells["PrimaryEmail"].Value.ToString();
            sr.PrimaryPhone = dgvContactList.SelectedRows[0].Cells["PrimaryPhone"].Value.ToString();
            sr.ContactId = int.Parse(dgvContactList.SelectedRows[0].Cells["ContactId"].Value.ToString());
            sr.CompanyId = int.Parse(dgvContactList.SelectedRows[0].Cells["CompanyId"].Value.ToString());

            return sr;
        }

        /// <summary>
        /// Builds an address from the selected address row, or returns an empty one when the grid
        /// has no rows; when rows are present, a selected row is required. Every column is read,
        /// hidden or not, so the hidden ones must stay in InitialiseAddressTable.
        /// </summary>
        private QWAddress SetAddressFields()
        {
            QWAddress qwa = new QWAddress();
            if (dgvAddressList.RowCount != 0)
            {
                qwa.AddressType = dgvAddressList.SelectedRows[0].Cells["AddressType"].Value.ToString();
                qwa.Address1 = dgvAddressList.SelectedRows[0].Cells["Address1"].Value.ToString();
                qwa.Address2 = dgvAddressList.SelectedRows[0].Cells["Address2"].Value.ToString();
                qwa.Address3 = dgvAddressList.SelectedRows[0].Cells["Address3"].Value.ToString();
                qwa.City = dgvAddressList.SelectedRows[0].Cells["City"].Value.ToString();
                qwa.State = dgvAddressList.SelectedRows[0].Cells["State"].Value.ToString();
                qwa.Country = dgvAddressList.SelectedRows[0].Cells["Country"].Value.ToString();
                qwa.PostalCode = dgvAddressList.SelectedRows[0].Cells["PostalCode"].Value.ToString();
                qwa.OriginalAddress = dgvAddressList.SelectedRows[0].Cells["OriginalAddress"].Value.ToString();
                qwa.FormattedAddress = dgvAddressList.SelectedRows[0].Cells["FormattedAddress"].Value.ToString();
                qwa.Phone = dgvAddressList.SelectedRows[0].Cells["Phone"].Value.ToString();
                qwa.PhoneExt = dgvAddressList.SelectedRows[0].Cells["PhoneExt"].Value.ToString();
                qwa.Mobile = dgvAddressList.SelectedRows[0].Cells["Mobile"].Value.ToString();
                qwa.Fax = dgvAddressList.SelectedRows[0].Cells["Fax"].Value.ToString();
                qwa.FaxExt = dgvAddressList.SelectedRows[0].Cells["FaxExt"].Value.ToString();
            }
            return qwa;
        }

        /// <summary>
        /// Keeps Sold To 6 pixels left of Ship To and at least 30 from the form's left edge. With
        /// the designer values (Ship To at 212, Sold To 75 wide) this gives 131. If a longer
        /// caption makes Sold To 200 wide, 212 - 200 - 6 = 6, so the minimum form width grows by 24
        /// and Sold To sits at 30. The anchor is narrowed to Bottom while the minimum size changes,
        /// so the growth does not move the button with the right edge, and is then restored.
        /// </summary>
        private void btnSoldTo_SizeChanged(object sender, EventArgs e)
        {
            int soldToLeft = btnShipTo.Location.X - btnSoldTo.Width - 6;
            if (soldToLeft < 30)
            {
                btnSoldTo.Anchor = AnchorStyles.Bottom;
                MinimumSize = new Size(MinimumSize.Width + (30 - soldToLeft),
                    MinimumSize.Height);
                btnSoldTo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                soldToLeft = 30;
            }
            btnSoldTo.Location = new Point(soldToLeft, btnSoldTo.Location.Y);
        }

        /// <summary>
        /// Places Ship To 6 pixels left of Bill To, or of All when Bill To fields are hidden, then
        /// places Sold To again, since its position depends on Ship To.
        /// </summary>
        private void btnShipTo_SizeChanged(object sender, EventArgs e)
        {
            if (_HideBillToFields)
            { btnShipTo.Location = new Point(btnAll.Location.X - btnShipTo.Width - 6, btnShipTo.Location.Y); }
            else
            { btnShipTo.Location = new Point(btnBillTo.Location.X - btnShipTo.Width - 6, btnShipTo.Location.Y); }

            btnSoldTo_SizeChanged(new object(), new EventArgs());
        }

        /// <summary>
        /// Places Bill To 6 pixels left of All unless Bill To fields are hidden.
        /// </summary>
        private void btnBillTo_SizeChanged(object sender, EventArgs e)
        {
            if (!_HideBillToFields)
            { btnBillTo.Location = new Point(btnAll.Location.X - btnBillTo.Width - 6, btnBillTo.Location.Y); }
        }

        /// <summary>
        /// Clearing every selection keeps the mapped-field grid for display only.
        /// </summary>
        private void dgvMappedFields_SelectionChanged(object sender, EventArgs e)
        {
            dgvMappedFields.ClearSelection();
        }

        /// <summary>
        /// Writes each mapped field that applies to the given section into the document header,
        /// picking the value column by DataType. A row of any other type throws, which ends the
        /// loop with earlier rows already written; the add button's handler then shows the error
        /// and closes the form.
        /// </summary>
        private void UpdateMappedFields(QuoteWerks.ContactType contactType)
        {
            foreach (System.Data.DataRow Row in _MappedFields.Rows)
            {
                if (MappedFieldApplies(contactType, Row["Action"].ToString()))
                {
                    switch (Row["DataType"])
                    {
                        case qwType.qwText:
                            {
                                string QWField = Row["QuoteWerksField"].ToString();
                                // A name starting with "***" is a per-section field, and the
                                // prefix is replaced by the ContactType name without its "cnt".
                                // For example, "***Name" becomes "SoldToName" for Sold To. A field name
                                // shorter than three characters makes Substring throw. Decimal and
                                // date fields never get this prefix handling.
                                if (QWField.Substring(0, 3) == "***")
                                { QWField = contactType.ToString().Substring(3) + QWField.Substring(3); }
                                if (QWField == "AlternateCurrency")
                                { QWField = "AlternateCurrencyIdentifier"; }
                                _QWApp.DocFunctions.SetDocumentHeaderValue(QWField, Row["StringValue"], true);
                                break;
                            }
                        case qwType.qwNumber:
                            {
                                _QWApp.DocFunctions.SetDocumentHeaderValue(Row["QuoteWerksField"].ToString(), Row["DecimalValue"], true);
                                break;
                            }
                        case qwType.qwDate:
                            {
                                _QWApp.DocFunctions.SetDocumentHeaderValue(Row["QuoteWerksField"].ToString(), Row["DateValue"], true);
                                break;
                            }
                        default:
                            throw new Exception("Unknown qwType Encountered");
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether a mapped row is written for one section. Rows with the action
        /// RetrieveAddress apply to all three sections. Any other action is compared from its ninth
        /// character: an action of "RetrieveShipTo" yields "ShipTo" and matches only cntShipTo.
        /// </summary>
        private bool MappedFieldApplies(QuoteWerks.ContactType contactType, string Action)
        {
            if (Action == "RetrieveAddress")
            { return true; }
            // Every action other than "RetrieveAddress" must carry the ContactType name without its
            // "cnt" from its ninth character on, such as ShipTo, to match that section's button. An action
            // shorter than eight characters makes Substring throw, which ends the whole update.
            if (Action.Substring(8) == contactType.ToString().Substring(3))
            { return true; }

            return false;
        }

        /// <summary>
        /// Re-splits the grid on the newly shown tab, matching on the tab's displayed text.
        /// </summary>
        private void tabDetails_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (tabDetails.SelectedTab.Text)
            {
                case "Deals":
                    SetColumnWidthsDeals();
                    break;

                case "Addresses":
                    SetColumnWidthsAddresses();
                    break;

                case "Fields":
                    SetColumnWidthsMappedFields();
                    break;
            }
        }

        /// <summary>
        /// Draws each tab label through the shared helper with a dark blue brush.
        /// </summary>
        private void tabDetails_DrawItem(object sender, DrawItemEventArgs e)
        {
            SOLRINEXFunctions.SetTabFont(tabDetails, e, Brushes.DarkBlue);
        }

        /// <summary>
        /// Fills the deals table for a company and contact and selects one deal. It does nothing
        /// when deals are disabled, and it loads only when exactly one contact row is selected,
        /// passing CancellationToken.None to the REST call. Deals are sorted newest first. The
        /// first row is selected when the document has no Sold To deal id or that id is the first
        /// row's; otherwise the row with that id is selected, if there is one. Errors are shown
        /// under 2012.
        /// </summary>
        private async Task<int> GetDeals(int CompanyId, int ContactId )
        {
            if (_crmManager.DisableDeals)
            { return 0; }

            _DisplayDeals.Rows.Clear();
            
            try
            {
                if (dgvContactList.Rows.GetRowCount(DataGridViewElementStates.Selected) == 1)
                {
                    lblProcessingMessage.Text = "Loading Deals...";

                    List<DealOpportunity> DealOpps = _crmManager.RestAPI
                        ? await _crmManager.GetDealsOpps(CompanyId, ContactId, CancellationToken.None)
                        : _crmManager.GetDealsOpps(CompanyId, ContactId);
                        
                    foreach (DealOpportunity DealOpp in DealOpps)
                    {
                        System.Data.DataRow dr = _DisplayDeals.NewRow();
                        dr["DealID"] = DealOpp.Id;
                        dr["AddTime"] = DealOpp.AddTime;
                        dr["Title"] = DealOpp.Title;
                        dr["Value"] = DealOpp.Value;
                        dr["Currency"] = DealOpp.Currency;
                        dr["cc_email"] = DealOpp.cc_email;

                        _DisplayDeals.Rows.Add(dr);
                    }
                    if (dgvDeals.RowCount == 0)
                    {
                        lblMessage.Text = "No deals found!!!";
                        lblMessage.Visible = true;
                        // Index 1 is Addresses here, because the deals tab is always present when
                        // this code runs.
                        tabDetails.SelectedIndex = 1;
                    }
                    else
                    {
                        tabDetails.SelectedIndex = 0;
                        dgvDeals.Sort(dgvDeals.Columns["AddTime"], ListSortDirection.Descending);
                        btnClearDeals.Visible = true;
                        if (_dh.SoldToCMOppRecID == "" || _dh.SoldToCMOppRecID == dgvDeals.Rows[0].Cells["DealId"].Value.ToString())
                        { dgvDeals.Rows[0].Selected = true; }
                        else
                        {
                            foreach (DataGridViewRow Row in dgvDeals.Rows)
                            { if (Row.Cells["DealId"].Value.ToString() == _dh.SoldToCMOppRecID) { Row.Selected = true; break; } }
                        }
                        lblMessage.Visible = false;
                    }
                    lblProcessingMessage.Text = "";
                }
            }
            catch (System.Exception ex)
            {
                MessageController.ShowMessage(this, "Unexpected Error(2012): " +
                    ex.Message,
                    SystemIcons.Error, _ProductName);
            }

            return _DisplayDeals.Rows.Count;
        }

        /// <summary>
        /// Puts the form back to its empty state. It sets both loading flags so binding starts no
        /// detail loads, disables every add button and Close, replaces and rebinds all four tables,
        /// and enables Close again. A reset alone leaves the flags set until the next search clears
        /// the contact flag.
        /// </summary>
        private void ResetForm()
        {
            _loadingContactTable = true;
            _loadingDealsTable = true;

            DisableButton(btnSoldTo);
            DisableButton(btnShipTo);
            DisableButton(btnBillTo);
            DisableButton(btnAll);
            DisableButton(btnClose);
            DisableButton(btnClearDeals);

            // New tables rather than cleared ones, so the grids regenerate their columns on rebind
            // and the Initialise methods apply their hidden flags and widths again.
            _DisplayResults = new System.Data.DataTable();
            _DisplayAddresses = new System.Data.DataTable();
            _MappedFields = new System.Data.DataTable();
            _DisplayDeals = new System.Data.DataTable();

            lblMessage.Text = "";
            lblMessage.Visible = false;

            // Each Initialise method adds columns to a table just created above, so they must run
            // after those assignments.
            InitialiseResultTable();
            InitialiseAddressTable();
            InitialiseMappedFieldsTable();
            InitialiseDealsTable();

            EnableButton(btnClose);
        }

        /// <summary>
        /// Shows the CRM's search hint beside the box for 2000 ms each time the box gets focus.
        /// </summary>
        private void txtSearchField_Enter(object sender, EventArgs e)
        {
            TextBox sItem = (TextBox)sender;
            int showNotificationDuration = 2000;

            ttSearchField.Show(_crmManager.ResourceManager.GetString("txtSearchToolTip"), sItem, showNotificationDuration);
        }

        /// <summary>
        /// Deselects every deal row. Each deselection raises dgvDeals_SelectionChanged, which, once
        /// no row is left selected, reloads addresses and fields for deal 0. The deals menu is
        /// replaced with an empty one.
        /// </summary>
        private void btnClearDeals_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dr in dgvDeals.Rows)
            { dr.Selected = false; }
            btnClearDeals.Visible = false;
            dgvDeals.ContextMenuStrip = new ContextMenuStrip();
        }

        private void tsmnuOpenDeal_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the selected company's page in the CRM through the shell, using the URL built by
        /// the CRM manager.
        /// </summary>
        private void tsmiOpenCompany_Click(object sender, EventArgs e)
        {
            if (dgvContactList.SelectedRows.Count > 0)
            {
                Process.Start(_crmManager.OpenCompanyURL(dgvContactList.SelectedRows[0].Cells["CompanyId"].Value.ToString()));
            }

        }

        /// <summary>
        /// Opens the selected contact's page in the CRM through the shell, using the URL built by
        /// the CRM manager.
        /// </summary>
        private void tsmiOpenContact_Click(object sender, EventArgs e)
        {
            if (dgvContactList.SelectedRows.Count > 0)
            {
                Process.Start(_crmManager.OpenContactURL(dgvContactList.SelectedRows[0].Cells["ContactId"].Value.ToString()));
            }
        }

        /// <summary>
        /// Opens the selected deal's page in the CRM through the shell, using the URL built by the
        /// CRM manager.
        /// </summary>
        private void tsmiOpenDeal_Click(object sender, EventArgs e)
        {
            if (dgvDeals.SelectedRows.Count > 0)
            {
                Process.Start(_crmManager.OpenDealURL(dgvDeals.SelectedRows[0].Cells["DealId"].Value.ToString()));
            }
        }

        /// <summary>
        /// The title-bar help button shows the help for this CRM through the UI manager.
        /// </summary>
        private void ContactLookup_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            uIManager.DisplayHelp(_crmManager);
        }

        #endregion ContactLookup_WindowsControlEvents

        #region ContactLookup_SuppliedWindowGenerateCode

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the context menus and the tooltip created with it in
            // InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires their events. Search starts disabled with
        /// grey colours until text is typed, the form stays on top, and its minimum size of 575 by
        /// 445 can be widened at run time by btnSoldTo_SizeChanged. The contact and deals grids
        /// allow one selected row at a time, and every grid is read-only with its headers hidden.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            txtSearchField = new System.Windows.Forms.TextBox();
            btnSearch = new System.Windows.Forms.Button();
            dgvContactList = new System.Windows.Forms.DataGridView();
            cnmuContactList = new System.Windows.Forms.ContextMenuStrip(components);
            tsmiOpenCompany = new System.Windows.Forms.ToolStripMenuItem();
            tsmiOpenContact = new System.Windows.Forms.ToolStripMenuItem();
            btnSoldTo = new System.Windows.Forms.Button();
            btnShipTo = new System.Windows.Forms.Button();
            btnBillTo = new System.Windows.Forms.Button();
            btnAll = new System.Windows.Forms.Button();
            btnClose = new System.Windows.Forms.Button();
            dgvAddressList = new System.Windows.Forms.DataGridView();
            rbOrganization = new System.Windows.Forms.RadioButton();
            rbPerson = new System.Windows.Forms.RadioButton();
            gbLookup = new System.Windows.Forms.GroupBox();
            lblMessage = new System.Windows.Forms.Label();
            dgvMappedFields = new System.Windows.Forms.DataGridView();
            tabDetails = new System.Windows.Forms.TabControl();
            tabpgDeals = new System.Windows.Forms.TabPage();
            dgvDeals = new System.Windows.Forms.DataGridView();
            cnmuDeals = new System.Windows.Forms.ContextMenuStrip(components);
            tsmiOpenDeal = new System.Windows.Forms.ToolStripMenuItem();
            tabpgAddresses = new System.Windows.Forms.TabPage();
            tabpgFields = new System.Windows.Forms.TabPage();
            btnClearDeals = new System.Windows.Forms.Button();
            lblProcessingMessage = new System.Windows.Forms.Label();
            ttSearchField = new System.Windows.Forms.ToolTip(components);
            ((System.ComponentModel.ISupportInitialize)dgvContactList).BeginInit();
            cnmuContactList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvAddressList).BeginInit();
            gbLookup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvMappedFields).BeginInit();
            tabDetails.SuspendLayout();
            tabpgDeals.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvDeals).BeginInit();
            cnmuDeals.SuspendLayout();
            tabpgAddresses.SuspendLayout();
            tabpgFields.SuspendLayout();
            SuspendLayout();
            // 
            // txtSearchField
            // 
            txtSearchField.Location = new System.Drawing.Point(264, 13);
            txtSearchField.Name = "txtSearchField";
            txtSearchField.Size = new System.Drawing.Size(151, 20);
            txtSearchField.TabIndex = 1;
            txtSearchField.TextChanged += new System.EventHandler(txtSearchField_TextChanged);
            txtSearchField.Enter += new System.EventHandler(txtSearchField_Enter);
            txtSearchField.KeyDown += new KeyEventHandler(txtSearchField_KeyDown);
            // 
            // btnSearch
            // 
            btnSearch.BackColor = System.Drawing.SystemColors.ControlLightLight;
            btnSearch.Enabled = false;
            btnSearch.ForeColor = System.Drawing.SystemColors.GrayText;
            btnSearch.Location = new System.Drawing.Point(421, 13);
            btnSearch.Name = "btnSearch";
            btnSearch.Size = new System.Drawing.Size(75, 23);
            btnSearch.TabIndex = 3;
            btnSearch.Text = "Search";
            btnSearch.UseVisualStyleBackColor = false;
            btnSearch.Click += new System.EventHandler(btnSearch_Click);
            // 
            // dgvContactList
            // 
            dgvContactList.AllowUserToAddRows = false;
            dgvContactList.AllowUserToDeleteRows = false;
            dgvContactList.AllowUserToResizeColumns = false;
            dgvContactList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            dgvContactList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvContactList.ColumnHeadersVisible = false;
            dgvContactList.ContextMenuStrip = cnmuContactList;
            dgvContactList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            dgvContactList.Location = new System.Drawing.Point(26, 67);
            dgvContactList.MultiSelect = false;
            dgvContactList.Name = "dgvContactList";
            dgvContactList.ReadOnly = true;
            dgvContactList.RowHeadersVisible = false;
            dgvContactList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dgvContactList.Size = new System.Drawing.Size(500, 146);
            dgvContactList.TabIndex = 4;
            dgvContactList.SelectionChanged += new System.EventHandler(dgvContactList_SelectionChanged);
            // 
            // cnmuContactList
            // 
            cnmuContactList.Items.AddRange(new ToolStripItem[] { tsmiOpenCompany, tsmiOpenContact });
            cnmuContactList.Name = "cnmuContactList";
            cnmuContactList.Size = new System.Drawing.Size(159, 48);
            // 
            // tsmiOpenCompany
            // 
            tsmiOpenCompany.Name = "tsmiOpenCompany";
            tsmiOpenCompany.Size = new System.Drawing.Size(158, 22);
            tsmiOpenCompany.Text = "Open Company";
            tsmiOpenCompany.Click += new System.EventHandler(tsmiOpenCompany_Click);
            // 
            // tsmiOpenContact
            // 
            tsmiOpenContact.Name = "tsmiOpenContact";
            tsmiOpenContact.Size = new System.Drawing.Size(158, 22);
            tsmiOpenContact.Text = "Open Contact";
            tsmiOpenContact.Click += new System.EventHandler(tsmiOpenContact_Click);
            // 
            // btnSoldTo
            // 
            btnSoldTo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSoldTo.AutoSize = true;
            btnSoldTo.Location = new System.Drawing.Point(131, 416);
            btnSoldTo.Name = "btnSoldTo";
            btnSoldTo.Size = new System.Drawing.Size(75, 23);
            btnSoldTo.TabIndex = 5;
            btnSoldTo.Text = "Sold To";
            btnSoldTo.UseVisualStyleBackColor = true;
            btnSoldTo.SizeChanged += new System.EventHandler(btnSoldTo_SizeChanged);
            btnSoldTo.Click += new System.EventHandler(btnSoldTo_Click);
            // 
            // btnShipTo
            // 
            btnShipTo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnShipTo.AutoSize = true;
            btnShipTo.Location = new System.Drawing.Point(212, 416);
            btnShipTo.Name = "btnShipTo";
            btnShipTo.Size = new System.Drawing.Size(75, 23);
            btnShipTo.TabIndex = 6;
            btnShipTo.Text = "Ship To";
            btnShipTo.UseVisualStyleBackColor = true;
            btnShipTo.SizeChanged += new System.EventHandler(btnShipTo_SizeChanged);
            btnShipTo.Click += new System.EventHandler(btnShipTo_Click);
            // 
            // btnBillTo
            // 
            btnBillTo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnBillTo.AutoSize = true;
            btnBillTo.Location = new System.Drawing.Point(293, 416);
            btnBillTo.Name = "btnBillTo";
            btnBillTo.Size = new System.Drawing.Size(75, 23);
            btnBillTo.TabIndex = 7;
            btnBillTo.Text = "Bill To";
            btnBillTo.UseVisualStyleBackColor = true;
            btnBillTo.SizeChanged += new System.EventHandler(btnBillTo_SizeChanged);
            btnBillTo.Click += new System.EventHandler(btnBillTo_Click);
            // 
            // btnAll
            // 
            btnAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnAll.Location = new System.Drawing.Point(374, 416);
            btnAll.Name = "btnAll";
            btnAll.Size = new System.Drawing.Size(75, 23);
            btnAll.TabIndex = 8;
            btnAll.Text = "All";
            btnAll.UseVisualStyleBackColor = true;
            btnAll.Click += new System.EventHandler(btnAll_Click);
            // 
            // btnClose
            // 
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.Location = new System.Drawing.Point(455, 416);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(75, 23);
            btnClose.TabIndex = 9;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new System.EventHandler(btnClose_Click);
            // 
            // dgvAddressList
            // 
            dgvAddressList.AllowUserToAddRows = false;
            dgvAddressList.AllowUserToDeleteRows = false;
            dgvAddressList.AllowUserToResizeColumns = false;
            dgvAddressList.AllowUserToResizeRows = false;
            dgvAddressList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvAddressList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvAddressList.ColumnHeadersVisible = false;
            dgvAddressList.Location = new System.Drawing.Point(3, 3);
            dgvAddressList.Name = "dgvAddressList";
            dgvAddressList.ReadOnly = true;
            dgvAddressList.RowHeadersVisible = false;
            dgvAddressList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            dgvAddressList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dgvAddressList.Size = new System.Drawing.Size(490, 117);
            dgvAddressList.TabIndex = 10;
            // 
            // rbOrganization
            // 
            rbOrganization.AutoSize = true;
            rbOrganization.Location = new System.Drawing.Point(54, 14);
            rbOrganization.Name = "rbOrganization";
            rbOrganization.Size = new System.Drawing.Size(84, 17);
            rbOrganization.TabIndex = 11;
            rbOrganization.TabStop = true;
            rbOrganization.Text = "Organization";
            rbOrganization.UseVisualStyleBackColor = true;
            rbOrganization.CheckedChanged += new System.EventHandler(rbOrganization_CheckedChanged);
            // 
            // rbPerson
            // 
            rbPerson.AutoSize = true;
            rbPerson.Location = new System.Drawing.Point(144, 14);
            rbPerson.Name = "rbPerson";
            rbPerson.Size = new System.Drawing.Size(58, 17);
            rbPerson.TabIndex = 12;
            rbPerson.TabStop = true;
            rbPerson.Text = "Person";
            rbPerson.UseVisualStyleBackColor = true;
            rbPerson.CheckedChanged += new System.EventHandler(rbPerson_CheckedChanged);
            // 
            // gbLookup
            // 
            gbLookup.Controls.Add(rbOrganization);
            gbLookup.Controls.Add(rbPerson);
            gbLookup.Location = new System.Drawing.Point(30, 1);
            gbLookup.Name = "gbLookup";
            gbLookup.Size = new System.Drawing.Size(228, 35);
            gbLookup.TabIndex = 13;
            gbLookup.TabStop = false;
            gbLookup.Text = "Lookup:";
            // 
            // lblMessage
            // 
            lblMessage.AutoSize = true;
            lblMessage.BackColor = SystemColors.Highlight;
            lblMessage.Font = new Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblMessage.ForeColor = SystemColors.HighlightText;
            lblMessage.Location = new System.Drawing.Point(264, 36);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new System.Drawing.Size(117, 18);
            lblMessage.TabIndex = 14;
            lblMessage.Text = "No results found";
            lblMessage.Visible = false;
            // 
            // dgvMappedFields
            // 
            dgvMappedFields.AllowUserToAddRows = false;
            dgvMappedFields.AllowUserToDeleteRows = false;
            dgvMappedFields.AllowUserToResizeRows = false;
            dgvMappedFields.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvMappedFields.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvMappedFields.ColumnHeadersVisible = false;
            dgvMappedFields.Location = new System.Drawing.Point(3, 3);
            dgvMappedFields.Name = "dgvMappedFields";
            dgvMappedFields.ReadOnly = true;
            dgvMappedFields.RowHeadersVisible = false;
            dgvMappedFields.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            dgvMappedFields.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dgvMappedFields.Size = new System.Drawing.Size(490, 114);
            dgvMappedFields.TabIndex = 15;
            dgvMappedFields.SelectionChanged += new System.EventHandler(dgvMappedFields_SelectionChanged);
            // 
            // tabDetails
            // 
            tabDetails.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tabDetails.Controls.Add(tabpgDeals);
            tabDetails.Controls.Add(tabpgAddresses);
            tabDetails.Controls.Add(tabpgFields);
            tabDetails.Location = new System.Drawing.Point(26, 219);
            tabDetails.Name = "tabDetails";
            tabDetails.SelectedIndex = 0;
            tabDetails.Size = new System.Drawing.Size(504, 151);
            tabDetails.TabIndex = 17;
            tabDetails.SelectedIndexChanged += new System.EventHandler(tabDetails_SelectedIndexChanged);
            // 
            // tabpgDeals
            // 
            tabpgDeals.Controls.Add(dgvDeals);
            tabpgDeals.Location = new System.Drawing.Point(4, 22);
            tabpgDeals.Name = "tabpgDeals";
            tabpgDeals.Padding = new System.Windows.Forms.Padding(3);
            tabpgDeals.Size = new System.Drawing.Size(496, 125);
            tabpgDeals.TabIndex = 0;
            tabpgDeals.Text = "Deals";
            tabpgDeals.UseVisualStyleBackColor = true;
            // 
            // dgvDeals
            // 
            dgvDeals.AllowUserToAddRows = false;
            dgvDeals.AllowUserToDeleteRows = false;
            dgvDeals.AllowUserToResizeColumns = false;
            dgvDeals.AllowUserToResizeRows = false;
            dgvDeals.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            dgvDeals.CausesValidation = false;
            dgvDeals.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvDeals.ColumnHeadersVisible = false;
            dgvDeals.ContextMenuStrip = cnmuDeals;
            dgvDeals.Location = new System.Drawing.Point(3, 3);
            dgvDeals.MultiSelect = false;
            dgvDeals.Name = "dgvDeals";
            dgvDeals.ReadOnly = true;
            dgvDeals.RowHeadersVisible = false;
            dgvDeals.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            dgvDeals.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dgvDeals.Size = new System.Drawing.Size(490, 119);
            dgvDeals.TabIndex = 11;
            dgvDeals.SelectionChanged += new System.EventHandler(dgvDeals_SelectionChanged);
            // 
            // cnmuDeals
            // 
            cnmuDeals.Items.AddRange(new ToolStripItem[] { tsmiOpenDeal });
            cnmuDeals.Name = "cnmuDeals";
            cnmuDeals.Size = new System.Drawing.Size(130, 26);
            // 
            // tsmiOpenDeal
            // 
            tsmiOpenDeal.Name = "tsmiOpenDeal";
            tsmiOpenDeal.Size = new System.Drawing.Size(129, 22);
            tsmiOpenDeal.Text = "Open Deal";
            tsmiOpenDeal.Click += new System.EventHandler(tsmiOpenDeal_Click);
            // 
            // tabpgAddresses
            // 
            tabpgAddresses.Controls.Add(dgvAddressList);
            tabpgAddresses.Location = new System.Drawing.Point(4, 22);
            tabpgAddresses.Name = "tabpgAddresses";
            tabpgAddresses.Padding = new System.Windows.Forms.Padding(3);
            tabpgAddresses.Size = new System.Drawing.Size(496, 120);
            tabpgAddresses.TabIndex = 1;
            tabpgAddresses.Text = "Addresses";
            tabpgAddresses.UseVisualStyleBackColor = true;
            // 
            // tabpgFields
            // 
            tabpgFields.Controls.Add(dgvMappedFields);
            tabpgFields.Location = new System.Drawing.Point(4, 22);
            tabpgFields.Name = "tabpgFields";
            tabpgFields.Size = new System.Drawing.Size(496, 120);
            tabpgFields.TabIndex = 2;
            tabpgFields.Text = "Fields";
            tabpgFields.UseVisualStyleBackColor = true;
            // 
            // btnClearDeals
            // 
            btnClearDeals.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnClearDeals.Location = new System.Drawing.Point(33, 416);
            btnClearDeals.Name = "btnClearDeals";
            btnClearDeals.Size = new System.Drawing.Size(75, 23);
            btnClearDeals.TabIndex = 18;
            btnClearDeals.Text = "Clear Deal";
            btnClearDeals.UseVisualStyleBackColor = true;
            btnClearDeals.Visible = false;
            btnClearDeals.Click += new System.EventHandler(btnClearDeals_Click);
            // 
            // lblProcessingMessage
            // 
            lblProcessingMessage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblProcessingMessage.AutoSize = true;
            lblProcessingMessage.Font = new Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblProcessingMessage.ForeColor = SystemColors.Highlight;
            lblProcessingMessage.Location = new System.Drawing.Point(33, 377);
            lblProcessingMessage.Name = "lblProcessingMessage";
            lblProcessingMessage.Size = new System.Drawing.Size(0, 15);
            lblProcessingMessage.TabIndex = 19;
            // 
            // ContactLookup
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(559, 451);
            Controls.Add(lblProcessingMessage);
            Controls.Add(btnClearDeals);
            Controls.Add(tabDetails);
            Controls.Add(lblMessage);
            Controls.Add(gbLookup);
            Controls.Add(btnClose);
            Controls.Add(btnAll);
            Controls.Add(btnBillTo);
            Controls.Add(btnShipTo);
            Controls.Add(btnSoldTo);
            Controls.Add(dgvContactList);
            Controls.Add(btnSearch);
            Controls.Add(txtSearchField);
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(575, 445);
            Name = "ContactLookup";
            Text = "Pipedrive Contact Lookup";
            TopMost = true;
            HelpButtonClicked += new CancelEventHandler(ContactLookup_HelpButtonClicked);
            Load += new EventHandler(ContactLookup_Load);
            Resize += new EventHandler(ContactLookup_Resize);
            ((System.ComponentModel.ISupportInitialize)dgvContactList).EndInit();
            cnmuContactList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgvAddressList).EndInit();
            gbLookup.ResumeLayout(false);
            gbLookup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dgvMappedFields).EndInit();
            tabDetails.ResumeLayout(false);
            tabpgDeals.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgvDeals).EndInit();
            cnmuDeals.ResumeLayout(false);
            tabpgAddresses.ResumeLayout(false);
            tabpgFields.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Controls created in InitializeComponent; the Initialise methods bind the grids at run
        /// time, and each grid's columns come from its bound table.
        /// </summary>
        private System.Windows.Forms.TextBox txtSearchField;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.DataGridView dgvContactList;
        private System.Windows.Forms.Button btnSoldTo;
        private System.Windows.Forms.Button btnShipTo;
        private System.Windows.Forms.Button btnBillTo;
        private System.Windows.Forms.Button btnAll;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.DataGridView dgvAddressList;
        private System.Windows.Forms.RadioButton rbOrganization;
        private System.Windows.Forms.RadioButton rbPerson;
        private System.Windows.Forms.GroupBox gbLookup;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.DataGridView dgvMappedFields;
        private System.Windows.Forms.TabControl tabDetails;
        private System.Windows.Forms.TabPage tabpgDeals;
        private System.Windows.Forms.TabPage tabpgAddresses;
        private System.Windows.Forms.TabPage tabpgFields;
        private System.Windows.Forms.DataGridView dgvDeals;
        private System.Windows.Forms.Button btnClearDeals;
        private System.Windows.Forms.ContextMenuStrip cnmuDeals;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpenDeal;
        private System.Windows.Forms.ContextMenuStrip cnmuContactList;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpenCompany;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpenContact;
        private System.Windows.Forms.Label lblProcessingMessage;
        private System.Windows.Forms.ToolTip ttSearchField;

        #endregion ContactLookup_SuppliedWindowGenerateCode
    }
}
