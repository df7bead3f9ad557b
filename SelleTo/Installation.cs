/*
 * Keeps this installation's licensing record as XML in a host system setting. The constructor
 * reads the stored XML and reuses it only if the install ID and path still match; otherwise
 * RefreshInstallation rebuilds it from the backend. For a main installation that is not on a
 * subscription serial, stored remote licenses are merged with the backend's current list. Stored
 * entries are loaded, backend entries not yet known are added as "Not Created", and entries the
 * backend no longer reports are deleted before Save writes the XML back. The list-editing methods
 * change only the in-memory list, which persists when Save is next called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SelleTo
{
    class Installation
    {
        QuoteWerks.Application _QWApp;
        string _ProductName;
        /// <summary>
        /// Remote licenses keyed by their QWRemoteLicense text; filled from the stored XML and the
        /// backend, and serialized by Save only while HasRemoteLicenses is true.
        /// </summary>
        List<RemoteLicense> _RemoteLicenses = new List<RemoteLicense>();

        internal string PrimaryLicenseKey { get; set; }

        internal bool HasRemoteLicenses { get; set; }
        
        internal qwInstallType InstallType { get; set; }

        /// <summary>
        /// Returns the backing list itself, so callers' edits through it are what Save writes.
        /// </summary>
        internal List<RemoteLicense> RemoteLicenses { get {return _RemoteLicenses; } }

        /// <summary>
        /// Read from the host on each access; true when the primary serial starts with "5", and an
        /// empty macro value makes Substring throw.
        /// </summary>
        internal bool SubscriptionLicense { get { return (_QWApp.GetMacro("&APP_LicensingPrimarySerialNumber").Substring(0, 1) == "5"); } }
       

        internal Installation(QuoteWerks.Application QWApp, string ProductName)
        {
            _QWApp = QWApp;
            _ProductName = ProductName;
            // Must run before the stored settings are compared, because GetInstallType also sets
            // UniqueID, which that check reads.
            InstallType = GetInstallType();
            string SettingsXML = _QWApp.SystemSettingRead(ProductName, "Installation");
            if (SettingsXML != "")
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(SettingsXML);
                // Enum.Parse throws if the stored text is not a qwInstallType member name;
                // InstallType keeps the value derived from the current install ID.
                var _InstallType = (qwInstallType)Enum.Parse(typeof(qwInstallType), QWHelpers.GetSettingsValue(doc, "Installation", "InstallType"));
                    
                string _InstallationPath = QWHelpers.GetSettingsValue(doc, "Installation", "InstallationPath");
                string _UniqueID = QWHelpers.GetSettingsValue(doc, "Installation", "UniqueID");
                // Stored settings are reused only when both the unique ID and the host's
                // installation path equal the saved ones, e.g. the same ID under a different path
                // falls through to RefreshInstallation.
                if (this.UniqueID == _UniqueID && QWApp.InstallationPath == _InstallationPath)
                {
                    PrimaryLicenseKey = QWHelpers.GetSettingsValue(doc, "Installation", "PrimaryLicenseKey");                    
                    // Convert.ToBoolean accepts the "True"/"False" text that Save writes with
                    // bool.ToString and throws on anything else.
                    HasRemoteLicenses = Convert.ToBoolean(QWHelpers.GetSettingsValue(doc, "Installation", "HasRemoteLicenses"));
                    // Remote licenses are reconciled only for a main installation on a
                    // non-subscription serial; remote sites and PCs keep just the key and flag.
                    if (InstallType == qwInstallType.MainInstallation && !SubscriptionLicense)
                    {
                        QuoteWerksBackendWrapper qwb = new QuoteWerksBackendWrapper(_QWApp);
                        if (qwb != null && HasRemoteLicenses)
                        {
                            // The stored flag says licenses were saved and the backend flag says
                            // they still exist; both are needed to merge rather than clear.
                            if (qwb.HasRemoteLicenses)
                            {
                                //Check for stored remote licenses to get the installation details
                                foreach (XmlNode n in doc.SelectNodes("/Installation/RemoteLicenses/RemoteLicense"))
                                {
                                    // AppPrimaryLicenseReset is optional and defaults to false;
                                    // the other three child elements must exist, or
                                    // SelectSingleNode returns null and InnerText throws.
                                    RemoteLicense rl = new RemoteLicense(n.SelectSingleNode("QWRemoteLicense").InnerText, n.SelectSingleNode("AppPrimaryLicenseReset") != null ? Convert.ToBoolean(n.SelectSingleNode("AppPrimaryLicenseReset").InnerText) : false, n.SelectSingleNode("AppRemoteLicense").InnerText, n.SelectSingleNode("LicenseDetails").InnerText);
                                    AddLicense(rl);
                                }

                                //Add new licenses found in backend
                                foreach (string remoteLicense in qwb.RemoteLicenses)
                                {
                                    // Entries already loaded from storage keep their saved
                                    // AppRemoteLicense and LicenseDetails; only unknown ones get
                                    // the placeholder.
                                    if (FindRemoteLicense(remoteLicense) == null)
                                    {
                                        RemoteLicense rl = new RemoteLicense(remoteLicense, false, "Not Created", "");
                                        AddLicense(rl);
                                    }
                                }

                                //Delete removed Licenses
                                foreach (string DeletedLicense in RemoteLicenses.Select(l => l.QWRemoteLicense).ToArray().Except(qwb.RemoteLicenses))
                                {
                                    // The ToArray snapshot in the loop header lets DeleteLicense
                                    // change the list during iteration, e.g. stored {A,B} with
                                    // backend {A} deletes B.
                                    DeleteLicense(DeletedLicense);
                                }
                            }
                            else
                            {                                
                                HasRemoteLicenses = false;
                                // The backend reports none, so the stored entries are dropped
                                // along with the flag.
                                _RemoteLicenses = new List<RemoteLicense>();
                            }
                            // Persists the merged or cleared state, so the next load starts from
                            // the backend's current list.
                            Save();
                        }
                        else if (qwb != null && qwb.HasRemoteLicenses)
                        {
                            //Subscription however currently no HasRemoteLicenses
                            HasRemoteLicenses = true;
                            // Reached when nothing was stored as remote but the backend now has
                            // licenses; the list is filled here but not saved.
                            foreach (string remoteLicense in qwb.RemoteLicenses)
                            {
                                RemoteLicense rl = new RemoteLicense(remoteLicense, false, "Not Created", "");
                                AddLicense(rl);
                            }
                        }
                    

                        if (qwb == null)
                        {
                            throw new Exception("Could not connect to QuoteWerks BackEnd " + Environment.NewLine +
                                                "QuoteWerks Install Path: " + this.InstallationPath + Environment.NewLine +
                                                "QuoteWerks UniqueID " + this.UniqueID);
                        }
                    }
                }
                else
                {
                    //Installation was moved - refreh relevant parameters
                    RefreshInstallation();
                    return;
                }            
            }
            else
            {
                // No stored settings yet, so the record is built from the backend and saved.
                RefreshInstallation();
            }
        }

        internal void AddLicense(RemoteLicense remoteLicense)
        {
            // Appends without checking for an existing QWRemoteLicense; FindRemoteLicense then
            // returns the first match.
            RemoteLicenses.Add(remoteLicense);
        }

        internal void UpdateLicense(RemoteLicense remoteLicense)
        {
            // Looks the entry up with IndexOf, and nothing changes when it is absent; only
            // AppRemoteLicense and LicenseDetails are copied, and AppPrimaryLicenseReset is left
            // as it was.
            var Index = RemoteLicenses.IndexOf(remoteLicense);
            if (Index != -1)
            {
                RemoteLicenses[Index].AppRemoteLicense = remoteLicense.AppRemoteLicense;
                RemoteLicenses[Index].LicenseDetails = remoteLicense.LicenseDetails;
            }
        }

        internal void RemoveLicense(RemoteLicense remoteLicense)
        {
            var Index = RemoteLicenses.IndexOf(remoteLicense);
            if (Index != -1)
            {
                // Resets the entry to the same placeholder that new backend licenses get, keeping
                // QWRemoteLicense so it still matches the backend list.
                RemoteLicenses[Index].AppRemoteLicense = "Not Created";
                RemoteLicenses[Index].LicenseDetails = "";
                RemoteLicenses[Index].AppPrimaryLicenseReset=false;
            }
        }

        internal void DeleteLicense(string remoteLicense)
        {
            // Removes every entry with that text, duplicates included; it does nothing if none
            // match.
            _RemoteLicenses.RemoveAll(rl => rl.QWRemoteLicense == remoteLicense);
        }

        internal RemoteLicense FindRemoteLicense(string QWRemoteLicense)
        {
            // Returns the first entry whose QWRemoteLicense equals the text exactly
            // (case-sensitive), or null.
            return RemoteLicenses.Find(rl => rl.QWRemoteLicense == QWRemoteLicense);
        }

        /// <summary>
        /// Deletes the stored installation settings; the next Installation built rebuilds them.
        /// </summary>
        internal void RemoveInstallation()
        {
            _QWApp.SystemSettingDelete(_ProductName, "Installation");
        }

        internal string InstallationPath { get; set; }
        
        internal string UniqueID { get; set; }


        /// <summary>
        /// Rebuilds the whole settings XML from current state and overwrites the stored value; any
        /// exception is caught and reported as false.
        /// </summary>
        internal bool Save()
        {
            try
            {
                //Create XML License File
                XmlDocument doc = new XmlDocument();
                XmlNode Root;
                Root = doc.CreateElement("Installation");
                doc.AppendChild(Root);

                QWHelpers.SetSettingsValue(doc, Root, "InstallType", InstallType.ToString());
                QWHelpers.SetSettingsValue(doc, Root, "PrimaryLicenseKey", PrimaryLicenseKey);        
                QWHelpers.SetSettingsValue(doc, Root, "HasRemoteLicenses", HasRemoteLicenses.ToString());
                // Writes the host's current path rather than the InstallationPath property,
                // because that is what the constructor compares against.
                QWHelpers.SetSettingsValue(doc, Root, "InstallationPath", _QWApp.InstallationPath);
                QWHelpers.SetSettingsValue(doc, Root, "UniqueID", UniqueID);
                
                // When the flag is false the RemoteLicenses element is left out, so no entries
                // come back on the next load.
                if (HasRemoteLicenses)
                {
                    XmlNode RemoteLicenses = doc.CreateElement("RemoteLicenses");
                    Root.AppendChild(RemoteLicenses);

                    foreach (RemoteLicense rl in this.RemoteLicenses)
                    {
                        XmlNode RemoteLicense = doc.CreateElement("RemoteLicense");
                        RemoteLicenses.AppendChild(RemoteLicense);

                        QWHelpers.SetSettingsValue(doc, RemoteLicense, "QWRemoteLicense", rl.QWRemoteLicense);
                        QWHelpers.SetSettingsValue(doc, RemoteLicense, "AppPrimaryLicenseReset", rl.AppPrimaryLicenseReset.ToString());
                        QWHelpers.SetSettingsValue(doc, RemoteLicense, "AppRemoteLicense", rl.AppRemoteLicense);
                        QWHelpers.SetSettingsValue(doc, RemoteLicense, "LicenseDetails", rl.LicenseDetails);
                    }                
                }    
                // The indented text is what the constructor later parses with LoadXml.
                var sw = new System.IO.StringWriter();
                var xw = new System.Xml.XmlTextWriter(sw);
                xw.Formatting = Formatting.Indented;
                doc.WriteTo(xw);
                _QWApp.SystemSettingWrite(_ProductName, "Installation", sw.ToString());
                return true;
            }
            catch
            {
                return false;
            }
        }

        internal void RefreshInstallation()
        {
            try
            {
                QuoteWerksBackendWrapper backend = new QuoteWerksBackendWrapper();

                this.PrimaryLicenseKey = backend.PrimaryLicenseKey;
                // Licenses are fetched only for a main installation where neither its own serial
                // nor the backend is on a subscription; AddLicense appends to whatever the list
                // already holds.
                if (InstallType == qwInstallType.MainInstallation && !SubscriptionLicense)
                {
                    HasRemoteLicenses = (!backend.SubscriptionLicense && backend.HasRemoteLicenses);
                    if (HasRemoteLicenses)
                    {
                        foreach (string remoteLicense in backend.RemoteLicenses)
                        {
                            RemoteLicense rl = new RemoteLicense(remoteLicense, false, "Not Created", "");
                            AddLicense(rl);
                        }
                    }
                }
                this.Save();
            }
            catch (Exception ex)
            {
                // Any failure, including in Save, is rethrown as a new Exception carrying only the
                // original message.
                throw new Exception("Error Refreshing Installation Details: " + ex.Message);
            }
        }

        private qwInstallType GetInstallType()
        {
            // Caches the install ID in UniqueID, which Save writes and the constructor compares.
            this.UniqueID = _QWApp.GetMacro("&SYS_InstallUniqueID");
            return GetInstallType(this.UniqueID);
        }

        private qwInstallType GetInstallType(string UniqueInstallID)
        {
            try
            {
                // The first character picks the type: "S" is a remote site, "R" a remote PC, and
                // anything else a main installation. An empty or null ID throws into the catch,
                // which also yields MainInstallation.
                switch (UniqueInstallID.Substring(0, 1))
                {
                    case "S":
                        return qwInstallType.RemoteSite;
                    case "R":
                        return qwInstallType.RemotePC;
                    default:
                        return qwInstallType.MainInstallation;
                }
            }
            catch
            {
                return qwInstallType.MainInstallation;
            }
        }

    }
}
