using System;
using System.IO;
using System.Xml;
using SelleTo;
using SOLRINEX.VeldaTro.App_LocalResources;

namespace SOLRINEX.VeldaTro
{
    /// <summary>
    /// The product settings shared by every user: the CRM and its account, the company, the deal
    /// value and the single-button option. They are kept as one XML string in the QuoteWerks
    /// system settings of the product, and loaded by the constructor, so a new instance holds the
    /// stored values or the defaults.
    /// </summary>
    public class VeldaTroSettings
    {
        private QuoteWerks.Application _QWApp;
        private string _ProductName = LocalResources.txtAppName;
        private const string _SettingsName = "VeldaTroSettings";

        public VeldaTroSettings(QuoteWerks.Application QWApp)
        {
            _QWApp = QWApp;
            string settings = _QWApp.SystemSettingRead(_ProductName, _SettingsName);
            XmlDocument doc = new XmlDocument();
            // Nothing stored reads as an empty document, so every value below takes its default.
            doc.LoadXml(settings != "" ? settings : "<" + _SettingsName + "/>");

            CRMName = QWHelpers.GetSettingsValue(doc, _SettingsName, "CRMName");
            Account = QWHelpers.GetSettingsValue(doc, _SettingsName, "Account");
            Account2 = QWHelpers.GetSettingsValue(doc, _SettingsName, "Account2");
            int companyId;
            CompanyId = int.TryParse(QWHelpers.GetSettingsValue(doc, _SettingsName, "CompanyId"), out companyId) ? companyId : 0;
            CompanyName = QWHelpers.GetSettingsValue(doc, _SettingsName, "CompanyName");
            SingleButtonAdd = QWHelpers.GetSettingsValue(doc, _SettingsName, "SingleButtonAdd") == "true";
            SingleButtonAddText = QWHelpers.GetSettingsValue(doc, _SettingsName, "SingleButtonAddText");
            DealValueSettingValue dealValueSetting;
            DealValueSetting = Enum.TryParse(QWHelpers.GetSettingsValue(doc, _SettingsName, "DealValueSetting"), out dealValueSetting) ? dealValueSetting : DealValueSettingValue.ExcludeTax;
            DealValueCustomField = QWHelpers.GetSettingsValue(doc, _SettingsName, "DealValueCustomField");
        }

        /// <summary>
        /// "ActiveCampaign", "Odoo" or "Pipedrive"; empty until a CRM is chosen.
        /// </summary>
        public string CRMName { get; set; }
        /// <summary>
        /// The CRM's address: ActiveCampaign's API URL, Pipedrive's company address or the Odoo
        /// server URL.
        /// </summary>
        public string Account { get; set; }
        /// <summary>
        /// The Odoo database.
        /// </summary>
        public string Account2 { get; set; }
        public int CompanyId { get; set; }
        public string CompanyName { get; set; }
        public bool SingleButtonAdd { get; set; }
        public string SingleButtonAddText { get; set; }
        public DealValueSettingValue DealValueSetting { get; set; }
        public string DealValueCustomField { get; set; }

        /// <summary>
        /// Any exception is swallowed and reported only as a false return.
        /// </summary>
        public bool Save()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlNode root = doc.CreateElement(_SettingsName);
                doc.AppendChild(root);

                QWHelpers.SetSettingsValue(doc, root, "CRMName", CRMName);
                QWHelpers.SetSettingsValue(doc, root, "Account", Account);
                QWHelpers.SetSettingsValue(doc, root, "Account2", Account2);
                QWHelpers.SetSettingsValue(doc, root, "CompanyId", CompanyId.ToString());
                QWHelpers.SetSettingsValue(doc, root, "CompanyName", CompanyName);
                QWHelpers.SetSettingsValue(doc, root, "SingleButtonAdd", SingleButtonAdd.ToString().ToLower());
                QWHelpers.SetSettingsValue(doc, root, "SingleButtonAddText", SingleButtonAddText);
                QWHelpers.SetSettingsValue(doc, root, "DealValueSetting", DealValueSetting.ToString());
                QWHelpers.SetSettingsValue(doc, root, "DealValueCustomField", DealValueCustomField);

                StringWriter sw = new StringWriter();
                XmlTextWriter xtw = new XmlTextWriter(sw);
                xtw.Formatting = Formatting.Indented;
                doc.WriteTo(xtw);
                _QWApp.SystemSettingWrite(_ProductName, _SettingsName, sw.ToString());
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
