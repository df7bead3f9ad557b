/*
 * Exposes a run of document-header fields as string properties of the partial DocumentHeader
 * class, from the remaining ship-to address, contact and record-id fields through the sold-to
 * company and contact. Every getter asks _QWApp.DocFunctions.GetDocumentHeaderValue for the field
 * whose key is the same text as the property name. Every setter passes the new value to
 * SetDocumentHeaderValue under that same key, with false as the third argument. Nothing is cached
 * in the class, so each access is a fresh call. The properties share only the _QWApp reference and
 * need no particular call order.
 */
namespace SelleTo
{
    public partial class DocumentHeader
    {
        #region Public Properties

        /// <summary>
        /// The same literal key appears in the getter and the setter. Renaming the property does
        /// not rename the stored field. Editing one literal but not the other would make reads and
        /// writes reach different header fields.
        /// </summary>
        public string ShipToAddress3
        {
            get
            {
                // The string the application returns is passed on unchanged, a null included.
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ShipToAddress3");
            }
            set
            {
                // The value goes to the application exactly as the caller gave it, null or empty
                // string included, because this class does no trimming or validation first. The
                // false flag is the same in every setter here, so changing it for one property
                // makes that property behave differently from its neighbours.
                _QWApp.DocFunctions.SetDocumentHeaderValue("ShipToAddress3", value, false);
            }
        }

        /// <summary>
        /// ShipToCity, like the other address parts, is its own header field. Nothing here builds
        /// or splits a full address, so a caller that changes the city but not ShipToState or
        /// ShipToPostalCode leaves the other parts as they were.
        /// </summary>
        public string ShipToCity
        {
            get
            {
                // Because no value is held locally, reading this property twice means two calls
                // into DocFunctions. Code that reads it often, for example inside a loop, can read
                // it once into a local variable.
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ShipToCity");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ShipToCity", value, false);
            }
        }

