/*
 * Pushes a quote's details into a CRM deal. The quote header is read through the QuoteWerks
 * application object, and the linked deal, pipelines, stages, lost reasons and activities are
 * loaded through the CRMManager; on Update the form creates or edits the deal, adds any typed note
 * and, with RestAPI, sends the mapped fields and a pinned note that links back to the quote. The
 * constructor must run first: it checks the sold-to CRM ids, builds the DataTables behind the
 * combo boxes and grids, and decides whether a deal is linked, leaving InitialiseOK false when it
 * cannot. UpdateCRM_Load then fills the tabs in order: deal, activities, then mapped fields.
 * _DealId is the shared state that switches the form between creating a deal (0) and editing one,
 * and most CRM calls take an awaited path with the shared cancellation token when RestAPI is set
 * and a synchronous path otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Linq;
using SelleTo;
using System.Globalization;
using SOLRINEX.VeldaTro.App_LocalResources;

namespace SOLRINEX.VeldaTro
{
    using CRMManager = SOLRINEX.CRMManager.CRMManager;
    public partial class UpdateCRM : Form
    {
        /// <summary>
        /// Caption passed to the message boxes this form shows.
        /// </summary>
        private string _ProductName = LocalResources.txtAppName;
        private int _DealId;
        private int _CompanyId;
        private int _ContactId;
        /// <summary>
        /// The linked deal as last read by InitialiseDealTab; it stays null while no deal is
        /// linked, which cmbPipeline_SelectedIndexChanged checks before reading its StageId.
        /// </summary>
        private DealOpportunity _DealOpp;
        /// <summary>
        /// Candidate deals for the sold-to company and contact, filled by btnChangeDeal_click and
        /// turned into the deal-title combo's id-to-title list.
        /// </summary>
        private List<DealOpportunity> _dealOpps;
        private QuoteWerks.Application _QWAPP;
        /// <summary>
        /// Last pipeline list from the CRM; only pipelines with at least one stage are copied into
        /// _PipelineTab.
        /// </summary>
        private IEnumerable<Pipeline> _pipelines;
        /// <summary>
        /// Reused by two loops: InitialiseDealTab fills it once per pipeline to test for stages,
        /// and LoadStages fills it for the chosen pipeline before copying it into _StageTab.
        /// </summary>
        private IEnumerable<Stage> _stages;
        private IEnumerable<LostReason> _lostReasons;
        private string _LoggedInUserEmail;

        /// <summary>
        /// False when the constructor finds no valid CRM contact for the quote; in that branch the
        /// list tables, _UserSettings and the company and contact ids are not set up.
        /// </summary>
        public bool InitialiseOK = true;

        /// <summary>
        /// Grid source for dgvActivities. InitialiseActivityTab only appends rows, so a reload
        /// needs a fresh table from InitialiseActivityTable first, as RefreshActivities does.
        /// </summary>
        private DataTable _DisplayActivities;

        /// <summary>
        /// Sentinel for "no close date". It equals the picker's MinDate and starting Value set in
        /// the designer (1 January 2000), where the custom format of a single space shows an empty
        /// box; ValueChanged, MouseDown and Update all compare against it.
        /// </summary>
        private DateTime _NoDate = DateTime.Parse("01/01/2000");

        //Tables used for managing lists.

        private DataTable _PipelineTab;
        private DataTable _StageTab;
        private DataTable _LostReasonsTab;
        /// <summary>
        /// Set by a mouse press on the pipeline combo or a user selection of a pipeline and never
        /// set back to false, so once true it holds for the form's life; it is sent as
        /// PipelineChange and steers the stage choice in LoadStages.
        /// </summary>
        private bool _PipelineChanged;
        /// <summary>
        /// Days added to today when the user first clicks the empty close-date picker; read from
        /// user settings in the constructor.
        /// </summary>
        private int _DefaultCloseDateDays;
        private CRMManager _crmManager;
        private string _defaultCurrency;

        /// <summary>
        /// Static, so one source is shared by every instance of this form; each constructor
        /// replaces it, and Cancel, a finished Update and a failed Update dispose it.
        /// </summary>
        private static CancellationTokenSource cancellationTokenSource;
        private DocumentHeader _dh;
        private VeldaTroSettings _settings;
        /// <summary>
        /// Guards the activity column widths: the grid's columns exist only after
        /// InitialiseActivityTable binds the table, and a resize before that would find no columns.
        /// </summary>
        private bool _ActivitiesInitialised = false;
        private IntegrationData _IntegrationData;
        private UIManager uIManager;
        /// <summary>
        /// Rows sent on Update; filled by GetMappedFields and shown in the disabled, read-only
        /// Fields grid.
        /// </summary>
        private DataTable _MappedFields;
        private UserSettings _UserSettings;

        /// <summary>
        /// Builds the form for the current quote. All set-up that does not wait on the CRM happens
        /// here, so the Load handler can assume the tables exist whenever InitialiseOK is true.
        /// </summary>
        public UpdateCRM(QuoteWerks.Application QWApp, CRMManager cRMManager)
        {
            InitializeComponent();
            Icon = (Icon)LocalResources.ResourceManager.GetObject("MelroRio");
            // Owner drawing makes tabUpdCRM_DrawItem paint each tab caption.
            tabUpdCRM.DrawMode = TabDrawMode.OwnerDrawFixed;
            tabUpdCRM.DrawItem += tabUpdCRM_DrawItem;

            // The Products tab is taken out of the tab control, so its radio buttons are never
            // shown, although the controls and their handlers still exist.
            tabUpdCRM.TabPages.Remove(tabProducts);  
            tabActivities.Text = cRMManager.ResourceManager.GetString("txtTabActivities");
            lblNoActivitiesFound.Text = cRMManager.ResourceManager.GetString("txtNoActivitiesFound");

            _crmManager = cRMManager;
            uIManager = new UIManager("UpdateCRM",_crmManager);
            this.Text = uIManager.WindowTitle;
            // A new source per form; because the field is static this replaces the one an earlier
            // instance used.
            cancellationTokenSource = new CancellationTokenSource();
            chkPinToDeal.Visible = cRMManager.PinnedNotes;
            _QWAPP = QWApp;
            SystemSettings systemSettings = new SystemSettings(_QWAPP);
            _defaultCurrency = systemSettings.DefaultCurrency;
            _dh = new DocumentHeader(QWApp);
            // Parsed from the header's integration string for the connected CRM; LinkedCRM is
            // checked below, and cc_email is written back after a new Pipedrive deal is created.
            _IntegrationData = new IntegrationData(_dh.IntegrationData,_crmManager.CRM);
            _LoggedInUserEmail = QWApp.GetMacro("&APP_LoggedInUserEmail");
            // Every later lookup, create and update needs the sold-to company and contact ids, so
            // the tables, deal id and user settings are only prepared when the CRM accepts both.
            if (_crmManager.ValidContactIDs(_dh.SoldToCMCompanyRecID, _dh.SoldToCMContactRecID))
            {
                InitialisePipelineTable();
                InitialiseStageTable();
                InitialiseLostReasonTable();
                // A deal counts as linked only when SoldToCMOppRecID parses to a non-zero number
                // and the integration data names this CRM. For example "1234" with LinkedCRM
                // naming another CRM goes to the else branch, which resets _DealId because
                // TryParse has already stored 1234 in it.
                if (int.TryParse(_dh.SoldToCMOppRecID, out _DealId) && _DealId != 0 && _IntegrationData.LinkedCRM == _crmManager.CRMName)
                    InitialiseActivityTable();
                else
                {
                    _DealId = 0;
                    // With no linked deal the activity controls are hidden, Update is disabled,
                    // and btnCopyName offers the quote name as the title of a new deal; Load
                    // enables Update only once btnCopyName is hidden again.
                    lblNotLinkedToDeal.Visible = true;
                    btnAddActivity.Visible = false;
                    dgvActivities.Visible = false;
                    btnUpdate.Enabled = false;
                    btnCopyName.Visible = true;
                }
                // These ids go into every deal, activity and mapped-field request below.
                _CompanyId = int.Parse(_dh.SoldToCMCompanyRecID);
                _ContactId = int.Parse(_dh.SoldToCMContactRecID);
                // _UserSettings is read in every catch block of this form to decide on event
                // logging, and it is only created in this branch.
                _UserSettings = new UserSettings(QWApp,_crmManager.CRMName);
                _DefaultCloseDateDays = _UserSettings.DefaultCloseDateDays;
            }
            else
            {
                QWWindowPosition Position = new QWWindowPosition(_QWAPP);
                MessageController.ShowMessage("Quote is not linked to a CRM contact",
                                                                  SystemIcons.Information, _ProductName);
                // The caller sees InitialiseOK false; nothing CRM-related was prepared.
                InitialiseOK = false;
            }

            // Read by GetQuoteTotal to pick which quote total feeds the deal value.
            _settings = new VeldaTroSettings(QWApp);


        }

        /// <summary>
        /// Loads the tabs after the form appears. Update stays disabled while loading; activities
        /// and mapped fields load only when InitialiseDealTab returns true, and Update is then
        /// enabled unless btnCopyName is showing, which means no deal is linked and no title has
        /// been typed.
        /// </summary>
        private async void UpdateCRM_Load(object sender, EventArgs e)
        {
            btnUpdate.Enabled = false;
            try
            {
                if (await InitialiseDealTab())
                {
                    await InitialiseActivityTab();
                    InitialiseMappedFieldsTable();
                    InitialiseFieldsTab();
                    btnUpdate.Enabled = !btnCopyName.Visible;
                }
                // The Open button appears only when the CRM returns a non-empty deal URL and a
                // deal is linked; its caption carries the CRM name.
                btnOpenInCRM.Visible = _crmManager.OpenDealURL(_DealId.ToString())!= string.Empty
                                        && _DealId != 0;
                btnOpenInCRM.Text = "Open in " + _crmManager.CRMName;
                lblMessage.Text = "Deal loaded";
            }
            catch (Exception ex)
            {
                // Error 2016 covers anything thrown while loading; it is logged only when the user
                // enabled event logging, and always shown.
                if (_UserSettings.EventViewerEnabled)
                    SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2016);

                MessageController.ShowMessage(this, "Unexpected Error(2016): " + ex.Message, SystemIcons.Error, _ProductName);
            }
        }

        /// <summary>
        /// Public entry point for reloading the activity grid. The table is rebuilt before the
        /// reload because InitialiseActivityTab appends; being async void, callers carry on before
        /// the reload finishes.
        /// </summary>
        public async void RefreshActivities()
        {
            lblLoadingActivities.Visible = true;
            dgvActivities.Visible = false;
            InitialiseActivityTable();
            await InitialiseActivityTab();
        }

        /// <summary>
        /// Switches the deal title into edit mode: the read-only title is replaced by a combo of
        /// the contact's deals, or, when there are none, by the title box made editable. Save and
        /// Update are adjusted so Update waits until Save is pressed.
        /// </summary>
        private async void btnChangeDeal_click(object sender, EventArgs e)
        {
            try
            {
                btnChangeDeal.Visible = false;
                btnSaveDeal.Visible = true;
                txtDealTitle.Visible = false;
                lblLoadingDeals.Visible = true;
                btnUpdate.Enabled = false;
                // Both paths return the deals for the same company and contact; only the REST path
                // can be cancelled.
                if (_crmManager.RestAPI)
                    _dealOpps = await _crmManager.GetDealsOpps(_CompanyId,_ContactId, cancellationTokenSource.Token);
                else
                    _dealOpps = _crmManager.GetDealsOpps(_CompanyId, _ContactId);

                // With no existing deals the user can only type a new title into the text box.
                if (_dealOpps.Count() == 0)
                {
                    txtDealTitle.ReadOnly = false;
                    txtDealTitle.Visible = true;
                }
                else
                {
                    txtDealTitle.Visible = false;
                    // Keyed by deal id; a repeated id from the CRM would make Add throw, which is
                    // reported as error 2022.
                    var DealTitles = new Dictionary<int, string>();
                    foreach (DealOpportunity DealOpp in _dealOpps)
                    {
                        DealTitles.Add(DealOpp.Id, DealOpp.Title);
                    }

                    // A bound dictionary gives KeyValuePair items, so "Value" shows the title and
                    // "Key" makes SelectedValue the int id; setting SelectedValue to the current
                    // _DealId preselects the linked deal, and 0 matches nothing.
                    cmbDealTitle.DataSource = new BindingSource(DealTitles, null);
                    cmbDealTitle.DisplayMember = "Value";
                    cmbDealTitle.ValueMember = "Key";
                    // Preselects the linked deal in the list.
                    cmbDealTitle.SelectedValue = _DealId;
                    lblLoadingDeals.Visible = false;
                    cmbDealTitle.Visible = true;
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                if (_UserSettings.EventViewerEnabled)
                    SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2022);

                MessageController.ShowMessage(this, "Unexpected Error(2022): " + ex.Message, SystemIcons.Error, _ProductName);
            }
        }

        /// <summary>
        /// Applies the deal chosen in the combo, or checks the typed title, then restores the
        /// read-only title view and refreshes the mapped fields. A blank title stops here with a
        /// message and leaves edit mode open.
        /// </summary>
        private async void btnSaveDeal_Click(object sender, EventArgs e)
        {
            try
            {
                
                // Only a non-empty combo text switches deals; the text is copied to the title
                // first so the title box shows the choice.
                if (cmbDealTitle.Visible && cmbDealTitle.Text != "")
                {
                    txtDealTitle.Text = cmbDealTitle.Text;
                    // Text typed into the combo that matches no listed deal leaves SelectedValue
                    // null, so the quote is unlinked (header id "0") and the activity controls are
                    // hidden.
                    if (cmbDealTitle.SelectedValue == null)
                    {
                        _dh.SoldToCMOppRecID ="0";
                        _DealId = 0;
                        btnOpenInCRM.Visible = false;
                        lblNoActivitiesFound.Visible = true;
                        dgvActivities.Visible = false;
                        btnAddActivity.Visible = false;
                    }
                    else
                    {
                        // The header keeps the id as text; the unboxing cast works because the
                        // dictionary keys are ints.
                        _dh.SoldToCMOppRecID = cmbDealTitle.SelectedValue.ToString();
                        _DealId = (int)cmbDealTitle.SelectedValue;
                        btnOpenInCRM.Visible = true;
                    }
                    // InitialiseDealTab reloads values, pipelines and stages for the new _DealId;
                    // with 0 it prepares the form for a new deal instead.
                    if (await InitialiseDealTab())
                    {
                        RefreshActivities();
                        MessageController.ShowMessage(this, "Deal changed successfully", "");
                    }

                }
                // && binds tighter than ||, so this reads as (combo shown and empty) or (combo
                // hidden and title box empty).
                if (cmbDealTitle.Visible && cmbDealTitle.Text == "" || !cmbDealTitle.Visible && txtDealTitle.Text == "")
                {
                    MessageController.ShowMessage(this, "Deal title can't be blank!", "");
                    return;
                }
                
                // Mapped fields are read again from the quote so the Fields tab matches what
                // Update will send.
                InitialiseMappedFieldsTable();
                InitialiseFieldsTab();
                cmbDealTitle.Visible = false;
                txtDealTitle.Visible = true;
                txtDealTitle.ReadOnly = true;
                btnSaveDeal.Visible = false;
                btnChangeDeal.Visible = true;
                btnChangeDeal.Enabled = true;
                btnUpdate.Enabled = true;
                lblMessage.Text = "";

            }
            catch (Exception ex)
            {
                if (_UserSettings.EventViewerEnabled)
                    SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2022);

                MessageController.ShowMessage(this, "Unexpected Error(2022): " + ex.Message, SystemIcons.Error, _ProductName);
            }
            
        }

        /// <summary>
        /// Cancel runs before Dispose so any awaited CRM request ends with
        /// OperationCanceledException, which the handlers catch quietly; the manager's token is
        /// cleared and the form closes.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            cancellationTokenSource.Cancel();
            cancellationTokenSource.Dispose();
            _crmManager.ClearCancellationToken();
            Close();
        }

        /// <summary>
        /// Fills the Deal tab. Returns true when everything loaded and false when cancelled or on
        /// error 2021. With a linked deal it shows the deal's values, currency, status and stage;
        /// with none it prepares an editable title for a new deal. Both cases load the pipelines
        /// and select one.
        /// </summary>
        private async Task<bool> InitialiseDealTab()
        {
            try
            {
                btnChangeDeal.Enabled = false;
                // The close-date and probability controls are shown or hidden per CRM.
                lblCloseDate.Visible = _crmManager.CloseDateEnabled;
                dteCloseDate.Visible = _crmManager.CloseDateEnabled;
                cmbProbability.Visible = _crmManager.ProbabilityEnabled;
                lblProbability.Visible = _crmManager.ProbabilityEnabled;
                if (_DealId != 0)
                {
                    if (_crmManager.RestAPI)
                        _DealOpp = await _crmManager.GetDealOppById(_DealId, cancellationTokenSource.Token);
                    else
                        _DealOpp = _crmManager.GetDealOppById(_DealId);

                    txtDealTitle.Text = _DealOpp.Title;
                    // The value is shown as current-culture currency with two decimals, for
                    // example 1234.5 as "$1,234.50" in en-US; txtDealValue_Leave and Update parse
                    // that text back.
                    txtDealValue.Text = string.Format(CultureInfo.CurrentCulture, "{0:C2}", _DealOpp.Value);
                    cmbProbability.Text = _crmManager.ProbabilityEnabled ? _DealOpp.Probability.ToString() : "";
                    // Switching to Short format replaces the blank custom format so the deal's
                    // date appears; the text is written in the current culture's short date form.
                    if (_crmManager.CloseDateEnabled && _DealOpp.ExpectedCloseDate != null)
                    {
                        dteCloseDate.Format = DateTimePickerFormat.Short;
                        dteCloseDate.Text = ((DateTime)_DealOpp.ExpectedCloseDate).ToString("d");
                    }
                    // The alternate-currency box appears only when the quote has an alternate
                    // currency that is set, not "(None)" and not the default. For example with
                    // default USD and alternate EUR, a deal in EUR shows the box as "EUR",
                    // checked; setting Checked raises chkAltCurrency_CheckedChanged, which
                    // relabels and recomputes the quote total.
                    if (_dh.AlternateCurrency != "" && _dh.AlternateCurrency != "(None)"
                                                                 && _dh.AlternateCurrency != _defaultCurrency)
                    {
                        chkAltCurrency.Text = _dh.AlternateCurrency;
                        chkAltCurrency.Visible = true;
                        chkAltCurrency.Checked = _DealOpp.Currency == _dh.AlternateCurrency;
                    }
                    else
                    {
                        chkAltCurrency.Checked = false;
                        chkAltCurrency.Visible = false;
                    }   
                    // The deal value label names the deal's own currency when it differs from the
                    // default; Update compares this label text with "Deal Value" to choose the
                    // currency it sends.
                    if (_DealOpp.Currency != _defaultCurrency)
                        lblDealValue.Text = "Deal Value(" + _DealOpp.Currency+")";

                }
                

                lblMessage.Text = "Loading Deal...";
      
                // The quote total label names the alternate currency only when that box is
                // checked.
                if (chkAltCurrency.Checked)
                    lblQuoteTotal.Text = "Quote Total(" + _dh.AlternateCurrency + ")";
                txtQuoteTotal.Text = GetQuoteTotal();

                // Both combos stay hidden behind "Loading..." labels; the pipeline label also
                // tells cmbPipeline_SelectedIndexChanged to ignore changes made while loading.
                cmbPipeline.Visible = false;
                cmbStage.Visible = false;
                lblLoadingPipelines.Visible = true;
                lblLoadingStages.Visible = true;

                // The table is cleared because this method runs again whenever the linked deal is
                // switched. While the pipeline loading label shows, cmbPipeline_SelectedIndexChanged
                // ignores the selection changes that clearing and refilling the list raise.
                _PipelineTab.Clear();
                if (_crmManager.RestAPI)
                    _pipelines = await _crmManager.GetAllPipelines(cancellationTokenSource.Token);
                else
                    _pipelines = _crmManager.GetAllPipelines(); 

                // One stage request is made per pipeline, so a CRM with five pipelines costs five
                // stage calls here before any stage is shown.
                foreach (Pipeline p in _pipelines)
                {
                    if (_crmManager.RestAPI)
                        _stages = await _crmManager.GetStagesForPipeline(p.Id,cancellationTokenSource.Token);
                    else
                        _stages = _crmManager.GetStagesForPipeline(p.Id);

                    // Only pipelines with at least one stage are listed, so a stage can always be
                    // chosen for a listed pipeline.
                    if (_stages.Count() != 0)
                    {
                        DataRow pipelineRow = _PipelineTab.NewRow();
                        pipelineRow["id"] = p.Id;
                        pipelineRow["name"] = p.Name;
                        pipelineRow["deal_probability"] = p.DealProbability;
                        _PipelineTab.Rows.Add(pipelineRow);
                    }
                }
                
                
                if (_DealId != 0)
                {
                    // The cast below needs at least one pipeline row. With none, SelectedValue is
                    // null, the cast throws, and the error is reported as 2021. The stages are
                    // loaded once, here, with the deal's stage (the selection handler ignores the
                    // changes made while loading).
                    cmbPipeline.SelectedValue = _DealOpp.PipelineId;
                    LoadStages((int)cmbPipeline.SelectedValue, _DealOpp.StageId);
                }
                else
                {
                    // The first pipeline is selected and its stages loaded here (Mono's bound
                    // combo drops the selection when a second row is added, so it is set here).
                    cmbPipeline.SelectedIndex = 0;
                    LoadStages((int)cmbPipeline.SelectedValue, 0);
                }
                // Probability is editable only when the CRM supports it and the selected
                // pipeline's deal_probability flag is true; DealProbabilityEnabled needs that
                // pipeline id to be in _PipelineTab.
                cmbProbability.Enabled = _crmManager.ProbabilityEnabled && DealProbabilityEnabled((int)cmbPipeline.SelectedValue);
                lblLoadingPipelines.Visible = false;
                cmbPipeline.Visible = true;
                // A new deal has no status, so the status group is hidden and the title box made
                // editable; Change is hidden because there is no deal to switch from.
                if (_DealId == 0)
                {
                    btnChangeDeal.Visible = false;
                    txtDealTitle.ReadOnly = false;
                    gbDealStatus.Visible = false;
                }
                else
                {
                    btnChangeDeal.Enabled = true;
                    gbDealStatus.Visible = true;
                    // Checking a radio button raises its handler: Open recomputes the probability
                    // from the stage, and Lost shows the lost-reason combo when the CRM requires
                    // one. An unknown status leaves all three unchecked.
                    switch (_DealOpp.Status)
                    {
                        case DealOppStatus.open:
                            rbOpen.Checked = true;
                            break;
                        case DealOppStatus.won:
                            rbWon.Checked = true;
                            break;
                        case DealOppStatus.lost:
                            rbLost.Checked = true;
                            break;
                        default:
                            rbOpen.Checked = false;
                            rbWon.Checked = false;
                            rbLost.Checked = false;
                            break;
                    }
                }
                // Lost reasons are read synchronously, with no REST or cancellable path.
                if (_crmManager.LostReasonRequired)
                {
                    LoadLostReasons();
                }

                return true;
            }
            catch (OperationCanceledException)
            {
                // Cancellation returns false without a message, so Load skips the other tabs.
                return false;
            }
            catch (Exception ex)
            {
                if (_UserSettings.EventViewerEnabled)
                    SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2021);

                MessageController.ShowMessage(this, "Unexpected Error(2021): " + ex.Message, SystemIcons.Error, _ProductName);
                return false;
            }
    
        }

        /// <summary>
        /// Builds the pipeline table and binds it to cmbPipeline once; later loads clear and refill
        /// this same table so the binding keeps working.
        /// </summary>
        private void InitialisePipelineTable()
        {
            _PipelineTab = new DataTable();
            _PipelineTab.Columns.Add(new DataColumn("id", typeof(Int32)));
            _PipelineTab.Columns.Add(new DataColumn("name"));
            _PipelineTab.Columns.Add(new DataColumn("deal_probability", typeof(Boolean)));
            BindingSource bsPipelines = new BindingSource();
            bsPipelines.DataSource = _PipelineTab;
            cmbPipeline.DataBindings.Add(new Binding("name", bsPipelines, "id", true));
            // With ValueMember "id" the combo's SelectedValue is the Int32 pipeline id, which the
            // casts in this form rely on.
            cmbPipeline.DataSource = bsPipelines;
            cmbPipeline.ValueMember = "id";
            cmbPipeline.DisplayMember = "name";

        }

        /// <summary>
        /// Same pattern as the pipeline table, but deal_probability here is an Int32 percentage
        /// that SetProbability reads.
        /// </summary>
        private void InitialiseStageTable()
        {
            _StageTab = new DataTable();
            _StageTab.Columns.Add(new DataColumn("id", typeof(Int32)));
            _StageTab.Columns.Add(new DataColumn("name"));
            // Holds each stage's default probability, compared with the typed value in
            // SetProbability.
            _StageTab.Columns.Add(new DataColumn("deal_probability", typeof(Int32)));
            BindingSource bsStages = new BindingSource();
            bsStages.DataSource = _StageTab;
            cmbStage.DataBindings.Add(new Binding("name", bsStages, "id", true));
            cmbStage.DataSource = bsStages;
            cmbStage.ValueMember = "id";
            cmbStage.DisplayMember = "name";
        }

        /// <summary>
        /// Same binding pattern; Update reads SelectedValue as the reason id and Text as the reason
        /// name.
        /// </summary>
        private void InitialiseLostReasonTable()
        {
            _LostReasonsTab = new DataTable();
            _LostReasonsTab.Columns.Add(new DataColumn("id", typeof(Int32)));
            _LostReasonsTab.Columns.Add(new DataColumn("name"));
            BindingSource bsLostReasons = new BindingSource();
            bsLostReasons.DataSource = _LostReasonsTab;
            cmbLostReason.DataBindings.Add(new Binding("name", bsLostReasons, "id", true));
            cmbLostReason.DataSource = bsLostReasons;
            cmbLostReason.ValueMember = "id";
            cmbLostReason.DisplayMember = "name";
        }

        /// <summary>
        /// Refills the stage list for one pipeline and selects a stage. Being async void, the
        /// caller does not wait: on the REST path the caller resumes at the first await, before the
        /// stages arrive and before the stage combo is shown again. Errors are reported as 2021.
        /// </summary>
        private async void LoadStages(int PipelineId, int StageId)
        {
            try
            {
                cmbStage.Visible = false;
                lblLoadingStages.Visible = true;

                _StageTab.Rows.Clear();
                _StageTab.Clear();

                // The stage request is cancellable only on the REST path.
                if (_crmManager.RestAPI)
                    _stages = await _crmManager.GetStagesForPipeline(PipelineId, cancellationTokenSource.Token);
                else
                    _stages = _crmManager.GetStagesForPipeline(PipelineId);
                foreach (Stage s in _stages)
                {
                    DataRow StageRow = _StageTab.NewRow();
                    StageRow["id"] = s.Id;
                    StageRow["name"] = s.Name;
                    StageRow["deal_probability"] = s.DealProbability;
                    _StageTab.Rows.Add(StageRow);
                }
                // Selection rule: a user-changed pipeline with no stage id gets the first stage,
                // and an explicit stage id is selected by value. Otherwise the first stage is
                // selected, the binding's default position.
                if (_PipelineChanged && StageId == 0)
                    cmbStage.SelectedIndex = 0;
                else if (StageId != 0)
                    cmbStage.SelectedValue = StageId;
                else
                    cmbStage.SelectedIndex = 0;

                // The selected stage's id must be in _StageTab for SetProbability; an empty stage
                // list leaves SelectedValue null and the cast throws, reported as error 2021.
                if (_crmManager.ProbabilityEnabled)
                    SetProbability((int)cmbStage.SelectedValue);

                lblLoadingStages.Visible = false;
                cmbStage.Visible = true;
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                if (_UserSettings.EventViewerEnabled)
                    SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2021);

                MessageController.ShowMessage(this, "Unexpected Error(2021): " + ex.Message, SystemIcons.Error, _ProductName);
            }
        }

        /// <summary>
        /// Refills the lost-reason list from the CRM; the combo stays bound to the same table, so
        /// clearing and re-adding rows is enough.
        /// </summary>
        private void LoadLostReasons()
        {
            cmbLostReason.Enabled = true;
            _LostReasonsTab.Rows.Clear();
            _LostReasonsTab.Clear();

           _lostReasons = _crmManager.GetLostReasons();
            foreach (LostReason s in _lostReasons)
            {
               
                DataRow LostReasonRow = _LostReasonsTab.NewRow();
                LostReasonRow["id"] = s.Id;
                LostReasonRow["name"] = s.Name;
                _LostReasonsTab.Rows.Add(LostReasonRow);
            }
        }

        /// <summary>
        /// Looks up a pipeline's deal_probability flag. The filter compares the Int32 column with a
        /// quoted string, which the DataTable expression converts; for id 5 the filter is "id =
        /// '5'". The id must be present, because the first matching row is indexed directly.
        /// </summary>
        private bool DealProbabilityEnabled(int Pipelineid)
        {
            return (bool)_PipelineTab.Select("id = '" + Pipelineid.ToString() + "'")[0]["deal_probability"];
        }

        /// <summary>
        /// Fills the activity grid for the linked deal. Returns true when loaded, even with no
        /// activities, and false with no deal, on cancel or on error 2023. Rows are appended to
        /// _DisplayActivities, so the table must be fresh before each call.
        /// </summary>
        private async Task<bool> InitialiseActivityTab()
        {
            if (_DealId != 0)
            {
                lblMessage.Text = _crmManager.ResourceManager.GetString("txtLoadingActivities");

                try
                {
                    IEnumerable<Activity> Activities;
                    if (_crmManager.RestAPI)
                        Activities = await _crmManager.GetActivitiesForDeal(_DealId, cancellationTokenSource.Token);
                    else
                        Activities = _crmManager.GetActivitiesForDeal(_DealId);

                    // An empty list shows the "not found" label instead of the grid.
                    if (Activities.Count() == 0)
                    {
                        lblLoadingActivities.Visible = false;
                        lblNoActivitiesFound.Visible = true;
                        lblMessage.Text = "";
                        return true;
                    }
                    else
                    {

                        miActivityMenuDone.Text = _crmManager.ResourceManager.GetString("txtActivityMarkAsDone");
                        foreach (Activity a in Activities)
                        {

                            DataRow actRow = _DisplayActivities.NewRow();
                            actRow["id"] = a.Id;

                            // Activities without a due date keep DBNull there; only the date part
                            // is stored, and the grid is sorted by this column descending.
                            if (a.DueDate != null)
                                actRow["due_date"] = ((DateTime)a.DueDate).Date;
                            actRow["Type"] = a.Type;
                            actRow["Subject"] = a.Title;
                            // Done is a hidden bool read by the selection handler; Completed is
                            // the visible column and shows "Yes" only for done activities.
                            actRow["Done"] = a.Done;
                            if ((bool)a.Done)
                                actRow["Completed"] = "Yes";

                            _DisplayActivities.Rows.Add(actRow);
                        }

                        SetActivityColWidths();

                        lblLoadingActivities.Visible = false;
                        lblNoActivitiesFound.Visible = false;
                        dgvActivities.Visible = true;
                        lblMessage.Text = "";
                        return true;
                    }
                }
                catch (OperationCanceledException)
                {
                    return false;
                }
                catch (Exception ex)
                {
                    if (_UserSettings.EventViewerEnabled)
                        SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2023);

                    MessageController.ShowMessage(this, "Unexpected Error(2023): " + ex.Message, SystemIcons.Error, _ProductName);
                    // On failure the grid stays hidden and adding activities is blocked, but
                    // Update is enabled so the deal itself can still be saved.
                    lblLoadingActivities.Visible = false;
                    lblNoActivitiesFound.Text = "Error loading Activities";
                    lblNoActivitiesFound.Visible = true;
                    btnUpdate.Enabled = true;
                    btnAddActivity.Visible = false;
                    return false;
                }
                
            }
            else
            {
                lblLoadingActivities.Visible = false;
                return false;
            }
            
            
        }

        /// <summary>
        /// Loads the mapped fields; returns true when at least one row was found. GetMappedFields
        /// catches its own errors, so the catches here only see what escapes it.
        /// </summary>
        private bool InitialiseFieldsTab()
        {
            lblMessage.Text = "Loading Mapped Fields...";
            try
            {
                if (GetMappedFields()!=0)
                    return true;
                else
                    return false;
            }
            catch (OperationCanceledException)
            {
                return false;
            }
            catch (Exception ex)
            {
                if (_UserSettings.EventViewerEnabled)
                    SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2034);

                MessageController.ShowMessage(this, "Unexpected Error(2034): " + ex.Message, SystemIcons.Error, _ProductName);
                return false;
            }
            
        }

        /// <summary>
        /// Builds a fresh activity table and binds it. Grid columns exist only after DataSource is
        /// set, so hiding, renaming and sorting must follow the binding; the flag is set before the
        /// width call so the widths apply.
        /// </summary>
        private void InitialiseActivityTable()
        {
            _DisplayActivities = new DataTable();
            _DisplayActivities.Columns.Add(new DataColumn("due_date" , typeof(DateTime)));
            _DisplayActivities.Columns.Add(new DataColumn("id" , typeof(int)));
            _DisplayActivities.Columns.Add(new DataColumn("Type"));
            _DisplayActivities.Columns.Add(new DataColumn("Subject"));
            _DisplayActivities.Columns.Add(new DataColumn("Done", typeof(bool)));
            _DisplayActivities.Columns.Add(new DataColumn("Completed"));
            
            // Binding a new table drops the old rows, which is how RefreshActivities avoids
            // duplicates.
            dgvActivities.DataSource = _DisplayActivities;
            dgvActivities.Columns["id"].Visible = false;
            dgvActivities.Columns["due_date"].HeaderText = "Due Date";
            dgvActivities.Columns["Done"].Visible = false;
            dgvActivities.Columns["Completed"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // Newest due dates come first; rows added later by InitialiseActivityTab follow the
            // same sort.
            dgvActivities.Sort(dgvActivities.Columns["due_date"], ListSortDirection.Descending);
            _ActivitiesInitialised = true;
            SetActivityColWidths();

        }

        /// <summary>
        /// Three columns get fixed widths totalling 240 and Subject takes the rest; for the
        /// 443-pixel grid Subject gets 203. Errors such as a width below the minimum on a narrow
        /// grid are swallowed.
        /// </summary>
        private void SetActivityColWidths()
        {
            try
            {
                if (_ActivitiesInitialised)
                {
                    dgvActivities.Columns["due_date"].Width = 110;
                    dgvActivities.Columns["Type"].Width = 65;
                    dgvActivities.Columns["Subject"].Width = this.dgvActivities.Width - 240;
                    dgvActivities.Columns["Completed"].Width = 65;
                }
                
            }
            catch
            {
                
            }
        }
        private bool InitialiseNotesTab( )
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                if (_UserSettings.EventViewerEnabled)
                    SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2024);

              MessageController.ShowMessage(this, "Unexpected Error(2024): " + ex.Message, SystemIcons.Error, _ProductName);
              return false;
            }
            
        }

        private bool InitialiseProductsTab()
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                if (_UserSettings.EventViewerEnabled)
                    SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2025);

                MessageController.ShowMessage(this, "Unexpected Error(2025): " + ex.Message, SystemIcons.Error, _ProductName);
                return false;
            }
        }

        /// <summary>
        /// "Include Optional Items" shows only while "Add All Products" is chosen.
        /// </summary>
        private void rbAllProducts_CheckedChanged(object sender, EventArgs e)
        {
            chkOptionalItems.Visible = rbAllProducts.Checked;
        }

        /// <summary>
        /// Normalises the typed deal value when the box loses focus. An empty box is left alone;
        /// Update treats it as 0 for a new deal and sends no value or currency for an existing one.
        /// </summary>
        private void txtDealValue_Leave(object sender, EventArgs e)
        {
            if (txtDealValue.Text == "")
                return;

            // Only a leading "$" is stripped before the current-culture parse, which reads the text
            // as GetQuoteTotal and this handler write it. NumberStyles.Any accepts the culture's
            // currency symbol and separators, so "$1,234.5" becomes 1234.5 and is shown as
            // "$1,234.50" in en-US, and "1.234,5" is shown as "1.234,50 €" in de-DE.
            if (txtDealValue.Text.Substring(0, 1) == "$")
                txtDealValue.Text = txtDealValue.Text.Substring(1);

            decimal dealValue;
            if (decimal.TryParse(txtDealValue.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out dealValue))
            {
                txtDealValue.Text = string.Format(CultureInfo.CurrentCulture, "{0:C2}", dealValue);
            }
            else
            {
                // Text that does not parse is cleared after the message, so Update never parses
                // it.
                MessageController.ShowMessage(this, "Deal value must be numeric", "");
                txtDealValue.Text = string.Empty;
            }
        }

        /// <summary>
        /// Copies the formatted quote total; it uses the same currency format that Update's
        /// NumberStyles.Currency parse accepts.
        /// </summary>
        private void btnSetDealValue_Click(object sender, EventArgs e)
        {
            txtDealValue.Text = txtQuoteTotal.Text;
        }

        /// <summary>
        /// Id 0 opens the activity form to add a new activity.
        /// </summary>
        private void btnAddActivity_Click(object sender, EventArgs e)
        {
            ShowActivityForm(0);
        }

        private void UpdateCRM_Resize(object sender, EventArgs e)
        {
            if (_ActivitiesInitialised)
            {
                SetActivityColWidths();
            }
        }

        private void miActivityMenuAdd_Click(object sender, EventArgs e)
        {
            ShowActivityForm(0);
           
        }

        /// <summary>
        /// Edits the activity in the selected row; the grid allows a single selected row.
        /// </summary>
        private void miActivityMenuEdit_Click(object sender, EventArgs e)
        {
            ShowActivityForm((int)dgvActivities.SelectedRows[0].Cells["id"].Value);
            
        }

        /// <summary>
        /// Deletes the selected activity through the cancellable REST call, then reloads the grid;
        /// RefreshActivities does not wait, so the success message can appear while the grid is
        /// still reloading.
        /// </summary>
        private async void miActivityMenuDelete_Click(object sender, EventArgs e)
        {
            try
            {
                int ActivityID = (int)dgvActivities.SelectedRows[0].Cells["Id"].Value;
                if (await _crmManager.DeleteActivity(ActivityID, cancellationTokenSource.Token))
                {
                    RefreshActivities();
                    MessageController.ShowMessage(this, _crmManager.ResourceManager.GetString("txtActivityDeleteSuccess"), "");
                }
            }
            catch (Exception ex)
            {
                if (_UserSettings.EventViewerEnabled)
                    SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2029);

                MessageController.ShowMessage(this, "Unexpected Error(2029): " + ex.Message, SystemIcons.Error, _ProductName);
            }
        }

        /// <summary>
        /// Opens the add or edit activity window beside this form. This form is disabled and no
        /// longer topmost, and because Show does not wait it stays that way after this method
        /// returns; the child receives this form as MyParent.
        /// </summary>
        private void ShowActivityForm(int ActivityId)
        {                     
            TopMost = false;
            Enabled = false;
            
            AddUpdateActivity NewActivity = new AddUpdateActivity(_QWAPP, _crmManager, _dh);
            NewActivity.StartPosition = FormStartPosition.Manual;
            // The child appears 20 pixels right of and below this form's top-left corner.
            NewActivity.Left = this.Left + 20;
            NewActivity.Top = this.Top + 20;
            NewActivity.ActivityID = ActivityId;
            NewActivity.DealId = _DealId;
            NewActivity.MyParent = this;
            NewActivity.Show();

        }

        private void dgvActivities_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
        }

        /// <summary>
        /// "Done" is hidden in the context menu when the one selected activity is already
        /// completed; with no selection it stays visible.
        /// </summary>
        private void dgvActivities_SelectionChanged(object sender, EventArgs e)
        {
            if (dgvActivities.SelectedRows.Count == 1 && (bool)dgvActivities.SelectedRows[0].Cells["Done"].Value)
                cmnuActivityMenu.Items["miActivityMenuDone"].Visible = false;
            else
                cmnuActivityMenu.Items["miActivityMenuDone"].Visible = true;
        }

        

        /// <summary>
        /// Marks the selected activity done by sending an Activity that carries only the id and
        /// Done = true, then reloads the grid.
        /// </summary>
        private async void miActivityMenuDone_Click(object sender, EventArgs e)
        {
            try
            {
                Activity activity = new Activity();
                activity.Id = (int)dgvActivities.SelectedRows[0].Cells["Id"].Value;
                activity.Done = true;
                if (await _crmManager.EditActivity(activity, cancellationTokenSource.Token))
                {
                    RefreshActivities();
                    MessageController.ShowMessage(this, _crmManager.ResourceManager.GetString("txtActivityDoneSuccess"), "");
                }
            }
            catch (Exception ex)
            {
                if (_UserSettings.EventViewerEnabled)
                    SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2032);

                MessageController.ShowMessage(this, "Unexpected Error(2032): " + ex.Message, SystemIcons.Error, _ProductName);
            }
            
        }

        /// <summary>
        /// Saves everything in order: create or edit the deal, add the typed note, then with
        /// RestAPI send the mapped fields and add a pinned note linking the quote, and finally
        /// close the form. Error 2031 cancels pending requests, disposes the token source and
        /// closes the form.
        /// </summary>
        private async void btnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                lblMessage.Text = "Updating Deal...";
                // Cancel stays disabled for the whole update; only a failed deal creation enables
                // it again.
                btnCancel.Enabled = false;
                if (_DealId == 0)
                {
                    // No linked deal and no title means there is nothing to create, so the form
                    // closes without sending anything.
                    if (txtDealTitle.Text == "")
                    {
                        MessageController.ShowMessage(this, "Quote is not linked to a deal", "");
                        Close();
                        return;
                    }
                    lblMessage.Text = "Creating New Deal...";
                    DealOpportunity deal = new DealOpportunity();
                    deal.Title = txtDealTitle.Text;
                    // SelectedValue holds the Int32 id from the bound table; it is parsed back
                    // from its text.
                    deal.PipelineId = int.Parse(cmbPipeline.SelectedValue.ToString());
                    deal.StageId = int.Parse(cmbStage.SelectedValue.ToString());
                    // A close date is sent only when the CRM uses one and the picker holds a real
                    // date rather than the sentinel.
                    if (_crmManager.CloseDateEnabled && dteCloseDate.Value != _NoDate)
                        deal.ExpectedCloseDate = dteCloseDate.Value;

                    if (_crmManager.ProbabilityEnabled && cmbProbability.Text != "")
                        deal.Probability = int.Parse(cmbProbability.Text);
                    // NumberStyles.Currency accepts the formatted text, for example "$1,234.50" in
                    // en-US gives 1234.50.
                    if (txtDealValue.Text.Trim() != "")
                        deal.Value = decimal.Parse(txtDealValue.Text.Trim(), NumberStyles.Currency, CultureInfo.CurrentCulture);
                    else
                        deal.Value = 0;
                    deal.CompanyId = _CompanyId;
                    deal.ContactId = _ContactId;
                    // The default currency is used when the label is plain "Deal Value" or the
                    // alternate box is hidden; otherwise the box's caption, the alternate currency
                    // code, is sent.
                    deal.Currency = lblDealValue.Text == "Deal Value" || !chkAltCurrency.Visible ? _defaultCurrency : chkAltCurrency.Text;
                    DealOpportunity dealOpp;
                    if (_crmManager.RestAPI)
                        dealOpp = await _crmManager.AddDealOpp(deal,cancellationTokenSource.Token);
                    else
                        dealOpp = _crmManager.AddDealOpp(deal);


                    // Only a non-zero Id links the quote to the new deal. Id 0 means the deal was not
                    // created: that is shown, nothing more is sent, and the form stays open.
                    if (dealOpp.Id != 0)
                    {
                        _dh.SoldToCMOppRecID = dealOpp.Id.ToString();
                        // For Pipedrive the new deal's cc_email is stored in the integration data
                        // and written back to the quote header.
                        if (_crmManager.CRM == CRMManager.ConnectedCRM.Pipedrive)
                        {
                            _IntegrationData.cc_email = dealOpp.cc_email;
                            _dh.IntegrationData = _IntegrationData.Value;
                        }
                        // From here on the new id is used for the note, the mapped fields and the
                        // quote link note.
                        _DealId = dealOpp.Id;
                        lblMessage.Text = "New deal was created!"; 
                    }
                    else
                    {
                        lblMessage.Text = "";
                        btnCancel.Enabled = true;
                        MessageController.ShowMessage(this, "Deal was not created", SystemIcons.Error, _ProductName);
                        return;
                    }
                }
                // update deal
                else
                {
                    lblMessage.Text = "Updating deal...";
                    // update deal
                    DealOpportunity deal = new DealOpportunity();
                    // The edit request carries the current title, pipeline, stage, company and
                    // contact in every case; value, currency and close date only when set.
                    deal.Id = _DealId;
                    deal.Title = txtDealTitle.Text;
                    deal.PipelineId = int.Parse(cmbPipeline.SelectedValue.ToString());
                    deal.StageId = int.Parse(cmbStage.SelectedValue.ToString());
                    deal.CompanyId = _CompanyId;
                    deal.ContactId = _ContactId;
                    if (dteCloseDate.Value != _NoDate)
                        deal.ExpectedCloseDate = dteCloseDate.Value;

                    // Currency is only sent together with a value, using the same rule as the
                    // create path.
                    if (txtDealValue.Text.Trim() != "")
                    {
                        deal.Value = decimal.Parse(txtDealValue.Text.Trim(), NumberStyles.Currency, CultureInfo.CurrentCulture);
                        deal.Currency = lblDealValue.Text == "Deal Value" || !chkAltCurrency.Visible ? _defaultCurrency : chkAltCurrency.Text;
                    }
                    // PipelineChange reports whether the user touched the pipeline;
                    // ProbabilityChange is true whenever the probability combo is enabled.
                    deal.PipelineChange = _PipelineChanged;
                    deal.ProbabilityChange = cmbProbability.Enabled;
                    if (_crmManager.RestAPI)
                        deal.UserId = await _crmManager.GetCurrentUser(cancellationTokenSource.Token);
                    else
                        deal.UserId = _crmManager.GetCurrentUser();

                    // The status decides the probability: Won sends 100, Lost sends 0, and Open
                    // sends the typed value only when the combo is enabled and not empty.
                    if (rbWon.Checked)
                    {
                        deal.Status = DealOppStatus.won;
                        deal.Probability = 100;
                    }
                    else if (rbLost.Checked)
                    {
                        deal.Status = DealOppStatus.lost;
                        deal.Probability = 0;
                        if (_crmManager.LostReasonRequired)
                        {
                            // A reason typed into the combo that matches no listed reason gives id
                            // 0, while its text is still sent as the reason name.
                            deal.LostReasonId = cmbLostReason.SelectedValue != null ? int.Parse(cmbLostReason.SelectedValue.ToString()) : 0;
                            deal.LostReason = cmbLostReason.Text;
                        }
                    }
                    else
                    {
                        deal.Status = DealOppStatus.open;
                        if (cmbProbability.Text != string.Empty && cmbProbability.Enabled)
                        {
                            deal.Probability = int.Parse(cmbProbability.Text);
                        }
                    }

                    // The ternary chooses the awaited or the synchronous edit; a failed edit shows
                    // a message but the note, fields and link steps still run.
                    if (_crmManager.RestAPI ? await _crmManager.EditDealOpp(deal, cancellationTokenSource.Token) : _crmManager.EditDealOpp(deal))
                    {
                        lblMessage.Text = "Deal was updated!";
                    }
                    else
                        MessageController.ShowMessage("Deal was not updated", SystemIcons.Error, "");
                }
                // A note is sent only when text was typed; it goes to _DealId, which is the new id
                // when a deal was just created.
                if (txtNote.Text != "")
                {
                    lblMessage.Text = "Adding new note...";
                    Note note = new Note();
                    note.Content = txtNote.Text;
                    note.DealId = _DealId;
                    note.PinnedToDealFlag = chkPinToDeal.Checked;
                    if (await _crmManager.AddNote(note,cancellationTokenSource.Token))
                    {
                        lblMessage.Text = "Note was added!";
                    }

                    // The note box and pin flag are cleared whether or not AddNote succeeded.
                    txtNote.Text = "";
                    chkPinToDeal.Checked = false;
                }

                // Each mapped field row becomes a Mapping with action "SaveDocument"; string
                // values have CRLF line breaks turned into LF.
                List<Mapping> mappedValues = new List<Mapping>();
                for (int i = 0; i < _MappedFields.Rows.Count; i++)
                {
                    var crmValue = new Mapping();
                    crmValue.Action = "SaveDocument";
                    crmValue.QuoteWerksField = _MappedFields.Rows[i]["QuoteWerksField"].ToString();
                    crmValue.QuoteWerksLabel = _MappedFields.Rows[i]["QuoteWerksLabel"].ToString();
                    // The DataType column stores a qwType; converting it to its name and parsing
                    // it back gives the same value.
                    crmValue.DataType = (qwType)Enum.Parse(typeof(qwType), _MappedFields.Rows[i]["DataType"].ToString());
                    crmValue.CRMEntity = _MappedFields.Rows[i]["CRMEntity"].ToString();
                    crmValue.CRMKey = _MappedFields.Rows[i]["CRMKey"].ToString();
                    crmValue.CRMFieldName = _MappedFields.Rows[i]["CRMFieldName"].ToString();
                    crmValue.CRMFieldType = _MappedFields.Rows[i]["CRMFieldType"].ToString();
                    // Dates go out as text in year/month/day order with slashes; GetMappedFields
                    // adds a date row only after its date parsed, so DateValue is set here.
                    if (crmValue.DataType == qwType.qwDate)
                    {
                        DateTime dte = (DateTime)_MappedFields.Rows[i]["DateValue"];
                        crmValue.StringValue = dte.ToString("yyyy/MM/dd");
                    }
                    else
                        crmValue.StringValue = _MappedFields.Rows[i]["StringValue"].ToString().Replace("\r\n","\n");
                    switch (crmValue.DataType)
                    {
                        case qwType.qwNumber:
                            // Number rows always carry a DecimalValue, because a number that fails
                            // to parse leaves an empty string and the row is dropped; both the
                            // ToString and the Parse use the current culture.
                            crmValue.DecimalValue = decimal.Parse(_MappedFields.Rows[i]["DecimalValue"].ToString());
                            break;
                        case qwType.qwDate:
                            crmValue.DateValue = DateTime.Parse(_MappedFields.Rows[i]["DateValue"].ToString());
                            break;
                        default:
                            break;
                    }
                    mappedValues.Add(crmValue);
                }
                // Mapped fields are sent only on the REST path, together with the company, contact
                // and deal ids.
                if (_crmManager.RestAPI)
                {
                    if (await _crmManager.UpdateMappedFieldsToCRM(mappedValues, _CompanyId, _ContactId, _DealId, cancellationTokenSource.Token))
                        lblMessage.Text = "Fields Updated";
                    else
                        lblMessage.Text = "Fields Not Updated....";
                }

                if (_crmManager.RestAPI)
                {
                    lblMessage.Text = "Creating link to quote...";
                    // The CRM is asked whether a link note for this document number already
                    // exists, so repeated updates add only one.
                    if (await _crmManager.QuoteLinkNoteCreated(_DealId, _dh.DocNo, cancellationTokenSource.Token))
                        lblMessage.Text = "Link already exists!";
                    else
                    {
                        // The new note is pinned to the deal and shows the document type, name and
                        // number as its link text.
                        Note note = new Note();
                        note.DealId = _DealId;
                        note.Content = "<p><a href=\"http://www.qwcontent.com/QuoteWerksURLProtocolRedirector.aspx?RedirectorAction=opendocument?DocNo=" + _dh.DocNo + "\" target=\"_blank\">Open " + _dh.DocType + " " + _dh.DocName + " (" + _dh.DocNo + ") </a></p>";
                        note.PinnedToDealFlag = true;
                        if (await _crmManager.AddNote(note, cancellationTokenSource.Token))
                            lblMessage.Text = "Note with link to quote added and pinned to deal";
                        else
                            lblMessage.Text = "Note not created!!!";
                    }
                }


                // Close comes before disposal of the token source; status messages set just before
                // it are only briefly visible.
                Close();
                if (_crmManager.RestAPI)
                {
                    _crmManager.ClearCancellationToken();
                    cancellationTokenSource.Dispose();

                }


            }
            catch (Exception ex)
            {
                // Pending requests are cancelled before the source is disposed and the manager's
                // token cleared.
                cancellationTokenSource.Cancel();
                _crmManager.ClearCancellationToken();
                cancellationTokenSource.Dispose();
                if (_UserSettings.EventViewerEnabled)
                    SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2031);

                MessageController.ShowMessage(this, "Unexpected Error(2031): " + ex.Message, SystemIcons.Error, _ProductName);
                Close();
            }
            
        }

        /// <summary>
        /// The sentinel date switches back to the blank custom format so no date shows; any other
        /// date is shown in Long format.
        /// </summary>
        private void dteCloseDate_ValueChanged(object sender, EventArgs e)
        {
            if (dteCloseDate.Value == _NoDate)
            {
                dteCloseDate.Format = DateTimePickerFormat.Custom;
            }
            else
            {
                dteCloseDate.Format = DateTimePickerFormat.Long;
            }
        }

        /// <summary>
        /// Uses the quote's name as the new deal's title; Save replaces the copy button.
        /// </summary>
        private void btnCopyName_Click(object sender, EventArgs e)
        {
            txtDealTitle.Text = _dh.DocName;
            btnCopyName.Visible = false;
            btnSaveDeal.Visible = true;
        }

        /// <summary>
        /// The first click on an empty picker fills today plus the default number of days; for
        /// example with 30 default days the date lands 30 days from now.
        /// </summary>
        private void dteCloseDate_MouseDown(object sender, MouseEventArgs e)
        {
            if (dteCloseDate.Value == _NoDate)
            {
                dteCloseDate.Value = DateTime.Now.AddDays(_DefaultCloseDateDays);
            }
        }

        private void cmbStage_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_crmManager.ProbabilityEnabled && cmbStage.SelectedValue != null)
            {
                SetProbability((int)cmbStage.SelectedValue);
            }
        }

        /// <summary>
        /// Raises the probability to the stage's default but never lowers a typed one. For example
        /// typed "30" with a stage default of 60 becomes 60, typed "80" stays 80, and an empty or
        /// disabled combo always takes the stage value.
        /// </summary>
        private void SetProbability(int StageID)
        {
            int Probability = (int)_StageTab.Select("id = '" + StageID.ToString() + "'")[0]["deal_probability"];
            // Int32.Parse is safe on this text because cmbProbability_TextChanged clears anything
            // that is not an integer.
            if (cmbProbability.Text == "" || !cmbProbability.Enabled || Int32.Parse(cmbProbability.Text) < Probability)
                cmbProbability.Text = Probability.ToString();
        }

        private void cmbPipeline_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lblLoadingPipelines.Visible) return;

            // Past the guard the user chose the pipeline, with the mouse or the keyboard, so the
            // change is flagged. The deal's old stage may not exist in the new pipeline, so no
            // stage id is passed.
            _PipelineChanged = true;
            int PipelineId = (int)cmbPipeline.SelectedValue;
            if (_PipelineChanged)
            {
                LoadStages(PipelineId, 0);
            }
            else
            {
                LoadStages(PipelineId, _DealOpp != null ? _DealOpp.StageId : 0);
            }
            // Probability editing follows the newly chosen pipeline's flag.
            cmbProbability.Enabled = _crmManager.ProbabilityEnabled && DealProbabilityEnabled(PipelineId);
        }

        /// <summary>
        /// The press flags a pipeline change before any selection change it leads to.
        /// </summary>
        private void cmbPipeline_MouseDown(object sender, MouseEventArgs e)
        {
            _PipelineChanged = true;
        }

        /// <summary>
        /// Builds a fresh mapped-field table and binds it to the Fields grid; the grid shows only
        /// the QuoteWerks label, the CRM entity, the field name and the value.
        /// </summary>
        private void InitialiseMappedFieldsTable()
        {
            _MappedFields = new DataTable();
            _MappedFields.Columns.Add(new DataColumn("QuoteWerksField"));
            _MappedFields.Columns.Add(new DataColumn("QuoteWerksLabel"));
            _MappedFields.Columns.Add(new DataColumn("CRMEntity"));
            _MappedFields.Columns.Add(new DataColumn("CRMKey"));
            _MappedFields.Columns.Add(new DataColumn("CRMFieldName"));
            _MappedFields.Columns.Add(new DataColumn("CRMFieldType"));
            _MappedFields.Columns.Add(new DataColumn("DataType", typeof(qwType)));
            _MappedFields.Columns.Add(new DataColumn("StringValue"));
            _MappedFields.Columns.Add(new DataColumn("DecimalValue", typeof(decimal)));
            _MappedFields.Columns.Add(new DataColumn("DateValue", typeof(DateTime)));

            dgvMappedFields.DataSource = _MappedFields;
            dgvMappedFields.Columns["QuoteWerksField"].Visible = false;
            dgvMappedFields.Columns["QuoteWerksLabel"].HeaderText = "QuoteWerks";
            dgvMappedFields.Columns["CRMEntity"].HeaderText = _crmManager.CRMName ;
            dgvMappedFields.Columns["CRMFieldName"].HeaderText = "Field";
            dgvMappedFields.Columns["CRMFieldType"].HeaderText = "FieldType";
            dgvMappedFields.Columns["CRMFieldType"].Visible = false;
            dgvMappedFields.Columns["StringValue"].HeaderText = "Value";
            dgvMappedFields.Columns["CRMKey"].Visible = false;
            dgvMappedFields.Columns["DataType"].Visible = false; 
            dgvMappedFields.Columns["DecimalValue"].Visible = false;
            dgvMappedFields.Columns["DateValue"].Visible = false;
            SetColumnWidthsMappedFields();

        }

        /// <summary>
        /// Splits the grid width 20/20/20/40 across the four visible columns; for the 443-pixel
        /// grid that is 89, 89, 89 and 177. Every other column is shrunk to its minimum and hidden.
        /// </summary>
        private void SetColumnWidthsMappedFields()
        {
            foreach(DataGridViewColumn c in dgvMappedFields.Columns)
            {
                switch (c.Name)
                {
                    case "QuoteWerksLabel":
                        c.Width = Convert.ToInt32(Math.Round((double)dgvMappedFields.Width * 0.2,0));
                        break;
                    case "CRMEntity":
                        c.Width = Convert.ToInt32(Math.Round((double)dgvMappedFields.Width * 0.2, 0));
                        break;
                    case "CRMFieldName":
                        c.Width = Convert.ToInt32(Math.Round((double)dgvMappedFields.Width * 0.2, 0));
                        break;
                    case "StringValue":
                        c.Width = Convert.ToInt32(Math.Round((double)dgvMappedFields.Width * 0.4, 0));
                        break;
                    default:
                        c.Width = c.MinimumWidth;
                        c.Visible = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the value of each SaveDocument mapping from the quote, according to its data type.
        /// Only rows whose value came out as a non-empty string are kept, and the row count is
        /// returned; on error 2033 the rows collected so far are kept.
        /// </summary>
        private int GetMappedFields()
        {
            try
            {
                // Clearing first keeps repeated calls from adding the same fields twice.
                _MappedFields.Rows.Clear();
                DataLink dataLink = new DataLink(_QWAPP, _crmManager);
                // Rows are ordered by CRM entity, so the grid groups fields by entity.
                foreach (DataRow dr in dataLink.MappingTable.Select("Action = 'SaveDocument'")
                                                            .OrderBy(e => e["CRMEntity"])
                                                            .ToArray())
                {
                    DataRow row = _MappedFields.NewRow();
                    row["QuoteWerksField"] = dr["QuoteWerksField"].ToString();
                    row["QuoteWerksLabel"] = dr["QuoteWerksLabel"];
                    row["CRMEntity"] = dr["CRMEntity"];
                    row["CRMKey"] = dr["CRMKey"];
                    row["CRMFieldName"] = dr["CRMFieldName"];
                    row["CRMFieldType"] = dr["CRMFieldType"];
                    row["DataType"] = (qwType)Enum.Parse(typeof(qwType), dr["DataType"].ToString());
                    switch ((qwType)row["DataType"])
                    {
                        case qwType.qwText:
                            string QWField = row["QuoteWerksField"].ToString();
                            // Names with this prefix are read as macros.
                            if (QWField.StartsWith("&DH_&"))
                            {
                                // An empty macro result, or one equal to the listed literal,
                                // leaves StringValue empty, so the row is dropped below.
                                string value = _QWAPP.GetMacro(QWField);
                                if (value == "" || value == "&DH_&QuoteValetCustomerFacingURL") break;
                                row["StringValue"] = value;
                                row["DecimalValue"] = 0;
                            }
                            else if (QWField == "ProfitMargin")
                            {
                                row["DecimalValue"] = 0;
                                row["StringValue"] = _dh.ProfitMargin;
                            }
                            else
                            {
                                // AlternateCurrencyIdentifier is looked up with an "&" prefix;
                                // every other header field is looked up by its own name.
                                QWField = QWField == "AlternateCurrencyIdentifier" ? "&" + QWField : QWField;
                                row["StringValue"] = _QWAPP.DocFunctions.GetDocumentHeaderValue(QWField);
                                row["DecimalValue"] = 0;
                            }
                            break;
                        case qwType.qwNumber:
                            decimal currencyValue;
                            // TotalCost comes from the document header object; other number fields
                            // are parsed from header text in the invariant culture. A zero value
                            // leaves StringValue empty, so zero-valued numbers are not sent.
                            if (row["QuoteWerksField"].ToString() == "TotalCost")
                            {
                                currencyValue = (decimal)_dh.TotalCost;
                                row["StringValue"] = _dh.TotalCost == 0 ? string.Empty : currencyValue.ToString();
                                row["DecimalValue"] = currencyValue;
                            }
                            else if (decimal.TryParse(_QWAPP.DocFunctions.GetDocumentHeaderValue(row["QuoteWerksField"].ToString()), NumberStyles.Any, CultureInfo.InvariantCulture, out currencyValue))
                            {
                                row["StringValue"] = currencyValue == 0 ? string.Empty : currencyValue.ToString();
                                row["DecimalValue"] = currencyValue;
                            }
                            break;
                        case qwType.qwDate:
                            DateTime dte;
                            // The date is parsed in the current culture and shown as a short date;
                            // text that does not parse leaves the row empty, so it is dropped.
                            if (DateTime.TryParse(_QWAPP.DocFunctions.GetDocumentHeaderValue(row["QuoteWerksField"].ToString()),out dte))
                            {
                                row["StringValue"] = dte.ToString("d");
                                row["DateValue"] = dte;
                            }
                            break;
                        default:
                            break;

                    }
                    // Rows with an empty StringValue are dropped.
                    if (row["StringValue"].ToString() != "")
                        _MappedFields.Rows.Add(row);
                }
                
            }
            catch(Exception ex)
            {
                if (_UserSettings.EventViewerEnabled)
                    SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2033);

                MessageController.ShowMessage(this, "Unexpected Error(2033): " + ex.Message, SystemIcons.Error, _ProductName);
            }
            // Returns the number of kept rows; InitialiseFieldsTab treats 0 as "no fields".
            return _MappedFields.Rows.Count;
        }

        /// <summary>
        /// Selection is cleared at once so the Fields grid acts as a plain list.
        /// </summary>
        private void dgvMappedFields_SelectionChanged(object sender, EventArgs e)
        {
            dgvMappedFields.ClearSelection();
        }

        private void dgvMappedFields_Resize(object sender, EventArgs e)
        {
            SetColumnWidthsMappedFields();
        }

        private void tabUpdCRM_DrawItem(object sender, DrawItemEventArgs e)
        {
            SOLRINEXFunctions.SetTabFont(tabUpdCRM, e, Brushes.DarkBlue);
        }

        /// <summary>
        /// Clears anything that is not an integer from 0 to 100; for example "150" shows a range
        /// message and is cleared. Setting the text to "" raises this handler again, which returns
        /// at the empty check.
        /// </summary>
        private void cmbProbability_TextChanged(object sender, EventArgs e)
        {
            if (cmbProbability.Text == "")
                return;
            int n;
            if (!int.TryParse(cmbProbability.Text, out n))
            {
                MessageController.ShowMessage(this, "Probability must be numeric integer", "");
                cmbProbability.Text = "";
            }
            else if (n < 0 || n > 100)
            {
                MessageController.ShowMessage(this, "Probability must be between 0 and 100", "");
                cmbProbability.Text = "";

            }
        }

        /// <summary>
        /// The title box drives the two buttons: an empty title brings back the copy-name button
        /// and hides Save, and typing while the copy button shows swaps it for Save.
        /// </summary>
        private void txtDealTitle_TextChanged(object sender, EventArgs e)
        {
            if (btnCopyName.Visible && txtDealTitle.Text.Trim() != "")
            {
                btnCopyName.Visible = false;
                btnSaveDeal.Visible = true;
            }
            else if(txtDealTitle.Text.Trim() == "")
            {
                btnCopyName.Visible = true;
                btnSaveDeal.Visible = false;
            }
        }

        /// <summary>
        /// Toggling the alternate currency relabels both values and recomputes the quote total in
        /// that currency; Update reads the deal value label to choose the currency it sends.
        /// </summary>
        private void chkAltCurrency_CheckedChanged(object sender, EventArgs e)
        {
            lblQuoteTotal.Text = chkAltCurrency.Checked ? "Quote Total(" + _dh.AlternateCurrency + ")" : "Quote Total";
            txtQuoteTotal.Text = GetQuoteTotal();
            lblDealValue.Text = chkAltCurrency.Checked ? "Deal Value(" + _dh.AlternateCurrency + ")" : "Deal Value";
        }

                                     
        /// <summary>
        /// Opens the deal page in the default handler for the CRM's URL.
        /// </summary>
        private void btnOpenInCRM_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(_crmManager.OpenDealURL(_DealId.ToString()));
        }

        /// <summary>
        /// Picks the quote total for the deal: the subtotal without tax or the grand total with
        /// tax, in the base or alternate currency depending on the checkbox, and formats it as
        /// current-culture currency. For example a subtotal of 1500 shows "$1,500.00" in en-US; an
        /// unknown setting is treated like ExcludeTax.
        /// </summary>
        private string GetQuoteTotal()
        {
            double value;
            switch (_settings.DealValueSetting)
            {
                case DealValueSettingValue.ExcludeTax: 
                    if (!chkAltCurrency.Checked)
                        value = _dh.SubTotal;
                    else
                        value = _dh.AlternateSubTotal;
                    break;
                case DealValueSettingValue.IncludeTax:
                    if(!chkAltCurrency.Checked)
                        value = _dh.GrandTotal;
                    else
                        value = _dh.AlternateGrandTotal;
                    break;
                case DealValueSettingValue.CustomField:
                    // A custom field's value is read from the header and formatted as is, whatever
                    // the alternate currency box says.
                    return string.Format(CultureInfo.CurrentCulture, "{0:C2}", double.Parse(_QWAPP.DocFunctions.GetDocumentHeaderValue(_settings.DealValueCustomField)));
                default:
                    if (!chkAltCurrency.Checked)
                        value = _dh.SubTotal;
                    else
                        value = _dh.AlternateSubTotal;
                    break;
            }
            return string.Format(CultureInfo.CurrentCulture, "{0:C2}", value);
        }

        private void UpdateCRM_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            uIManager.DisplayHelp( _crmManager);
        }

        /// <summary>
        /// The lost-reason combo shows only when the CRM requires a reason and Lost is checked.
        /// </summary>
        private void rbLost_CheckedChanged(object sender, EventArgs e)
        {
            cmbLostReason.Visible = _crmManager.LostReasonRequired && rbLost.Checked;
        }

        /// <summary>
        /// TextUpdate fires as the user types; a blank reason disables Update with a message, and
        /// any text enables it again.
        /// </summary>
        private void cmbLostReason_TextUpdate(object sender, EventArgs e)
        {
           if (cmbLostReason.Text == string.Empty)
            {
                btnUpdate.Enabled = false;
                MessageController.ShowMessage(this, "Lost Reason must not be blank", SystemIcons.Error, _ProductName);
            }
            else
            {
                btnUpdate.Enabled = true;
            }
        }

        /// <summary>
        /// Reopening a deal recomputes the probability from the current stage.
        /// </summary>
        private void rbOpen_CheckedChanged(object sender, EventArgs e)
        {
            if (_crmManager.ProbabilityEnabled && cmbStage.SelectedValue != null)
            {
                SetProbability((int)cmbStage.SelectedValue);
            }
        }
    }
}
