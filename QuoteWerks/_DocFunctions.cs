#pragma warning disable CS1591

namespace QuoteWerks {
    
    
    /// <summary>
    /// Functions on the active document. Header values cross as text; the numeric results follow
    /// QuoteWerks: 0 for success, -1 where no document was created or opened.
    /// </summary>
    public interface _DocFunctions {
        
        string GetDocumentHeaderValue(string sFieldName);
        
        void SetDocumentHeaderValue(string sFieldName, object vValue, bool bRefreshDisplay);
        
        int DocumentClose();
        
        int DocumentSave();
        
        string DocumentInUseBy(string sDocNo);
        
        short DocumentNew(string sDocType);
        
        short DocumentNewFromTemplate(string sTemplateName);
        
        short DocumentOpen(string sSearchField, object vSearchValue);
        
        short DocumentPrint(string sLayoutFileName, string sCoverPageFileName, string sCoverPageMessageText, short iPrintMethod, string sSpecSheetList, string sLiteratureList, bool bPromptBeforePrintingPDFFiles, string sPrinterName);
        
        int RefreshDisplay();
        
        int DocumentChanged { get; }
        
        short DocumentOpenCount { get; }
        
        short GetActiveDocumentIndex { get; }
        
        void SetActiveTab(short iTab);
    }
}
