/*
 * Loads and stores one user's CRM integration preferences as a small XML document in the host
 * application's per-user settings store, under the section "VeldaTro" and a key formed from the
 * CRM name plus "UserSettings". The constructor reads right away, so every instance starts filled
 * with stored values or defaults. Callers then change the public properties and call Save, which
 * rebuilds the whole document from them. The root element and the key share one name, and each
 * value Save writes is in a form GetUserSettings parses back, so a save followed by a read gives
 * the same values.
 */
namespace SOLRINEX.VeldaTro
{
    using SelleTo;
    using System;
    using System.Xml;


    public class UserSettings
    {
        /// <summary>
        /// Host application handle, used for the logged-in user name, the settings store and the
        /// email macro.
        /// </summary>
        private QuoteWerks.Application _QWApp;
        /// <summary>
        /// Set by GetUserSettings. Save writes under this user, so it holds whoever was logged in
        /// when this instance last read.
        /// </summary>
        private string CurrentUser;
        /// <summary>
        /// This field and the next are only out targets for int.TryParse; the public
        /// DefaultTaskDays and DefaultCloseDateDays properties hold the values actually used.
        /// </summary>
        private int _DefaultTaskDays;
        private int _DefaultCloseDateDays;
        /// <summary>
        /// Used both as the settings key and as the XML root element name; for example, a CRM name
        /// of "X" gives "XUserSettings".
        /// </summary>
        private string _CRMSettingsName;
        /// <summary>
        /// Also forms the "NotUsing" element name, so the not-using flag is stored per CRM.
        /// </summary>
        private string _CRMName;


        public UserSettings(QuoteWerks.Application QWApp, string CRMname)
        {
            _QWApp = QWApp;
            _CRMName = CRMname;
            // The same name is used for reading and writing, so changing this suffix would leave
            // values saved under the old key unread.
            _CRMSettingsName = CRMname + "UserSettings";
            // Reading here sets CurrentUser before any Save can run.
            GetUserSettings();
        }

