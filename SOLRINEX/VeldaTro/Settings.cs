/*
 * Runs the settings dialog for the CRM link. The constructor reads the stored values through
 * VeldaTroSettings and decides which sections show. Settings_Load copies those values into the
 * controls and lays out the account fields for the stored CRM, and btnSave_Click writes them back
 * and closes the form. Changing the CRM or account is a two-step edit driven by btnChangeCRM,
 * whose caption is both the visible state and the value that picks its next action. The _Original
 * fields hold the loaded values, so handlers can tell an edit from a revert and can restore the
 * values on cancel.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SOLRINEX.CRMManager;
using SOLRINEX.VeldaTro.App_LocalResources;
using SelleTo;
using QuoteWerks;

namespace SOLRINEX.VeldaTro
{
    public partial class Settings : Form
    {
        private QuoteWerks.Application _QWApp;
        private string _ProductName;
        /// <summary>
        /// Snapshot of the stored CRM name, taken in Settings_Load. It is compared against the
        /// combo box to detect a CRM change and is restored when the user cancels.
        /// </summary>
        private string _OriginalCRMName;
        private string _OriginalAccount;
        /// <summary>
        /// Filled only when the stored CRM is Odoo; for any other CRM it keeps its default null.
        /// </summary>
        private string _OriginalAccount2;
        private CRMManager.CRMManager _CRMManager;

        /// <summary>
        /// Panel heights used by SetSingleButtonPanelSize: the shorter one when the checkbox is
        /// clear and the label and text box are hidden, the taller one when they show.
        /// </summary>
        private readonly int SingleButtonNotChecked;

        private readonly int SingleButtonChecked;

        /// <summary>
        /// Holds the deal value choice from the radio buttons until btnSave_Click copies it into
        /// _settings.
        /// </summary>
        private DealValueSettingValue dealValueSettingValue;
        /// <summary>
        /// Created only on the Odoo multi-company path of Settings_Load; on every other path it
        /// stays null.
        /// </summary>
        private DataTable _CompanyTab;
        private UIManager uIManager;
        private VeldaTroSettings _settings;


        public Settings(QuoteWerks.Application QWApp,
                        CRMManager.CRMManager crmManager)
        {
            _ProductName = LocalResources.txtAppName;
            SingleButtonNotChecked = 45;
            SingleButtonChecked = 70;
            uIManager = new UIManager("Settings");
            _QWApp = QWApp;
            _CRMManager = crmManager;
            _settings = new VeldaTroSettings(_QWApp);
            InitializeComponent();
            Icon = (Icon)LocalResources.ResourceManager.GetObject("MelroRio");
            Text = uIManager.WindowTitle;
            uIManager.EventSourceOK = false;
            // The CRM-specific sections need both a CRM manager and a stored account. Without
            // either, the form shows only the CRM and account fields.
            if (_CRMManager != null && _settings.Account != "")
            {
                btnAddressGroups.Visible = _CRMManager.AddressGroupsEnabled;
                btnDataLinkMapping.Visible = true;
                pnlSingleButtonAdd.Visible = true;
                gbTaxHandling.Visible = true;
            }
            else
            {
                gbTaxHandling.Visible = false;
                btnDataLinkMapping.Visible = false;
                btnAddressGroups.Visible = false;

                pnlSingleButtonAdd.Visible = false;
            }
        }

        private void btnDataLinkMapping_Click(object sender,
                                       EventArgs e)
        {

            // The dialog object is kept so its DataLinkUpdated flag can be read after the
            // QWWindowPosition call.
            DataLinkMapping f = new DataLinkMapping(_QWApp, _CRMManager);
            QWWindowPosition fp = new QWWindowPosition(_QWApp, f, this, 50);
            // The mapping dialog's result can enable Save but does not disable it over changes
            // already pending.
            btnSave.Enabled = btnSave.Enabled || f.DataLinkUpdated;
        }

        private void Settings_Load(object sender,
                                             EventArgs e)
        {
            // The chained assignment fills the control and the snapshot from the same stored
            // value, so the later comparisons start out equal.
            cmbCRM.Text = _OriginalCRMName = _settings.CRMName;
            txtAccount.Text = _OriginalAccount = _settings.Account;
            // An empty stored CRM name means first-time setup: the CRM list is open for a choice
            // and the account row stays hidden until a CRM is picked.
            if (cmbCRM.Text == "")
            {
                cmbCRM.Enabled = true;
                btnChangeCRM.Visible = false;
                btnSave.Enabled = false;
                lblAccount.Visible = false;
                txtAccount.Visible = false;
                btnDataLinkMapping.Visible = false;
            }
            else
            {
                cmbCRM.Enabled = false;
                btnChangeCRM.Visible = true;
                btnChangeCRM.Text = LocalResources.txtChange;
                btnSave.Enabled = false;
                // With a CRM already configured, the account is locked until the user presses the
                // change button.
                txtAccount.ReadOnly = true;


                switch (cmbCRM.Text)
                {

                    case "ActiveCampaign":
                        lblAccount.Text = ActiveCampaign.txtAccountLabel;
                        break;

                    case "Odoo":
                        lblAccount.Text = Odoo.txtAccountLabel;
                        LblAccount2.Text = Odoo.txtAccountLabel2;
                        LblAccount2.Visible = true;
                        TxtAccount2.Visible = true;
                        TxtAccount2.Text = _OriginalAccount2 = _settings.Account2;
                        TxtAccount2.ReadOnly = true;
                        // The company picker appears only with a CRM manager whose RPC connection
                        // succeeds and whose CRM reports more than one company.
                        if (_CRMManager != null && _CRMManager.RPCConnectionOK() && _CRMManager.MultiCompanyCRM)
                        {
                            lblCompany.Visible = true;
                            cmbCompany.Visible = true;
                            lblCompany.Text = Odoo.txtCompany;
                            _CompanyTab = new DataTable();
                            _CompanyTab.Columns.Add("id", typeof(int));
                            _CompanyTab.Columns.Add("name", typeof(string));
                            BindingSource bindingCombo = new BindingSource();
                            bindingCombo.DataSource = _CompanyTab;
                            // The combo box reads from the company table through the
                            // BindingSource, and ValueMember "id" lets SelectedValue be set from
                            // the stored CompanyId.
                            cmbCompany.DataBindings.Add(new Binding("name", bindingCombo, "id", true));
                            cmbCompany.DataSource = bindingCombo;
                            cmbCompany.ValueMember = "id";
                            cmbCompany.DisplayMember = "name";
                            _CompanyTab.Rows.Clear();
                            _CompanyTab.Clear();
                            foreach (var company in _CRMManager.GetCompanies())
                            {
                                DataRow toAdd = _CompanyTab.NewRow();
                                toAdd["id"] = company.CompanyId;
                                toAdd["name"] = company.Name;
                                _CompanyTab.Rows.Add(toAdd);
                            }

                            // A stored CompanyId of 0 is treated as no saved company, so the combo
                            // box keeps the selection the binding gives it.
                            if (_settings.CompanyId != 0)
                            {
                                cmbCompany.SelectedValue = _settings.CompanyId;
                            }
                            cmbCompany.Enabled = false;
                            btnChangeCRM.Text = LocalResources.txtChange;


                        }
                        else
                        {
                            lblCompany.Visible = false;
                            cmbCompany.Visible = false;
                        }
                        break;

                    // Every stored CRM name other than ActiveCampaign and Odoo is laid out as
                    // Pipedrive.
                    default:
                        lblAccount.Text = Pipedrive.txtAccountLabel;
                        lblAccount.Location = new Point(34, 43);
                        // A Pipedrive setup with no account shows a notice and then clicks the
                        // change button in code, which opens the account field for editing.
                        if (txtAccount.Text == "")
                        {
                            MessageController.ShowMessage(this,
                                              LocalResources.txtSettingsPipedriveCompanyAccountNotSet,
                                              SystemIcons.Information,
                                              _ProductName);
                            btnChangeCRM.PerformClick();
                        }
                        break;

                }
            }
            chkSingleButtonAdd.Checked = _settings.SingleButtonAdd;
            if (chkSingleButtonAdd.Checked)
            {
                // When single-button add is off, the text box keeps its designer default instead
                // of the stored text.
                txtSingleButtonAddText.Text = _settings.SingleButtonAddText;
            }
            SetSingleButtonPanelSize();
            txtSingleButtonAddText.Visible = _settings.SingleButtonAdd;
            lblSingleButtonAddText.Visible = _settings.SingleButtonAdd;


            switch (_settings.DealValueSetting)
            {
                case DealValueSettingValue.IncludeTax:
                    {
                        rbIncludeTax.Checked = true;
                        break;
                    }


                case DealValueSettingValue.CustomField:
                    {
                        rbCustomField.Checked = true;
                        // FindStringExact returns -1 when the stored field name is not in the
                        // list, and that index leaves nothing selected.
                        cmbCustomNumber.SelectedIndex = cmbCustomNumber.FindStringExact(_settings.DealValueCustomField);
                        break;
                    }

                default:
                    rbExcludeTax.Checked = true;
                    break;
            }
            // Copies the stored value directly. In the default case the designer has already
            // checked rbExcludeTax, so setting Checked again raises no event to update this field.
            dealValueSettingValue = _settings.DealValueSetting;
        }

        private void btnSave_Click(object sender,
                                   EventArgs e)
        {

            _settings.SingleButtonAdd = chkSingleButtonAdd.Checked;
            _settings.SingleButtonAddText = txtSingleButtonAddText.Text;


            _settings.DealValueSetting = dealValueSettingValue;
            if (dealValueSettingValue == DealValueSettingValue.CustomField)
            {
                // The custom field name is written only for the CustomField choice, so any
                // previously stored name is left as it was for the other choices.
                _settings.DealValueCustomField = cmbCustomNumber.Text;
            }
            _settings.CRMName = cmbCRM.Text;
            _settings.Account = txtAccount.Text;
            _settings.Account2 = TxtAccount2.Text;
            // Convert.ToInt32 turns a null SelectedValue into 0, which Settings_Load later treats
            // as no company.
            if (_CRMManager != null && _CRMManager.MultiCompanyCRM)
            {
                if (cmbCompany.Items.Count > 0)
                {
                    _settings.CompanyId = Convert.ToInt32(cmbCompany.SelectedValue);
                    _settings.CompanyName = cmbCompany.Text;
                }
            }
            _settings.Save();
            // With the same CRM, or on first setup when the original name was empty, the settings
            // are simply saved.
            if (_OriginalCRMName == cmbCRM.Text || _OriginalCRMName == "")
            {
                MessageController.ShowMessage(this,
                                              LocalResources.txtSettingsSaved,
                                              SystemIcons.Information,
                                              _ProductName);
                this.Close();
            }
            else
            {
                // A switch to a different CRM deletes the stored data link mappings and address
                // groups before the dialog closes.
                _QWApp.SystemSettingDelete(_ProductName, "DataLinkMappings");
                _QWApp.SystemSettingDelete(_ProductName, "AddressGroups");
                MessageController.ShowMessage(this,
                                              LocalResources.txtSettingsSavedWithCRMChange,
                                              SystemIcons.Information,
                                              _ProductName);
                this.Close();
            }

        }

        private void btnCancel_Click(object sender,
                                        EventArgs e)
        {
            this.Close();
        }

        private void chkSingleButtonAdd_CheckedChanged(object sender,
                                               EventArgs e)
        {
            btnSave.Enabled = true;
            txtSingleButtonAddText.Visible = chkSingleButtonAdd.Checked;
            lblSingleButtonAddText.Visible = chkSingleButtonAdd.Checked;
            SetSingleButtonPanelSize();
        }

        private void cmbCRM_SelectedIndexChanged(object sender,
                                                 EventArgs e)
        {
            // The combo box is disabled whenever the CRM is locked, so selection changes made in
            // code while it is locked do nothing here.
            if (cmbCRM.Enabled)
            {
                // Picking a different CRM clears both account fields. Picking the original CRM
                // again restores the saved accounts.
                if (cmbCRM.Text != "" && cmbCRM.Text != _OriginalCRMName)
                {
                    btnChangeCRM.Text = LocalResources.txtSave;
                    btnChangeCRM.Visible = true;
                    btnChangeCRM.Enabled = true;
                    txtAccount.Text = String.Empty;
                    TxtAccount2.Text = String.Empty;
                }
                else
                {
                    txtAccount.Text = _OriginalAccount;
                    TxtAccount2.Text = _OriginalAccount2;
                }
                btnChangeCRM.Text = LocalResources.txtCancel;
                txtAccount.Visible = true;
                txtAccount.ReadOnly = false;
                lblAccount.Visible = true;
                switch (cmbCRM.Text)
                {
                    case "ActiveCampaign":
                        lblAccount.Text = ActiveCampaign.txtAccountLabel;
                        lblAccount.Location = new Point(34, 51);
                        LblAccount2.Visible = false;
                        TxtAccount2.Visible = false;
                        lblCompany.Visible = false;
                        cmbCompany.Visible = false;
                        break;

                    case "Pipedrive":
                        lblAccount.Text = Pipedrive.txtAccountLabel;
                        lblAccount.Location = new Point(34, 43);
                        lblAccount.Visible = true;
                        LblAccount2.Visible = false;
                        TxtAccount2.Visible = false;
                        lblCompany.Visible = false;
                        cmbCompany.Visible = false;
                        break;

                    case "Odoo":
                        lblAccount.Text = Odoo.txtAccountLabel;
                        lblAccount.Location = new Point(34, 43);
                        lblAccount.Visible = true;
                        LblAccount2.Visible = true;
                        LblAccount2.Text = Odoo.txtAccountLabel2;
                        TxtAccount2.Visible = true;
                        // The company row is shown only when a CRM manager exists; its list is
                        // filled only by Settings_Load.
                        if (_CRMManager != null)
                        {
                            lblCompany.Visible = true;
                            cmbCompany.Visible = true;
                        }
                        break;

                }
            }

        }

        private void btnChangeCRM_Click(object sender,
                             EventArgs e)
        {
            // The branch is chosen by comparing the current caption with the literal texts "Save"
            // and "Change". Any other caption, including the cancel text, takes the default
            // branch, which reverts the edit.
            switch (btnChangeCRM.Text)
            {
                case "Save":
                    // Confirmation is asked only when an existing CRM is being replaced. If the
                    // user answers Cancel, the CRM name and both accounts are restored and the
                    // fields are locked again.
                    if (_OriginalCRMName != "" && _OriginalCRMName != cmbCRM.Text)
                    {
                        if (MessageController.ShowMessage(this,
                                            LocalResources.txtChangeCRMConfirmation1 + " "
                                            + cmbCRM.Text + " "
                                            + LocalResources.txtChangeCRMConfirmation2,
                                            SystemIcons.Question,
                                            MessageBoxButtons.OKCancel,
                                            _ProductName) == DialogResult.Cancel)
                        {
                            cmbCRM.Text = _OriginalCRMName;
                            txtAccount.Text = _OriginalAccount;
                            TxtAccount2.Text = _OriginalAccount2;
                            btnChangeCRM.Text = LocalResources.txtChange;
                            txtAccount.ReadOnly = TxtAccount2.ReadOnly = true;
                            cmbCRM.Enabled = false;
                            return;
                        };
                    };
                    // A confirmed or unneeded confirmation falls through to the shared code after
                    // the switch, which locks the choice and lays out the fields for the chosen
                    // CRM.
                    break;

                case "Change":
                    if (cmbCRM.Text != "Odoo")
                    {
                        // Odoo is offered in the list only when it is already the configured CRM.
                        cmbCRM.Items.Remove("Odoo");
                    }
                    cmbCRM.Enabled = true;
                    // The main Save stays disabled while a CRM or account edit is open, until this
                    // button is pressed again to confirm or cancel.
                    btnSave.Enabled = false;
                    btnChangeCRM.Text = LocalResources.txtCancel;
                    if (_CRMManager != null && _CRMManager.MultiCompanyCRM)
                    {
                        cmbCompany.Enabled = true;
                    }
                    else
                    {
                        cmbCompany.Enabled = false;
                    }
                    txtAccount.ReadOnly = false;
                    TxtAccount2.ReadOnly = false;
                    return;


                default:

                    // Cancel path: restores the original CRM and accounts, locks the fields again
                    // and re-enables the main Save.
                    cmbCRM.Enabled = false;
                    btnSave.Enabled = true;
                    btnChangeCRM.Text = LocalResources.txtChange;
                    cmbCRM.Text = _OriginalCRMName;
                    if (cmbCRM.Text == "Odoo")
                    {
                        TxtAccount2.Visible = true;
                        LblAccount2.Visible = true;
                        txtAccount.ReadOnly = true;
                        TxtAccount2.ReadOnly = true;
                        TxtAccount2.Text = _OriginalAccount2;
                    }
                    else
                    {
                        TxtAccount2.Visible = false;
                        LblAccount2.Visible = false;
                    }
                    txtAccount.Text = _OriginalAccount;
                    return;
            }
            // Shared end of the confirm path: the CRM choice is locked and the account fields
            // become read-only. The CRM switch below may unlock them again.
            cmbCRM.Enabled = false;
            btnSave.Enabled = true;
            txtAccount.ReadOnly = TxtAccount2.ReadOnly = true;
            btnChangeCRM.Text = LocalResources.txtChange;
            switch (cmbCRM.Text)
            {
                case "ActiveCampaign":
                    lblAccount.Text = ActiveCampaign.txtAccountLabel;
                    lblAccount.Location = new Point(34, 51);
                    lblAccount.Visible = true;
                    txtAccount.Visible = true;
                    // A blank account keeps the main Save disabled, so a CRM cannot be saved
                    // without an account.
                    if (txtAccount.Text == "")
                    {
                        btnSave.Enabled = false;
                    }
                    LblAccount2.Visible = false;
                    TxtAccount2.Visible = false;
                    lblCompany.Visible = false;
                    cmbCompany.Visible = false;
                    break;
                case "Odoo":
                    lblAccount.Text = Odoo.txtAccountLabel;
                    lblAccount.Location = new Point(34, 51);
                    lblAccount.Visible = true;
                    txtAccount.Visible = true;
                    TxtAccount2.Visible = true;
                    LblAccount2.Visible = true;
                    // For Odoo, a blank first account disables Save and reopens both account
                    // fields for input.
                    if (txtAccount.Text == "")
                    {
                        btnSave.Enabled = false;
                        txtAccount.ReadOnly = TxtAccount2.ReadOnly = false;
                    }
                    cmbCompany.Enabled = false;
                    break;

                default:
                    lblAccount.Text = Pipedrive.txtAccountLabel;
                    lblAccount.Location = new Point(34, 43);
                    lblAccount.Visible = true;
                    txtAccount.Visible = true;
                    if (txtAccount.Text == "")
                    {
                        btnSave.Enabled = false;
                        txtAccount.ReadOnly = false;
                    }
                    LblAccount2.Visible = false;
                    TxtAccount2.Visible = false;
                    lblCompany.Visible = false;
                    cmbCompany.Visible = false;
                    break;
            }
            // After switching to a different CRM, the mapping, address group, deal value and
            // single-button sections are hidden.
            if (_OriginalCRMName != cmbCRM.Text)
            {
                btnDataLinkMapping.Visible = false;
                btnAddressGroups.Visible = false;
                gbTaxHandling.Visible = false;
                pnlSingleButtonAdd.Visible = false;
            }
        }


        private void txtAccount_TextChanged(object sender,
                                               EventArgs e)

        {
            // An account change counts as a new entry only when the field is editable, differs
            // from the snapshot and is longer than five characters. For example, "abc12" with five
            // characters does not switch the button to Save, while "abc123" does.
            if ((txtAccount.Text != ""
                && !txtAccount.ReadOnly
                && txtAccount.Text.Length > 5
                && txtAccount.Text != _OriginalAccount))
            {
                btnChangeCRM.Enabled = true;
                btnChangeCRM.Text = LocalResources.txtSave;
            }
            else
            {
                // Otherwise the button returns to Change only when both the account and the CRM
                // match their snapshots; any other mismatch offers Cancel.
                if (txtAccount.Text == _OriginalAccount
                && cmbCRM.Text == _OriginalCRMName)
                {
                    btnChangeCRM.Text = LocalResources.txtChange;
                }
                else
                {
                    btnChangeCRM.Text = LocalResources.txtCancel;
                }
            }
        }

        private void TxtAccount2_TextChanged(object sender,
                                               EventArgs e)
        {
            // Mirrors txtAccount_TextChanged for the second account field, with the same
            // more-than-five-characters rule.
            if ((TxtAccount2.Text != ""
                && !TxtAccount2.ReadOnly
                && TxtAccount2.Text.Length > 5
                && TxtAccount2.Text != _OriginalAccount2))
            {
                btnChangeCRM.Enabled = true;
                btnChangeCRM.Text = LocalResources.txtSave;
            }
            else
            {
                if (TxtAccount2.Text == _OriginalAccount2
                && cmbCRM.Text == _OriginalCRMName)
                {
                    btnChangeCRM.Text = LocalResources.txtChange;
                }
                else
                {
                    btnChangeCRM.Text = LocalResources.txtCancel;
                }
            }
        }

        private void btnAddressGroups_Click(object sender,
                              EventArgs e)
        {
            UpdateAddressGroups f = new UpdateAddressGroups(_QWApp, _CRMManager);
            QWWindowPosition fp = new QWWindowPosition(_QWApp, f, this, 50);

        }

        private void SetSingleButtonPanelSize()
        {
            // Only the height changes; the width from the designer is kept.
            pnlSingleButtonAdd.Size = new System.Drawing.Size(
                pnlSingleButtonAdd.Width,
                chkSingleButtonAdd.Checked ? SingleButtonChecked : SingleButtonNotChecked);
        }

        private void rbExcludeTax_CheckedChanged(object sender,
                                                   EventArgs e)
        {
            btnSave.Enabled = true;
            // CheckedChanged fires on both the button that loses the check and the one that gains
            // it, so only the newly checked button updates the field.
            if (rbExcludeTax.Checked)
            {
                dealValueSettingValue = DealValueSettingValue.ExcludeTax;
            }
        }

        private void rbIncludeTax_CheckedChanged(object sender,
                                          EventArgs e)
        {
            btnSave.Enabled = true;
            if (rbIncludeTax.Checked)
            {
                dealValueSettingValue = DealValueSettingValue.IncludeTax;
            }
        }

        private void rbCustomField_CheckedChanged(object sender,
                                           EventArgs e)
        {
            // The field picker is shown only while CustomField is chosen. If nothing has been
            // picked yet, it defaults to the first entry (index 0).
            cmbCustomNumber.Visible = rbCustomField.Checked;
            if (rbCustomField.Checked)
            {
                dealValueSettingValue = DealValueSettingValue.CustomField;
                if (cmbCustomNumber.SelectedItem == null)
                {
                    cmbCustomNumber.SelectedIndex = 0;
                }
            }
            btnSave.Enabled = true;
        }

        private void Settings_HelpButtonClicked(object sender,
                                      System.ComponentModel.CancelEventArgs e)
        {
            // With a CRM manager, help comes from uIManager. Without one, a help URL is opened
            // with a version parameter.
            if (_CRMManager != null)
            {
                uIManager.DisplayHelp(_CRMManager);
            }
            else
            {
                string fullVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();
                string truncVersion = fullVersion.Substring(0,fullVersion.LastIndexOf('.'));
                string versionURLParameter = truncVersion.Substring(0, truncVersion.LastIndexOf('.')).Replace(".", "-");
                Process.Start(LocalResources.txtSettingsHelpURL + "?v=" + versionURLParameter);
            }
        }

        private void cmbCustomNumber_SelectedIndexChanged(object sender,
                                          EventArgs e)
        {
            btnSave.Enabled = true;
        }

        private void cmbCompany_SelectedIndexChanged(object sender,
                                          EventArgs e)
        {
            // A company change is treated like an account edit: the change button switches to its
            // save caption, and the main Save is enabled as well.
            btnChangeCRM.Text = LocalResources.txtSave;
            btnSave.Enabled = true;
        }
    }
}
