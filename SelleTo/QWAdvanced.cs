namespace SelleTo
{
    /// <summary>
    /// Numbers QuoteWerks passes to its automation events and methods, as the forms compare them
    /// (cast to short). Their values are not known from QuoteWerks' public automation
    /// documentation; these are plain sequential values, to be set to QuoteWerks' own numbers.
    /// </summary>
    public static class QWAdvanced
    {
        /// <summary>
        /// iSaveAction of AfterSaveDocumentEx.
        /// </summary>
        public enum SaveAction
        {
            Manual,
            Automatic
        }

        /// <summary>
        /// The document tab given to SetActiveTab.
        /// </summary>
        public enum DocumentTab
        {
            Items,
            Proposal
        }

        /// <summary>
        /// iSource of BeforeContactSelection.
        /// </summary>
        public enum BeforeContactSelectionSource
        {
            LookupButton,
            BrowseButton
        }

        /// <summary>
        /// iType of BeforeContactSelection, in the order of QuoteWerks.ContactType.
        /// </summary>
        public enum ContactLookupType
        {
            Sold,
            Ship,
            Bill
        }

        /// <summary>
        /// iLayoutType of BeforePreviewAction.
        /// </summary>
        public enum DocumentLayoutType
        {
            Quote,
            Order,
            Invoice,
            SalesOrder,
            PurchaseOrder
        }
    }
}
