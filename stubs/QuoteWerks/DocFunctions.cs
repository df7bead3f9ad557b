// Stand-in for QuoteWerks' DocFunctions object: the header of the one open document, kept in the
// data file's Document/Header, with the functions the program calls. The others throw.
using System;

namespace QuoteWerksStandIn
{
    public class DocFunctions : QuoteWerks._DocFunctions
    {
        /// <summary>
        /// "" for a field the document does not hold.
        /// </summary>
        public string GetDocumentHeaderValue(string sFieldName)
        {
            return DataFile.Get("Document/Header/Field", "Name", sFieldName) ?? "";
        }

        public void SetDocumentHeaderValue(string sFieldName, object vValue, bool bRefreshDisplay)
        {
            DataFile.Set("Document/Header/Field", Convert.ToString(vValue), "Name", sFieldName);
        }

        /// <summary>
        /// Every change is already in the data file; saving clears the line items' changed flag.
        /// 0 is success.
        /// </summary>
        public int DocumentSave()
        {
            return DataFile.Change(root =>
            {
                DataFile.Element(root, "Document", true).RemoveAttribute("ItemsChanged");
                return 0;
            });
        }

        /// <summary>
        /// Kept as Document/@ActiveTab; there is no window to show it.
        /// </summary>
        public void SetActiveTab(short iTab)
        {
            DataFile.Change(root =>
            {
                DataFile.Element(root, "Document", true).SetAttribute("ActiveTab", iTab.ToString());
                return 0;
            });
        }

        public int DocumentClose() { throw new NotImplementedException(); }

        public string DocumentInUseBy(string sDocNo) { throw new NotImplementedException(); }

        public short DocumentNew(string sDocType) { throw new NotImplementedException(); }

        public short DocumentNewFromTemplate(string sTemplateName) { throw new NotImplementedException(); }

        public short DocumentOpen(string sSearchField, object vSearchValue) { throw new NotImplementedException(); }

        public short DocumentPrint(string sLayoutFileName, string sCoverPageFileName, string sCoverPageMessageText, short iPrintMethod, string sSpecSheetList, string sLiteratureList, bool bPromptBeforePrintingPDFFiles, string sPrinterName) { throw new NotImplementedException(); }

        public int RefreshDisplay() { throw new NotImplementedException(); }

        public int DocumentChanged { get { throw new NotImplementedException(); } }

        public short DocumentOpenCount { get { throw new NotImplementedException(); } }

        public short GetActiveDocumentIndex { get { throw new NotImplementedException(); } }
    }
}
