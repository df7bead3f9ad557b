/*
 * Settings dialog that shows a user's stored CRM integration preferences and writes edits back
 * through UserSettings. Load and the Save handler each build their own UserSettings. As a result,
 * the controls are filled from freshly read values, and a save starts from the stored values and
 * overwrites only what the form shows. The Save button's enabled state comes from a chain: the
 * status-list handlers either disable it or defer to the API token check, which enables it only
 * for a token of the connected CRM's minimum length. Confirming the not-using-CRM option saves at
 * once and skips the status settings.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SOLRINEX.VeldaTro.App_LocalResources;
using SelleTo;
using SelleTo.ExtentionFunctions;
using QuoteWerks;

namespace SOLRINEX.VeldaTro
{
    using CRMManager = SOLRINEX.CRMManager.CRMManager;
    public partial class UserSettingsForm : Form
    {
        private QuoteWerks.Application _QWApp;
        private CRMManager _CRMManager;
        /// <summary>
        /// In this form, this field is read only for EventViewerEnabled: when setting up the UI
        /// manager and when deciding whether to log a failed save.
        /// </summary>
        private UserSettings us;
        private UIManager uIManager = new UIManager("UserSettings");
        /// <summary>
        /// Used as the caption of message boxes and as the event log source name.
        /// </summary>
        private string _ProductName = SOLRINEX.VeldaTro.App_LocalResources.LocalResources.txtAppName;

        public UserSettingsForm(QuoteWerks.Application QWApp, CRMManager cRMManager)
        {
            InitializeComponent();
            this.Icon = (Icon)SOLRINEX.VeldaTro.App_LocalResources.LocalResources.ResourceManager.GetObject("MelroRio");

            this.Text = uIManager.WindowTitle;
            _QWApp = QWApp;
            _CRMManager = cRMManager;
            // Reading the stored settings here means the logging choice is known before any event
            // handler runs.
            us = new UserSettings(QWApp, _CRMManager.CRMName);
            uIManager.EventSourceOK = us.EventViewerEnabled;
            // The label text comes from the CRM-specific resources, so the wording follows the
            // connected CRM.
            chkNotUsingCRM.Text = _CRMManager.ResourceManager.GetString("chkNotUsingCRM");
            lblTaskDays.Text = _CRMManager.ResourceManager.GetString("txtTaskDays");
        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void UserSettingsForm_Load(object sender, EventArgs e)
        {
            // This read is separate from the constructor's, so the values are current when the
            // form opens.
            UserSettings us = new UserSettings(_QWApp, _CRMManager.CRMName);

            txtUserEmail.Text = us.UserEmail;
            txtAPIToken.Text = us.APIToken;
            // With no stored token, the help text is shown in red as a prompt and Save stays off;
            // the help text itself never passes the token check.
            if (txtAPIToken.Text == "")
            {
                txtAPIToken.ForeColor = System.Drawing.Color.Red;
                txtAPIToken.Text = SOLRINEX.VeldaTro.App_LocalResources.LocalResources.txtAPITextHelp;
                btnGetAPIToken.ForeColor = System.Drawing.Color.Red;
                btnSave.Enabled = false;
            }

            // When the CRM offers no default-search choice, the group is hidden and its radios
            // stay at the designer default, LastSearch, which Save then stores.
            if (_CRMManager.DefaultSearchSelection)
            {
                switch (us.DefaultSearch)
                {
                    case DefaultSearch.Organization:
                        rbOrganization.Checked = true;
                        break;
                    case DefaultSearch.Person:
                        rbPerson.Checked = true;
                        break;
                    default:
                        rbLastSearch.Checked = true;
                        break;
                }
            }
            else
                gbDefaultSearch.Visible = false;
            // NumericUpDown.Value throws ArgumentOutOfRangeException if a stored day count lies
            // outside the control's range.
            nupDefaultTaskDays.Value = us.DefaultTaskDays;
            nupDefaultCloseDateDays.Value = us.DefaultCloseDateDays;
            chkUpdateCRMOnAutoSave.Checked = us.UpdateCRMOnAutoSave;
            chkNotUsingCRM.Checked = us.NotUsingCRM;
            // Exactly one radio ends up checked: AllStatus true selects all statuses; otherwise
            // StatusInclusions chooses between inclusions and exceptions. Each of these
            // assignments can fire a CheckedChanged handler that empties the status list.
            rbAllStatus.Checked = us.AllStatus;
            rbStatusinclusions.Checked = !us.AllStatus && us.StatusInclusions;
            rbStatusExceptions.Checked = !us.AllStatus && !us.StatusInclusions;
            // The list is filled after the radios so their handlers cannot wipe it; a stored
            // "Open,Won" shows as two lines.
            if (!us.AllStatus)
            {
                txtStatusList.Lines = us.DocStatusList;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Starting from the stored values keeps settings this form never shows, such as
                // LastSearch and EventViewerEnabled, unchanged on save.
                UserSettings us = new UserSettings(_QWApp, _CRMManager.CRMName);

                us.UserEmail = txtUserEmail.Text;
                us.APIToken = txtAPIToken.Text;
                if (rbOrganization.Checked)
                {
                    us.DefaultSearch = DefaultSearch.Organization;
                }
                else if (rbPerson.Checked)
                {
                    us.DefaultSearch = DefaultSearch.Person;
                }
                else
                {
                    us.DefaultSearch = DefaultSearch.LastSearch;
                }
                us.DefaultTaskDays = (int)nupDefaultTaskDays.Value;
                us.DefaultCloseDateDays = (int)nupDefaultCloseDateDays.Value;
                us.UpdateCRMOnAutoSave = chkUpdateCRMOnAutoSave.Checked;
                // Yes saves immediately with the CRM marked as unused and closes, leaving the
                // status settings as stored. No unchecks the box and returns without saving, so
                // the form stays open.
                if (chkNotUsingCRM.Checked)
                {
                    DialogResult result = MessageController.ShowMessage(this, _CRMManager.ResourceManager.GetString("txtDisableCRMWarning"), SystemIcons.Question, MessageBoxButtons.YesNo, _ProductName);
                    if (result == DialogResult.Yes)
                    {
                        us.NotUsingCRM = chkNotUsingCRM.Checked;
                        us.Save();
                        this.Close();
                        return;
                    }
                    us.NotUsingCRM = false;
                    chkNotUsingCRM.Checked = false;
                    return;
                }

                us.AllStatus = rbAllStatus.Checked;
                // Array.Clear sets the list's entries to null; Save does not write the list while
                // AllStatus is true.
                if (rbAllStatus.Checked)
                {
                    us.StatusInclusions = false;
                    if (us.DocStatusList != null)
                        Array.Clear(us.DocStatusList, 0, us.DocStatusList.Length);
                }
                else
                {
                    us.StatusInclusions = rbStatusinclusions.Checked;
                    // Every line is kept, so {"Open",""} is saved as "Open,".
                    us.DocStatusList = txtStatusList.Lines;
                }

                us.Save();
                MessageController.ShowMessage(this, SOLRINEX.VeldaTro.App_LocalResources.LocalResources.txtSettingsSaved, SystemIcons.Information, _ProductName);
                this.Close();
            }
            catch (Exception ex)
            {
                if (us.EventViewerEnabled)
                {
                    SOLRINEXFunctions.WriteToEventLog(_ProductName, ex.ToString(), EventLogEntryType.Error, 2200);
                }
                MessageController.ShowMessage("Unexpected Error(2200): " + ex.Message, SystemIcons.Error, _ProductName);
            }
        }

        /// <summary>
        /// Opens the token page for the connected CRM by passing a resource string to
        /// Process.Start. Any CRM not matched by the first two cases uses the third resource's
        /// page.
        /// </summary>
        private void btnGetAPIToken_Click(object sender, EventArgs e)
        {
            switch (_CRMManager.CRM)
            {
                case CRMManager.ConnectedCRM.ActiveCampaign:
                    Process.Start(SOLRINEX.VeldaTro.App_LocalResources.ActiveCampaign.txtGetAPITokenURL);
                    break;
                case CRMManager.ConnectedCRM.Odoo:
                    Process.Start(SOLRINEX.VeldaTro.App_LocalResources.Odoo.txtGetAPITokenURL);
                    break;
                default:
                    Process.Start(SOLRINEX.VeldaTro.App_LocalResources.Pipedrive.txtGetAPITokenURL);
                    break;
            }
        }

        /// <summary>
        /// Each radio change clears the list. Save stays enabled only for "all statuses" (and a
        /// valid token) until a status is typed.
        /// </summary>
        private void rbAllStatus_CheckedChanged(object sender, EventArgs e)
        {
            txtStatusList.Visible = !rbAllStatus.Checked;
            txtStatusList.Text = "";
            // The direct call re-evaluates Save even when the list was already empty and so no
            // TextChanged fired.
            txtStatusList_TextChanged(sender, e);
        }

        /// <summary>
        /// Setting Text to "" raises TextChanged only if the text actually changed, so the explicit
        /// check still disables Save when the box was already empty. Typing a status re-enables
        /// Save through txtStatusList_TextChanged.
        /// </summary>
        private void rbStatusinclusions_CheckedChanged(object sender, EventArgs e)
        {
            txtStatusList.Visible = rbStatusinclusions.Checked;
            txtStatusList.Text = "";
            if (txtStatusList.Text == "")
                btnSave.Enabled = false;
        }

        /// <summary>
        /// Works the same way as the inclusions handler; only the radio that controls visibility
        /// differs.
        /// </summary>
        private void rbStatusExceptions_CheckedChanged(object sender, EventArgs e)
        {
            txtStatusList.Visible = rbStatusExceptions.Checked;
            txtStatusList.Text = "";
            if (txtStatusList.Text == "")
                btnSave.Enabled = false;
        }

        /// <summary>
        /// A trailing blank last line is not counted. For example, {"Open",""} counts 1 and leaves
        /// Save to the token check, while {" "} counts 0 and disables it.
        /// </summary>
        private void txtStatusList_TextChanged(object sender, EventArgs e)
        {
            // With all statuses selected, the list does not matter and the token alone decides.
            if (rbAllStatus.Checked)
                txtAPIToken_TextChanged(sender, e);
            else if (txtStatusList.Text == "")
                btnSave.Enabled = false;
            else if ((txtStatusList.Lines.Count() - (string.IsNullOrWhiteSpace(txtStatusList.Lines.Last()) ? 1 : 0)) <= 0)
                btnSave.Enabled = false;
            else
                txtAPIToken_TextChanged(sender, e);
        }

        private void UserSettingsForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            uIManager.DisplayHelp(_CRMManager);

        }

        private void txtAPIToken_Enter(object sender, EventArgs e)
        {
            // Clears the box on every entry, including a stored token. If the box held text, the
            // resulting TextChanged disables Save until a full-length token is entered. The red
            // highlighting is also reset.
            txtAPIToken.Text = "";
            txtAPIToken.ForeColor = Color.Black;
            btnGetAPIToken.ForeColor = Color.Black;
        }

        /// <summary>
        /// Any CRM other than the three checked here never enables Save, and this check does not
        /// look at the status list.
        /// </summary>
        private void txtAPIToken_TextChanged(object sender, System.EventArgs e)
        {
            // Minimum lengths are 40 for Pipedrive and Odoo and 72 for ActiveCampaign; the help text
            // shown when no token is stored does not count. The status-list handlers enable Save
            // only through this check.
            if (txtAPIToken.Text != SOLRINEX.VeldaTro.App_LocalResources.LocalResources.txtAPITextHelp && (((_CRMManager.CRM == CRMManager.ConnectedCRM.Pipedrive) && (txtAPIToken.Text.Length >= 40)) || ((_CRMManager.CRM == CRMManager.ConnectedCRM.Odoo) && (txtAPIToken.Text.Length >= 40)) || ((_CRMManager.CRM == CRMManager.ConnectedCRM.ActiveCampaign) && (txtAPIToken.Text.Length >= 72))))
                btnSave.Enabled = true;
            else
                btnSave.Enabled = false;
        }

    }
}
