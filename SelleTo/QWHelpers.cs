using System.Xml;

namespace SelleTo
{
    /// <summary>
    /// Helpers over the running QuoteWerks: the connection, the XML settings documents stored in
    /// its settings, and what it reports about its user, licence and installation.
    /// </summary>
    public static class QWHelpers
    {
        /// <summary>
        /// A new automation object of the running QuoteWerks, or null when it cannot be created
        /// (QuoteWerks not running or not installed).
        /// </summary>
        public static QuoteWerks.Application ConnectToQuoteWerks()
        {
            try
            {
                return (QuoteWerks.Application)Microsoft.VisualBasic.Interaction.CreateObject("QuoteWerks.Application");
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The text of the element Key under the root element RootName, or "" when it is not
        /// there.
        /// </summary>
        public static string GetSettingsValue(XmlDocument doc, string RootName, string Key)
        {
            XmlNode node = doc.SelectSingleNode("/" + RootName + "/" + Key);
            return node == null ? "" : node.InnerText;
        }

        /// <summary>
        /// Appends the element Key holding Value to Parent; a null value is stored as empty.
        /// </summary>
        public static void SetSettingsValue(XmlDocument doc, XmlNode Parent, string Key, string Value)
        {
            XmlNode node = doc.CreateElement(Key);
            node.InnerText = Value;
            Parent.AppendChild(node);
        }

        /// <summary>
        /// The number of users the QuoteWerks licence holds. Throws when QuoteWerks does not
        /// report a number, so no count is ever assumed.
        /// </summary>
        public static int GetTotalUsers(QuoteWerks.Application QWApp)
        {
            return int.Parse(QWApp.GetMacro("&APP_LicensingNumberOfUsers"));
        }

        public static string CurrentUser(QuoteWerks.Application QWApp)
        {
            return QWApp.Users.LoggedInUser;
        }

        /// <summary>
        /// The primary serial number of the QuoteWerks licence.
        /// </summary>
        public static string GetQWSerial(QuoteWerks.Application QWApp)
        {
            return QWApp.GetMacro("&APP_LicensingPrimarySerialNumber");
        }

        /// <summary>
        /// A unique install ID starting with "S" (remote site) or "R" (remote PC) is not the main
        /// installation; anything else is, as in Installation.
        /// </summary>
        public static bool IsMainInstallation(QuoteWerks.Application QWApp)
        {
            string UniqueID = QWApp.GetMacro("&SYS_InstallUniqueID");
            return !(UniqueID.StartsWith("S") || UniqueID.StartsWith("R"));
        }

        /// <summary>
        /// A primary serial starting with "5" is a subscription licence, as in Installation.
        /// </summary>
        public static bool SubscriptionLicense(QuoteWerks.Application QWApp)
        {
            return GetQWSerial(QWApp).StartsWith("5");
        }
    }
}
