/*
 * Exposes header fields of the document open in the host application as typed properties of
 * DocumentHeader. Each property reads and writes one named value through _QWApp.DocFunctions,
 * using a string literal equal to its own name as the key. Getters fetch text and parse it for the
 * short, double and enum fields. Setters turn values into text with ToString and write them back
 * with the third argument set to false. Date fields read through the class's GetQWDate helper but
 * write strings directly, and since nothing is cached, every get or set is a fresh call into the
 * host.
 */
using System;

namespace SelleTo
{
    public partial class DocumentHeader
    {
        /// <summary>
        /// The header holds this as text, so reading it throws instead of returning a default when
        /// the stored value is empty, non-numeric or outside -32768..32767.
        /// </summary>
        public short ApprovedMethod2
        {
            get
            {
                // short.Parse uses the current culture, the same one ToString uses in the setter,
                // so a value written and read on one machine round-trips: 2 is stored as "2" and
                // read back as 2.
                return short.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("ApprovedMethod2"));
            }
            set
            {
                // The key literal must stay identical to the one in the getter, or writes and
                // reads would target different header fields.
                _QWApp.DocFunctions.SetDocumentHeaderValue("ApprovedMethod2", value.ToString(), false);
            }
        }
        /** DateTime fields **/
        public System.DateTime? ApprovedOn1
        {
            get
            {
                // Dates are not parsed here; GetQWDate does the conversion, so any handling of
                // blank or malformed stored dates lives in that helper rather than in this
                // property.
                return GetQWDate("ApprovedOn1");
            }
            set
            {
                // ToString on a null DateTime? yields an empty string, so assigning null writes a
                // blank field. A set date is written in the current culture's general date and
                // time format.
                _QWApp.DocFunctions.SetDocumentHeaderValue("ApprovedOn1", value.ToString(), false);
            }
        }

        public System.DateTime? ApprovedOn2
        {
            get
            {
                // Read path is shared with every other date property, so changing GetQWDate
                // changes all of them at once.
                return GetQWDate("ApprovedOn2");
            }
            set
            {
                // Same write rule as ApprovedOn1: null becomes an empty string, otherwise the
                // culture-formatted date and time.
                _QWApp.DocFunctions.SetDocumentHeaderValue("ApprovedOn2", value.ToString(), false);
            }
        }
        /** String Values **/
        public string Attachments
        {
            get
            {
                // String fields return the host's text unchanged, with no trimming, parsing or
                // null substitution.
                return _QWApp.DocFunctions.GetDocumentHeaderValue("Attachments");
            }
            set
            {
                // The value goes to the host as given; unlike the numeric and date setters there
                // is no ToString call, so no culture formatting applies.
                _QWApp.DocFunctions.SetDocumentHeaderValue("Attachments", value, false);
            }
        }

