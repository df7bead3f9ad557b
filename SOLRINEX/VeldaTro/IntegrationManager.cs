/*
 * Runs as a tray-resident companion to a running QuoteWerks instance and links its documents to a
 * CRM through CRMManager. The constructor attaches to QuoteWerks, loads the shared settings and
 * subscribes the QuoteWerks event handlers. Load then builds the CRM manager, connects with the
 * user's credentials, checks the licence and minimises to the tray. From then on, QuoteWerks
 * events drive the work: pushing saved documents to the CRM, opening or looking up contacts,
 * uploading preview PDFs to a deal, and filling the BCC list. The handlers share _QWApp,
 * _CRMManager and _UpdateCRMOnAutoSave, and all but one of them dereference _CRMManager, which
 * exists only once Load has built it. Closing the window only minimises it; the process ends
 * through QuoteWerks exiting or ExitCleanly.
 */
using SelleTo;
using System;
using System.Linq;
using System.Web;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using QuoteWerks;
using System.Resources;

namespace SOLRINEX.VeldaTro
{
    using CRMManager = SOLRINEX.CRMManager.CRMManager;
    public partial class IntegrationManager : Form
    {

        #region Properties

        /// <summary>
        /// Connection to the host QuoteWerks application; the source of every event handled here
        /// and of each DocumentHeader read.
        /// </summary>
        private QuoteWerks.Application _QWApp;
        /// <summary>
        /// Read once from QuoteWerks for the logged-in user; it decides whether the Settings,
        /// License Manager and Exit items and the Settings button are shown.
        /// </summary>
        private bool UserHasMasterRights;
        /// <summary>
        /// Checked by IntegrationManager_FormClosing: only when true is a close allowed to go
        /// through instead of being turned into a minimise.
        /// </summary>
        private bool ClosedByQuoteWerks;
        private Boolean DebugMode;
        /// <summary>
        /// Resource lookup for the messages this form shows itself, as opposed to the CRM-specific
        /// texts taken from _CRMManager.ResourceManager.
        /// </summary>
        private ResourceManager rm;
        private String _ProductName;
        /// <summary>
        /// Built in IntegrationManager_Load from _settings; it supplies the CRM kind, its URLs, its
        /// feature flags and the credentials used by every handler.
        /// </summary>
        private CRMManager _CRMManager;
        /// <summary>
        /// Copied from the user settings only after a successful connection; when false, automatic
        /// saves are not pushed to the CRM.
        /// </summary>
        private Boolean _UpdateCRMOnAutoSave;
        /// <summary>
        /// Supplies EventSourceOK, which gates every event-log write, as well as the window title
        /// and help display.
        /// </summary>
        private UIManager uIManager;
        /// <summary>
        /// Program-wide settings such as CRMName and CompanyId, reloaded after a Settings window
        /// may have changed them.
        /// </summary>
        private VeldaTroSettings _settings;
        /// <summary>
        /// Created in Load once the CRM connection works, because it is built from the CRM's user
        /// list; it is later handed to the License Manager window.
        /// </summary>
        private SelleTo.LicenseController _LicenseController;

        #endregion

        #region Constructor

