/*
 * Exposes document-header fields as typed properties that read and write named header values
 * through _QWApp.DocFunctions, with each accessor passing its own field-name string. String
 * properties pass text through unchanged. Numeric properties convert with double.Parse, int.Parse
 * and ToString. Date properties read through GetQWDate and write the text of the nullable
 * DateTime. Nothing is cached here, so each get or set makes a fresh call, and the name literal in
 * each accessor is the only link to the stored field.
 */
using System;

namespace SelleTo
{
    public partial class DocumentHeader
    {
        /// <summary>
        /// The getter and setter must use the same literal key. A mismatch in either one makes the
        /// property read one field and write another, and the compiler cannot detect it.
        /// </summary>
        public string CustomText18
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText18"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText18", value, false); }
        }

        public string CustomText19
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText19"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText19", value, false); }
        }

        public string CustomText20
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText20"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText20", value, false); }
        }

        public string CustomText21
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText21"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText21", value, false); }
        }

        public string CustomText22
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText22"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText22", value, false); }
        }

        public string CustomText23
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText23"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText23", value, false); }
        }

        public string CustomText24
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText24"); ; }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText24", value, false); }
        }

        public string CustomText25
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText25"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText25", value, false); }
        }

        public string CustomText26
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText26"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText26", value, false); }
        }

        public string CustomText27
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText27"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText27", value, false); }
        }

        public string CustomText28
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText28"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText28", value, false); }
        }

        /// <summary>
        /// double.Parse uses the current culture. It throws FormatException if the stored text is
        /// empty or not numeric, and ArgumentNullException if it is null. The setter writes
        /// ToString in the current culture, so 12.5 becomes "12,5" under a comma-decimal culture
        /// and parses back to 12.5 only while the culture is unchanged.
        /// </summary>
        public double DepositAmount
        {
            get { return double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("DepositAmount")); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("DepositAmount", value.ToString(), false); }
        }

        /// <summary>
        /// This follows the same culture-dependent parse and format round trip as DepositAmount.
        /// </summary>
        public double DepositAmountRef
        {
            get { return double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("DepositAmountRef")); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("DepositAmountRef", value.ToString(), false); }
        }

        public string DepositMethodData
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("DepositMethodData"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("DepositMethodData", value, false); }
        }

        /// <summary>
        /// int.Parse rejects fractional text such as "3.0" with FormatException. It rejects text
        /// outside the Int32 range with OverflowException, so the stored value must be a plain
        /// whole number.
        /// </summary>
        public int DocAttributes
        {
            get { return int.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("DocAttributes")); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("DocAttributes", value.ToString(), false); }
        }

        /// <summary>
        /// The getter is handled entirely by GetQWDate. On the setter side, a null value writes an
        /// empty string because Nullable ToString returns "" when there is no value. A non-null
        /// value writes the current culture's default date-and-time text.
        /// </summary>
        public DateTime? DocDate //Date field
        {
            get { return GetQWDate("DocDate"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("DocDate", value.ToString(), false); }
        }

        /// <summary>
        /// This writes a null value as an empty string and any other date in the current culture's
        /// format, the same as DocDate.
        /// </summary>
        public DateTime? DocDueDate //Date field
        {
            get { return GetQWDate("DocDueDate"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("DocDueDate", value.ToString(), false); }
        }

        public string DocName
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("DocName"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("DocName", value, false); }
        }

        public string DocNo
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("DocNo"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("DocNo", value, false); }
        }

        public string DocStatus
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("DocStatus"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("DocStatus", value, false); }
        }

        public string DocType
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("DocType"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("DocType", value, false); }
        }

        public string DynamicNotes
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("DynamicNotes"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("DynamicNotes", value, false); }
        }

        public string DynamicStorageDH
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("DynamicStorageDH"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("DynamicStorageDH", value, false); }
        }

        public string EmailMessage
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("EmailMessage"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("EmailMessage", value, false); }
        }

        /// <summary>
        /// A read fails with FormatException if the stored rate text is empty or uses another
        /// culture's decimal separator.
        /// </summary>
        public double ExchangeRate
        {
            get { return double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("ExchangeRate")); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("ExchangeRate", value.ToString(), false); }
        }

        /// <summary>
        /// The setter formats with value.ToString(), so the written text depends on the culture at
        /// the time of the call.
        /// </summary>
        public DateTime? ExpectedCloseDate
        {
            get { return GetQWDate("ExpectedCloseDate"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("ExpectedCloseDate", value.ToString(), false); }
        }

        public DateTime? ExpirationDate
        {
            get { return GetQWDate("ExpirationDate"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("ExpirationDate", value.ToString(), false); }
        }

        /// <summary>
        /// A null value is stored as an empty string, and reads are handled by GetQWDate.
        /// </summary>
        public DateTime? ExtraDate01
        {
            get { return GetQWDate("ExtraDate01"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("ExtraDate01", value.ToString(), false); }
        }

        /// <summary>
        /// This parses and formats with the current culture, so "0.5" written under one culture may
        /// fail to parse under another.
        /// </summary>
        public double ExtraDbl01
        {
            get { return double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("ExtraDbl01")); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("ExtraDbl01", value.ToString(), false); }
        }

        /// <summary>
        /// int.Parse accepts text only within the Int32 range, -2147483648 to 2147483647. Anything
        /// larger, such as "3000000000", throws OverflowException when read.
        /// </summary>
        public int ExtraLng01
        {
            get { return int.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("ExtraLng01")); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("ExtraLng01", value.ToString(), false); }
        }
    }
}