        public string BaseCurrency
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("BaseCurrency");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("BaseCurrency", value, false);
            }
        }

        public string BillToAddress1
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("BillToAddress1");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("BillToAddress1", value, false);
            }
        }

        public string BillToAddress2
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("BillToAddress2");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("BillToAddress2", value, false);
            }
        }

        public string BillToAddress3
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("BillToAddress3");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("BillToAddress3", value, false);
            }
        }

        public string BillToCity
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("BillToCity");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("BillToCity", value, false);
            }
        }

        public string BillToCMContactRecID
        {
            get
            {
                // Record ids are kept as strings here; nothing checks that the text is numeric, so
                // whatever the host holds is returned as is.
                return _QWApp.DocFunctions.GetDocumentHeaderValue("BillToCMContactRecID");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("BillToCMContactRecID", value, false);
            }
        }

        public string BillToCMCompanyRecID
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("BillToCMCompanyRecID");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("BillToCMCompanyRecID", value, false);
            }
        }

        public string BillToCMSecondaryContactRecID
        {
            get
            {
                // Like the other record id fields, no conversion or validation is applied in
                // either direction.
                return _QWApp.DocFunctions.GetDocumentHeaderValue("BillToCMSecondaryContactRecID");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("BillToCMSecondaryContactRecID", value, false);
            }
        }

        public string BillToNotes
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("BillToNotes");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("BillToNotes", value, false);
            }
        }

        public string BillToCompany
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("BillToCompany");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("BillToCompany", value, false);
            }
        }

        public string BillToContact
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("BillToContact");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("BillToContact", value, false);
            }
        }

        public string BillToCountry
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("BillToCountry");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("BillToCountry", value, false);
            }
        }

        public string BillToDepartment
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("BillToDepartment");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("BillToDepartment", value, false);
            }
        }

        public string BillToEmail
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("BillToEmail");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("BillToEmail", value, false);
            }
        }

        public string BillToFax
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("BillToFax");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("BillToFax", value, false);
            }
        }

        public string BillToFaxExt
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("BillToFaxExt");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("BillToFaxExt", value, false);
            }
        }

        public string BillToMobile
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("BillToMobile");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("BillToMobile", value, false);
            }
        }

        public string BillToPhone
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("BillToPhone");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("BillToPhone", value, false);
            }
        }

        public string BillToPhoneExt
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("BillToPhoneExt");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("BillToPhoneExt", value, false);
            }
        }

        public string BillToPostalCode
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("BillToPostalCode");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("BillToPostalCode", value, false);
            }
        }

        public string BillToState
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("BillToState");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("BillToState", value, false);
            }
        }

        public string BillToTitle
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("BillToTitle");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("BillToTitle", value, false);
            }
        }

        public string ClosingNotes
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ClosingNotes");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ClosingNotes", value, false);
            }
        }

        /// <summary>
        /// Maps a numeric contact manager id stored in the header onto the ContactManagers enum and
        /// back.
        /// </summary>
        public ContactManagers CMID
        {
            get
            {
                // Parsing happens before the enum check, so a non-numeric or out-of-range stored
                // id throws from short.Parse and never reaches the lcdNone fallback.
                short cmid = (short.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("CMID")));
                // Only ids matching a declared ContactManagers member are cast. Any other number
                // is reported as lcdNone rather than as an undeclared enum value, so callers can
                // switch over the result without an unnamed case.
                if (Enum.IsDefined(typeof(ContactManagers), cmid))
                    return (ContactManagers)cmid;
                else
                    return ContactManagers.lcdNone;
            }
            set
            {
                // The enum is cast to short so the host receives the same numeric id
                // the getter parses back; an enum value outside the short range would be truncated
                // by this cast.
                short cmid = (short)value;
                // The id is written as plain integer text, so a member whose value is 3 is stored
                // as "3", which the getter parses back to that same member.
                _QWApp.DocFunctions.SetDocumentHeaderValue("CMID", cmid.ToString(), false);
            }
        }

        /// <summary>
        /// Stored as text and parsed as a double on each read; empty or non-numeric text makes the
        /// getter throw.
        /// </summary>
        public double CommissionAmount
        {
            get
            {
                // double.Parse follows the current culture's decimal separator, so "12,5" written
                // under a comma culture reads as 12.5 only under a culture that also uses a comma.
                return double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("CommissionAmount"));
            }
            set
            {
                // The amount is formatted with the current culture, the same culture the getter
                // parses with.
                _QWApp.DocFunctions.SetDocumentHeaderValue("CommissionAmount", value.ToString(), false);
            }
        }

        public string CommissionStructure
        {
            get
            {
                // Held as free text; nothing here interprets or validates its contents.
                return _QWApp.DocFunctions.GetDocumentHeaderValue("CommissionStructure");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("CommissionStructure", value, false);
            }
        }

        public System.DateTime? CompletionDate
        {
            get
            {
                return GetQWDate("CompletionDate");
            }
            set
            {
                // Null writes an empty string; otherwise the culture-formatted date and time is
                // stored.
                _QWApp.DocFunctions.SetDocumentHeaderValue("CompletionDate", value.ToString(), false);
            }
        }

        public System.DateTime? ContractEndDate
        {
            get
            {
                // Read through GetQWDate like the other date properties.
                return GetQWDate("ContractEndDate");
            }
            set
            {
                // Same nullable-to-string rule as the other date setters: null clears the field.
                _QWApp.DocFunctions.SetDocumentHeaderValue("ContractEndDate", value.ToString(), false);
            }
        }

        public System.DateTime? ContractStartDate
        {
            get
            {
                return GetQWDate("ContractStartDate");
            }
            set
            {
                // Null clears the field; no check keeps this date before ContractEndDate.
                _QWApp.DocFunctions.SetDocumentHeaderValue("ContractStartDate", value.ToString(), false);
            }
        }

        public string ConvertedBy
        {
            get
            {
                // Returned as the host's raw text, like the other string fields.
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ConvertedBy");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ConvertedBy", value, false);
            }
        }

        public System.DateTime? ConvertedOn
        {
            get
            {
                // Read through GetQWDate, so its result follows that helper's rules for blank or
                // malformed values.
                return GetQWDate("ConvertedOn");
            }
            set
            {
                // Same write rule as the other dates: empty string for null, culture-formatted
                // text otherwise.
                _QWApp.DocFunctions.SetDocumentHeaderValue("ConvertedOn", value.ToString(), false);
            }
        }

        public string ConvertedRef
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ConvertedRef");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ConvertedRef", value, false);
            }
        }

        public string CoverPageMessage
        {
            get
            {
                // Passed through unchanged in both directions.
                return _QWApp.DocFunctions.GetDocumentHeaderValue("CoverPageMessage");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("CoverPageMessage", value, false);
            }
        }

        public System.DateTime? Created
        {
            get
            {
                // Follows the shared date read path through GetQWDate.
                return GetQWDate("Created");
            }
            set
            {
                // Assigning null clears the stored value with an empty string, and a set date is
                // written in current-culture format like every other date property here.
                _QWApp.DocFunctions.SetDocumentHeaderValue("Created", value.ToString(), false);
            }
        }
    }
}
