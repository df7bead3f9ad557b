/*
 * Exposes the document header's CreatedBy field and its numbered custom date, memo, number and
 * text fields as typed properties, none of which stores a value of its own. Each getter reads its
 * field by a string key: dates go through GetQWDate, and the rest go through
 * _QWApp.DocFunctions.GetDocumentHeaderValue. Each setter turns the value into a string and writes
 * it back with SetDocumentHeaderValue, passing false as the third argument. Nothing is cached, so
 * every read asks the header again. The key literal inside each accessor is the only link between
 * a property and its stored field, so a copied accessor must have both of its keys renamed.
 */
using System;

namespace SelleTo
{
    public partial class DocumentHeader
    {
        /// <summary>
        /// String fields pass through unchanged in both directions: whatever string the header
        /// returns reaches the caller as is, and the setter hands its value over without
        /// conversion.
        /// </summary>
        public string CreatedBy
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CreatedBy"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CreatedBy", value, false); }
        }
        /// <summary>
        /// The setter writes DateTime?.ToString(), which gives an empty string when the value is
        /// null and otherwise uses the current culture's date format. Reading back goes through
        /// GetQWDate, so the text written here and the text GetQWDate accepts must agree; changing
        /// the format on one side affects the other.
        /// </summary>
        public DateTime? CustomDate01
        {
            get { return GetQWDate("CustomDate01"); }
            // For example, assigning null stores an empty string under CustomDate01 rather than
            // skipping the write.
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomDate01", value.ToString(), false); }
        }
        /// <summary>
        /// CustomDate02 through CustomDate05 repeat the CustomDate01 pattern with only the key
        /// changed.
        /// </summary>
        public DateTime? CustomDate02
        {
            get { return GetQWDate("CustomDate02"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomDate02", value.ToString(), false); }
        }
        public DateTime? CustomDate03
        {
            get { return GetQWDate("CustomDate03"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomDate03", value.ToString(), false); }
        }
        public DateTime? CustomDate04
        {
            get { return GetQWDate("CustomDate04"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomDate04", value.ToString(), false); }
        }
        public DateTime? CustomDate05
        {
            get { return GetQWDate("CustomDate05"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomDate05", value.ToString(), false); }
        }

        /// <summary>
        /// Memo fields take the same plain string path as the text fields, and this code places no
        /// length limit on them.
        /// </summary>
        public string CustomMemo01
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomMemo01"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomMemo01", value, false); }
        }
        public string CustomMemo02
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomMemo02"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomMemo02", value, false); }
        }
        public string CustomMemo03
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomMemo03"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomMemo03", value, false); }
        }
        public string CustomMemo04
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomMemo04"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomMemo04", value, false); }
        }
        public string CustomMemo05
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomMemo05"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomMemo05", value, false); }
        }

        /// <summary>
        /// The getter parses the stored text with Double.Parse under the current culture, so an
        /// empty or non-numeric field raises FormatException instead of reading as zero. The setter
        /// writes value.ToString() under that same culture, so text written and read on one machine
        /// matches. For example, 2.5 is stored as "2.5" where the decimal separator is a dot, and
        /// it parses back to 2.5.
        /// </summary>
        public double CustomNumber01
        {
            // If the header returns null here, Double.Parse throws ArgumentNullException.
            get { return Double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("CustomNumber01")); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomNumber01", value.ToString(), false); }
        }

        /// <summary>
        /// CustomNumber02 through CustomNumber05 share this parse-on-read behaviour, so each one
        /// throws in the same way on empty or non-numeric text.
        /// </summary>
        public double CustomNumber02
        {
            get { return Double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("CustomNumber02")); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomNumber02", value.ToString(), false); }
        }
        public double CustomNumber03
        {
            get { return Double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("CustomNumber03")); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomNumber03", value.ToString(), false); }
        }
        public double CustomNumber04
        {
            get { return Double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("CustomNumber04")); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomNumber04", value.ToString(), false); }
        }
        public double CustomNumber05
        {
            get { return Double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("CustomNumber05")); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomNumber05", value.ToString(), false); }
        }
        /// <summary>
        /// CustomText01 through CustomText17 are plain pass-through string fields. No code here
        /// enumerates them, so adding a slot means writing a new property with its own key literal
        /// in both accessors.
        /// </summary>
        public string CustomText01
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText01"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText01", value, false); }
        }
        public string CustomText02
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText02"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText02", value, false); }
        }
        public string CustomText03
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText03"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText03", value, false); }
        }
        public string CustomText04
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText04"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText04", value, false); }
        }
        public string CustomText05
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText05"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText05", value, false); }
        }
        public string CustomText06
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText06"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText06", value, false); }
        }
        public string CustomText07
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText07"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText07", value, false); }
        }
        public string CustomText08
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText08"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText08", value, false); }
        }
        public string CustomText09
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText09"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText09", value, false); }
        }
        public string CustomText10
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText10"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText10", value, false); }
        }
        public string CustomText11
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText11"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText11", value, false); }
        }
        public string CustomText12
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText12"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText12", value, false); }
        }
        public string CustomText13
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText13"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText13", value, false); }
        }
        public string CustomText14
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText14"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText14", value, false); }
        }
        public string CustomText15
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText15"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText15", value, false); }
        }
        public string CustomText16
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText16"); }
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText16", value, false); }
        }
        public string CustomText17
        {
            get { return _QWApp.DocFunctions.GetDocumentHeaderValue("CustomText17"); }
            // Like every setter here, this one passes false as the third argument to
            // SetDocumentHeaderValue, so a new field copied from this one keeps that same
            // argument.
            set { _QWApp.DocFunctions.SetDocumentHeaderValue("CustomText17", value, false); }
        }

    }
}
