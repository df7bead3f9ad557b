/*
 * Exposes fields of the current document's header as typed properties, each reading or writing one
 * named header value through the application object's document functions. Getters fetch the stored
 * text on demand and, for numeric fields, convert it with Parse. Setters turn the value into text
 * and write it straight back, so these properties cache nothing between calls. The application
 * object must be supplied at construction before any property is touched.
 */
using System;

namespace SelleTo
{
    public partial class DocumentHeader
    {
        /// <summary>
        /// Application handle that every property accessor goes through; set once by the
        /// constructor and used on each get and set.
        /// </summary>
        private QuoteWerks.Application _QWApp;
        private int _org_id;
        private int _person_id;

        /// <summary>
        /// Stores the handle without checking it, so a null argument only surfaces as a
        /// NullReferenceException on the first property access.
        /// </summary>
        public DocumentHeader(QuoteWerks.Application QWApp)
        {
            _QWApp = QWApp;
        }

        public string AcceptanceNotes
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("AcceptanceNotes"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("AcceptanceNotes", value, false); }
        }

        public string AdditionalAddress
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("AdditionalAddress"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("AdditionalAddress", value, false); }
        }

        /// <summary>
        /// Double.Parse uses the current culture, so text such as "12.5" reads back as 12.5 only
        /// where the period is the decimal separator. Empty or non-numeric header text makes the
        /// getter throw FormatException.
        /// </summary>
        public Double AdditionalCharge
        {
            get { return Double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("AdditionalCharge")); }
            // Formats with the current culture, the same culture the getter parses with, so a
            // value written here can be parsed back on the same machine.
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("AdditionalCharge", value.ToString(), false); }
        }

        public string AdditionalChargeCode
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("AdditionalChargeCode"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("AdditionalChargeCode", value, false); }
        }

        public Double AlternateAdditionalCharge
        {
            get { return Double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("AlternateAdditionalCharge")); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("AlternateAdditionalCharge", value.ToString(), false); }
        }

        public string AlternateCurrency
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("&AlternateCurrencyIdentifier"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("AlternateCurrencyIdentifier", value, false); }
        }
        
        public Double AlternateDepositAmount
        {
            get { return Double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("AlternateDepositAmount")); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("AlternateDepositAmount", value.ToString(), false); }
        }

        public Double AlternateGrandTotal
        {
            get { return Double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("AlternateGrandTotal")); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("AlternateGrandTotal", value.ToString(), false); }
        }

        public Double AlternateGSTTax
        {
            get { return Double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("AlternateGSTTax")); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("AlternateGSTTax", value.ToString(), false); }
        }

        public Double AlternateLocalTax
        {
            get { return Double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("AlternateLocalTax")); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("AlternateLocalTax", value.ToString(), false); }
        }

        public Double AlternateShippingAmount
        {
            get { return Double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("AlternateShippingAmount")); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("AlternateShippingAmount", value.ToString(), false); }
        }

        public Double AlternateSubTotal
        {
            get { return Double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("AlternateSubTotal")); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("AlternateSubTotal", value.ToString(), false); }
        }

        public Double AlternateTotalTax
        {
            get { return Double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("AlternateTotalTax")); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("AlternateTotalTax", value.ToString(), false); }
        }

        /// <summary>
        /// Int16.Parse throws OverflowException for stored numbers outside -32768 to 32767, such as
        /// "40000", and FormatException for text that is not a whole number, such as "1.0".
        /// </summary>
        public Int16 ApprovalRequestedMethod
        {
            get { return Int16.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("ApprovalRequestedMethod")); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("ApprovalRequestedMethod", value.ToString(), false); }
        }

        public DateTime? ApprovalRequestedOn
        {
            get { return GetQWDate("ApprovalRequestedOn");  }
            // Formats the date with DateTime.ToString in the current culture; a null value
            // converts to an empty string rather than throwing.
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("ApprovalRequestedOn", value.ToString(), false); }
        }

        public string ApprovedBy1
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("ApprovedBy1"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("ApprovedBy1", value, false); }
        }

        public string ApprovedBy2
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("ApprovedBy2"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("ApprovedBy2", value, false); }
        }

        /// <summary>
        /// Uses the same whole-number parsing as ApprovalRequestedMethod, so the same overflow and
        /// format limits apply here.
        /// </summary>
        public Int16 ApprovedMethod1
        {
            get { return Int16.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("ApprovedMethod1")); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("ApprovedMethod1", value.ToString(), false); }
        }
    }
}
