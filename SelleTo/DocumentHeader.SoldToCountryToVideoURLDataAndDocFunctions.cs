using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using QuoteWerks;

namespace SelleTo
{
    public partial class DocumentHeader
    {
        /// <summary>
        /// Every string property reads and writes the header field whose key is the same as the
        /// property name. Each access goes straight to the automation object, so nothing is cached
        /// between calls.
        /// </summary>
        public string SoldToCountry { get => _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToCountry"); set => _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToCountry", value, false); }
        public string SoldToDepartment { get => _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToDepartment"); set => _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToDepartment", value, false); }
        public string SoldToEmail { get => _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToEmail"); set => _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToEmail", value, false); }
        public string SoldToFax { get => _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToFax"); set => _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToFax", value, false); }
        public string SoldToFaxExt { get => _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToFaxExt"); set => _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToFaxExt", value, false); }
        public string SoldToMobile { get => _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToMobile"); set => _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToMobile", value, false); }
        public string SoldToPhone { get => _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToPhone"); set => _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToPhone", value, false); }
        public string SoldToPhoneExt { get => _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToPhoneExt"); set => _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToPhoneExt", value, false); }
        public string SoldToPONumber { get => _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToPONumber"); set => _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToPONumber", value, false); }
        public string SoldToPostalCode { get => _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToPostalCode"); set => _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToPostalCode", value, false); }
        public string SoldToPriceProfile { get => _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToPriceProfile"); set => _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToPriceProfile", value, false); }
        public string SoldToState { get => _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToState"); set => _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToState", value, false); }
        public string SoldToTitle { get => _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToTitle"); set => _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToTitle", value, false); }
        /// <summary>
        /// double.Parse and ToString both use the current culture. A total written as "1234.5"
        /// parses to 1234.5 under a culture with "." as the decimal mark. Under a culture with ","
        /// it fails or reads a different value. An empty or non-numeric header value makes the
        /// getter throw FormatException.
        /// </summary>
        public double SubTotal { get => double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("SubTotal")); set => _QWApp.DocFunctions.SetDocumentHeaderValue("SubTotal", value.ToString(), false); }
        /// <summary>
        /// bool.Parse accepts only "True" or "False", ignoring case and surrounding white space.
        /// Any other text, including empty, throws FormatException. The setter writes "True" or
        /// "False".
        /// </summary>
        public bool Superceeded { get => bool.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("Superceeded")); set => _QWApp.DocFunctions.SetDocumentHeaderValue("Superceeded", value.ToString(), false); }
        public string TaxData { get => _QWApp.DocFunctions.GetDocumentHeaderValue("TaxData"); set => _QWApp.DocFunctions.SetDocumentHeaderValue("TaxData", value, false); }
        /// <summary>
        /// short.Parse throws OverflowException for values outside -32768 to 32767. It throws
        /// FormatException for empty or non-numeric text.
        /// </summary>
        public short TaxSystem { get => short.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("TaxSystem")); set => _QWApp.DocFunctions.SetDocumentHeaderValue("TaxSystem", value.ToString(), false); }
        public string TaxZone { get => _QWApp.DocFunctions.GetDocumentHeaderValue("TaxZone"); set => _QWApp.DocFunctions.SetDocumentHeaderValue("TaxZone", value, false); }
        /// <summary>
        /// Parsed the same way as TaxSystem, so the same short range and exceptions apply.
        /// </summary>
        public short TemplateType { get => short.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("TemplateType")); set => _QWApp.DocFunctions.SetDocumentHeaderValue("TemplateType", value.ToString(), false); }
        public string Terms { get => _QWApp.DocFunctions.GetDocumentHeaderValue("Terms"); set => _QWApp.DocFunctions.SetDocumentHeaderValue("Terms", value, false); }
        /// <summary>
        /// Culture-dependent parsing, the same as SubTotal.
        /// </summary>
        public double TotalTax { get => double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("TotalTax")); set => _QWApp.DocFunctions.SetDocumentHeaderValue("TotalTax", value.ToString(), false); }
        public string TransactionLog { get => _QWApp.DocFunctions.GetDocumentHeaderValue("TransactionLog"); set => _QWApp.DocFunctions.SetDocumentHeaderValue("TransactionLog", value, false); }
        /// <summary>
        /// int.Parse throws FormatException on empty or non-numeric text. It throws
        /// OverflowException outside the Int32 range.
        /// </summary>
        public int Version { get => int.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("Version")); set => _QWApp.DocFunctions.SetDocumentHeaderValue("Version", value.ToString(), false); }
        public string VideoURLData { get => _QWApp.DocFunctions.GetDocumentHeaderValue("VideoURLData"); set => _QWApp.DocFunctions.SetDocumentHeaderValue("VideoURLData", value, false); }
        /// <summary>
        /// Culture-dependent parsing, the same as SubTotal.
        /// </summary>
        public double TotalCost { get => double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("TotalCost")); set => _QWApp.DocFunctions.SetDocumentHeaderValue("TotalCost", value.ToString(), false); }
        public string ProfitMargin { get => _QWApp.DocFunctions.GetDocumentHeaderValue("ProfitMargin"); set => _QWApp.DocFunctions.SetDocumentHeaderValue("ProfitMargin", value, false); }

        /// <summary>
        /// Read-only. The value comes from expanding a macro, not from a named header field, so
        /// there is no matching setter.
        /// </summary>
        public string QuoteValetCustomerFacingURL { get => _QWApp.GetMacro("&DH_&QuoteValetCustomerFacingURL");}
        /* These are Methods that are Part of the Document Function Object, added here for ease of use
         */

        /// <summary>
        /// To check if the Current Document has the changed flag meaning that it has been modified since the last time it was saved.
        /// </summary>
        public bool DocumentChanged
        {
            get
            {
                // The automation call's return of 0 is mapped to true and any other value to
                // false.
                return _QWApp.DocFunctions.DocumentChanged == 0 ? true : false;
            }
        }

        /// <summary>
        /// To check how many documents are currently open in the program
        /// </summary>
        public short DocumentOpenCount { get => _QWApp.DocFunctions.DocumentOpenCount; }

        /// <summary>
        /// The index of the currently selected active document.  Use this value when accessing any <seealso cref="_DocFunctions"/> function.
        /// </summary>
        public short GetActiveDocumentIndex { get => _QWApp.DocFunctions.GetActiveDocumentIndex;}

        /// <summary>
        /// Returns True or False if the Header Document number indicates it is a template
        /// </summary>
        public bool IsTemplate
        {
            get
            {
                // Reads the fourth character of DocNo, so a DocNo shorter than four characters
                // makes Substring throw ArgumentOutOfRangeException rather than return false. The
                // comparison is case-sensitive, so a lowercase "t" there counts as not a template.
                if (this.DocNo.Substring(3,1) == "T")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Close a document to make sure that any changes have been saved to the database.
        /// </summary>
        /// <returns></returns>
        public bool DocumentClose()
        {
            // A return of 0 from the automation call is reported as true, and every other value as
            // false.
            return _QWApp.DocFunctions.DocumentClose() == 0 ? true : false;
        }

        /// <summary>
        /// Save a document to make sure that any changes have been saved to the database.
        /// </summary>
        /// <returns>True if it saves, False if not</returns>
        public bool DocumentSave()
        {
            // The same mapping as DocumentClose: 0 becomes true and anything else becomes false.
            return _QWApp.DocFunctions.DocumentSave() == 0 ? true : false;
        }

        /// <summary>
        /// Check to see if a document is currently open by another user.
        /// </summary>
        /// <param name="sDocNo">The Document Number</param>
        /// <returns>Returns the username of the current user with the document open, empty string for no one</returns>
        public string DocumentInUseBy(string sDocNo)
        {
            return _QWApp.DocFunctions.DocumentInUseBy(sDocNo);
        }

        /// <summary>
        /// Create a new empty document
        /// </summary>
        /// <param name="DocType">Document Type to be used could be BLANK can also use self-defined Doc Types in the document properties/types</param>
        /// <returns>The Document Index Number that was just created, -1 is returned if the creation of the document failed</returns>
        public short DocumentNew(qwDocType DocType)
        {
           // The enum member's name is passed, not its number. For example, a member named BLANK
           // is sent as "BLANK". A value that matches no member of qwDocType makes Enum.GetName
           // return null, and that null is what gets passed on.
           return _QWApp.DocFunctions.DocumentNew(Enum.GetName( typeof(qwDocType), DocType));
        }

        /// <summary>
        /// Create a new document from a specific template
        /// </summary>
        /// <param name="sTemplateName">The document number of the Template to be used from</param>
        /// <returns>The Document Index Number that was just created, -1 is returned if the creation of the document failed</returns>
        public short DocumentNewFromTemplate(string sTemplateName)
        {
            // sTemplateName is passed through unchanged. A -1 result is returned to the caller as
            // is, with no exception.
            return _QWApp.DocFunctions.DocumentNewFromTemplate(sTemplateName);
        }

        /// <summary>
        /// Open an existing document
        /// </summary>
        /// <param name="sSearchField">Search is based off Document Doc Number field</param>
        /// <param name="SearchValue">Could be a Integer or String</param>
        /// <returns>The Document Index Number that was just created, -1 is returned if the creation of the document failed</returns>
        public short DocumentOpen(string sSearchField, object SearchValue)
        {
            // SearchValue is passed through as an object without conversion. The search field name
            // and the value's type must match what the automation DocumentOpen accepts.
            return _QWApp.DocFunctions.DocumentOpen(sSearchField, SearchValue);
        }

        /// <summary>
        /// Prints the current document to defined printer and performs PDF concatenation before printing if need be.
        /// </summary>
        /// <param name="sLayoutFileName">Name of Layout file(.txt) to use for printing.</param>
        /// <param name="sCoverPageFileName">Optional: Name of document file(.html) to use as the cover page for the current printed document.</param>
        /// <param name="sCoverPageMessageText">Optional: Text that is returned in the cover page from the macros &CP_CoverPageMessage.</param>
        /// <param name="iPrintMethod">Method to use when printing files. (OLE - iPrintMethod = 1) (Adobe Reader - iPrintMethod = 2) (Crystal Reports - iPrintMethod = 3) </param>
        /// <param name="sSpecSheetList">Optional: List of Spec Sheet documents to include in the concatenation of the complete print job. Each file listed must be seperated by a ",",</param>
        /// <param name="sLiteratureList">Optional: List of Literature documents to include in the concatenation of the complete print job. Each file listed must be seperated by a ",".</param>
        /// <param name="bPromptBeforePrintingPDFFiles">Optional: Defines if the user should be prompted whether or not to include PDF files in print.</param>
        /// <param name="sPrinterName">Optional: Use a Specific printer by name.  If not specified default windows printer is used.</param>
        /// <returns>TRUE if completed.</returns>
        public short DocumentPrint(string sLayoutFileName, string sCoverPageFileName, string sCoverPageMessageText, short iPrintMethod, string sSpecSheetList, string sLiteratureList, bool bPromptBeforePrintingPDFFiles, string sPrinterName = "default")
        {
            // The literal string "default" is always replaced by null before the call, so that
            // exact text is never passed on as a printer name.
            if (sPrinterName=="default")
            {
                return _QWApp.DocFunctions.DocumentPrint(sLayoutFileName, sCoverPageFileName, sCoverPageMessageText, iPrintMethod, sSpecSheetList, sLiteratureList, bPromptBeforePrintingPDFFiles, null);
            }
            else
            {
                // Any other string, including an empty one, is passed through unchanged as the
                // printer name.
                return _QWApp.DocFunctions.DocumentPrint(sLayoutFileName, sCoverPageFileName, sCoverPageMessageText, iPrintMethod, sSpecSheetList, sLiteratureList, bPromptBeforePrintingPDFFiles,sPrinterName);
            }
        }

        /// <summary>
        /// A flag in QuoteWerks to external programs that forces the document display to be refreshed
        /// </summary>
        /// <returns>TRUE if function executed properly else FALSE if an error occurred or argument syntax is invalid</returns>
        public bool RefreshDisplay()
        {
            // The same 0-to-true mapping as DocumentSave.
            return _QWApp.DocFunctions.RefreshDisplay() == 0 ? true : false;
        }

    }

}
