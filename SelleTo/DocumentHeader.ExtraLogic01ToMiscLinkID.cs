/*
 * Exposes document header fields as typed properties, each backed by a named value held through
 * _QWApp.DocFunctions. Every getter reads the field's string by its key, and the non-string fields
 * convert that text with Parse, except LastModified, which goes through GetQWDate. Every setter
 * turns the value into a string and writes it under the same key, always passing false as the
 * third argument. Nothing is cached here, so each read reflects what the document holds at that
 * moment and each write goes straight to it.
 */
using System;

namespace SelleTo
{
    public partial class DocumentHeader
    {
        public bool ExtraLogic01
        {
            get
            {
                // Boolean.Parse accepts only "True" or "False" in any letter case, with
                // surrounding whitespace allowed. Any other stored text throws FormatException,
                // and a null throws ArgumentNullException.
                return Boolean.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("ExtraLogic01"));
            }
            set
            {
                // bool.ToString writes "True" or "False", which the getter reads back unchanged.
                _QWApp.DocFunctions.SetDocumentHeaderValue("ExtraLogic01", value.ToString(), false);
            }
        }
        /// <summary>
        /// String fields pass text through untouched in both directions, so a null or empty value
        /// is handed to SetDocumentHeaderValue as it is.
        /// </summary>
        public string ExtraMemo01
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ExtraMemo01");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ExtraMemo01", value, false);
            }
        }
        public string ExtraText01
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ExtraText01");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ExtraText01", value, false);
            }
        }
        public string ExtraText02
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ExtraText02");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ExtraText02", value, false);
            }
        }
        public string FOB
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("FOB");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("FOB", value, false);
            }
        }
        public double GrandTotal
        {
            get
            {
                // Double.Parse and the setter's ToString both use the current culture. A value
                // written as "12,5" under a comma-decimal culture reads back as 12.5 only if that
                // culture is still in effect when it is read.
                return Double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("GrandTotal"));
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("GrandTotal", value.ToString(), false);
            }
        }
        public double GSTTax
        {
            get
            {
                // Empty or non-numeric stored text makes this getter throw FormatException rather
                // than return zero.
                return Double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("GSTTax"));
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("GSTTax", value.ToString(), false);
            }
        }
        public bool GSTTaxExempt
        {
            get
            {
                // Like ExtraLogic01, reading throws when the stored flag is not recognisable
                // true/false text.
                return Boolean.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("GSTTaxExempt"));
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("GSTTaxExempt", value.ToString(), false);
            }
        }
        public double GSTTaxRate
        {
            get
            {
                return Double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("GSTTaxRate"));
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("GSTTaxRate", value.ToString(), false);
            }
        }
        public int ID
        {
            get
            {
                // Int32.Parse throws FormatException for empty or non-integer text such as "12.0".
                // It throws OverflowException beyond the Int32 range, for example "3000000000".
                return Int32.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("ID"));
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ID", value.ToString(), false);
            }
        }
        public string IntegrationData
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("IntegrationData");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("IntegrationData", value, false);
            }
        }
        public string InternalDocNo1
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("InternalDocNo1");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("InternalDocNo1", value, false);
            }
        }
        public string InternalDocNo2
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("InternalDocNo2");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("InternalDocNo2", value, false);
            }
        }
        public string InternalNotes
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("InternalNotes");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("InternalNotes", value, false);
            }
        }
        public string IntroductionNotes
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("IntroductionNotes");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("IntroductionNotes", value, false);
            }
        }
        public string InUseBy
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("InUseBy");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("InUseBy", value, false);
            }
        }
        public DateTime? LastModified
        {
            get
            {
                // Reading delegates to GetQWDate, so the conversion and any null result come from
                // that helper rather than from a Parse call here.
                return GetQWDate("LastModified");
            }
            set
            {
                // Nullable<DateTime>.ToString gives an empty string when value is null. Otherwise
                // it gives the date in the current culture's general format, so the stored text
                // follows the writer's culture.
                _QWApp.DocFunctions.SetDocumentHeaderValue("LastModified", value.ToString(), false);
            }
        }
        public string LastModifiedBy
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("LastModifiedBy");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("LastModifiedBy", value, false);
            }
        }
        public double LocalTax
        {
            get
            {
                return Double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("LocalTax"));
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("LocalTax", value.ToString(), false);
            }
        }
        public double LocalTaxRate
        {
            get
            {
                // Rates are stored as plain doubles, and nothing here checks their range or
                // relates them to the LocalTax amount.
                return Double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("LocalTaxRate"));
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("LocalTaxRate", value.ToString(), false);
            }
        }
        public bool Locked
        {
            get
            {
                // Reading throws when the stored text is not a true/false value, as with the other
                // flag fields.
                return Boolean.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("Locked"));
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("Locked", value.ToString(), false);
            }
        }
        public string MergeCode
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("MergeCode");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("MergeCode", value, false);
            }
        }
        public string MiscLinkID
        {
            get
            {
                // Each property names its field by the same literal key in its getter and setter.
                // Changing one without the other makes writes land in a field the getter never
                // reads.
                return _QWApp.DocFunctions.GetDocumentHeaderValue("MiscLinkID");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("MiscLinkID", value, false);
            }
        }
    }
}
