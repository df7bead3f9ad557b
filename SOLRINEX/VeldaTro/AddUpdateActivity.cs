/*
 * Adds a new CRM activity or edits an existing one, chosen by whether the caller left ActivityID
 * at 0 before the form loads. On load it fetches activity types and users through the CRM manager,
 * using the async calls when RestAPI is set and the sync ones otherwise, and fills both combo
 * boxes keyed by id. It then seeds defaults for an add or copies the fetched activity into the
 * controls for an edit. The date and time pickers stay in step because each ValueChanged handler
 * copies its value into the other. Save buttons build an Activity from the controls; close paths
 * cancel and dispose the shared static token source and re-enable MyParent, which the caller must
 * set first.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelleTo;
using System.Diagnostics;
using System.Drawing;
using static SelleTo.SOLRINEXFunctions;
using SOLRINEX.VeldaTro;

namespace SOLRINEX.VeldaTro
{
    using CRMManager = SOLRINEX.CRMManager.CRMManager;
    public partial class AddUpdateActivity : Form
    {
        /// <summary>
        /// Used as the event-log source and as the caption of error message boxes.
        /// </summary>
        string _ProductName;

        /// <summary>
        /// 0 means add mode when Load runs; after a successful OK in add mode it holds the id
        /// returned by the CRM manager.
        /// </summary>
        public int ActivityID;
        /// <summary>
        /// Copied only into new activities by AddActivity; the edit path does not send it.
        /// </summary>
        public int DealId;

        IEnumerable<ActivityType> _activitytypes;

        CRMManager _crmManager;

        IEnumerable<User> _users;

        /// <summary>
        /// Read from the host macro in the constructor and matched against each user's Email during
        /// Load to find _CurrentUser.
        /// </summary>
        string _LoggedInUserEmail;

        QuoteWerks.Application _QWAPP;

        /// <summary>
        /// Stays 0 when no user's email matches, and 0 means no default assignee is selected; if
        /// several users match, the last one in the list wins.
        /// </summary>
        int _CurrentUser;

        /// <summary>
        /// Must be set before the form is shown, because the save, cancel and FormClosed paths call
        /// RefreshActivities or set Enabled on it.
        /// </summary>
        public UpdateCRM MyParent;

        /// <summary>
        /// Created in Load according to add or edit mode; the help button relies on it.
        /// </summary>
        UIManager uiManager;

        /// <summary>
        /// InitializeComponent must run before any control is touched, and the cancellation source
        /// is created here so the Load fetches can use its token.
        /// </summary>
        public AddUpdateActivity(QuoteWerks.Application QWApp, CRMManager cRMManager, SelleTo.DocumentHeader dh)
        {
            _ProductName = App_LocalResources.LocalResources.txtAppName;

            InitializeComponent();

            _QWAPP = QWApp;
            _crmManager = cRMManager;

            Icon = (Icon)App_LocalResources.LocalResources.ResourceManager.GetObject("MelroRio");

            // The field is static, so constructing another instance replaces the source that any
            // earlier instance still refers to.
            cancellationTokenSource = new CancellationTokenSource();

            // Format the date time picker
            dteActivityDate.CustomFormat = " ";
            // A single-space custom format shows an empty picker; dteActivityDate_ValueChanged
            // switches it to the Long format once a value is assigned.
            dteActivityDate.Format = DateTimePickerFormat.Custom;

            DesktopBounds = DesktopBounds;

            // Replaces the CenterParent start position set in the designer.
            StartPosition = FormStartPosition.Manual;

            _dh = dh;

            _LoggedInUserEmail = QWApp.GetMacro("&APP_LoggedInUserEmail");

            // get default task dates
            us = new UserSettings(QWApp, _crmManager.CRMName);
            // Read once here and used by DefaultDays for every default due date this form
            // computes.
            _DefaultTaskDays = us.DefaultTaskDays;

            // Load recomputes this for add mode, and dteActivityDate_ValueChanged recomputes it
            // after every date change.
            btnSetToExpiryDate.Visible = _dh.ExpirationDate.HasValue;
        }

        private int _DefaultTaskDays;

        UserSettings us;

        SelleTo.DocumentHeader _dh;

        static CancellationTokenSource cancellationTokenSource;

        /// <summary>
        /// async void, so every failure must be handled inside; the catch below keeps exceptions
        /// from escaping the UI thread.
        /// </summary>
        async private void AddUpdateActivity_Load(object sender, EventArgs e)
        {
            // Cleared only when loading succeeds; after an error the loading text stays on the
            // form.
            lblMessage.Text = _crmManager.ResourceManager.GetString("txtLoadingActivityForm");

            try
            {
                // Get the type of form
                uiManager = (ActivityID == 0 ? new UIManager("AddActivity", _crmManager) : new UIManager("EditActivity", _crmManager));

                // Set the form caption
                Text = uiManager.WindowTitle;

                // Set the mark as done text
                chkBoxMarkAsDone.Text = _crmManager.ResourceManager.GetString("txtActivityMarkAsDone");

                // check if the duration field is used by the caller
                chkNoTime.Visible = !_crmManager.ActivityDurationRequired;

                // Dictionary.Add throws on a repeated id, which ends Load through the catch with
                // error 2030.
                var ddlActivityTypes = new Dictionary<int, string>();
                _activitytypes = _crmManager.RestAPI ? await _crmManager.GetActivityTypes(cancellationTokenSource.Token) : _crmManager.GetActivityTypes();
                foreach (ActivityType type in _activitytypes)
                {
                    ddlActivityTypes.Add(type.Id, type.Name);
                }
                // Binding a dictionary yields KeyValuePair items, so DisplayMember "Value" shows
                // the name and ValueMember "Key" returns the integer id.
                cmbActivityType.DataSource = new BindingSource(ddlActivityTypes, null);
                cmbActivityType.DisplayMember = "Value";
                cmbActivityType.ValueMember = "Key";

                var ddlAssignTos = new Dictionary<int, string>();
                _users = _crmManager.RestAPI ? await _crmManager.GetAllUsers(cancellationTokenSource.Token) : _crmManager.GetAllUsers();
                foreach (User user in _users)
                {
                    ddlAssignTos.Add(user.Id, user.Name);
                    _CurrentUser = (user.Email == _LoggedInUserEmail ? user.Id : _CurrentUser);
                }
                cmbAssignTo.DataSource = new BindingSource(ddlAssignTos, null);
                cmbAssignTo.DisplayMember = "Value";
                cmbAssignTo.ValueMember = "Key";

                // If add form set the default values
                if (ActivityID == 0)
                {
                    txtActivitySubject.Text = _dh.DocName;
                    // Selects the type whose id is 1 when the list contains one.
                    cmbActivityType.SelectedValue = 1;
                    if (_CurrentUser != 0)
                    {
                        cmbAssignTo.SelectedValue = _CurrentUser;
                    }

                    // Set date/time default to the default task days, rounded to 15 minutes
                    dteActivityDate.Value = DateTime.Now.AddDays(DefaultDays());
                    // Subtracting the time of day leaves midnight of that date, and adding the
                    // rounded TimeSpan sets the new time; if b is 14:30, a value of 14:37 becomes
                    // 14:30 on the same day.
                    var a = dteActivityDate.Value.TimeOfDay;
                    var b = a.RoundToNearestMinutes(15);
                    // Assigning the date raises dteActivityDate_ValueChanged, which makes the time
                    // and duration controls visible and switches the format from blank to Long.
                    dteActivityDate.Value = dteActivityDate.Value.Subtract(a).Add(b);
                    dteActivityTime.Value = dteActivityDate.Value;

                    // Enable or Disable option to paste expiry date
                    if(_dh.ExpirationDate != null)
                    {
                        btnSetToExpiryDate.Visible = true;
                    }
                    else
                    {
                        btnSetToExpiryDate.Visible = false;
                    }
                }
                // If edit form set the values to fit the selected activity
                else
                {
                    // Hide the add more activities button on the edit form.
                    btnAddActivityAndNew.Visible = false;
                    // Moves Cancel into the slot of the hidden button so no gap is left in the
                    // row.
                    btnCancel.Location = btnAddActivityAndNew.Location;

                    // Get the selected activity
                    Activity selectedActivity = _crmManager.RestAPI ? await _crmManager.GetActivity(ActivityID, cancellationTokenSource.Token) : _crmManager.GetActivity(ActivityID);
                    txtActivitySubject.Text = selectedActivity.Title;
                    // Matches by displayed type name; FindStringExact returns -1 when nothing
                    // matches, which leaves no type selected.
                    cmbActivityType.SelectedIndex = cmbActivityType.FindStringExact(selectedActivity.Type);
                    cmbAssignTo.SelectedValue = selectedActivity.UserId;
                    // A null Done counts as not done.
                    chkBoxMarkAsDone.Checked = selectedActivity.Done.HasValue && selectedActivity.Done.Value;

                    if (selectedActivity.duration != null)
                    {
                        var duration = (TimeSpan)selectedActivity.duration;
                        // The dd\:hh\:mm format splits into day, hour and minute parts, so 1 day 2
                        // h 45 min gives "01:02:45" and fills 1, 2 and 45. A minute part above the
                        // control's maximum of 45, such as 50, makes NumericUpDown throw, and Load
                        // ends with error 2030.
                        numDurationDays.Value = Convert.ToInt32(duration.ToString(@"dd\:hh\:mm").Split(':')[0]);
                        numDurationHours.Value = Convert.ToInt32(duration.ToString(@"dd\:hh\:mm").Split(':')[1]);
                        numDurationMinutes.Value = Convert.ToInt32(duration.ToString(@"dd\:hh\:mm").Split(':')[2]);
                    }

                    txtActivityNote.Text = selectedActivity.Note;
                    // With no due date the date picker stays blank and the time controls keep
                    // their designer visibility.
                    if (selectedActivity.DueDate != null)
                    {
                        // Assigning the date also copies it into the time picker through
                        // dteActivityDate_ValueChanged.
                        dteActivityDate.Value = (DateTime)selectedActivity.DueDate;
                        dteActivityTime.Visible = true;
                        if(selectedActivity.DueTimeSet)
                        {
                            dteActivityTime.Value = dteActivityDate.Value;
                            chkNoTime.Checked = false;
                        }
                        else
                        {
                            dteActivityTime.Enabled = false;
                            // Checking No Time runs chkNoTime_CheckedChanged, which sets the
                            // duration fields filled above back to zero and hides them.
                            chkNoTime.Checked = true;
                        }
                    }
                }

                lblMessage.Text = "";
            }
            catch (Exception ex)
            {
                // there were a cancel exceptions raised that needed to be filtered out.
                if(ex.Message != "A task was canceled.")
                {
                    if (us.EventViewerEnabled)
                    {
                        SOLRINEXFunctions.WriteToEventLog(_ProductName, ex.ToString(), EventLogEntryType.Error, 2030);
                    }
                    MessageController.ShowMessage(this, $"Unexpected Error(2030): {ex.Message}", SystemIcons.Error, _ProductName);
                }
            }
        }

        async private void btnAddActivityAndClose_Click(object sender, EventArgs e)
        {
            try
            {
                if (ActivityID == 0)
                {
                    // A returned 0 is treated as a failed add; on failure the flow still refreshes
                    // the parent and closes.
                    ActivityID = await AddActivity();

                    if (ActivityID != 0)
                    {
                        MessageController.ShowMessage(this, _crmManager.ResourceManager.GetString("txtActivityAddSuccess"), "");
                    }
                    else
                    {
                        MessageController.ShowMessage(this, _crmManager.ResourceManager.GetString("txtActivityAddFail"), "");
                    }
                }
                else
                {
                    Activity EditedActivity = new Activity();
                    EditedActivity.Id = ActivityID;
                    EditedActivity.Title = txtActivitySubject.Text;
                    EditedActivity.Type = cmbActivityType.Text;
                    // A null SelectedValue, as with an empty user list, throws here and is
                    // reported as error 2027.
                    EditedActivity.AssigneeId = int.Parse(cmbAssignTo.SelectedValue.ToString());
                    EditedActivity.AssignedDate = DateTime.UtcNow;
                    // This value carries the chosen time as well, because
                    // dteActivityTime_ValueChanged copies each time change into the date picker.
                    EditedActivity.DueDate = dteActivityDate.Value;
                    EditedActivity.DueTimeSet = !chkNoTime.Checked;
                    // Null when all three parts are zero; otherwise 0 days, 1 hour and 30 minutes
                    // become 01:30:00.
                    EditedActivity.duration = (numDurationDays.Value + numDurationHours.Value + numDurationMinutes.Value > 0 ? (TimeSpan?)new TimeSpan((int)numDurationDays.Value, (int)numDurationHours.Value, (int)numDurationMinutes.Value, 0) : null);
                    EditedActivity.Note = txtActivityNote.Text;
                    EditedActivity.Done = chkBoxMarkAsDone.Checked;
                    if (await _crmManager.EditActivity(EditedActivity, cancellationTokenSource.Token))
                    {
                        MessageController.ShowMessage(this, _crmManager.ResourceManager.GetString("txtActivityEditSuccess"), "");
                    }
                    else
                    {
                        MessageController.ShowMessage(this, _crmManager.ResourceManager.GetString("txtActivityEditFailed"), "");
                    }
                }

                // The parent is refreshed while the token source is still usable, then the source
                // is disposed and the CRM manager's token cleared before the form closes.
                MyParent.RefreshActivities();

                cancellationTokenSource.Dispose();
                _crmManager.ClearCancellationToken();

                // FormClosed sets this again, so every close route leaves the parent enabled.
                MyParent.Enabled = true;

                Close();
            }
            catch (Exception p)
            {
                if (us.EventViewerEnabled)
                {
                    SOLRINEXFunctions.WriteToEventLog(_ProductName, p.ToString(), EventLogEntryType.Error, 2027);
                }
                MessageController.ShowMessage(this, $"Unexpected Error(2027): {p.Message}", SystemIcons.Error, _ProductName);
                // Pending requests are cancelled before the source is disposed; after Close the
                // next instance's constructor creates a fresh source.
                cancellationTokenSource.Cancel();
                cancellationTokenSource.Dispose();
                _crmManager.ClearCancellationToken();
                Close();
            }
        }

        /// <summary>
        /// Builds a new Activity from the current control values and returns the id reported by the
        /// CRM manager, which callers treat as failure when it is 0.
        /// </summary>
        async Task<int> AddActivity()
        {
            Activity NewActivity = new Activity();
            NewActivity.Title = txtActivitySubject.Text;
            NewActivity.Type = cmbActivityType.Text;
            NewActivity.AssigneeId = int.Parse(cmbAssignTo.SelectedValue.ToString());
            NewActivity.AssignedDate = DateTime.UtcNow;
            // Always uses the async call with the token, whatever the RestAPI setting.
            NewActivity.UserId = await _crmManager.GetCurrentUser(cancellationTokenSource.Token);
            NewActivity.DueDate = dteActivityDate.Value;
            NewActivity.DueTimeSet = !chkNoTime.Checked;
            NewActivity.duration = (numDurationDays.Value + numDurationHours.Value + numDurationMinutes.Value > 0 ? (TimeSpan?)new TimeSpan((int)numDurationDays.Value, (int)numDurationHours.Value, (int)numDurationMinutes.Value, 0) : null);
            NewActivity.Note = txtActivityNote.Text;
            NewActivity.DealId = DealId;
            NewActivity.Done = chkBoxMarkAsDone.Checked;
            return await _crmManager.AddActivity(NewActivity, cancellationTokenSource.Token);
        }

        private void dteActivityDate_ValueChanged(object sender, EventArgs e)
        {
            // The first value assigned replaces the blank custom format, so the picker shows a
            // date from then on.
            dteActivityDate.Format = DateTimePickerFormat.Long;
            dteActivityTime.Value = dteActivityDate.Value;

            // Show the time, duration and notes fields
            dteActivityTime.Visible = true;
            lblActivityTime.Visible = true;

            // The small Days, Hours and Minutes captions are not shown here; only
            // chkNoTime_CheckedChanged toggles them.
            numDurationDays.Visible = true;
            numDurationHours.Visible = true;
            numDurationMinutes.Visible = true;
            lblDuration.Visible = true;

            // Shown only for a document with an expiry date. Compares the full DateTime, including
            // the time, so the button hides only when the value equals the expiry exactly.
            btnSetToExpiryDate.Visible = (_dh.ExpirationDate.HasValue && _dh.ExpirationDate.Value != dteActivityDate.Value);
        }

        /// <summary>
        /// The offset depends on the weekday of today, not of the resulting date. With
        /// DefaultTaskDays = 1, Friday gives 3 (Monday) and Saturday gives 2 (Monday). Thursday
        /// gets 2 added only for more than one day, which would end on the weekend.
        /// </summary>
        private int DefaultDays()
        {
            int i = _DefaultTaskDays;
            switch (DateTime.Today.DayOfWeek)
            {
                // Thursday with DefaultTaskDays 3 gives 5, landing on Tuesday instead of Sunday;
                // Thursday with 1 gives 1, landing on Friday.
                case DayOfWeek.Thursday when i > 1:
                case DayOfWeek.Friday:
                    return i + 2;
                case DayOfWeek.Saturday:
                    return i + 1;
                default:
                    // Sunday through Wednesday keep the setting unchanged, even when the result
                    // falls on a weekend.
                    return i;
            }
        }
        private void dteActivityTime_ValueChanged(object sender, EventArgs e)
        {
            // The time picker holds the full DateTime last copied from the date picker, so only
            // the time the user changes differs and the date part is kept.
            dteActivityDate.Value = dteActivityTime.Value;
        }

        async private void btnAddActivityAndNew_Click(object sender, EventArgs e)
        {
            try
            {
                ActivityID = await AddActivity();

                if (ActivityID != 0)
                {
                    MessageController.ShowMessage(this, _crmManager.ResourceManager.GetString("txtActivityAddSuccess"), "");

                    MyParent.RefreshActivities();

                    // Resetting to 0 makes the next click add another activity rather than reuse
                    // the returned id.
                    ActivityID = 0;

                    txtActivitySubject.Text = _dh.DocName;
                    cmbActivityType.SelectedValue = 1;
                    if (_CurrentUser != 0)
                    {
                        cmbAssignTo.SelectedValue = _CurrentUser;
                    }
                    dteActivityDate.Value = DateTime.Now.AddDays(DefaultDays());
                    var a = dteActivityDate.Value.TimeOfDay;
                    var b = a.RoundToNearestMinutes(15);
                    dteActivityDate.Value = dteActivityDate.Value.Subtract(a).Add(b);
                    dteActivityTime.Value = dteActivityDate.Value;
                    // Restores the designer's duration defaults of 0 days, 0 hours and 15 minutes;
                    // Mark as done and No Time keep their current state.
                    numDurationDays.Value = 0;
                    numDurationHours.Value = 0;
                    numDurationMinutes.Value = 15;
                    txtActivityNote.Text = string.Empty;
                    
                    if (_dh.ExpirationDate != null)
                    {
                        btnSetToExpiryDate.Visible = true;
                    }
                    else
                    {
                        btnSetToExpiryDate.Visible = false;
                    }
                }
                else
                {
                    MessageController.ShowMessage(this, _crmManager.ResourceManager.GetString("txtActivityAddFail"), "");
                }
            }
            catch (Exception p)
            {
                if (us.EventViewerEnabled)
                {
                    SOLRINEXFunctions.WriteToEventLog(_ProductName, p.ToString(), EventLogEntryType.Error, 2028);
                }
                MessageController.ShowMessage(this, $"Unexpected Error(2028): {p.Message}", SystemIcons.Error, _ProductName);
                cancellationTokenSource.Cancel();
                cancellationTokenSource.Dispose();
                _crmManager.ClearCancellationToken();
                Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The source is cancelled before being disposed so requests still in flight stop.
            cancellationTokenSource.Cancel();

            cancellationTokenSource.Dispose();

            _crmManager.ClearCancellationToken();

            MyParent.Enabled = true;

            Close();
        }

        private void btnSetToExpiryDate_Click(object sender, EventArgs e)
        {
            if (_dh.ExpirationDate != null)
            {
                // Setting the time picker copies the value into the date picker, whose handler
                // already hides this button because the values then match exactly.
                dteActivityTime.Value = _dh.ExpirationDate.Value;
                btnSetToExpiryDate.Visible = false;
            }
            else
            {
                // Reached only if the button was shown while the document header has no expiry
                // date.
                MessageController.ShowMessage(this, _crmManager.ResourceManager.GetString("txtNoExpiryDate"),"");
            }
        }

        private void chkNoTime_CheckedChanged(object sender, EventArgs e)
        {
            // No Time disables the time picker and all three duration inputs together.
            dteActivityTime.Enabled = !chkNoTime.Checked;
            numDurationDays.Enabled = !chkNoTime.Checked;
            numDurationHours.Enabled = !chkNoTime.Checked;
            numDurationMinutes.Enabled = !chkNoTime.Checked;

            if (chkNoTime.Checked)
            {
                // Zeroed so a later save sends a null duration; unchecking restores only the
                // minutes to 15, leaving days and hours at 0.
                numDurationDays.Value = 0;
                numDurationHours.Value = 0;
                numDurationMinutes.Value = 0;
                numDurationDays.Visible = false;
                numDurationHours.Visible = false;
                numDurationMinutes.Visible = false;

                lblDuration.Visible = false;
                lblDurationDays.Visible = false;
                lblDurationHours.Visible = false;
                lblDurationMinutes.Visible = false;
            }
            else
            {
                numDurationDays.Visible = true;
                numDurationHours.Visible = true;
                numDurationMinutes.Visible = true;

                lblDuration.Visible = true;
                lblDurationDays.Visible = true;
                lblDurationHours.Visible = true;
                lblDurationMinutes.Visible = true;

                numDurationMinutes.Value = 15;
            }
        }

        private void AddUpdateActivity_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Which help is shown follows the add or edit UIManager created in Load.
            uiManager.DisplayHelp(_crmManager);
        }

        /// <summary>
        /// However the dialog closes, its close box included, UpdateCRM is usable again.
        /// </summary>
        private void AddUpdateActivity_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyParent.Enabled = true;
        }
    }
}
