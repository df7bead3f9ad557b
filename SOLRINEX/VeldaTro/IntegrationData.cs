/*
 * Holds two integration settings, a CC email address and a linked CRM name, read from an XML
 * string when constructed and written back to indented XML through Value. Null or empty input
 * yields an empty email and the connected CRM's name, while XML with an empty LinkedCRM value
 * falls back to a fixed name.
 */
using static SOLRINEX.CRMManager.CRMManager;
using System.IO;
using System.Xml;

namespace SOLRINEX.VeldaTro
{
    public class IntegrationData
    {
        private string _IntegrationData;

        public IntegrationData(string IntegrationData, ConnectedCRM connectedCRM)
        {
            _IntegrationData = IntegrationData;

            if(_IntegrationData != null && _IntegrationData != "")
            {
                XmlDocument doc = new XmlDocument();
                // LoadXml throws on malformed text, so any non-empty string that isn't valid XML
                // makes construction fail.
                doc.LoadXml(_IntegrationData);
                this.cc_email = SelleTo.QWHelpers.GetSettingsValue(doc, "IntegrationData", "cc_email");
                this.LinkedCRM = SelleTo.QWHelpers.GetSettingsValue(doc, "IntegrationData", "LinkedCRM");
                if(this.LinkedCRM == "")
                {
                    // in the first version, the LinkedCRM string was missing in the settings, so just assume it's Pipedrive
                    this.LinkedCRM = "Pipedrive";
                }
            }
            else
            {
                // default values
                this.cc_email = "";
                this.LinkedCRM = connectedCRM.ToString();
            }
        }

        public string cc_email { get; set; }

        public string LinkedCRM { get; set; }
        
        /// <summary>
        /// Builds a fresh document on every read from the current property values, using the same
        /// IntegrationData root the constructor reads, so the output can be passed back in.
        /// </summary>
        public string Value
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                XmlNode n = doc.CreateElement("IntegrationData");
                doc.AppendChild(n);
                SelleTo.QWHelpers.SetSettingsValue(doc, n, "cc_email", this.cc_email);
                SelleTo.QWHelpers.SetSettingsValue(doc, n, "LinkedCRM", this.LinkedCRM);

                StringWriter sw = new StringWriter();
                XmlTextWriter xtw = new XmlTextWriter(sw);
                xtw.Formatting = Formatting.Indented;
                doc.WriteTo(xtw);

                return sw.ToString();
            }
        }
    }
}
