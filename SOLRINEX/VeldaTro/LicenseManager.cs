/*
 * Shows and manages the product license in a Windows Forms dialog hosted by the _QWApp application
 * object. The constructor reads the serial and user counts. LoadLicenseDetails then fills the key,
 * type, status, expiry and seat fields and picks the message text and button set from the
 * reseller, installation, rights and license-state rules. The purchase, renewal and upgrade
 * buttons all go through OrderForm, and a loaded license file is handed to the shared
 * LicenseController before the dialog redraws. When remote licenses are enabled and the license is
 * not a FullLicense, a grid bound to a DataTable copy of _installation.RemoteLicenses lets the
 * user create, view, download or remove one remote license per row; each change is saved to
 * _installation and mirrored in a host user or system setting.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Web;
using System.Windows.Forms;
using System.Xml;

namespace SOLRINEX.VeldaTro
{
  using CRMManager = SOLRINEX.CRMManager.CRMManager;
  internal partial class LicenseManager : Form
  {
    /// <summary>
    /// Set from the localized app name; besides titling message boxes it is the section name under
    /// which every host system and user setting in this class is read and written.
    /// </summary>
    private string _ProductName;
    private QuoteWerks.Application _QWApp;
    private bool _ResellerSale;
    private string _ResellerCompany;
    private string _ResellerEmail;
    private string _ResellerPhone;
    private string _ResellerContact;
    private CRMManager _CRMManager;
    private string _QWSerialNumber;
    /// <summary>
    /// Rebuilt from scratch on each InitialiseRemoteLicenseTable call and bound to
    /// dgvRemoteLicenses, so grid edits here are copies and must also be written to _installation
    /// and saved.
    /// </summary>
    private DataTable _RemoteLicenses;
    /// <summary>
    /// Guards SetRemoteLicenseColWidths, which looks columns up by name and needs the table to have
    /// been bound first.
    /// </summary>
    private bool _RemoteLicensesInitialised;
    /// <summary>
    /// Starts false. Only the trial branch of LoadLicenseDetails sets it true, and the
    /// non-main-installation branch resets it to false.
    /// </summary>
    private bool _AllowPurchase;
    /// <summary>
    /// Created at the end of the constructor, so it is still null if construction fails before that
    /// point; the constructor's catch checks for that.
    /// </summary>
    private UserSettings us;
    private UIManager uIManager;
    private SelleTo.LicenseController _LicenseController;
    private VeldaTroSettings _settings;
    /// <summary>
    /// Shares the same object as _LicenseController.Installation whenever remote licenses are on,
    /// and is set to null whenever they are switched off.
    /// </summary>
    private SelleTo.Installation _installation;

    #region Constructor
    /// <summary>
    /// Requires InitializeComponent to run before any control is touched. All failures are caught
    /// here and reported with code 2044, so a form can still be returned with some fields left
    /// blank.
    /// </summary>
    internal LicenseManager(SelleTo.LicenseController LicenseController, QuoteWerks.Application QWApp, bool UserHasMasterRights, CRMManager crmManager)
    {
      _ProductName = SOLRINEX.VeldaTro.App_LocalResources.LocalResources.txtAppName;

      uIManager = new UIManager("LicenseManager");

      try
      {
        _LicenseController = LicenseController;
        _QWApp = QWApp;
        _CRMManager = crmManager;

        // Required by the Win Form Designer
        InitializeComponent();

        this.Icon = (Icon)SOLRINEX.VeldaTro.App_LocalResources.LocalResources.ResourceManager.GetObject("MelroRio");
        Text = uIManager.WindowTitle;
        var version = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
        lblCRMUsers.Text = _CRMManager.ResourceManager.GetString("txtCRMUsers") + " (" + version.Substring(0, version.LastIndexOf('.')) + ")";

        _QWSerialNumber = SelleTo.QWHelpers.GetQWSerial(QWApp);

        txtQuoteWerksSerial.Text = _QWSerialNumber;
        txtQuoteWerksUsers.Text = _LicenseController.QuoteWerksLicenses.ToString();
        txtCRMUsers.Text = _LicenseController.CRMUsers.ToString();

        // The installation object is picked up only on the main installation and only when the
        // EnableRemoteLicenses setting is already on; otherwise _installation stays null.
        if (SelleTo.QWHelpers.IsMainInstallation(_QWApp) && EnableRemoteLicenses) _installation = _LicenseController.Installation;

        // The CheckedChanged handler is already wired by InitializeComponent, so assigning true
        // here runs chkEnableRemoteLicenses_CheckedChanged, which writes the setting back and
        // replaces _installation with a new Installation.
        chkEnableRemoteLicenses.Checked = EnableRemoteLicenses;

        LoadLicenseDetails(UserHasMasterRights);

        // Built after LoadLicenseDetails, so errors logged during that first load cannot reach the
        // event log and are only shown in a message box.
        us = new UserSettings(QWApp, crmManager.CRMName);
        uIManager.EventSourceOK = us.EventViewerEnabled;
      }
      catch (Exception ex)
      {
        if (us != null && us.EventViewerEnabled) SelleTo.SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2044);
        SelleTo.MessageController.ShowMessage("Unexpected Error(2044): " + ex.Message, SystemIcons.Error, _ProductName);
      }
    }
    #endregion

    #region Properties

    /// <summary>
    /// Backed by the host system setting "EnableRemoteLicenses" in this product's section, so every
    /// read and write goes straight to the host with no local cache.
    /// </summary>
    private bool EnableRemoteLicenses
    {
      get
      {
        string options = _QWApp.SystemSettingRead(_ProductName, "EnableRemoteLicenses").ToLower();
        // The comparison is case-insensitive because of ToLower. An empty value and any text other
        // than "true" both give false.
        return (options == "" ? false : options == "true");
      }
      set
      {
        // bool.ToString gives "True" or "False", which is lowercased so the getter's comparison
        // with "true" matches.
        _QWApp.SystemSettingWrite(_ProductName, "EnableRemoteLicenses", value.ToString().ToLower());
      }
    }

    #endregion

    #region DisplayAccountDetails

    /// <summary>
    /// Rebuilds the whole display in a set order: reseller rules, then button enabling by
    /// installation and rights, then key fields and state messages. Each later step appends to
    /// lblMessage.Text rather than replacing it. It runs from the constructor with the caller's
    /// rights and again with true after a license file loads.
    /// </summary>
    private void LoadLicenseDetails(bool UserHasMasterRights)
    {
      try
      {
        SelleTo.ResellerSettings rs = new SelleTo.ResellerSettings(_QWApp, _ProductName);

        // Reseller contact details are copied only for a reseller sale; otherwise the fields keep
        // whatever they held before.
        _ResellerSale = rs.ResellerSale;

        if (_ResellerSale)
        {
          _ResellerCompany = rs.ResellerCompany;
          _ResellerEmail = rs.ResellerEmail;
          _ResellerPhone = rs.ResellerPhone;
          _ResellerContact = rs.ResellerContact;
        }

        // Clears the message first because every later branch appends with +=.
        lblMessage.Text = "";
        // On the first call _AllowPurchase still holds its default false, so the purchase button
        // starts hidden and only the trial branch further down can show it.
        btnPurchase.Visible = _AllowPurchase;
        btnRenew.Visible = false;
        btnUpdate.Visible = false;

        // Reseller sales disable every order button whatever the rights, leaving only license-file
        // loading to master rights users.
        if (_ResellerSale)
        {
          btnPurchase.Enabled = false;
          btnRenew.Enabled = false;
          btnUpdate.Enabled = false;

          if (UserHasMasterRights)
          {
            lblMessage.Text = "You VeldaTro Reseller is \r\n" + _ResellerCompany + ". \r\n";

            // With both email and phone set the text reads "...by email using <email>,\r\nor you
            // can contact them by phone using <phone>."; with only a phone it reads "You can
            // contact them by phone using <phone>.".
            if (_ResellerEmail != "")
            {
              lblMessage.Text += "You can contact them by email using \r\n" + _ResellerEmail;
              if (_ResellerPhone != "") lblMessage.Text += ",\r\nor you ";
            }

            if (_ResellerPhone != "")
            {
              if (_ResellerEmail == "") lblMessage.Text += "You ";
              lblMessage.Text += "can contact them by phone using \r\n" + _ResellerPhone + ".";
            }

            btnLoadLicenseFile.Enabled = true;
          }
          else
          {
            btnLoadLicenseFile.Enabled = false;
            lblMessage.Text = "You need to be master rights user to manage the license\r\n";
          }
        }
        else
        {
          // Outside a reseller sale, order buttons work only on the main installation and only for
          // master rights users.
          if (SelleTo.QWHelpers.IsMainInstallation(_QWApp))
          {
            if (UserHasMasterRights)
            {
              btnPurchase.Enabled = true;
              btnRenew.Enabled = true;
              btnUpdate.Enabled = true;
              btnLoadLicenseFile.Enabled = true;
            }
            else
            {
              btnPurchase.Enabled = false;
              btnRenew.Enabled = false;
              btnUpdate.Enabled = false;
              btnLoadLicenseFile.Enabled = false;
              lblMessage.Text = "You need to be master rights user to manage the license\r\n";
            }
          }
          else
          {
            // A non-main installation hides all order buttons, but a master rights user can still
            // load a license file there.
            _AllowPurchase = false;
            btnPurchase.Visible = false;
            btnRenew.Visible = false;
            btnUpdate.Visible = false;
            btnLoadLicenseFile.Enabled = UserHasMasterRights;
            lblMessage.Text = "You need to manage the license from the main installation";
            if (!UserHasMasterRights) lblMessage.Text += "\r\n You need to log as master rights user to upload the license, or sync your user settings from the sync wizard, then restart QuoteWerks.";
          }
        }

        // Only None and Invalid, where no licence key was read, skip this block. Every other
        // state fills in the fields and
        // messages below.
        if (_LicenseController.CurrentLicenseState() != SelleTo.LicenseController.eLicenseState.None
         && _LicenseController.CurrentLicenseState() != SelleTo.LicenseController.eLicenseState.Invalid)
        {
          // Splits the key into six 5-character groups starting at 0, 6, 12, 18, 24 and 30, so one
          // character between each group is skipped and the key must be at least 35 characters
          // long.
          txtLicenseKey1.Text = _LicenseController.LicenseKey.Substring(0, 5);
          txtLicenseKey2.Text = _LicenseController.LicenseKey.Substring(6, 5);
          txtLicenseKey3.Text = _LicenseController.LicenseKey.Substring(12, 5);
          txtLicenseKey4.Text = _LicenseController.LicenseKey.Substring(18, 5);
          txtLicenseKey5.Text = _LicenseController.LicenseKey.Substring(24, 5);
          txtLicenseKey6.Text = _LicenseController.LicenseKey.Substring(30, 5);
          txtLicenseType.Text = _LicenseController.LicenseType.ToString();
          txtLicenseStatus.Text = _LicenseController.LicenseState.ToString();
          txtExpiryDate.Text = _LicenseController.ExpiryDate.ToString("d");
          

          // Trial seats show the smaller of the two counts, e.g. 5 host licenses and 3 CRM users
          // display 3; other types show the licensed count.
          if (_LicenseController.LicenseType == SelleTo.LicenseController.eLicenseType.Trial)                    
            txtLicenseSeats.Text = Math.Min(_LicenseController.QuoteWerksLicenses, _LicenseController.CRMUsers).ToString();
          else
            txtLicenseSeats.Text = _LicenseController.LicenseCount.ToString();
          
          // TimeSpan.Days truncates, so 27 days 23 hours gives 27 and triggers the warning, and an
          // expiry already past gives a negative value, which also passes the < 28 check.
          TimeSpan ts = (_LicenseController.ExpiryDate - DateTime.Now);
          _settings = new VeldaTro.VeldaTroSettings(_QWApp);
          // Resets the expiry box colour before the checks below may turn it red or orange-red on
          // this pass.
          txtExpiryDate.BackColor = SystemColors.Control;
          // The 28-day renewal warning applies only to subscription licenses; a reseller sale gets
          // the message but no renew button.
          if (ts.Days < 28 && _LicenseController.LicenseType == SelleTo.LicenseController.eLicenseType.Subscription)
          {        
            btnRenew.Visible = !_ResellerSale;

            if (_LicenseController.LicenseState == SelleTo.LicenseController.eLicenseState.ExpiredSubsciption)
            {
              lblMessage.Text += "\r\n\r\nYour subscription has expired. You need to renew your license or uninstall the software.";
              txtExpiryDate.ForeColor = Color.White;
              txtExpiryDate.BackColor = Color.Red;
              lblMessage.ForeColor = Color.Red;
            }
            else
            {
              lblMessage.Text += SOLRINEX.VeldaTro.App_LocalResources.LocalResources.ResourceManager.GetString("txtSubscriptionDueSoon");
              lblMessage.ForeColor = Color.OrangeRed;
              txtExpiryDate.ForeColor = Color.White;
              txtExpiryDate.BackColor = Color.OrangeRed;
            }

            // The renewal minimum is the smaller of the CRM user and host license counts, e.g. 8
            // and 6 give 6.
            lblMessage.Text += "\r\nYour minimum license count for your renewal is " + Math.Min(_LicenseController.CRMUsers, _LicenseController.QuoteWerksLicenses).ToString() + " licenses.";
          }

          if (_LicenseController.LicenseType == SelleTo.LicenseController.eLicenseType.Trial)
          {
            // Purchase is offered for a trial only outside a reseller sale and only on the main
            // installation; otherwise the trial messages shrink to the expired-trial line.
            _AllowPurchase = !_ResellerSale && SelleTo.QWHelpers.IsMainInstallation(_QWApp);
            btnPurchase.Visible = _AllowPurchase;
            lblMessage.Text += (_AllowPurchase ? SOLRINEX.VeldaTro.App_LocalResources.LocalResources.ResourceManager.GetString("txtUsingTrialLicense") : "");
            lblMessage.Text += (_AllowPurchase ? "\r\nYour minimum license count for your purchase is " + Math.Min(_LicenseController.CRMUsers, _LicenseController.QuoteWerksLicenses).ToString() + " licenses." : "");

            if (_LicenseController.LicenseState == SelleTo.LicenseController.eLicenseState.ExpiredTrial)
            {
              lblMessage.Text += (_AllowPurchase ? "\r\n\r\nYour trial has expired. You need to purchase a license or uninstall the software." : "\r\n\r\nContact your administrator");
              lblMessage.ForeColor = Color.Red;
              txtExpiryDate.ForeColor = Color.White;
              txtExpiryDate.BackColor = Color.Red;
            }
          }

          if (_LicenseController.LicenseType == SelleTo.LicenseController.eLicenseType.Subscription)
          {
            // Both the grace-period state and the ended-grace state show the upgrade button and
            // the number of licenses to buy from LicensesToUpgrade.
            if (_LicenseController.LicenseState == SelleTo.LicenseController.eLicenseState.LicenseCountTooLowGracePeriod
             || _LicenseController.LicenseState == SelleTo.LicenseController.eLicenseState.LicenseCountTooLow)
            {
              btnUpdate.Visible = !_ResellerSale;
              lblMessage.Text += SOLRINEX.VeldaTro.App_LocalResources.LocalResources.ResourceManager.GetString("txtUpgradeRequired");
              lblMessage.Text += "\r\nYou need to purchase " + _LicenseController.LicensesToUpgrade.ToString() + " licenses be at the required license count for the time remaining on your current subscription.";

              if (_LicenseController.LicenseState == SelleTo.LicenseController.eLicenseState.LicenseCountTooLowGracePeriod)
              {
                lblMessage.Text += "\r\nYou have a 14 day grace period to either purchase the extra licenses required, or to reduce your license requirements";
              }
              else
              {
                lblMessage.Text += "\r\nYour 14 day grace period has ended. The application will close.";
              }

              lblMessage.ForeColor = Color.Red;
              txtLicenseSeats.BackColor = Color.Red;
              txtLicenseSeats.ForeColor = Color.White;
            }
          }

          // Checked for every license type, unlike the RemoteLicenseInvalid check below, which
          // applies only to subscriptions.
          if (_LicenseController.LicenseState == SelleTo.LicenseController.eLicenseState.RemoteLicenseRequired)
          {
            lblMessage.Text += "\r\n\r\nYou need a remote license because you have a remote pc or remote site QuoteWerks license.";
            lblMessage.Text += "\r\n\r\nPlease contact your administrator.";
            lblMessage.ForeColor = Color.Red;
            txtLicenseStatus.ForeColor = Color.White;
            txtLicenseStatus.BackColor = Color.Red;
          }

          if (_LicenseController.LicenseType == SelleTo.LicenseController.eLicenseType.Subscription && _LicenseController.LicenseState == SelleTo.LicenseController.eLicenseState.RemoteLicenseInvalid)
          {
            lblMessage.Text += "\r\n\r\nYour remote license doesn't match your QuoteWerks remote license.";
            lblMessage.Text += "\r\n\r\nPlease contact your administrator.";
            lblMessage.ForeColor = Color.Red;
            txtLicenseStatus.ForeColor = Color.White;
            txtLicenseStatus.BackColor = Color.Red;
          }

          // Sets grid visibility and form height; the grid rows themselves are filled by
          // InitialiseRemoteLicenseTable.
          DisplayRemoteLicenses();

          // Only a Current license resets the controller's add-user date.
          if (_LicenseController.LicenseState == SelleTo.LicenseController.eLicenseState.Current) _LicenseController.ResetAddUserDate();

          this.Refresh();
        }
      }
      catch (Exception ex)
      {
        if (us != null && us.EventViewerEnabled) SelleTo.SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2008);
        SelleTo.MessageController.ShowMessage("Unexpected Error(2008): " + ex.Message, SystemIcons.Error, _ProductName);
      }

    }

    /// <summary>
    /// The grid is shown only when the setting is on and the license status is not FullLicense, and
    /// the form is resized to the taller height when it is shown and the shorter one when it is
    /// not.
    /// </summary>
    private void DisplayRemoteLicenses()
    {
      dgvRemoteLicenses.Visible = EnableRemoteLicenses && _LicenseController.LicenseStatus != SelleTo.LicenseController.eLicenseStatus.FullLicense;

      Height = dgvRemoteLicenses.Visible ? 550 : 400;
    }
    #endregion

    #region Menu Item Events

    #region btnClose_Click

    private void btnClose_Click(object sender, System.EventArgs e)
    {

      this.Close();

    }
    #endregion

    #region btnPurchase_Click


    /// <summary>
    /// Opens a "Purchase" request through OrderForm; failures are reported with code 2009.
    /// </summary>
    private void btnPurchase_Click(object sender, System.EventArgs e)
    {
      try
      {
        OrderForm("Purchase");
      }
      catch (Exception ex)
      {
        if (us.EventViewerEnabled) SelleTo.SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2009);
        SelleTo.MessageController.ShowMessage("Unexpected Error(2009): " + ex.Message, SystemIcons.Error, _ProductName);
      }
    }

    #endregion

    #region btnRenew_Click

    private void btnRenew_Click(object sender, System.EventArgs e)
    {
      try
      {
        // Same path as purchase, with the order type "Renewal", which adds the renewal invoice
        // note.
        OrderForm("Renewal");
      }
      catch (Exception ex)
      {
        if (us.EventViewerEnabled) SelleTo.SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2010);
        SelleTo.MessageController.ShowMessage("Unexpected Error(2010): " + ex.Message, SystemIcons.Error, _ProductName);
      }
    }

    #endregion

    #region btnUpdate_Click

    private void btnUpdate_Click(object sender, System.EventArgs e)
    {
      try
      {
        // Passes the controller's LicensesToUpgrade so the request lists how many extra licenses
        // are needed.
        OrderForm("Upgrade", _LicenseController.LicensesToUpgrade);
      }
      catch (Exception ex)
      {
        if (us.EventViewerEnabled) SelleTo.SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2011);
        SelleTo.MessageController.ShowMessage("Unexpected Error(2011): " + ex.Message, SystemIcons.Error, _ProductName);
      }
    }

    #endregion

    /// <summary>
    /// Builds a "?subject=...&amp;body=..." query, appends it to the txtPurchaseURL resource string
    /// and passes the result to Process.Start, so what opens depends on how the shell handles that
    /// resource string. UpgradeCount is used only for "Upgrade".
    /// </summary>
    private void OrderForm(string OrderType, int UpgradeCount = 0)
    {

      // Licensee macros go through HttpUtility.UrlEncode, which turns spaces into '+'. The fixed
      // text uses %20 for spaces and %0A for line breaks. The license count line uses the same min
      // of CRM users and host licenses as the on-screen minimum.
      string orderForm = "?subject=VeldaTro%20" + OrderType + " Request&body=" +
        "From:%20" + HttpUtility.UrlEncode(_QWApp.GetMacro("&APP_LicenseeContact")) +
        "%0AEmail:%20" + HttpUtility.UrlEncode(_QWApp.GetMacro("&APP_LicenseeEmail")) +
        "%0ACompany:%20" + HttpUtility.UrlEncode(_QWApp.GetMacro("&APP_LicenseeCompany")) +
        "%0APhone:%20" + HttpUtility.UrlEncode(_QWApp.GetMacro("&APP_LicenseePhone")) +
        "%0AQuoteWerks%20Serial%20No:%20" + _QWSerialNumber +
        "%0AQuotewerks%20License%20Count:%20" + txtQuoteWerksUsers.Text +
        "%0ACRM%20User%20Count:%20" + txtCRMUsers.Text +
        "%0AVeldaTro%20License%20Count:%20" + Math.Min(_LicenseController.CRMUsers, _LicenseController.QuoteWerksLicenses).ToString();

      if (OrderType == "Upgrade")
      {
        orderForm = orderForm + "%0AVeldaTro%20Additional%20Licenses%20Required: " + UpgradeCount.ToString();
      }

      if (OrderType == "Renewal")
      {
        orderForm = orderForm + "%0AYou should receive a renewal invoice from us about 28 days before your renewal date." +
          "%0AIf you have checked and not received the invoice please send this email, and with the correct contact details for the invoice above.";
      }

      orderForm = orderForm +
        "%0A%0APlease add any additional comments here: %0A";

      System.Diagnostics.Process.Start(SOLRINEX.VeldaTro.App_LocalResources.LocalResources.ResourceManager.GetString("txtPurchaseURL") + orderForm);
    }


    /// <summary>
    /// Loads an XML license file chosen by the user into the controller. On success it redraws
    /// everything, flags existing remote licenses for re-issue and shows a green confirmation; on
    /// failure it shows the controller's LicenseState in red.
    /// </summary>
    private void btnLoadLicenseFile_Click(object sender, EventArgs e)
    {
      try
      {
        if (dlgGetLicenseFile.ShowDialog() == DialogResult.OK)
        {
          string LicenseFileName = dlgGetLicenseFile.FileName;
          if (LicenseFileName != null)
          {
            XmlDocument LicenseDetails = new XmlDocument();
            // With no resolver, XmlDocument does not fetch external DTDs or entities named in the
            // file.
            LicenseDetails.XmlResolver = null;

            LicenseDetails.Load(LicenseFileName);

            // _installation may be null here when remote licenses are off; the controller receives
            // it as is.
            if (_LicenseController.LoadLicense(LicenseDetails, _installation))
            {
              // Redraws with master rights, which rewrites lblMessage.Text and its colour. That is
              // why the message and colours are set again only after this call.
              LoadLicenseDetails(true);

              if (EnableRemoteLicenses)
              {
                InitialiseRemoteLicenseTable();

                // Mark existing remote to be re-issued as remote liceses are linked to the hash.

                foreach (SelleTo.RemoteLicense remote in _installation.RemoteLicenses)
                {
                  // Every remote license already issued is flagged for reset because it was tied
                  // to the previous primary license, while "Not Created" entries stay unflagged.
                  // The flags are then saved and copied into the freshly built grid rows.
                  remote.AppPrimaryLicenseReset = remote.AppRemoteLicense != "Not Created";
                }

                _installation.Save();

                foreach (DataGridViewRow row in dgvRemoteLicenses.Rows)
                {
                  if ((string)(row.Cells["AppRemoteLicense"].Value) != "Not Created")
                  {
                    row.Cells["AppPrimaryLicenseReset"].Value = true;
                    SetRemoteLicenseColours();
                  }
                }

                dgvRemoteLicenses.ClearSelection();
              }

              Refresh();

              lblMessage.ForeColor = Color.Green;

              _LicenseController.ResetAddUserDate();

              txtExpiryDate.ForeColor = SystemColors.WindowText;
              txtLicenseSeats.ForeColor = SystemColors.WindowText;

              // The enable checkbox reappears only when it is unchecked, on the main installation,
              // without a host subscription license and with more than one host license.
              chkEnableRemoteLicenses.Visible = !chkEnableRemoteLicenses.Checked &&
                                                 SelleTo.QWHelpers.IsMainInstallation(_QWApp) &&
                                                 !SelleTo.QWHelpers.SubscriptionLicense(_QWApp) &&
                                                 _LicenseController.QuoteWerksLicenses > 1;

              lblMessage.Text = "Your license was successfully loaded";
            }
            else
            {
              lblMessage.ForeColor = Color.Red;
              lblMessage.Text = "Your license failed to load - " + _LicenseController.LicenseState;
            }
          }
        }
      }
      catch (Exception ex)
      {
        if (us.EventViewerEnabled) SelleTo.SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2045);
        SelleTo.MessageController.ShowMessage("Unexpected Error(2045): " + ex.Message, SystemIcons.Error, _ProductName);
      }
    }

    #region Remote License Display and Create

    /// <summary>
    /// Binds a new five-column DataTable to the grid, hides the reset flag and the raw license XML,
    /// and copies one row per entry in _installation.RemoteLicenses. It then shows the grid and
    /// refresh button and hides the enable checkbox. Errors are shown with code 2041 and are not
    /// logged.
    /// </summary>
    private void InitialiseRemoteLicenseTable()
    {
      try
      {
        _RemoteLicenses = new DataTable();

        _RemoteLicenses.Columns.Add(new DataColumn("RemoteLicenseKey"));
        _RemoteLicenses.Columns.Add(new DataColumn("RemoteUniqueID"));
        _RemoteLicenses.Columns.Add(new DataColumn("AppPrimaryLicenseReset", typeof(bool)));
        _RemoteLicenses.Columns.Add(new DataColumn("AppRemoteLicense"));
        _RemoteLicenses.Columns.Add(new DataColumn("AppLicenseDetails"));

        // The DataSource is assigned while auto-generation is still on, so the grid creates one
        // column per table column, named after it, which the lines below look up.
        dgvRemoteLicenses.DataSource = _RemoteLicenses;

        dgvRemoteLicenses.AutoGenerateColumns = false;

        dgvRemoteLicenses.Columns["RemoteLicenseKey"].HeaderText = "QuoteWerks Remote License";
        dgvRemoteLicenses.Columns["RemoteUniqueID"].HeaderText = "QuoteWerks Remote ID";
        dgvRemoteLicenses.Columns["AppRemoteLicense"].HeaderText = "VeldaTro Remote License";

        dgvRemoteLicenses.Columns["AppPrimaryLicenseReset"].Visible = false;
        dgvRemoteLicenses.Columns["AppLicenseDetails"].Visible = false;

        _RemoteLicensesInitialised = true;
        SetRemoteLicenseColWidths();

        foreach (SelleTo.RemoteLicense remote in _installation.RemoteLicenses)
        {
          DataRow row = _RemoteLicenses.NewRow();

          row["RemoteLicenseKey"] = remote.QWRemoteLicense;
          row["RemoteUniqueID"] = remote.RemoteUniqueID;
          // Each row gets a bool for the reset flag, which SetRemoteLicenseColours casts without a
          // null check.
          row["AppPrimaryLicenseReset"] = remote.AppPrimaryLicenseReset;
          row["AppRemoteLicense"] = remote.AppRemoteLicense;
          row["AppLicenseDetails"] = remote.LicenseDetails;

          _RemoteLicenses.Rows.Add(row);
        }

        dgvRemoteLicenses.Visible = true;
        // The grid was made visible just above, so this always picks the taller height.
        Height = dgvRemoteLicenses.Visible ? 550 : 400;

        dgvRemoteLicenses.ClearSelection();

        this.chkEnableRemoteLicenses.Visible = false;

        btnRefreshRemoteLicenses.Visible = true;

        this.Refresh();
      }
      catch (Exception exc)
      {
        SelleTo.MessageController.ShowMessage(this, "Unexpected Error(2041): " + exc.Message, SystemIcons.Error, _ProductName);
      }
    }

    /// <summary>
    /// Splits the grid width between the two license columns by integer division, e.g. a 601-pixel
    /// grid gives 300 to each and leaves the rest to the ID column's own width.
    /// </summary>
    private void SetRemoteLicenseColWidths()
    {
      try
      {
        if (_RemoteLicensesInitialised)
        {
          dgvRemoteLicenses.Columns["RemoteLicenseKey"].Width = Convert.ToInt32(dgvRemoteLicenses.Width / 2);
          dgvRemoteLicenses.Columns["AppRemoteLicense"].Width = Convert.ToInt32(dgvRemoteLicenses.Width / 2);
        }
      }
      catch (Exception exc)
      {
        SelleTo.MessageController.ShowMessage(this, "Unexpected Error(2042): " + exc.Message, SystemIcons.Error, _ProductName);
      }
    }

    /// <summary>
    /// Matches menu items by their displayed text, so "Remove", "Download License" and "View
    /// License" must match the resource text. Those three show only for a created license and every
    /// other item only for "Not Created". With a FullLicense the items are left as they were.
    /// </summary>
    private void cmnuLicenseMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      try
      {
        if (_LicenseController.LicenseStatus != SelleTo.LicenseController.eLicenseStatus.FullLicense)
        {
          string licence = dgvRemoteLicenses.SelectedRows[0].Cells["AppRemoteLicense"].Value.ToString();

          foreach (ToolStripItem item in cmnuLicenseMenu.Items)
          {
            string menuItem = item.Text;

            if (menuItem == "Remove" || menuItem == "Download License" || menuItem == "View License")
            {
              item.Visible = licence != "Not Created";
            }
            else
            {
              item.Visible = licence == "Not Created";
            }
          }
        }
      }
      catch (Exception ex)
      {
        if (us.EventViewerEnabled) SelleTo.SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2046);
        SelleTo.MessageController.ShowMessage("Unexpected Error(2046): " + ex.Message, SystemIcons.Error, _ProductName);
      }
    }

    private void tspCreateLicense_Click(object sender, EventArgs e)
    {
      try
      {
        // The four characters from index 2 of the host remote key are parsed as the user count,
        // e.g. "0012" there gives 12. int.Parse throws on non-digits, which the catch reports as
        // 2047.
        string remoteLicenseKey = dgvRemoteLicenses.SelectedRows[0].Cells["RemoteLicenseKey"].Value.ToString();
        int numberOfUsers = int.Parse(remoteLicenseKey.Substring(2, 4));

        SelleTo.SOLRINEXLicenseGenerator remoteLicenseGenerator = new SelleTo.SOLRINEXLicenseGenerator(_LicenseController.ProductCode, remoteLicenseKey, numberOfUsers, 0,
          _LicenseController.LicenseType == SelleTo.LicenseController.eLicenseType.Trial, true);

        // The remote license is generated with the primary license's expiry date, so both expire
        // together.
        XmlDocument remoteLicenceXML = remoteLicenseGenerator.Generate(_LicenseController.ExpiryDate);

        SelleTo.RemoteLicense installedRemoteLicense = _installation.FindRemoteLicense(remoteLicenseKey);

        // The key is read from /SignedLicense/LicenseInfo/Key; the full XML is stored indented as
        // LicenseDetails, and the reset flag is cleared because this license is built from the
        // current primary.
        installedRemoteLicense.AppRemoteLicense = remoteLicenceXML.DocumentElement.SelectSingleNode("/SignedLicense/LicenseInfo/Key").InnerText;
        installedRemoteLicense.AppPrimaryLicenseReset = false;

        StringWriter sw2 = new StringWriter();
        XmlTextWriter xw = new XmlTextWriter(sw2) { Formatting = Formatting.Indented };
        remoteLicenceXML.WriteTo(xw);
        installedRemoteLicense.LicenseDetails = sw2.ToString();

        _installation.Save();

        dgvRemoteLicenses.SelectedRows[0].Cells["AppRemoteLicense"].Value = installedRemoteLicense.AppRemoteLicense;
        dgvRemoteLicenses.SelectedRows[0].Cells["AppLicenseDetails"].Value = installedRemoteLicense.LicenseDetails;

        // The first letter of the host remote key chooses where the XML is published: E, L or H
        // write a per-user setting for the ID taken from index 28 on, and D, K or G write a system
        // setting named "RemoteSiteLicense-" plus that ID. Any other letter publishes nothing.
        switch (remoteLicenseKey.Substring(0, 1))
        {
          case "E":
          case "L":
          case "H":
            string remoteId = remoteLicenseKey.Substring(28);
            _QWApp.UserSettingWrite(remoteId, _ProductName, "RemoteLicense", installedRemoteLicense.LicenseDetails);
            break;
          case "D":
          case "K":
          case "G":
            string siteRemoteId = remoteLicenseKey.Substring(28);
            _QWApp.SystemSettingWrite(_ProductName, "RemoteSiteLicense-" + siteRemoteId, installedRemoteLicense.LicenseDetails);
            break;
        }

        string generatedRemoveLicenseKey = remoteLicenceXML.DocumentElement.SelectSingleNode("/SignedLicense/LicenseInfo/Key").InnerText;

        SelleTo.MessageController.ShowMessage(remoteLicenceXML.DocumentElement.SelectSingleNode("/SignedLicense/LicenseInfo/LicenseType").InnerText + " License Created: \r\n" +
                                 "\r\nLicense Key:\r\n" + generatedRemoveLicenseKey +
                                 "\r\nExpiry Date:\r\n" + remoteLicenceXML.DocumentElement.SelectSingleNode("/SignedLicense/LicenseInfo/ExpiryDate").InnerText +
                                 "\r\nFor QW Remote License:\r\n" + remoteLicenceXML.DocumentElement.SelectSingleNode("/SignedLicense/LicenseInfo/QWRemoteLicense").InnerText,
          "New Remote License");

        // Called after the saved flag became false, but the grid's AppPrimaryLicenseReset cell is
        // not updated here, so the row colour follows whatever that cell already holds.
        SetRemoteLicenseColours();

        this.Refresh();
      }
      catch (Exception exc)
      {
        if (us.EventViewerEnabled) SelleTo.SOLRINEXFunctions.WriteToEventLog("VeldaTro", exc.ToString(), EventLogEntryType.Error, 2047);
        SelleTo.MessageController.ShowMessage("Unexpected Error(2047): " + exc.Message, SystemIcons.Error, _ProductName);
      }
    }

    /// <summary>
    /// Writes the stored LicenseDetails XML for the selected row to a user-chosen file, defaulting
    /// the name to the remote license key plus ".grtlicense".
    /// </summary>
    private void tspDownloadLicense_Click(object sender, EventArgs e)
    {
      try
      {
        string remoteLicenseKey = dgvRemoteLicenses.SelectedRows[0].Cells["RemoteLicenseKey"].Value.ToString();

        SelleTo.RemoteLicense installedRemoteLicense = _installation.FindRemoteLicense(remoteLicenseKey);

        SaveFileDialog sd = new SaveFileDialog();

        sd.FileName = installedRemoteLicense.AppRemoteLicense + ".grtlicense";

        if (sd.ShowDialog() == DialogResult.OK)
        {
          StreamWriter f = new StreamWriter(sd.OpenFile());

          f.WriteLine(installedRemoteLicense.LicenseDetails);

          f.Dispose();
          f.Close();

          SelleTo.MessageController.ShowMessage("Download of Remote License File Successful", "Remote License Download");
        }
      }
      catch (Exception ex)
      {
        if (us.EventViewerEnabled) SelleTo.SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2048);
        SelleTo.MessageController.ShowMessage("Unexpected Error(2048): " + ex.Message, SystemIcons.Error, _ProductName);
      }
    }

    /// <summary>
    /// Removes the selected row's remote license from _installation, resets the row to "Not
    /// Created" with no details and no reset flag, saves, and then deletes the matching host
    /// setting using the same first-letter rule as creation.
    /// </summary>
    private void tspRemoveLicense_Click(object sender, EventArgs e)
    {
      try
      {
        string remoteLicenseKey = dgvRemoteLicenses.SelectedRows[0].Cells["RemoteLicenseKey"].Value.ToString();

        _installation.RemoveLicense(_installation.FindRemoteLicense(remoteLicenseKey));

        dgvRemoteLicenses.SelectedRows[0].Cells["AppRemoteLicense"].Value = "Not Created";
        dgvRemoteLicenses.SelectedRows[0].Cells["AppLicenseDetails"].Value = "";
        dgvRemoteLicenses.SelectedRows[0].Cells["AppPrimaryLicenseReset"].Value = false;

        _installation.Save();
        SelleTo.MessageController.ShowMessage("Remote License Removed", "");
        
        SetRemoteLicenseColours();

        switch (remoteLicenseKey.Substring(0, 1))
        {
          case "E":
          case "L":
          case "H":
            string id = remoteLicenseKey.Substring(28);
            _QWApp.UserSettingDelete(id, _ProductName, "RemoteLicense");
            break;
          case "D":
          case "K":
          case "G":
            string siteId = remoteLicenseKey.Substring(28);
            _QWApp.SystemSettingDelete(_ProductName, "RemoteSiteLicense-" + siteId);
            break;
        }

        SetRemoteLicenseColours();
        
        this.Refresh();
      }
      catch (Exception ex)
      {
        if (us.EventViewerEnabled) SelleTo.SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2049);
        SelleTo.MessageController.ShowMessage("Unexpected Error(2049): " + ex.Message, SystemIcons.Error, _ProductName);
      }
    }

    /// <summary>
    /// Runs before the form is shown. With remote licenses on and not a FullLicense, it builds the
    /// grid if the installation has remote licenses, or otherwise deletes the stored "Installation"
    /// system setting and turns the feature off. It then decides whether the enable checkbox is
    /// offered.
    /// </summary>
    private void LicenseManager_Load(object sender, EventArgs e)
    {
      try
      {
        if (EnableRemoteLicenses && _LicenseController.LicenseStatus != SelleTo.LicenseController.eLicenseStatus.FullLicense)
        {
          if (_installation.HasRemoteLicenses)
          {
            InitialiseRemoteLicenseTable();
          }
          else
          {
            _QWApp.SystemSettingDelete(_ProductName, "Installation");

            EnableRemoteLicenses = false;
            // Setting Checked to false runs chkEnableRemoteLicenses_CheckedChanged while
            // _installation is still set, so that handler calls RemoveInstallation and clears both
            // references before the lines below.
            chkEnableRemoteLicenses.Checked = false;
            chkEnableRemoteLicenses.Visible = false;

            _installation = null;
            _LicenseController.Installation = null;
          }
        }

        // Same rule as after a file load, with the extra condition that some license state exists.
        chkEnableRemoteLicenses.Visible = !chkEnableRemoteLicenses.Checked &&
                                           SelleTo.QWHelpers.IsMainInstallation(_QWApp) &&
                                           !SelleTo.QWHelpers.SubscriptionLicense(_QWApp) &&
                                           _LicenseController.LicenseState != SelleTo.LicenseController.eLicenseState.None &&
                                           _LicenseController.QuoteWerksLicenses > 1;
      }
      catch (Exception exc)
      {
        SelleTo.MessageController.ShowMessage(this, "Unexpected Error(2043): " + exc.Message, SystemIcons.Error, _ProductName);
      }
    }

    /// <summary>
    /// Applies row colours once the form is on screen and removes the default selection from the
    /// first row; without remote licenses it only sets the form height from grid visibility.
    /// </summary>
    private void LicenseManager_Shown(object sender, EventArgs e)
    {
      try
      {
        if (EnableRemoteLicenses && _LicenseController.LicenseStatus != SelleTo.LicenseController.eLicenseStatus.FullLicense)
        {
          SetRemoteLicenseColours();
          dgvRemoteLicenses.Rows[0].Selected = false;
        }
        else
        {
          Height = dgvRemoteLicenses.Visible ? 550 : 400;
        }
      }
      catch (Exception exc)
      {
        if (us.EventViewerEnabled) SelleTo.SOLRINEXFunctions.WriteToEventLog("VeldaTro", exc.ToString(), EventLogEntryType.Error, 2050);
        SelleTo.MessageController.ShowMessage("Unexpected Error(2050): " + exc.Message, SystemIcons.Error, _ProductName);
      }
    }

    /// <summary>
    /// Rows with the reset flag set turn red with yellow selected text and get an error tooltip on
    /// the license cell asking for the license to be removed and recreated; every other row returns
    /// to black with white selected text and no error.
    /// </summary>
    private void SetRemoteLicenseColours()
    {
      try
      {
        foreach (DataGridViewRow row in dgvRemoteLicenses.Rows)
        {
          if ((bool)row.Cells["AppPrimaryLicenseReset"].Value)
          {
            row.DefaultCellStyle.ForeColor = Color.Red;
            row.DefaultCellStyle.SelectionForeColor = Color.Yellow;
            row.Cells["AppRemoteLicense"].ErrorText = "License is linked to previous license. Remove and recreate.";
          }
          else
          {
            row.DefaultCellStyle.ForeColor = Color.Black;
            row.DefaultCellStyle.SelectionForeColor = Color.White;
            row.Cells["AppRemoteLicense"].ErrorText = "";
          }
        }
      }
      catch (Exception ex)
      {
        if (us.EventViewerEnabled) SelleTo.SOLRINEXFunctions.WriteToEventLog("VeldaTro", ex.ToString(), EventLogEntryType.Error, 2051);
        SelleTo.MessageController.ShowMessage("Unexpected Error(2051): " + ex.Message, SystemIcons.Error, _ProductName);
      }
    }

    /// <summary>
    /// Parses the stored LicenseDetails of the selected row and shows the same four fields as the
    /// creation message.
    /// </summary>
    private void viewLicenseToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        string remoteLicenseKey = dgvRemoteLicenses.SelectedRows[0].Cells["RemoteLicenseKey"].Value.ToString();

        SelleTo.RemoteLicense installedRemoteLicense = _installation.FindRemoteLicense(remoteLicenseKey);

        XmlDocument remoteLicenceXML = new XmlDocument();
        remoteLicenceXML.LoadXml(installedRemoteLicense.LicenseDetails);

        string generatedRemoveLicenseKey = remoteLicenceXML.DocumentElement.SelectSingleNode("/SignedLicense/LicenseInfo/Key").InnerText;

        SelleTo.MessageController.ShowMessage(remoteLicenceXML.DocumentElement.SelectSingleNode("/SignedLicense/LicenseInfo/LicenseType").InnerText + " License \r\n" +
                                 "\r\nLicense Key:\r\n" + generatedRemoveLicenseKey +
                                 "\r\nExpiry Date:\r\n" + remoteLicenceXML.DocumentElement.SelectSingleNode("/SignedLicense/LicenseInfo/ExpiryDate").InnerText +
                                 "\r\nFor QW Remote License:\r\n" + remoteLicenceXML.DocumentElement.SelectSingleNode("/SignedLicense/LicenseInfo/QWRemoteLicense").InnerText,
          "View Remote License");
      }
      catch (Exception exc)
      {
        if (us.EventViewerEnabled) SelleTo.SOLRINEXFunctions.WriteToEventLog("VeldaTro", exc.ToString(), EventLogEntryType.Error, 2052);
        SelleTo.MessageController.ShowMessage("Unexpected Error(2052): " + exc.Message, SystemIcons.Error, _ProductName);
      }
    }
    #endregion

    #endregion

    #region HelpManagement

    private void LicenseManager_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
    {
      uIManager.DisplayHelp(_CRMManager);
    }

    #endregion

    #region Remote License Management


    /// <summary>
    /// Writes the setting first and then acts on it. Checking creates a new Installation shared
    /// with the controller and builds the grid, unless there are no remote licenses. Unchecking
    /// calls RemoveInstallation and clears both references.
    /// </summary>
    private void chkEnableRemoteLicenses_CheckedChanged(object sender, EventArgs e)
    {
      EnableRemoteLicenses = chkEnableRemoteLicenses.Checked;
      
      if (chkEnableRemoteLicenses.Checked)
      {
        _LicenseController.Installation = new SelleTo.Installation(_QWApp, _ProductName);
        _installation = _LicenseController.Installation;

        if (_installation.HasRemoteLicenses)
        {
          DisplayRemoteLicenses();

          InitialiseRemoteLicenseTable();
        }
        else
        {
          SelleTo.MessageController.ShowMessage("This installation does not have any remote licenses." + Environment.NewLine + "Only enable this feature if you already have created remote licenses.", SystemIcons.Warning, _ProductName);
          // Unchecking here re-enters this handler, which writes false and, because _installation
          // was just assigned, removes that installation again.
          chkEnableRemoteLicenses.Checked = false;
        }
      }
      else
      {
        if (_installation != null)
        {
          _installation.RemoveInstallation();

          _installation = null;
          _LicenseController.Installation = null;
        }
      }
    }


    /// <summary>
    /// Hides the grid while _installation reloads and the table is rebuilt from it, then shows it
    /// again.
    /// </summary>
    private void btnRefreshRemoteLicenses_Click(object sender, EventArgs e)
    {
      dgvRemoteLicenses.Visible = false;
      
      _installation.RefreshInstallation();

      InitialiseRemoteLicenseTable();

      dgvRemoteLicenses.Visible = true;
      this.Refresh();
    }
    #endregion
  }
}