        /// <summary>
        /// The record ids are typed as string like every other property here. A caller that needs a
        /// number must parse the text and handle a null or non-numeric result itself.
        /// </summary>
        public string ShipToCMContactRecID
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ShipToCMContactRecID");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ShipToCMContactRecID", value, false);
            }
        }

        /// <summary>
        /// The ship-to company id and contact ids are independent fields. Setting one here leaves
        /// the others untouched, so nothing in this class keeps them consistent with each other.
        /// </summary>
        public string ShipToCMCompanyRecID
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ShipToCMCompanyRecID");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ShipToCMCompanyRecID", value, false);
            }
        }

        /// <summary>
        /// The secondary contact id is separate from ShipToCMContactRecID. Assigning one does not
        /// copy to, clear or check the other.
        /// </summary>
        public string ShipToCMSecondaryContactRecID
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ShipToCMSecondaryContactRecID");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ShipToCMSecondaryContactRecID", value, false);
            }
        }

        /// <summary>
        /// Notes pass through as a single string in both directions, with no length check in this
        /// class.
        /// </summary>
        public string ShipToNotes
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ShipToNotes");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ShipToNotes", value, false);
            }
        }

        public string ShipToCompany
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ShipToCompany");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ShipToCompany", value, false);
            }
        }

        /// <summary>
        /// ShipToContact holds the contact's name as text and is separate from
        /// ShipToCMContactRecID. Updating one does not update the other here.
        /// </summary>
        public string ShipToContact
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ShipToContact");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ShipToContact", value, false);
            }
        }

        public string ShipToCountry
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ShipToCountry");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ShipToCountry", value, false);
            }
        }

        public string ShipToDepartment
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ShipToDepartment");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ShipToDepartment", value, false);
            }
        }

        public string ShipToEmail
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ShipToEmail");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ShipToEmail", value, false);
            }
        }

        /// <summary>
        /// The fax number and its extension are stored under two keys. Nothing here joins them, so
        /// a caller that shows a full fax number combines ShipToFax and ShipToFaxExt itself.
        /// </summary>
        public string ShipToFax
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ShipToFax");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ShipToFax", value, false);
            }
        }

        public string ShipToFaxExt
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ShipToFaxExt");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ShipToFaxExt", value, false);
            }
        }

        public string ShipToMobile
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ShipToMobile");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ShipToMobile", value, false);
            }
        }

        /// <summary>
        /// The phone number follows the same split as fax. ShipToPhoneExt is read and written
        /// separately, and ShipToMobile is a third, unrelated field.
        /// </summary>
        public string ShipToPhone
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ShipToPhone");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ShipToPhone", value, false);
            }
        }

        public string ShipToPhoneExt
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ShipToPhoneExt");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ShipToPhoneExt", value, false);
            }
        }

        /// <summary>
        /// The postal code is a string, so leading zeros and letters survive. Treating it as a
        /// number would lose them.
        /// </summary>
        public string ShipToPostalCode
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ShipToPostalCode");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ShipToPostalCode", value, false);
            }
        }

        public string ShipToState
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ShipToState");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ShipToState", value, false);
            }
        }

        public string ShipToTitle
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ShipToTitle");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ShipToTitle", value, false);
            }
        }

        /// <summary>
        /// ShipVia has no ShipTo or SoldTo prefix, and its key is exactly "ShipVia". It uses the
        /// same get/set pattern as its neighbours.
        /// </summary>
        public string ShipVia
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("ShipVia");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("ShipVia", value, false);
            }
        }

        /// <summary>
        /// From here the sold-to properties mirror the ship-to ones under a SoldTo prefix. Copying
        /// a ship-to address to the sold-to side is one assignment per property, and each
        /// assignment makes its own SetDocumentHeaderValue call.
        /// </summary>
        public string SoldToAccountNumber
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToAccountNumber");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToAccountNumber", value, false);
            }
        }

        /// <summary>
        /// SoldToAddress1 to SoldToAddress3 are three independent lines. Clearing one does not
        /// shift the others up.
        /// </summary>
        public string SoldToAddress1
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToAddress1");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToAddress1", value, false);
            }
        }

        public string SoldToAddress2
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToAddress2");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToAddress2", value, false);
            }
        }

        public string SoldToAddress3
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToAddress3");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToAddress3", value, false);
            }
        }

        public string SoldToCity
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToCity");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToCity", value, false);
            }
        }

        public string SoldToCMContactRecID
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToCMContactRecID");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToCMContactRecID", value, false);
            }
        }

        /// <summary>
        /// The call, opportunity, counterpart, link, quote and referral fields exist only on the
        /// sold-to side, with no ship-to counterpart here. A ship-to-to-sold-to copy has nothing to
        /// take them from.
        /// </summary>
        public string SoldToCMCallRecID
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToCMCallRecID");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToCMCallRecID", value, false);
            }
        }

        public string SoldToCMCompOppRecID
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToCMCompOppRecID");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToCMCompOppRecID", value, false);
            }
        }

        /// <summary>
        /// The counterpart id is read and written like the other ids. No relationship to
        /// SoldToCMContactRecID or SoldToCMCompanyRecID is enforced in this class.
        /// </summary>
        public string SoldToCMCounterpartRecID
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToCMCounterpartRecID");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToCMCounterpartRecID", value, false);
            }
        }

        public string SoldToCMLinkRecID
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToCMLinkRecID");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToCMLinkRecID", value, false);
            }
        }

        public string SoldToCMOppRecID
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToCMOppRecID");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToCMOppRecID", value, false);
            }
        }

        public string SoldToCMQuoteRecID
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToCMQuoteRecID");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToCMQuoteRecID", value, false);
            }
        }

        /// <summary>
        /// SoldToCMReferralAccountNo is an account number rather than a RecID, but it is handled
        /// identically as plain text under its own key.
        /// </summary>
        public string SoldToCMReferralAccountNo
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToCMReferralAccountNo");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToCMReferralAccountNo", value, false);
            }
        }

        /// <summary>
        /// SoldToCMCompanyRecID is separate from SoldToCompany, which holds the company name.
        /// Changing either one here leaves the other as it was.
        /// </summary>
        public string SoldToCMCompanyRecID
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToCMCompanyRecID");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToCMCompanyRecID", value, false);
            }
        }

        public string SoldToCMSecondaryContactRecID
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToCMSecondaryContactRecID");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToCMSecondaryContactRecID", value, false);
            }
        }

        public string SoldToNotes
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToNotes");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToNotes", value, false);
            }
        }

        public string SoldToCompany
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToCompany");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToCompany", value, false);
            }
        }

        /// <summary>
        /// SoldToContact is the last property in this block. Like the others, it holds no state of
        /// its own and simply forwards to DocFunctions under the key "SoldToContact".
        /// </summary>
        public string SoldToContact
        {
            get
            {
                return _QWApp.DocFunctions.GetDocumentHeaderValue("SoldToContact");
            }
            set
            {
                _QWApp.DocFunctions.SetDocumentHeaderValue("SoldToContact", value, false);
            }
        }

        #endregion
    }
}
