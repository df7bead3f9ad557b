/*
 * Checks an RSA-signed XML license against the host application and the install it runs in, and
 * turns the result into a license state and a traffic-light status. The constructor reads user
 * counts and install details, then calls GetLicenseSettings. That method loads stored license XML,
 * trying a remote-site or remote-PC copy first and then the main copy, and passes it to
 * IsValidLicense. IsValidLicense verifies the signature with the embedded public key and copies
 * the license fields into private state. It then runs serial, install-type, user-count and expiry
 * checks in that order, stopping at the first failure. The fields it sets persist between calls
 * and are read back through the read-only properties.
 */
using FoxLearn.License;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace SelleTo
{
    internal class LicenseController
    {
        #region PublicKey
        /// <summary>
        /// Public RSA key used only by IsValidLicense; modulus and exponent are base64 text decoded
        /// into RSAParameters on every check.
        /// </summary>
        private const string sModulus = "ztRQdrVut1xUbe60z+NCp9NBubNkfCsbMl0QibjmixiqZJvSgYlPHVyler8ljktAtU6jdxt6bcDezN9wahWokBO8shRkYxp6nmn+lqEAv+30cu+w/78SQCj8XbbkqbofCSE9UnxAkgxaThbtKKiU4Q9C3uzOaue7mpKOVnyUpNk=";
        private const string sExponent = "AQAB";
        #endregion

        #region Private Variables
        private readonly string _ProductName;
        /// <summary>
        /// Start at None and Red until a validation runs; IsValidLicense overwrites both on every
        /// path except an exception, where the previous values remain.
        /// </summary>
        private eLicenseState _LicenseState = eLicenseState.None;
        private eLicenseStatus _LicenseStatus = eLicenseStatus.Red;

        private string _LicenseKey;
        private string _ProductCode;
        private string _QWSerial;
        private string _QWRemoteLicense;
        private int _LicenseCount;
        private eLicenseType _LicenseType;
        private DateTime _ExpiryDate;

        private readonly QuoteWerks.Application _QWApp;
        private readonly int _QWLicenses;
        private readonly int _CRMUsers;
        /// <summary>
        /// Day zero for the AddUserDate setting, which stores a whole-day count from this date; it
        /// is parsed with the current culture each time it is used.
        /// </summary>
        private readonly string sBaseDate = "08/08/1962";
        /// <summary>
        /// _RequiredLicenses is set in IsValidLicense as the smaller of the host user count and the
        /// CRM user count; _LicensesToUpgrade is written only by IsUpgradeRequired.
        /// </summary>
        private int _RequiredLicenses;
        private int _LicensesToUpgrade;

        /// <summary>
        /// Set once in the constructor; it gates every AppDebug.Write call in this class.
        /// </summary>
        private readonly bool DebugMode;
        #endregion

        internal enum eLicenseState
        {
            None,
            Current,
            Trial,
            ExpiredSubsciption,
            ExpiredTrial,
            Invalid,
            WrongQWSerial,
            LicenseCountTooLowGracePeriod,
            LicenseCountTooLow,
            RemoteLicenseRequired,
            RemoteLicenseInvalid
        };

        internal enum eLicenseStatus
        {
            Green,
            Orange,
            Red,
            FullLicense
        };

        internal enum eLicenseType
        {
            Trial,
            Subscription,
            RemoteSubscription,
            RemoteTrial
        };

        /// <summary>
        /// Order matters: _QWLicenses, DebugMode and Installation must be set before
        /// GetLicenseSettings, because validation reads all three. The boolean result of that call
        /// is discarded, so callers read LicenseState and LicenseStatus afterwards.
        /// </summary>
        internal LicenseController(QuoteWerks.Application QWApp, int CRMUsers, string ProductName)
        {
            _ProductName = ProductName;
            _QWApp = QWApp;
            _CRMUsers = CRMUsers;

            _QWLicenses = QWHelpers.GetTotalUsers(_QWApp);
            _LicenseState = eLicenseState.None;

            if (AppDebug.DebugMode(_QWApp, _ProductName))
            {
                DebugMode = true;
                AppDebug.Write("License Controller Loaded (qwapp)");
            }

            Installation = new Installation(_QWApp, _ProductName);

            GetLicenseSettings();
        }

        #region Internal Properties
        internal string LicenseKey
        {
            get
            {
                return _LicenseKey;
            }
        }

        internal string ProductCode
        {
            get
            {
                return _ProductCode;
            }
        }

        internal string QWSerial
        {
            get
            {
                return _QWSerial;
            }
        }

        internal int LicenseCount
        {
            get
            {
                return _LicenseCount;
            }
        }

        internal eLicenseType LicenseType
        {
            get
            {
                return _LicenseType;
            }
        }

        internal DateTime ExpiryDate
        {
            get
            {
                return _ExpiryDate;
            }
        }

        internal eLicenseState LicenseState
        {
            get
            {
                return _LicenseState;
            }
        }

        internal eLicenseStatus LicenseStatus
        {
            get
            {
                return _LicenseStatus;
            }
        }

        internal int CRMUsers
        {
            get
            {
                return _CRMUsers;
            }
        }

        internal int QuoteWerksLicenses
        {
            get
            {
                return _QWLicenses;
            }
        }

        internal int LicensesToUpgrade
        {
            get
            {
                return _LicensesToUpgrade;
            }
        }

        internal Installation Installation { get; set; }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Scales the shortfall of licenses by the fraction of a year left before expiry. Example:
        /// 10 required, 6 licensed, 182 whole days left gives 4 × 182/365 ≈ 1.99, so
        /// _LicensesToUpgrade is 1 and the result is true. With 91 days left it gives about 0.997,
        /// so the result is false. A past expiry makes the value negative and also returns false.
        /// </summary>
        internal bool IsUpgradeRequired()
        {
            TimeSpan ts = ExpiryDate - System.DateTime.Now;
            decimal daysFromToday = ts.Days;
            decimal decShortLicenses = (_RequiredLicenses - _LicenseCount) * (daysFromToday / 365);
            _LicensesToUpgrade = (int)Math.Truncate(decShortLicenses);

            if (decShortLicenses > 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Validates first, so the fields and state reflect the new document. The XML is then
        /// stored in the LicenseDetails setting whether or not it passed, so the return value is
        /// the only sign of failure.
        /// </summary>
        internal bool LoadLicense(XmlDocument XmlLicenseFile, Installation installation)
        {
            if (DebugMode) AppDebug.Write("LoadLicense Started");

            if (IsValidLicense(XmlLicenseFile))
            {
                UpdateLicenseSettings(XmlLicenseFile);
                return true;
            }
            else
            {
                UpdateLicenseSettings(XmlLicenseFile);
                return false;
            }
        }

        /// <summary>
        /// Serialises the whole document as indented XML under the product's LicenseDetails system
        /// setting, which GetLicenseSettings reads as its last fallback.
        /// </summary>
        internal void UpdateLicenseSettings(XmlDocument XmlLicenseFile)
        {
            var sb = new StringWriter();
            var wr = new XmlTextWriter(sb) { Formatting = Formatting.Indented };
            XmlLicenseFile.WriteTo(wr);

            _QWApp.SystemSettingWrite(_ProductName, "LicenseDetails", sb.ToString());
        }

        /// <summary>
        /// Remote installs try their own stored copy first; main installs, and remote installs
        /// whose copy is empty or invalid, fall through to the shared LicenseDetails setting. An
        /// empty setting returns false without running validation, leaving state at its previous
        /// value.
        /// </summary>
        internal bool GetLicenseSettings()
        {
            if (DebugMode) AppDebug.Write("GetLicenseSettings Started");

            string LicenseDetails;
            switch (Installation.InstallType)
            {
                case qwInstallType.RemoteSite:
                    // The setting name uses PrimaryLicenseKey from character 28 onward, so the key
                    // must be at least 28 characters long or Substring throws.
                    LicenseDetails = _QWApp.SystemSettingRead(_ProductName, "RemoteSiteLicense-" + Installation.PrimaryLicenseKey.Substring(28));

                    if (LicenseDetails != "")
                    {
                        XmlDocument xmlLicence = new XmlDocument();
                        xmlLicence.LoadXml(LicenseDetails);

                        if (IsValidLicense(xmlLicence))
                        {
                            // A valid remote copy is also written into LicenseDetails, so the main
                            // setting then holds the same license.
                            UpdateLicenseSettings(xmlLicence);
                            return true;
                        }
                    }
                    break;

                case qwInstallType.RemotePC:
                    LicenseDetails = _QWApp.UserSettingRead(QWHelpers.CurrentUser(_QWApp), _ProductName, "RemoteLicense");
                    if (LicenseDetails != "")
                    {
                        XmlDocument xmlLicence = new XmlDocument();
                        xmlLicence.LoadXml(LicenseDetails);

                        if (IsValidLicense(xmlLicence))
                        {
                            UpdateLicenseSettings(xmlLicence);
                            return true;
                        }
                    }
                    break;
            }

            LicenseDetails = _QWApp.SystemSettingRead(_ProductName, "LicenseDetails");

            if (LicenseDetails != "")
            {
                XmlDocument xmlLicence = new XmlDocument();
                xmlLicence.LoadXml(LicenseDetails);

                // The main copy is validated but not rewritten, unlike the remote copies above.
                return IsValidLicense(xmlLicence);
            }

            return false;
        }

        internal eLicenseState CurrentLicenseState()
        {
            return _LicenseState;
        }

        /// <summary>
        /// Deleting the setting makes the next AddUserDateOK call see an empty value and start a
        /// fresh 14-day grace period.
        /// </summary>
        internal void ResetAddUserDate()
        {
            _QWApp.SystemSettingDelete(_ProductName, "AddUserDate");
        }
        #endregion

        #region Private Methods
        private bool IsValidLicense(XmlDocument XmlLicenseFile)
        {
            try
            {
                if (DebugMode) AppDebug.Write("VerifyLicense Started");

                RSAParameters xmlPublicKeyInfo = new RSAParameters()
                {
                    Modulus = Convert.FromBase64String(sModulus),
                    Exponent = Convert.FromBase64String(sExponent)
                };

                // The signed data is the LicenseInfo element's outer XML, so any change to its
                // markup, even whitespace, breaks verification. Both it and the Signature text
                // become bytes through the system default encoding, which must match how the
                // license was signed.
                var LicenseInfo = XmlLicenseFile.DocumentElement.SelectSingleNode("/SignedLicense/LicenseInfo").OuterXml;
                var asciiEncoding = new ASCIIEncoding();
                byte[] byteText = Encoding.Default.GetBytes(LicenseInfo);
                byte[] signature = Encoding.Default.GetBytes(XmlLicenseFile.DocumentElement.SelectSingleNode("/SignedLicense/Signature").InnerText);

                if (VerifySignedHash(byteText, signature, xmlPublicKeyInfo))
                {
                    if (DebugMode) AppDebug.Write("Signed Hash Verified OK");

                    _LicenseKey = XmlLicenseFile.DocumentElement.SelectSingleNode("/SignedLicense/LicenseInfo/Key").InnerText;
                    _ProductCode = XmlLicenseFile.DocumentElement.SelectSingleNode("/SignedLicense/LicenseInfo/ProductCode").InnerText;
                    if (XmlLicenseFile.DocumentElement.SelectSingleNode("/SignedLicense/LicenseInfo/QWSerial") != null)
                    {
                        _QWSerial = XmlLicenseFile.DocumentElement.SelectSingleNode("/SignedLicense/LicenseInfo/QWSerial").InnerText;
                    }
                    if (XmlLicenseFile.DocumentElement.SelectSingleNode("/SignedLicense/LicenseInfo/QWRemoteLicense") != null)
                    {
                        _QWRemoteLicense = XmlLicenseFile.DocumentElement.SelectSingleNode("/SignedLicense/LicenseInfo/QWRemoteLicense").InnerText;
                    }
                    else
                    {
                        _QWRemoteLicense = "";
                    }
                    _LicenseCount = int.Parse(XmlLicenseFile.DocumentElement.SelectSingleNode("/SignedLicense/LicenseInfo/LicenseCount").InnerText);
                    _LicenseType = (eLicenseType)Enum.Parse(typeof(eLicenseType), XmlLicenseFile.DocumentElement.SelectSingleNode("/SignedLicense/LicenseInfo/LicenseType").InnerText);

                    if (DebugMode) AppDebug.Write("QWLicenses: " + _QWLicenses);

                    _LicenseCount = int.Parse(XmlLicenseFile.DocumentElement.SelectSingleNode("/SignedLicense/LicenseInfo/LicenseCount").InnerText);

                    string szDate = XmlLicenseFile.DocumentElement.SelectSingleNode("/SignedLicense/LicenseInfo/ExpiryDate").InnerText;
                    // en-AU parsing reads the expiry date day-first, as in day/month/year.
                    System.IFormatProvider iFormat = new System.Globalization.CultureInfo("en-AU", true);
                    _ExpiryDate = DateTime.Parse(szDate, iFormat, System.Globalization.DateTimeStyles.AssumeLocal);

                    //Validate QW Serial Number Installed against License
                    if (QWHelpers.GetQWSerial(_QWApp) != _QWSerial && string.IsNullOrEmpty(_QWRemoteLicense))
                    {
                        // Reached when the installed serial differs from the license's QWSerial
                        // and the license has no QWRemoteLicense value; a remote license skips the
                        // serial check.
                        _LicenseState = eLicenseState.WrongQWSerial;
                        _LicenseStatus = eLicenseStatus.Red;
                        return false;
                    }

                    // Main installs need nothing more. Remote installs need a QWRemoteLicense node
                    // equal to Installation.PrimaryLicenseKey. Any other install type throws,
                    // which the catch below turns into error 2007 and a false result.
                    switch (Installation.InstallType)
                    {
                        case qwInstallType.MainInstallation:
                            break;

                        case qwInstallType.RemoteSite:
                        case qwInstallType.RemotePC:
                            if (XmlLicenseFile.DocumentElement.SelectSingleNode("/SignedLicense/LicenseInfo/QWRemoteLicense") == null)
                            {
                                _LicenseState = eLicenseState.RemoteLicenseRequired;
                                _LicenseStatus = eLicenseStatus.Red;
                                return false;
                            }
                            else if (_QWRemoteLicense != Installation.PrimaryLicenseKey)
                            {
                                _LicenseState = eLicenseState.RemoteLicenseInvalid;
                                _LicenseStatus = eLicenseStatus.Red;
                                return false;
                            }
                            break;

                        default:
                            throw new Exception("Invalid Install Type of " + Installation.InstallType.ToString() + " found.");
                    }

                    _RequiredLicenses = Math.Min(_QWLicenses, _CRMUsers);
                    // At this point _LicenseState still holds whatever an earlier call left there,
                    // so count enforcement is skipped only when a previous validation ended in
                    // Trial.
                    if (_RequiredLicenses > _LicenseCount && _LicenseState != eLicenseState.Trial)
                    {
                        if (IsUpgradeRequired())
                        {
                            // A shortfall inside the saved grace window lets validation continue
                            // as Orange; once the window has passed, the license fails as Red.
                            if (AddUserDateOK())
                            {
                                _LicenseState = eLicenseState.LicenseCountTooLowGracePeriod;
                                _LicenseStatus = eLicenseStatus.Orange;
                            }
                            else
                            {
                                _LicenseState = eLicenseState.LicenseCountTooLow;
                                _LicenseStatus = eLicenseStatus.Red;
                                return false;
                            }
                        }
                    }

                    // The comparison below is against today's midnight, so a license expiring
                    // today still passes.
                    if (DebugMode) AppDebug.Write("Expiry Date: " + _ExpiryDate.ToString() + "Today: " + System.DateTime.Today.ToString());
                    //if Expiry Date not earlier than Today
                    if (_ExpiryDate >= System.DateTime.Today)
                    {
                        if (DebugMode) AppDebug.Write("Expiry Date OK");
                        switch (_LicenseType)
                        {
                            // Only the Trial type is matched here; an unexpired RemoteTrial falls
                            // to the default branch and is treated like a subscription.
                            case eLicenseType.Trial:
                                _LicenseState = eLicenseState.Trial;
                                _LicenseStatus = eLicenseStatus.Orange;
                                break;

                            default:
                                // Keeps the grace-period state and its Orange status set above.
                                // Otherwise the status is Green with at least 30 days left and
                                // Orange within the last 30.
                                if (_LicenseState != eLicenseState.LicenseCountTooLowGracePeriod)
                                {
                                    _LicenseState = eLicenseState.Current;

                                    if (_ExpiryDate.AddDays(-30) >= System.DateTime.Today)
                                    {
                                        _LicenseStatus = eLicenseStatus.Green;
                                    }
                                    else
                                    {
                                        _LicenseStatus = eLicenseStatus.Orange;
                                    }
                                }
                                break;
                        }
                    }
                    else
                    {
                        if (DebugMode) AppDebug.Write("Expiry Date Not OK");
                        switch (_LicenseType)
                        {
                            case eLicenseType.Trial:
                            case eLicenseType.RemoteTrial:
                                _LicenseState = eLicenseState.ExpiredTrial;
                                break;

                            default:
                                _LicenseState = eLicenseState.ExpiredSubsciption;
                                break;
                        }
                        _LicenseStatus = eLicenseStatus.Red;
                        return false;
                    }

                    // Any remote license flagged AppPrimaryLicenseReset lowers the status to
                    // Orange, while the state and the true result stay as they are.
                    if (Installation.HasRemoteLicenses)
                    {
                        foreach (RemoteLicense rl in Installation.RemoteLicenses)
                        {
                            if (rl.AppPrimaryLicenseReset)
                            {
                                _LicenseStatus = eLicenseStatus.Orange;
                            }
                        }
                    }

                    return true;
                }
                else
                {
                    if (DebugMode) AppDebug.Write("Signed Hash NOT Verified OK");
                    _LicenseState = eLicenseState.Invalid;
                    _LicenseStatus = eLicenseStatus.Red;
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a missing node making SelectSingleNode return null, an
                // unparsable count, type or date, or the throw above, is logged with event id 2007
                // and shown to the user. The license then counts as invalid.
                SOLRINEXFunctions.WriteToEventLog(_ProductName, ex.ToString(), System.Diagnostics.EventLogEntryType.Error, 2007);
                MessageController.ShowMessage("Unexpected Error(2007): " + ex.Message, System.Drawing.SystemIcons.Error, _ProductName);
                return false;
            }
        }

        /// <summary>
        /// Imports the public key and checks SignedData as a SHA-384 RSA signature over
        /// DataToVerify. Only CryptographicException is caught here, logged as 2004 and reported as
        /// false; other exceptions reach IsValidLicense's handler.
        /// </summary>
        private bool VerifySignedHash(byte[] DataToVerify, byte[] SignedData, RSAParameters Key)
        {
            try
            {
                RSACryptoServiceProvider RSAalg = new RSACryptoServiceProvider();
                var cspParams = new CspParameters();
                cspParams.KeyContainerName = _ProductName;
                RSAalg.ImportParameters(Key);

                return RSAalg.VerifyData(DataToVerify, new SHA384CryptoServiceProvider(), SignedData);
            }
            catch (CryptographicException e)
            {
                SOLRINEXFunctions.WriteToEventLog(_ProductName, e.ToString(), System.Diagnostics.EventLogEntryType.Error, 2004);
                MessageController.ShowMessage("Unexpected Error(2004): " + e.Message, System.Drawing.SystemIcons.Error, _ProductName);
                return false;
            }
        }

        /// <summary>
        /// Uses a stored day count plus a check character as the grace deadline for running short
        /// of licenses. An empty setting starts a new deadline 14 days from today and returns true.
        /// A valid setting is compared with today. A tampered one fails.
        /// </summary>
        private bool AddUserDateOK()
        {
            DateTime AddUserDate;
            DateTime BaseDate = DateTime.Parse(sBaseDate);
            int AddUserGracePeriod = 14;
            Settings AddUserDateSetting = new Settings(_QWApp, _ProductName, "AddUserDate");
            string AddUserDateSavedWithChkDig = AddUserDateSetting.KeyValue;

            if (AddUserDateSavedWithChkDig != "")
            {
                // Drops the trailing check character, then recomputes it from the remaining digits
                // to confirm the value was not edited.
                string AddUserDateSaved = AddUserDateSavedWithChkDig.Substring(0, AddUserDateSavedWithChkDig.Length - 1);
                if (AddCheckDigit(AddUserDateSaved) == AddUserDateSavedWithChkDig)
                {
                    AddUserDate = BaseDate.AddDays(Convert.ToInt32(AddUserDateSaved));
                }
                else
                {
                    // A check-character mismatch is treated as a deadline that passed three days
                    // ago, so the method returns false.
                    AddUserDate = DateTime.Today.AddDays(-3);
                }
            }
            else
            {
                AddUserDate = BaseDate;
            }

            // Only the empty-setting case lands exactly on BaseDate, so only that case creates and
            // saves a new deadline.
            if (AddUserDate == BaseDate)
            {
                AddUserDate = DateTime.Today.AddDays(AddUserGracePeriod);
                AddUserDateSetting.KeyValue = AddCheckDigit(AddUserDateSaved(AddUserDate));
                AddUserDateSetting.Save();
            }

            if (AddUserDate >= DateTime.Today)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        const string ChkDig = "THEQUICKBROWNFOXJUMPSOVERTHELAZYDOG";

        /// <summary>
        /// Sums the decimal digits and appends the ChkDig character at that index. Example: "22000"
        /// sums to 4, giving "22000U". The input must hold only digits, and the sum must be below
        /// ChkDig's length, or Substring throws.
        /// </summary>
        private string AddCheckDigit(string AddUserDateSaved)
        {
            int iCheckValue = 0;
            string CheckDig;
            for (int i = 0; i < AddUserDateSaved.Length; i++)
            {
                iCheckValue = iCheckValue + Convert.ToInt32(AddUserDateSaved.Substring(i, 1));
            }

            CheckDig = ChkDig.Substring(iCheckValue, 1);

            return AddUserDateSaved + CheckDig;
        }

        /// <summary>
        /// Whole days from BaseDate to the given date, truncated toward zero and returned as a
        /// decimal string for AddCheckDigit.
        /// </summary>
        private string AddUserDateSaved(DateTime AddUserDate)
        {
            DateTime BaseDate = DateTime.Parse(sBaseDate);
            TimeSpan DiffDateTicks = AddUserDate - BaseDate;
            return ((int)DiffDateTicks.TotalDays).ToString();
        }
        #endregion
    }
}
