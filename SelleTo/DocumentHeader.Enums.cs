using System.Data.SqlClient;

namespace SelleTo
{
    /// <summary>
    /// An external document header
    /// </summary>
    public partial class DocumentHeader
    {
        /// <summary>
        /// Source components
        /// </summary>
        public enum ContactManagers : int { lcdQuoteWerks, lcdGoldMine, lcdAct, lcdSkyline, lcdSBT, lcdMaximizer, lcdOutlook, lcdTeleMagic,
            /// <summary>
            /// Members take their values from declaration order, so inserting or reordering a
            /// source shifts the numbers of every later source.
            /// </summary>
            lcdSalesLogix, lcdKnowTia, lcdNone, lcdQuickBooks, lcdSalesForce, lcdMSCRM, lcdPeachtree, lcdSugarCRM, lcdACTForWeb, lcdConnectWise,
            lcdAutotask, lcdGoogleContacts, lcdMaximizerWeb, lcdContactWerks, lcdZoho, lcdKaseyaBMS, lcdHubSpotCRM };

        /// <summary>
        /// Different kinds of document
        /// </summary>
        public enum qwDocType : int { Quote, Order, Invoice };
    }
}