        /// <summary>
        /// Re-reads from the store and overwrites the properties, so calling it again drops most
        /// unsaved property changes.
        /// </summary>
        public void GetUserSettings()
        {
            CurrentUser = _QWApp.Users.LoggedInUser;
            string settings = _QWApp.UserSettingRead(CurrentUser, "VeldaTro", _CRMSettingsName);

            // An empty stored string means nothing has been saved yet, and the else branch fills
            // in defaults instead.
            if (settings != "")
            {
                XmlDocument xmlSettings = new XmlDocument();
                // LoadXml throws XmlException on malformed text, and that exception leaves the
                // constructor.
                xmlSettings.LoadXml(settings);

                UserEmail = QWHelpers.GetSettingsValue(xmlSettings, _CRMSettingsName, "UserEmail");
                APIToken = QWHelpers.GetSettingsValue(xmlSettings, _CRMSettingsName, "APIToken");
                // Accepts the enum names Save writes as well as the alternative words; anything
                // else, including an empty value, falls back to LastSearch.
                switch (QWHelpers.GetSettingsValue(xmlSettings, _CRMSettingsName, "DefaultSearch"))
                {
                    case "Organization":
                    case "Company":
                        DefaultSearch = DefaultSearch.Organization;
                        break;
                    case "Person":
                    case "Contact":
                        DefaultSearch = DefaultSearch.Person;
                        break;
                    default:
                        DefaultSearch = DefaultSearch.LastSearch;
                        break;
                }
                // Unrecognised values give Company, the same as the default branch.
                switch (QWHelpers.GetSettingsValue(xmlSettings, _CRMSettingsName, "LastSearch"))
                {
                    case "Organization":
                    case "Company":
                        this.LastSearch = LookupType.Company;
                        break;
                    case "Person":
                    case "Contact":
                        this.LastSearch = LookupType.Contact;
                        break;
                    default:
                        this.LastSearch = LookupType.Company;
                        break;
                }
                string DefaultDays = QWHelpers.GetSettingsValue(xmlSettings, _CRMSettingsName, "DefaultTaskDays");
                // A TryParse failure yields 2, so "5" gives 5 but "" or "abc" gives 2; the
                // close-date days below fall back to 28 the same way.
                DefaultTaskDays = int.TryParse(DefaultDays, out _DefaultTaskDays) ? _DefaultTaskDays : 2;
                string CloseDateDays = QWHelpers.GetSettingsValue(xmlSettings, _CRMSettingsName, "DefaultCloseDateDays");
                DefaultCloseDateDays = int.TryParse(CloseDateDays, out _DefaultCloseDateDays) ? _DefaultCloseDateDays : 28;
                // Only the exact lowercase "true" counts as true, so "True" reads as false; this
                // matches Save writing ToLower() output. The next two flags follow the same rule.
                NotUsingCRM = QWHelpers.GetSettingsValue(xmlSettings, _CRMSettingsName, "NotUsing" + _CRMName) == "" ? false : (QWHelpers.GetSettingsValue(xmlSettings, _CRMSettingsName, "NotUsing" + _CRMName) == "true" ? true : false);
                UpdateCRMOnAutoSave = QWHelpers.GetSettingsValue(xmlSettings, _CRMSettingsName, "UpdateCRMOnAutoSave") == "" ? false : (QWHelpers.GetSettingsValue(xmlSettings, _CRMSettingsName, "UpdateCRMOnAutoSave") == "true" ? true : false);
                EventViewerEnabled = QWHelpers.GetSettingsValue(xmlSettings, _CRMSettingsName, "EventViewerEnabled") == "" ? false : (QWHelpers.GetSettingsValue(xmlSettings, _CRMSettingsName, "EventViewerEnabled") == "true" ? true : false);
                // Unlike the other flags, an empty value gives true, so a document without this
                // element means all statuses.
                AllStatus = QWHelpers.GetSettingsValue(xmlSettings, _CRMSettingsName, "AllStatus") == "" ? true : (QWHelpers.GetSettingsValue(xmlSettings, _CRMSettingsName, "AllStatus") == "true" ? true : false);
                // When all statuses apply, StatusInclusions and DocStatusList are not assigned and
                // keep their earlier values (false and null on a new instance).
                if (!AllStatus)
                {
                    StatusInclusions = QWHelpers.GetSettingsValue(xmlSettings, _CRMSettingsName, "StatusInclusions") == "" ? false : (QWHelpers.GetSettingsValue(xmlSettings, _CRMSettingsName, "StatusInclusions") == "true" ? true : false);
                    string StatusList = QWHelpers.GetSettingsValue(xmlSettings, _CRMSettingsName, "DocStatusList");
                    // Reverses DocStatusListOut: "Open,Won" gives {"Open","Won"}, and "" gives a
                    // one-element array holding "".
                    DocStatusList = StatusList.Split(',');
                }

                UserCulture = System.Globalization.CultureInfo.CurrentCulture;
            }
            else
            {
                // The email comes from the host's logged-in-user macro rather than the store.
                // EventViewerEnabled, StatusInclusions and DocStatusList are not set in this
                // branch.
                UserEmail = _QWApp.GetMacro("&APP_LoggedInUserEmail");
                APIToken = "";
                DefaultSearch = DefaultSearch.LastSearch;
                NotUsingCRM = false;
                LastSearch = LookupType.Company;
                DefaultTaskDays = 2;
                DefaultCloseDateDays = 28;
                UpdateCRMOnAutoSave = false;
                AllStatus = true; ;
                UserCulture = System.Globalization.CultureInfo.CurrentCulture;
            }
        }
        /// <summary>
        /// Only the empty string counts as missing; the token's length and content are not checked
        /// here.
        /// </summary>
        public bool HasUserSettings()
        {
            if (this.APIToken == "")
            {
                return false;
            }
            return true;
        }

        public string UserEmail { get; set; }
        public string APIToken { get; set; }
        public DefaultSearch DefaultSearch { get; set; }
        public LookupType LastSearch { get; set; }
        public int DefaultTaskDays { get; set; }
        public int DefaultCloseDateDays { get; set; }
        public bool NotUsingCRM { get; set; }
        public bool UpdateCRMOnAutoSave { get; set; }
        public bool AllStatus { get; set; }
        public bool StatusInclusions { get; set; }
        public string[] DocStatusList { get; set; }
        public System.Globalization.CultureInfo UserCulture { get; set; }
        public bool EventViewerEnabled { get; set; }

