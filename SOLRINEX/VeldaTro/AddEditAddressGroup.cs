/*
 * Builds one address group: a name, a CRM entity and, for each of twelve address and contact
 * slots, one CRM field chosen from that entity's fields. One constructor prepares a new group and
 * the other loads an existing row from the AddressGroups table by Id. The Shown handler then
 * fetches every CRM field asynchronously into a flat table, and SetupComboBoxes binds each slot's
 * drop-down to a filtered, name-sorted copy with a placeholder row first. Changing the entity
 * rebuilds all twelve lists. btnOK validates the choices and writes them into the public
 * AddressGroup, setting AddressGroupAdded only for a new group, so the caller reads both after the
 * dialog closes.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using SOLRINEX.VeldaTro.App_LocalResources;
using SelleTo;

namespace SOLRINEX.VeldaTro
{
    using CRMManager = SOLRINEX.CRMManager.CRMManager;
    public partial class AddEditAddressGroup : Form
    {

        private CRMManager _CRMManager;
        QuoteWerks.Application _QWApp;
        private IEnumerable<Field> _CRMFields;
        /// <summary>
        /// Holds every loaded field of every entity, one row each, and CRMTextFields filters it per
        /// entity. It stays null until the Shown handler creates it.
        /// </summary>
        private DataTable _CRMFieldsTable;
        /// <summary>
        /// Only the add constructor sets this. btnOK adds one to it to get the new group's Id.
        /// </summary>
        private int _HighestAddressGroupId;
        /// <summary>
        /// This is the placeholder used as both the display name and the key of the first row of
        /// every list. A slot left unchosen is therefore saved with this text as its key rather
        /// than an empty one.
        /// </summary>
        private string SelectText = "***None***";
        /// <summary>
        /// Only the edit constructor sets this to true. It decides whether btnOK updates
        /// AddressGroup or creates a new one, and whether the group's own row is skipped in the
        /// name check.
        /// </summary>
        private bool _EditAddressGroup;
        private string _ProductName = LocalResources.txtAppName;
        private UIManager uIManager = new UIManager("AddAddressGroup");
        /// <summary>
        /// This is the result object. Edit mode fills it from the stored row; add mode replaces it
        /// with a new instance on OK.
        /// </summary>
        public AddressGroup AddressGroup;
        /// <summary>
        /// Only an OK that creates a new group sets this. It stays false in edit mode and on
        /// cancel.
        /// </summary>
        public bool AddressGroupAdded;
        /// <summary>
        /// The field is static, so every instance shares one source. Each constructor replaces it,
        /// and OK, Cancel and the load error path dispose it.
        /// </summary>
        private static CancellationTokenSource cancellationTokenSource;
        private AddressGroups _AddressGroups;

        /// <summary>
        /// Prepares an add dialog: the entity list comes from the CRM manager, and the first entity
        /// is preselected. With an empty group table, DefaultIfEmpty yields 0, so the first group
        /// gets Id 1.
        /// </summary>
        public AddEditAddressGroup(QuoteWerks.Application QWApp, CRMManager cRMManager, AddressGroups addressGroups)
        {
            InitializeComponent();
            cancellationTokenSource = new CancellationTokenSource();
            this.Icon = (System.Drawing.Icon)LocalResources.ResourceManager.GetObject("MelroRio");
            this.Text = uIManager.WindowTitle;
            _QWApp = QWApp;
            _CRMManager = cRMManager;
            _AddressGroups = addressGroups;
            // The highest Id is taken when the dialog opens and is the base of the new Id, so with
            // groups 2 and 3 left after deleting group 1 the new group gets Id 4.
            _HighestAddressGroupId = addressGroups.AddressGroupTable.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["Id"])).DefaultIfEmpty().Max();

            foreach (string entity in _CRMManager.Entities)
            {
                cmbEntity.Items.Add(entity);
            }
            cmbEntity.Text = cmbEntity.Items[0].ToString();            
        }

        /// <summary>
        /// Prepares an edit dialog for the group with the given Id by copying the stored row into
        /// AddressGroup. The entity is shown read-only and cannot be changed here. The combo boxes
        /// are selected later in the Shown handler, once the CRM fields are loaded.
        /// </summary>
        public AddEditAddressGroup(QuoteWerks.Application QWApp, CRMManager cRMManager, AddressGroups addressGroups, int Id)
        {
            InitializeComponent();
            cancellationTokenSource = new CancellationTokenSource();
            this.Icon = (System.Drawing.Icon)LocalResources.ResourceManager.GetObject("MelroRio");
            this.Text = uIManager.WindowTitle;

            _QWApp = QWApp;
            _CRMManager = cRMManager;
            _AddressGroups = addressGroups;
            _EditAddressGroup = true;
           
            // CRMTextFields reads the entity from whichever of the two controls is visible, so
            // swapping them here makes it use txtEntity.
            this.cmbEntity.Visible = false;
            this.txtEntity.Visible = true;

            this.AddressGroup = new AddressGroup();
            this.AddressGroup.Id = Id;
            // The row is found through a DataTable filter expression. Each stored slot keeps both
            // the display name and the CRM key of its field.
            DataRow row =   addressGroups.AddressGroupTable.Select("Id = '" + Id.ToString() +"'").FirstOrDefault();
            this.AddressGroup.AddressGroupName = row["AddressGroupName"].ToString();
            this.AddressGroup.Entity = row["Entity"].ToString();            
            this.AddressGroup.Address1 = new AddressField(row["Address1FieldName"].ToString(), row["Address1FieldKey"].ToString());
            this.AddressGroup.Address2 = new AddressField(row["Address2FieldName"].ToString(), row["Address2FieldKey"].ToString());
            this.AddressGroup.Address3 = new AddressField(row["Address3FieldName"].ToString(), row["Address3FieldKey"].ToString());
            this.AddressGroup.City = new AddressField(row["CityFieldName"].ToString(), row["CityFieldKey"].ToString());
            this.AddressGroup.State = new AddressField(row["StateFieldName"].ToString(), row["StateFieldKey"].ToString());
            this.AddressGroup.PostalCode = new AddressField(row["PostalCodeFieldName"].ToString(), row["PostalCodeFieldKey"].ToString());
            this.AddressGroup.Country = new AddressField(row["CountryFieldName"].ToString(), row["CountryFieldKey"].ToString());
            this.AddressGroup.Phone = new AddressField(row["PhoneFieldName"].ToString(), row["PhoneFieldKey"].ToString());
            this.AddressGroup.PhoneExt = new AddressField(row["PhoneExtFieldName"].ToString(), row["PhoneExtFieldKey"].ToString());
            this.AddressGroup.Mobile = new AddressField(row["MobileFieldName"].ToString(), row["MobileFieldKey"].ToString());
            this.AddressGroup.Fax = new AddressField(row["FaxFieldName"].ToString(), row["FaxFieldKey"].ToString());
            this.AddressGroup.FaxExt = new AddressField(row["FaxExtFieldName"].ToString(), row["FaxExtFieldKey"].ToString());
            this.txtEntity.Text = this.AddressGroup.Entity;
            this.cmbEntity.Enabled = false;
        }
                
        /// <summary>
        /// Runs the slow field load after the form is on screen. The name box, OK and Cancel start
        /// disabled and the name box is enabled only after binding, so OK cannot be reached before
        /// the lists have rows. OK is enabled only through the name box's TextChanged handler.
        /// </summary>
        private async void AddEditAddressGroup_Shown(object sender, EventArgs e)
        {          
            try
            {                
                // The lists stay hidden until each is bound; SetUpComboBox shows them one at a
                // time.
                this.cmbAddress1.Visible = 
                    this.cmbAddress2.Visible = 
                    this.cmbAddress3.Visible = 
                    this.cmbCity.Visible =
                    this.cmbState.Visible = 
                    this.cmbPostalCode.Visible = 
                    this.cmbCountry.Visible = 
                    this.cmbPhone.Visible =
                    this.cmbPhoneExt.Visible = 
                    this.cmbMobile.Visible = 
                    this.cmbFax.Visible = 
                    this.cmbFaxExt.Visible = false;

                // The table is created before the await, so a SetupComboBoxes call during the load
                // sees an empty table rather than null.
                _CRMFieldsTable = new DataTable();
                InitialiseCRMFields(_CRMFieldsTable);
                lblLoading.Visible = true;
                // The await resumes on the UI thread, so the rows and controls below are updated
                // there. The token passed here is the one that Cancel and the error path cancel.
                _CRMFields = await _CRMManager.GetFields(cancellationTokenSource.Token);
                
                foreach (Field field in _CRMFields)
                {
                    DataRow row = _CRMFieldsTable.NewRow();
                    row["CRMEntity"] = field.Entity;
                    row["CRMKey"] = field.Key;
                    row["CRMName"] = field.Name;
                    row["CRMFieldType"] = field.FieldType;
                    row["CRMWritable"] = field.Writable;
                    _CRMFieldsTable.Rows.Add(row);
                }

                // In edit mode the lists must be bound before the stored keys are selected,
                // because selecting earlier would find no rows to match.
                SetupComboBoxes();

                if (_EditAddressGroup == true)
                {     
                    // Setting the name fires TextChanged, which enables OK when the stored name is
                    // not empty.
                    this.txtAddressGroupName.Text = this.AddressGroup.AddressGroupName;                    
                    this.cmbAddress1.SelectedValue = this.AddressGroup.Address1.Key;
                    this.cmbAddress2.SelectedValue = this.AddressGroup.Address2.Key;
                    this.cmbAddress3.SelectedValue = this.AddressGroup.Address3.Key;
                    this.cmbCity.SelectedValue = this.AddressGroup.City.Key;
                    this.cmbState.SelectedValue = this.AddressGroup.State.Key;
                    this.cmbPostalCode.SelectedValue = this.AddressGroup.PostalCode.Key;
                    this.cmbCountry.SelectedValue = this.AddressGroup.Country.Key;
                    // Contact slots stored with an empty key are pointed at the placeholder row,
                    // whose key is SelectText.
                    this.cmbPhone.SelectedValue = this.AddressGroup.Phone.Key == "" ? SelectText : this.AddressGroup.Phone.Key;
                    this.cmbPhoneExt.SelectedValue = this.AddressGroup.PhoneExt.Key == "" ? SelectText : this.AddressGroup.PhoneExt.Key;
                    this.cmbMobile.SelectedValue = this.AddressGroup.Mobile.Key == "" ? SelectText : this.AddressGroup.Mobile.Key;
                    this.cmbFax.SelectedValue = this.AddressGroup.Fax.Key == "" ? SelectText : this.AddressGroup.Fax.Key;
                    this.cmbFaxExt.SelectedValue = this.AddressGroup.FaxExt.Key == "" ? SelectText : this.AddressGroup.FaxExt.Key;
                    // A stored key that matches no loaded field (empty, or a field since removed
                    // from the CRM) leaves its box without a row; it shows the placeholder instead.
                    foreach (ComboBox comboBox in new[] { this.cmbAddress1, this.cmbAddress2, this.cmbAddress3, this.cmbCity, this.cmbState, this.cmbPostalCode,
                        this.cmbCountry, this.cmbPhone, this.cmbPhoneExt, this.cmbMobile, this.cmbFax, this.cmbFaxExt })
                    {
                        if (comboBox.SelectedIndex == -1) { comboBox.SelectedIndex = 0; }
                    }
                }

                // Loading is done: the hint is hidden and the name box and Cancel become usable.
                lblLoading.Visible = false;
                this.txtAddressGroupName.Enabled = true;
                this.txtAddressGroupName.Focus();
                this.btnCancel.Enabled = true;
            }
            catch (Exception ex)
            {
                // Any failure in the load or setup shows the error, cancels and releases the token
                // source, clears the manager's token and closes the dialog.
                MessageController.ShowMessage(this, "Unexpected Error (4001): " + ex.Message, "");
                cancellationTokenSource.Cancel();
                cancellationTokenSource.Dispose();
                this._CRMManager.ClearCancellationToken();
                this.Close();
            }
        }

        /// <summary>
        /// Gives a table the five text columns shared by the full field table and each per-entity
        /// list, so ImportRow can copy rows between them by column name.
        /// </summary>
        private void InitialiseCRMFields(DataTable dt)
        { 
            dt.Columns.Add(new DataColumn("CRMEntity"));
            dt.Columns.Add(new DataColumn("CRMKey"));
            dt.Columns.Add(new DataColumn("CRMName"));
            dt.Columns.Add(new DataColumn("CRMFieldType"));
            dt.Columns.Add(new DataColumn("CRMWritable"));
        }

        /// <summary>
        /// Builds one drop-down's rows: the placeholder first, then the current entity's fields
        /// that also pass the manager's StringFilterText expression, sorted by name. An empty
        /// entity yields only the placeholder row.
        /// </summary>
        private DataTable CRMTextFields()
        {
            DataTable dt = new DataTable();
            InitialiseCRMFields(dt);
            DataRow row = dt.NewRow();
            row["CRMKey"] = SelectText;
            row["CRMName"] = SelectText;
            dt.Rows.Add(row);
            string filter = _CRMManager.StringFilterText;
            // Add mode reads the combo box and edit mode reads the read-only text box.
            string entity = cmbEntity.Visible == true ? cmbEntity.Text : txtEntity.Text;

            if (entity != "")
            {
                // Single quotes are doubled for the filter syntax. The manager's expression is
                // wrapped in parentheses so any OR inside it stays within the AND: the entity a'b
                // gives CRMEntity = 'a''b' AND (...).
                foreach (DataRow tdr in _CRMFieldsTable.Select("CRMEntity = '" + entity.Replace("'", "''") + "' AND (" + filter + ")").OrderBy(e => e["CRMName"]).ToArray())
                {
                    dt.ImportRow(tdr);
                }
            }
            
            return dt;
        }

        /// <summary>
        /// Binds one list to a fresh table from CRMTextFields, displaying the name and using the
        /// CRM key as SelectedValue. Each box gets its own table, so although all share the form's
        /// BindingContext, a choice in one box does not move the others.
        /// </summary>
        private void SetUpComboBox(DataTable dt, ComboBox comboBox)
        {
            // One dot is added per bound box to show progress. Refresh repaints at once because
            // the UI thread stays busy until all twelve boxes are bound.
            lblLoading.Text = lblLoading.Text + ".";
            lblLoading.Refresh();
            comboBox.DataSource = this.CRMTextFields();
            comboBox.DisplayMember = "CRMName";
            comboBox.ValueMember = "CRMKey";
            comboBox.BindingContext = this.BindingContext;
            comboBox.Visible = true;
        }

        /// <summary>
        /// Validates and then fills AddressGroup; the caller reads it after Close.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only the seven address slots count toward the check below; the phone, mobile and fax
            // slots may all stay on the placeholder.
            try
            {
                // Make sure at least one address field is selected                
                if (this.cmbAddress1.Text == SelectText && this.cmbAddress2.Text == SelectText && this.cmbAddress3.Text == SelectText && this.cmbCity.Text == SelectText && this.cmbState.Text == SelectText && this.cmbPostalCode.Text == SelectText && this.cmbCountry.Text == SelectText)
                {
                    MessageController.ShowMessage("At least one address field needs to be selected", System.Drawing.SystemIcons.Error, _ProductName);
                    return;
                }

                // Test address group name doesnt already exist
                foreach (DataRow row in _AddressGroups.AddressGroupTable.Rows)
                {
                    // Names compare exactly and case-sensitively, so "Main" and "main" may
                    // coexist. In edit mode the group's own row is skipped by Id, so keeping the
                    // same name is allowed.
                    if (row["AddressGroupName"].ToString() == this.txtAddressGroupName.Text)
                    {
                        if (_EditAddressGroup == true)
                        {
                            if (row["Id"].ToString() == this.AddressGroup.Id.ToString()) { continue; }
                        }                        

                        MessageController.ShowMessage("Address Group Name must be unique", System.Drawing.SystemIcons.Error, _ProductName);
                        return;
                    }
                }

                if (_EditAddressGroup == true)
                {
                    this.AddressGroup.AddressGroupName = this.txtAddressGroupName.Text;                    
                    // Text is the chosen field's display name and SelectedValue is its key; an
                    // unchosen slot is saved with SelectText for both. Entity and Id keep their
                    // loaded values.
                    this.AddressGroup.Address1 = new AddressField(this.cmbAddress1.Text, this.cmbAddress1.SelectedValue.ToString());
                    this.AddressGroup.Address2 = new AddressField(this.cmbAddress2.Text, this.cmbAddress2.SelectedValue.ToString());
                    this.AddressGroup.Address3 = new AddressField(this.cmbAddress3.Text, this.cmbAddress3.SelectedValue.ToString());
                    this.AddressGroup.City = new AddressField(this.cmbCity.Text, this.cmbCity.SelectedValue.ToString());
                    this.AddressGroup.State = new AddressField(this.cmbState.Text, this.cmbState.SelectedValue.ToString());
                    this.AddressGroup.PostalCode = new AddressField(this.cmbPostalCode.Text, this.cmbPostalCode.SelectedValue.ToString());
                    this.AddressGroup.Country = new AddressField(this.cmbCountry.Text, this.cmbCountry.SelectedValue.ToString());
                    this.AddressGroup.Phone = new AddressField(this.cmbPhone.Text, this.cmbPhone.SelectedValue.ToString());
                    this.AddressGroup.PhoneExt = new AddressField(this.cmbPhoneExt.Text, this.cmbPhoneExt.SelectedValue.ToString());
                    this.AddressGroup.Mobile = new AddressField(this.cmbMobile.Text, this.cmbMobile.SelectedValue.ToString());
                    this.AddressGroup.Fax = new AddressField(this.cmbFax.Text, this.cmbFax.SelectedValue.ToString());
                    this.AddressGroup.FaxExt= new AddressField(this.cmbFaxExt.Text, this.cmbFaxExt.SelectedValue.ToString());
                  }
                else
                { 
                    // A new group is created, and AddressGroupAdded set below tells the caller to
                    // add it.
                    this.AddressGroup = new AddressGroup();
                    // The Id is the highest Id at open time plus one.
                    this.AddressGroup.Id = _HighestAddressGroupId + 1;
                    this.AddressGroup.AddressGroupName = this.txtAddressGroupName.Text;
                    this.AddressGroup.Entity = this.cmbEntity.Text;
                    this.AddressGroup.Address1 = new AddressField(this.cmbAddress1.Text, this.cmbAddress1.SelectedValue.ToString());
                    this.AddressGroup.Address2 = new AddressField(this.cmbAddress2.Text, this.cmbAddress2.SelectedValue.ToString());
                    this.AddressGroup.Address3 = new AddressField(this.cmbAddress3.Text, this.cmbAddress3.SelectedValue.ToString());
                    this.AddressGroup.City = new AddressField(this.cmbCity.Text, this.cmbCity.SelectedValue.ToString());
                    this.AddressGroup.State = new AddressField(this.cmbState.Text, this.cmbState.SelectedValue.ToString());
                    this.AddressGroup.PostalCode = new AddressField(this.cmbPostalCode.Text, this.cmbPostalCode.SelectedValue.ToString());
                    this.AddressGroup.Country = new AddressField(this.cmbCountry.Text, this.cmbCountry.SelectedValue.ToString());
                    this.AddressGroup.Phone = new AddressField(this.cmbPhone.Text, this.cmbPhone.SelectedValue.ToString());
                    this.AddressGroup.PhoneExt = new AddressField(this.cmbPhoneExt.Text, this.cmbPhoneExt.SelectedValue.ToString());
                    this.AddressGroup.Mobile = new AddressField(this.cmbMobile.Text, this.cmbMobile.SelectedValue.ToString());
                    this.AddressGroup.Fax = new AddressField(this.cmbFax.Text, this.cmbFax.SelectedValue.ToString());
                    this.AddressGroup.FaxExt = new AddressField(this.cmbFaxExt.Text, this.cmbFaxExt.SelectedValue.ToString());
                    this.AddressGroupAdded = true;
                }

                // The load has finished, so the source is only released, not cancelled, before the
                // manager's token is cleared.
                cancellationTokenSource.Dispose();
                this._CRMManager.ClearCancellationToken();
                this.Close();
            }
            catch (Exception ex)
            {
                // Any failure while building the group is shown, and the dialog stays open.
                MessageController.ShowMessage("Error saving address group - " + ex.Message, System.Drawing.SystemIcons.Error, _ProductName);
            }
        }

        /// <summary>
        /// Cancels any pending field load through the shared token and closes without setting
        /// AddressGroupAdded. In edit mode AddressGroup keeps the values read from the stored row.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {           
            cancellationTokenSource.Cancel();
            cancellationTokenSource.Dispose();
            this._CRMManager.ClearCancellationToken();
            this.Close();
        }

        /// <summary>
        /// OK is usable only while the name is not empty; a name made only of spaces still passes
        /// here.
        /// </summary>
        private void txtAddressGroupName_TextChanged(object sender, EventArgs e)
        {
            if (this.txtAddressGroupName.Text == "")
            {
                btnOK.Enabled = false;
            }
            else
            {
                btnOK.Enabled = true;
            }
        }

        private void AddEditAddressGroup_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            uIManager.DisplayHelp(_CRMManager);
        }

        /// <summary>
        /// Rebinding every list to the newly chosen entity's fields drops all current slot choices.
        /// </summary>
        private void cmbEntity_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetupComboBoxes();
        }

        /// <summary>
        /// Hides all twelve lists, then binds and shows them one at a time in form order. Each bind
        /// goes through SetUpComboBox, which appends another dot to the loading label.
        /// </summary>
        private void SetupComboBoxes()
        {
            this.cmbAddress1.Visible =
                    this.cmbAddress2.Visible =
                    this.cmbAddress3.Visible =
                    this.cmbCity.Visible =
                    this.cmbState.Visible =
                    this.cmbPostalCode.Visible =
                    this.cmbCountry.Visible =
                    this.cmbPhone.Visible =
                    this.cmbPhoneExt.Visible =
                    this.cmbMobile.Visible =
                    this.cmbFax.Visible =
                    this.cmbFaxExt.Visible = false;

            DataTable dt;
            dt = this.CRMTextFields();
            this.SetUpComboBox(dt, this.cmbAddress1);
            this.SetUpComboBox(dt, this.cmbAddress2);
            this.SetUpComboBox(dt, this.cmbAddress3);
            this.SetUpComboBox(dt, this.cmbCity);
            this.SetUpComboBox(dt, this.cmbState);
            this.SetUpComboBox(dt, this.cmbPostalCode);
            this.SetUpComboBox(dt, this.cmbCountry);
            this.SetUpComboBox(dt, this.cmbPhone);
            this.SetUpComboBox(dt, this.cmbPhoneExt);
            this.SetUpComboBox(dt, this.cmbMobile);
            this.SetUpComboBox(dt, this.cmbFax);
            this.SetUpComboBox(dt, this.cmbFaxExt);
        }
    }
}