        /// <summary>
        /// Attaches to the running QuoteWerks and answers its events. Without QuoteWerks the user
        /// is told and the program ends. While no CRM is chosen, the settings open first (without
        /// a CRM manager), so Load can connect to the CRM they name.
        /// </summary>
        public IntegrationManager()
        {
            InitializeComponent();
            this._ProductName = SOLRINEX.VeldaTro.App_LocalResources.LocalResources.txtAppName;
            this.rm = SOLRINEX.VeldaTro.App_LocalResources.LocalResources.ResourceManager;
            this.uIManager = new UIManager("IntegrationManager");
            // A null result means no running QuoteWerks could be reached.
            this._QWApp = QWHelpers.ConnectToQuoteWerks();
            if (this._QWApp == null)
            {
                MessageController.ShowMessage(rm.GetString("txtQuoteWerksNotRunning"), System.Drawing.SystemIcons.Error, this._ProductName);
                // ExitCleanly ends the process with Environment.Exit, so the lines below never run
                // against a null _QWApp.
                ExitCleanly(false);
            }
            this.DebugMode = AppDebug.DebugMode(this._QWApp, this._ProductName);
            this.UserHasMasterRights = this._QWApp.Users.UserHasMasterRights(this._QWApp.Users.LoggedInUser);
            this._settings = new VeldaTroSettings(this._QWApp);

            // Once QuoteWerks exits, QWApp_AfterAppExit lets the form close for real.
            this._QWApp.AfterAppExit += QWApp_AfterAppExit;
            this._QWApp.AfterSaveDocumentEx += QWApp_AfterSaveDocumentEx;
            this._QWApp.AfterOpenDocument += QWApp_AfterOpenDocument;
            this._QWApp.BeforeContactSelection += QWApp_BeforeContactSelection;
            this._QWApp.BeforePreviewAction += QWApp_BeforePreviewAction;
            this._QWApp.BeforeEmailRecipientSelection += QWApp_BeforeEmailRecipientSelection;
            this._QWApp.BeforeConvertDocument += QWApp_BeforeConvertDocument;
            this._QWApp.AfterConvertDocument += QWApp_AfterConvertDocument;

            // An empty CRM name means no CRM has been configured yet.
            if (this._settings.CRMName == "")
            {
                // A null CRM manager is passed because none can be built before a CRM is named.
                Settings settings = new Settings(this._QWApp, null);
                SelleTo.QWWindowPosition qwwp = new SelleTo.QWWindowPosition(this._QWApp, settings);
                // The settings are read again so that the CRM name just chosen is what Load uses
                // to build the CRM manager.
                this._settings = new VeldaTroSettings(this._QWApp);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Runs once at startup. It loops until the CRM connection succeeds (Cancel closes the form
        /// instead), then checks the licence, and finally minimises to the tray. Any exception is
        /// reported as error 2003 and ends the process.
        /// </summary>
        async private void IntegrationManager_Load(object sender, EventArgs e)
        {
            try
            {
                this._CRMManager = new CRMManager(_settings);
                // The label text is set through SetThreadSafe with the Text property looked up by
                // reflection, and the orange colour marks the connection as in progress.
                SelleTo.SOLRINEXFunctions.SetThreadSafe(this, this.lblCRMConnectionText, this.lblCRMConnectionText.GetType().GetProperty("Text"), _CRMManager.ResourceManager.GetString("txtConnectingToCRM"));
                this.lblCRMConnectionText.ForeColor = System.Drawing.Color.Orange;
                Boolean connectionOK = false;

                // These user settings are looked up under the CRM name from the CRM manager's
                // resources, and they hold the email and API token used to connect.
                UserSettings userSettings = new UserSettings(this._QWApp, _CRMManager.ResourceManager.GetString("txtCRMName"));
                if (userSettings.NotUsingCRM)
                {
                    // A user who is not using the CRM gets no integration, so the process ends
                    // here.
                    ExitCleanly(false);
                }

                // Each failed pass either reopens user settings and tries again (Retry) or closes
                // the form through QWApp_AfterAppExit and ends here (Cancel).
                do
                {
                    // These items are reset on every pass so that only users with master rights
                    // ever see them.
                    this.tsmiSettings.Visible = UserHasMasterRights;
                    this.tsmiLicenseManager.Visible = UserHasMasterRights;
                    this.tsmiExit.Visible = UserHasMasterRights;

                    // With no stored user settings, the User Settings window opens through the
                    // menu item's click handler, and the settings are then read again so that the
                    // new credentials are used.
                    if (!userSettings.HasUserSettings())
                    {
                        this.tsmiUserSettings.PerformClick();
                        userSettings = new UserSettings(this._QWApp, _CRMManager.CRMName);
                        if (userSettings.NotUsingCRM)
                        {
                            ExitCleanly(false);
                        }
                    }

                    // The credentials must be set on the manager before the connection test below,
                    // which checks them.
                    this._CRMManager.DatabaseUser = userSettings.UserEmail;
                    this._CRMManager.APIToken = userSettings.APIToken;

                    // The RestAPI flag picks between the awaited REST check and the synchronous
                    // RPC check; both give true only when the CRM accepts the credentials.
                    connectionOK = _CRMManager.RestAPI ? await _CRMManager.ConnectionOK() : _CRMManager.RPCConnectionOK();
                    if (connectionOK)
                    {
                        // A multi-company CRM needs a company chosen; a CompanyId of 0 means none
                        // has been, so the Settings window opens.
                        if (_CRMManager.MultiCompanyCRM)
                        {
                            if (this._settings.CompanyId == 0)
                            {
                                this.tsmiSettings.PerformClick();
                            }
                        }
                        SelleTo.SOLRINEXFunctions.SetThreadSafe(this, this.lblCRMConnectionText, this.lblCRMConnectionText.GetType().GetProperty("Text"), _CRMManager.ResourceManager.GetString("txtConnectedToCRM"));
                        this.lblCRMConnectionText.ForeColor = System.Drawing.SystemColors.Highlight;
                        // The Visible property is looked up on the CRM label's type but set on
                        // lblStarting, which shows the "Starting..." text while startup finishes.
                        SelleTo.SOLRINEXFunctions.SetThreadSafe(this, this.lblStarting, this.lblCRMConnectionText.GetType().GetProperty("Visible"), true);
                        this._UpdateCRMOnAutoSave = userSettings.UpdateCRMOnAutoSave;
                    }
                    else
                    {
                        SelleTo.SOLRINEXFunctions.SetThreadSafe(this, this.lblCRMConnectionText, this.lblCRMConnectionText.GetType().GetProperty("Text"), _CRMManager.ResourceManager.GetString("txtNotConnectedToCRM"));
                        this.lblCRMConnectionText.ForeColor = System.Drawing.Color.Red;
                        // Retry reopens User Settings and reloads them, so the next pass of the
                        // loop tests the new token; Cancel shuts down through QWApp_AfterAppExit.
                        if (SelleTo.MessageController.ShowMessage(_CRMManager.ResourceManager.GetString("txtAPITokenNotValid"), System.Drawing.SystemIcons.Error, MessageBoxButtons.RetryCancel, this._ProductName) == DialogResult.Retry)
                        {
                            this.tsmiUserSettings.PerformClick();
                            userSettings = new UserSettings(this._QWApp, _CRMManager.CRMName);
                        }
                        else
                        {
                            QWApp_AfterAppExit();
                            return;
                        }
                    }
                }
                while (connectionOK == false);

                // The licence is checked only after the CRM connection works, since the controller
                // is given the CRM's users.
                this._LicenseController = new SelleTo.LicenseController(this._QWApp, this._CRMManager.CRMUsers, this._ProductName);
                // Any status other than Green opens the License Manager, offset from QuoteWerks by
                // 25 and 400; Red also shows an invalid-licence message and closes the form
                // through QWApp_AfterAppExit.
                if (this._LicenseController.LicenseStatus != SelleTo.LicenseController.eLicenseStatus.Green)
                {
                    LicenseManager licenseManager = new LicenseManager(this._LicenseController, this._QWApp, UserHasMasterRights, this._CRMManager);
                    SelleTo.QWWindowPosition qwwp = new SelleTo.QWWindowPosition(this._QWApp, licenseManager, this, 25, 400);
                    if (_LicenseController.LicenseStatus == SelleTo.LicenseController.eLicenseStatus.Red)
                    {
                        SelleTo.MessageController.ShowMessage(rm.GetString("txtInvalidLicense"), System.Drawing.SystemIcons.Error, this._ProductName);
                        QWApp_AfterAppExit();
                    }
                }
                // Whether the event log source could be used is stored in the user settings and
                // saved.
                userSettings.EventViewerEnabled = uIManager.EventSourceOK;
                userSettings.Save();

                this.niIntegrationManager.BalloonTipTitle = uIManager.WindowTitle;
                this.niIntegrationManager.BalloonTipText = _CRMManager.ResourceManager.GetString("txtBalloonTipText");
                // The balloon tip stays for 5000 ms, that is five seconds.
                this.niIntegrationManager.ShowBalloonTip(5000);
                // Startup is done: the "Starting..." text is hidden and Close becomes visible,
                // while Settings is shown only to users with master rights.
                SelleTo.SOLRINEXFunctions.SetThreadSafe(this, this.lblStarting, this.lblCRMConnectionText.GetType().GetProperty("Visible"), false);
                SelleTo.SOLRINEXFunctions.SetThreadSafe(this, this.btnCloseMe, this.lblCRMConnectionText.GetType().GetProperty("Visible"), true);
                SelleTo.SOLRINEXFunctions.SetThreadSafe(this, this.btnSettings, this.lblCRMConnectionText.GetType().GetProperty("Visible"), this.UserHasMasterRights);
                // Minimising sets off IntegrationManager_Resize, which takes the form off the
                // taskbar so that only the tray icon remains.
                SelleTo.SOLRINEXFunctions.SetThreadSafe(this, this, this.GetType().GetProperty("WindowState"), System.Windows.Forms.FormWindowState.Minimized);
                userSettings = null;
            }
            catch (Exception ex)
            {
                // Error 2003 goes to the event log only when its source is available; the message
                // box and the exit always follow.
                if (uIManager.EventSourceOK)
                {
                    SOLRINEXFunctions.WriteToEventLog(this._ProductName, ex.ToString(), EventLogEntryType.Error, 2003);
                }
                MessageController.ShowMessage("Unexpected Error(2003): " + ex.Message, System.Drawing.SystemIcons.Error, _ProductName);
                ExitCleanly(false);
            }
        }

        /// <summary>
        /// Marks the close as coming from QuoteWerks so that IntegrationManager_FormClosing does
        /// not cancel it, and removes the tray icon first so that it does not linger after the
        /// process ends.
        /// </summary>
        private void QWApp_AfterAppExit()
        {
            ClosedByQuoteWerks = true;
            niIntegrationManager.Icon = null;
            niIntegrationManager.Visible = false;
            niIntegrationManager.Dispose();
            // Invoke runs Close on the thread that owns the form, whichever thread raised the
            // event.
            this.Invoke((MethodInvoker)delegate { this.Close(); });
        }

        /// <summary>
        /// Pushes a just-saved document to the CRM by opening the UpdateCRM window, once the save
        /// and the document pass each filter below.
        /// </summary>
        public void QWApp_AfterSaveDocumentEx(short iSaveAction, short iResult, string sXMLData)
        {
            try
            {
                // Nothing is done unless iResult is 0, which QWApp_AfterConvertDocument also
                // passes for a successful conversion.
                if (iResult == 0)
                {
                    UserSettings userSettings = new UserSettings(this._QWApp, _CRMManager.ResourceManager.GetString("txtCRMName"));

                    // Every manual save goes on; an automatic save goes on only when the user
                    // enabled updating on auto save.
                    if (iSaveAction != (short)SelleTo.QWAdvanced.SaveAction.Automatic || _UpdateCRMOnAutoSave)
                    {
                        if (!this._CRMManager.DisableDeals)
                        {
                            DocumentHeader dh = new DocumentHeader(this._QWApp);

                            // StatusInclusions says whether the list names statuses to include
                            // (true) or exclude (false). For example, with the list {Open, Won}
                            // and inclusions on, a "lost" document gives false, which differs from
                            // true, so the method returns; with inclusions off, an "open" document
                            // gives true, which differs from false, so the method also returns.
                            if (!userSettings.AllStatus && DocStatusInList(dh.DocStatus, userSettings.DocStatusList) != userSettings.StatusInclusions)
                            {
                                return;
                            }
                            IntegrationData integrationData = new IntegrationData(dh.IntegrationData, this._CRMManager.CRM);
                            // Templates are skipped, and so are documents whose sold-to IDs are
                            // not valid for this CRM or whose integration data is linked to a
                            // different CRM.
                            if (!dh.IsTemplate && this._CRMManager.ValidContactIDs(dh.SoldToCMCompanyRecID, dh.SoldToCMContactRecID) && integrationData.LinkedCRM == _CRMManager.CRM.ToString())
                            {
                                UpdateCRM updateCRM = new UpdateCRM(this._QWApp, this._CRMManager);
                                // The window is shown through QWWindowPosition only when UpdateCRM
                                // initialised successfully.
                                if (updateCRM.InitialiseOK)
                                {
                                    SelleTo.QWWindowPosition qwwp = new SelleTo.QWWindowPosition(this._QWApp, updateCRM);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (uIManager.EventSourceOK)
                {
                    SOLRINEXFunctions.WriteToEventLog(this._ProductName, ex.ToString(), EventLogEntryType.Error, 2020);
                }
                MessageController.ShowMessage("Unexpected Error(2020): " + ex.Message, System.Drawing.SystemIcons.Error, this._ProductName);
            }
        }

        /// <summary>
        /// Warns when an opened document belongs to another CRM, or turns its old combined contact
        /// IDs into separate company and contact IDs.
        /// </summary>
        public void QWApp_AfterOpenDocument()
        {
            try
            {
                DocumentHeader dh = new DocumentHeader(this._QWApp);
                if (this._CRMManager.ValidContactIDs(dh.SoldToCMCompanyRecID, dh.SoldToCMContactRecID))
                {
                    IntegrationData integrationData = new IntegrationData(dh.IntegrationData, this._CRMManager.CRM);
                    // LinkedCRM is compared with the text form of the current CRM value; a
                    // mismatch brings a warning, which names the linked CRM or, when none is
                    // linked, the current one.
                    if (integrationData.LinkedCRM != _CRMManager.CRM.ToString())
                    {
                        if (integrationData.LinkedCRM != "")
                        {
                            SelleTo.MessageController.ShowMessage(SOLRINEX.VeldaTro.App_LocalResources.LocalResources.txtIntegrationManagerText9 + integrationData.LinkedCRM + SOLRINEX.VeldaTro.App_LocalResources.LocalResources.txtIntegrationManagerText10, System.Drawing.SystemIcons.Warning, this._ProductName);
                        }
                        else
                        {
                            SelleTo.MessageController.ShowMessage(SOLRINEX.VeldaTro.App_LocalResources.LocalResources.txtIntegrationManagerText11 + _CRMManager.CRM.ToString() + SOLRINEX.VeldaTro.App_LocalResources.LocalResources.txtIntegrationManagerText10, System.Drawing.SystemIcons.Warning, this._ProductName);
                        }
                        // After a mismatch warning, QuoteWerks is switched to the Proposal tab.
                        this._QWApp.DocFunctions.SetActiveTab((short)SelleTo.QWAdvanced.DocumentTab.Proposal);
                    }
                }
                else if (dh.SoldToCMCompanyRecID == "" && dh.SoldToCMContactRecID.Contains("/"))
                {
                    //when CRM is Close need to convert from old /CMAccountNo/
                    dh = ConvertOldCMAccountNo(dh);
                }
            }
            catch (Exception ex)
            {
                if (uIManager.EventSourceOK)
                {
                    SOLRINEXFunctions.WriteToEventLog(this._ProductName, ex.ToString(), EventLogEntryType.Error, 2020);
                }
                MessageController.ShowMessage("Unexpected Error(2020): " + ex.Message, System.Drawing.SystemIcons.Error, this._ProductName);
            }
        }

        public void QWApp_BeforeConvertDocument(ref short iDestination, ref bool bCancel)
        {

        }

        /// <summary>
        /// A successful conversion is treated like a manual save, so the converted document is
        /// pushed to the CRM under the same rules as QWApp_AfterSaveDocumentEx.
        /// </summary>
        public void QWApp_AfterConvertDocument(ref short iResult)
        {
            if (iResult == 0)
            {
                QWApp_AfterSaveDocumentEx((short)SelleTo.QWAdvanced.SaveAction.Manual, 0, "");
            }
        }

        public void QWApp_BeforeContactSelection(short iType, ref short iSource)
        {
            try
            {

                DocumentHeader dh = new DocumentHeader(this._QWApp);

                // The browse button opens the existing CRM record in the browser; any other source
                // opens the ContactLookup window instead.
                if (iSource == (short)SelleTo.QWAdvanced.BeforeContactSelectionSource.BrowseButton)
                {
                    switch (iType)
                    {
                        case (short)SelleTo.QWAdvanced.ContactLookupType.Ship:
                            this.OpenCRMContact(dh.ShipToCMCompanyRecID, dh.ShipToCMContactRecID);
                            break;
                        case (short)SelleTo.QWAdvanced.ContactLookupType.Bill:
                            this.OpenCRMContact(dh.BillToCMCompanyRecID, dh.BillToCMContactRecID);
                            break;
                        // Any type other than Ship or Bill, Sold included, opens the sold-to
                        // record.
                        default:
                            this.OpenCRMContact(dh.SoldToCMCompanyRecID, dh.SoldToCMContactRecID);
                            break;
                    }
                }
                else
                {
                    // The lookup is primed with the document's current company and contact for
                    // that type; a type other than Sold, Ship or Bill leaves both unset.
                    ContactLookup contactLookup = new ContactLookup(_QWApp, _CRMManager);
                    switch (iType)
                    {
                        case (short)SelleTo.QWAdvanced.ContactLookupType.Sold:
                            contactLookup.PreviousCompany = dh.SoldToCompany;
                            contactLookup.PreviousContact = dh.SoldToContact;
                            break;
                        case (short)SelleTo.QWAdvanced.ContactLookupType.Ship:
                            contactLookup.PreviousCompany = dh.ShipToCompany;
                            contactLookup.PreviousContact = dh.ShipToContact;
                            break;
                        case (short)SelleTo.QWAdvanced.ContactLookupType.Bill:
                            contactLookup.PreviousCompany = dh.BillToCompany;
                            contactLookup.PreviousContact = dh.BillToContact;
                            break;
                    }
                    SelleTo.QWWindowPosition qwwp = new SelleTo.QWWindowPosition(_QWApp, contactLookup);
                }
            }
            catch (Exception ex)
            {
                if (uIManager.EventSourceOK)
                {
                    SOLRINEXFunctions.WriteToEventLog(_ProductName, ex.ToString(), EventLogEntryType.Error, 2002);
                }
                MessageController.ShowMessage("Unexpected Error(2002): " + ex.Message, System.Drawing.SystemIcons.Error, this._ProductName);
            }
        }

        /// <summary>
        /// Opens the contact's CRM page when the manager gives a contact URL, otherwise the
        /// company's page when CompanyRecID is not empty; when neither URL is available, nothing is
        /// opened. The URL is handed to Process.Start.
        /// </summary>
        private void OpenCRMContact(string CompanyRecID, string ContactRecID)
        {
            string rawURL = _CRMManager.OpenCompanyURL(CompanyRecID);
            if (rawURL != string.Empty || _CRMManager.OpenContactURL(ContactRecID) != string.Empty)
            {
                if (_CRMManager.OpenContactURL(ContactRecID) != string.Empty)
                {
                    Process.Start(_CRMManager.OpenContactURL(ContactRecID));
                }
                else if (CompanyRecID != string.Empty)
                {
                    Process.Start(_CRMManager.OpenCompanyURL(CompanyRecID));
                }
                else
                {
                    Process.Start(_CRMManager.OpenContactURL(ContactRecID));
                }
            }
        }

        public void QWApp_BeforePreviewAction(short iAction, string sReference, short iSource, short iLayoutType, string sLayoutFileName, ref bool bCancel)
        {
            try
            {
                // The upload runs only when the CRM manager allows PDFs to be uploaded to a deal
                // and the document's opportunity ID parses to a deal ID other than 0.
                if (_CRMManager.UploadPDFtoDeal)
                {
                    DocumentHeader dh = new DocumentHeader(this._QWApp);
                    int pipedriveDealId = 0;
                    if (int.TryParse(dh.SoldToCMOppRecID, out pipedriveDealId) && pipedriveDealId != 0)
                    {
                        string previewPattern;
                        string[] previewFiles;
                        string documentType;

                        // From major version 23 the temporary preview name carries a UTC timestamp
                        // in the form yyyy-MM-ddTHH; older versions use the local time as
                        // yyyyMMdd_HH. The matches are sorted by name in descending order, so the
                        // first one is the latest.
                        if (decimal.Parse(_QWApp.VersionMajor) >= 23)
                        {
                            //QWTemp file changes in Q23
                            previewPattern = "QWtmp_" + DateTime.Now.ToUniversalTime().ToString("yyyy-MM-ddTHH") + "*_Preview.pdf";
                            previewFiles = System.IO.Directory.GetFiles(System.IO.Path.GetTempPath(), previewPattern).OrderByDescending(c => c).ToArray();
                            // A preview written just before the hour turned carries the previous
                            // hour. For example, a search at 14:02 for a file made at 13:59 finds
                            // nothing under 14 and then matches under 13.
                            if (previewFiles.Length == 0)
                            {
                                previewPattern = "QWtmp_" + DateTime.Now.AddHours(-1).ToUniversalTime().ToString("yyyy-MM-ddTHH") + "*_Preview.pdf";
                                previewFiles = System.IO.Directory.GetFiles(System.IO.Path.GetTempPath(), previewPattern).OrderByDescending(c => c).ToArray();
                            }
                        }
                        else
                        {
                            previewPattern = "QWtmp_" + DateTime.Now.ToString("yyyyMMdd") + "_" + DateTime.Now.ToString("HH") + "*_Preview.pdf";
                            previewFiles = System.IO.Directory.GetFiles(System.IO.Path.GetTempPath(), previewPattern).OrderByDescending(c => c).ToArray();
                            if (previewFiles.Length == 0)
                            {
                                DateTime previousHour = DateTime.Now.AddHours(-1);
                                previewPattern = "QWtmp_" + previousHour.ToString("yyyyMMdd") + "_" + previousHour.ToString("HH") + "*_Preview.pdf";
                                previewFiles = System.IO.Directory.GetFiles(System.IO.Path.GetTempPath(), previewPattern).OrderByDescending(c => c).ToArray();
                            }
                        }

                        // With no preview file in either hour there is nothing to upload; the
                        // exception is reported as error 2035.
                        if (previewFiles.Length == 0)
                        {
                            throw new Exception("temporary preview file not found");
                        }

                        // The layout type names the file. For example, a sales order with DocNo
                        // 123 is copied to SALES_ORDER_123.pdf in the temp folder, and an existing
                        // file of that name is overwritten.
                        switch (iLayoutType)
                        {
                            case (short)SelleTo.QWAdvanced.DocumentLayoutType.Quote:
                                documentType = "Quote";
                                break;
                            case (short)SelleTo.QWAdvanced.DocumentLayoutType.Order:
                                documentType = "Order";
                                break;
                            case (short)SelleTo.QWAdvanced.DocumentLayoutType.Invoice:
                                documentType = "Invoice";
                                break;
                            case (short)SelleTo.QWAdvanced.DocumentLayoutType.SalesOrder:
                                documentType = "Sales_Order";
                                break;
                            case (short)SelleTo.QWAdvanced.DocumentLayoutType.PurchaseOrder:
                                documentType = "Purchase_Order";
                                break;
                            default:
                                documentType = "UKNOWN";
                                break;
                        }
                        string newPrevPath = System.IO.Path.GetTempPath() + "\\" + documentType.ToUpper() + "_" + dh.DocNo + ".pdf";
                        System.IO.File.Copy(previewFiles[0], newPrevPath, true);

                        // The AddFileToDeal window gets the copied file, the deal ID and the
                        // document type, and is shown through QWWindowPosition.
                        AddFileToDeal addFileToDeal = new AddFileToDeal(this._QWApp, this._CRMManager, pipedriveDealId, newPrevPath, documentType);
                        SelleTo.QWWindowPosition qwwp = new SelleTo.QWWindowPosition(_QWApp, addFileToDeal);
                    }
                }
            }
            catch (Exception ex)
            {
                if (uIManager.EventSourceOK)
                {
                    SOLRINEXFunctions.WriteToEventLog(_ProductName, ex.ToString(), EventLogEntryType.Error, 2035);
                }
                MessageController.ShowMessage("Unexpected Error(2035): " + ex.Message, System.Drawing.SystemIcons.Error, this._ProductName);
            }
        }

        public void QWApp_BeforeEmailRecipientSelection(short iRecipientType, ref string sTOList, ref string sFrom, ref string sCCList, ref string sBCCList, ref string sSubject, ref bool bSuppressQWAction)
        {
            // Only for Pipedrive, the BCC list is replaced with the cc_email stored in the
            // document's integration data; for any other CRM the lists QuoteWerks passed in stay
            // as they are.
            if (this._CRMManager.CRM == CRMManager.ConnectedCRM.Pipedrive)
            {
                DocumentHeader dh = new DocumentHeader(this._QWApp);
                IntegrationData integrationData = new IntegrationData(dh.IntegrationData, this._CRMManager.CRM);
                sBCCList = integrationData.cc_email;
            }
        }
        #endregion Events

        #region Button Actions

        /// <summary>
        /// Unlike the tray menu item, this passes the form and 10 to QWWindowPosition, along with a
        /// Settings window that has the live CRM manager.
        /// </summary>
        private void btnSettings_click(object sender, EventArgs e)
        {
            Settings settings = new Settings(this._QWApp, this._CRMManager);
            SelleTo.QWWindowPosition qwwp = new SelleTo.QWWindowPosition(this._QWApp, settings, this, 10);
        }

        private void btnCloseMe_Click(object sender, EventArgs e)
        {
            // Closing from the button only minimises, which also takes the form off the taskbar
            // through IntegrationManager_Resize.
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
        }

        #endregion Button Actions

        #region NotifyIcon Actions

        /// <summary>
        /// Shows the buttons that the designer hides, with Settings only for users with master
        /// rights, and brings the form back from the tray.
        /// </summary>
        private void tsmiOpen_MouseUp(object sender, MouseEventArgs e)
        {
            this.btnCloseMe.Visible = true;
            this.btnUserSettings.Visible = true;
            this.btnSettings.Visible = this.UserHasMasterRights;
            this.Show();
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
        }

        private void niIntegrationManager_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.tsmiOpen_MouseUp(sender, e);
        }

        /// <summary>
        /// The ResizeBegin and Resize events both call this, keeping the form off the taskbar while
        /// it is minimised and on it otherwise.
        /// </summary>
        private void IntegrationManager_Resize(object sender, EventArgs e)
        {
            if (this.WindowState == System.Windows.Forms.FormWindowState.Minimized)
            {
                this.ShowInTaskbar = false;
                return;
            }
            this.ShowInTaskbar = true;
        }
        #endregion

        #region Context Menu Actions
        private void tsmiSettings_Click(object sender, EventArgs e)
        {
            Settings settings = new Settings(this._QWApp, this._CRMManager);
            SelleTo.QWWindowPosition qwwp = new SelleTo.QWWindowPosition(this._QWApp, settings);
        }

        private void tsmiUserSettings_Click(object sender, EventArgs e)
        {
            UserSettingsForm settings = new UserSettingsForm(this._QWApp, this._CRMManager);
            SelleTo.QWWindowPosition qwwp = new SelleTo.QWWindowPosition(this._QWApp, settings);
        }

        /// <summary>
        /// This item is visible only to users with master rights, so true is passed for master
        /// rights here.
        /// </summary>
        private void tsmiLicenseManager_Click(object sender, EventArgs e)
        {
            LicenseManager licenseManager = new LicenseManager(this._LicenseController, this._QWApp, true, this._CRMManager);
            SelleTo.QWWindowPosition qwwp = new SelleTo.QWWindowPosition(this._QWApp, licenseManager); ;
        }

        private void tsmiHelp_Click(object sender, EventArgs e)
        {
            this.uIManager.DisplayHelp(this._CRMManager);
        }
        #endregion

        #region Form Actions

        /// <summary>
        /// A close that did not come from QuoteWerks is cancelled and the form is minimised
        /// instead, so the integration keeps running.
        /// </summary>
        private void IntegrationManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!ClosedByQuoteWerks)
            {
                e.Cancel = true;
                this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            }
        }

        private void btnUserSettings_Click(object sender, EventArgs e)
        {
            UserSettingsForm userSettings = new UserSettingsForm(this._QWApp, this._CRMManager);
            SelleTo.QWWindowPosition qwwp = new SelleTo.QWWindowPosition(this._QWApp, userSettings, this, 10);
        }
        #endregion

        #region "Private methods"

        /// <summary>
        /// The user is warned that the program is shutting down before the process ends.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelleTo.MessageController.ShowMessage(rm.GetString("txtShuttingDownVeldaTro"), System.Drawing.SystemIcons.Warning, this._ProductName);
            ExitCleanly(false);
        }

        /// <summary>
        /// Removes the tray icon and asks the form to close, then always ends the process with exit
        /// code 1, even when the teardown throws. With false, FormClosing cancels the Close, but
        /// Environment.Exit ends the process anyway.
        /// </summary>
        private void ExitCleanly(Boolean closedByQuoteWerks = true)
        {
            this.ClosedByQuoteWerks = closedByQuoteWerks;
            try
            {
                if (this.niIntegrationManager != null)
                {
                    this.niIntegrationManager.Icon = null;
                    this.niIntegrationManager.Visible = false;
                    this.niIntegrationManager.Dispose();
                    this.Invoke((MethodInvoker)delegate { this.Close(); });
                }
                Environment.Exit(1);
            }
            catch
            {
                Environment.Exit(1);
            }
        }

        /// <summary>
        /// Compares DocStatus case-insensitively with each entry and returns true on the first
        /// match; an empty list gives false.
        /// </summary>
        private Boolean DocStatusInList(string DocStatus, string[] statusList)
        {
            foreach (string c in statusList)
            {
                if (DocStatus.ToLower() == c.ToLower())
                {
                    return true;
                }
            }
            return false;
        }
        #endregion 

        private void IntegrationManager_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.uIManager.DisplayHelp(this._CRMManager);
        }

        /// <summary>
        /// Splits an old "company/contact" value stored in a contact ID into separate numeric
        /// company and contact IDs, for the sold-to, ship-to and bill-to addresses. For example,
        /// "12/345" becomes company "12" and contact "345".
        /// </summary>
        private DocumentHeader ConvertOldCMAccountNo(DocumentHeader dh)
        {
            int positionOfSlash;
            if (!string.IsNullOrEmpty(dh.SoldToCMContactRecID) && dh.SoldToCMContactRecID.Contains("/"))
            {
                positionOfSlash = dh.SoldToCMContactRecID.IndexOf("/");
                int CompanyRecId = 0;
                int ContactRecId = 0;
                // Both parts must parse as integers, or the pair is left unchanged; "12/34/5"
                // fails because "34/5" does not parse. Parsing and reformatting also drops leading
                // zeros, so "007" becomes "7".
                if (int.TryParse(dh.SoldToCMContactRecID.Substring(0, positionOfSlash), out CompanyRecId) && int.TryParse(dh.SoldToCMContactRecID.Substring(positionOfSlash + 1), out ContactRecId))
                {
                    dh.SoldToCMCompanyRecID = CompanyRecId.ToString();
                    dh.SoldToCMContactRecID = ContactRecId.ToString();
                }
            }

            if (!string.IsNullOrEmpty(dh.ShipToCMContactRecID) && dh.ShipToCMContactRecID.Contains("/"))
            {
                positionOfSlash = dh.ShipToCMContactRecID.IndexOf("/");
                int CompanyRecId = 0;
                int ContactRecId = 0;
                if (int.TryParse(dh.ShipToCMContactRecID.Substring(0, positionOfSlash), out CompanyRecId) && int.TryParse(dh.ShipToCMContactRecID.Substring(positionOfSlash + 1), out ContactRecId))
                {
                    dh.ShipToCMCompanyRecID = CompanyRecId.ToString();
                    dh.ShipToCMContactRecID = ContactRecId.ToString();
                }
            }

            if (!string.IsNullOrEmpty(dh.BillToCMContactRecID) && dh.BillToCMContactRecID.Contains("/"))
            {
                positionOfSlash = dh.BillToCMContactRecID.IndexOf("/");
                int CompanyRecId = 0;
                int ContactRecId = 0;
                if (int.TryParse(dh.BillToCMContactRecID.Substring(0, positionOfSlash), out CompanyRecId) && int.TryParse(dh.BillToCMContactRecID.Substring(positionOfSlash + 1), out ContactRecId))
                {
                    dh.BillToCMCompanyRecID = CompanyRecId.ToString();
                    dh.BillToCMContactRecID = ContactRecId.ToString();
                }
            }
            // The document is saved every time this runs, whether or not any ID was changed.
            dh.DocumentSave();
            return dh;
        }
    }
}