        /// <summary>
        /// Builds the XML fresh from the current properties rather than editing what was read, so
        /// any element not written here is no longer stored. Any exception makes it return false
        /// instead of propagating.
        /// </summary>
        public bool Save()
        {
            try
            {
                XmlDocument xmlSettings = new XmlDocument();
                XmlNode SettingsNode = xmlSettings.CreateElement(_CRMSettingsName);
                xmlSettings.AppendChild(SettingsNode);

                QWHelpers.SetSettingsValue(xmlSettings, SettingsNode, "UserEmail", UserEmail);
                // Booleans are written in lowercase so that the exact "true" comparison in
                // GetUserSettings matches.
                QWHelpers.SetSettingsValue(xmlSettings, SettingsNode, "NotUsing" + _CRMName, NotUsingCRM.ToString().ToLower());
                QWHelpers.SetSettingsValue(xmlSettings, SettingsNode, "APIToken", APIToken);
                // Both enum values are written by name, which the read switches recognise.
                QWHelpers.SetSettingsValue(xmlSettings, SettingsNode, "DefaultSearch", System.Convert.ToString(DefaultSearch));
                QWHelpers.SetSettingsValue(xmlSettings, SettingsNode, "LastSearch", Enum.GetName(typeof(LookupType), LastSearch));
                QWHelpers.SetSettingsValue(xmlSettings, SettingsNode, "DefaultTaskDays", DefaultTaskDays.ToString());
                QWHelpers.SetSettingsValue(xmlSettings, SettingsNode, "DefaultCloseDateDays", DefaultCloseDateDays.ToString());
                QWHelpers.SetSettingsValue(xmlSettings, SettingsNode, "UpdateCRMOnAutoSave", UpdateCRMOnAutoSave.ToString().ToLower());
                QWHelpers.SetSettingsValue(xmlSettings, SettingsNode, "EventViewerEnabled", EventViewerEnabled.ToString().ToLower());

                QWHelpers.SetSettingsValue(xmlSettings, SettingsNode, "AllStatus", AllStatus.ToString().ToLower());
                // The inclusion flag and the list are stored only when all statuses are off, so
                // reading back with AllStatus true leaves them unassigned.
                if(!AllStatus)
                {
                    QWHelpers.SetSettingsValue(xmlSettings, SettingsNode, "StatusInclusions", StatusInclusions.ToString().ToLower());
                    // While NotUsingCRM is on, an empty list is stored.
                    QWHelpers.SetSettingsValue(xmlSettings, SettingsNode, "DocStatusList", NotUsingCRM ? "" : DocStatusListOut(DocStatusList));
                }
           
                System.IO.StringWriter xmlString = new System.IO.StringWriter();
                XmlTextWriter TextWr = new XmlTextWriter(xmlString);
                TextWr.Formatting = Formatting.Indented;
                xmlSettings.WriteTo(TextWr);

                // Written under CurrentUser from the last read, replacing the previously stored
                // document.
                _QWApp.UserSettingWrite(CurrentUser, "VeldaTro", _CRMSettingsName, xmlString.ToString());
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Joins entries with commas, e.g. {"Open","Won"} gives "Open,Won". An empty or null array
        /// gives "".
        /// </summary>
        private string DocStatusListOut(string[] docStatusList)
        {
            string DocStatusOut = "";
            foreach (string docStatus in docStatusList ?? new string[0])
            {
                DocStatusOut = DocStatusOut + docStatus + ",";
            }
            // Drops the trailing comma: "Open,Won," (9 characters) becomes "Open,Won". Math.Max
            // keeps the length at 0 for an empty string.
            DocStatusOut = DocStatusOut.Substring(0, Math.Max(DocStatusOut.Length - 1, 0));
            return DocStatusOut;
        }
    }
}
