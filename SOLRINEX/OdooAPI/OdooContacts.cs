/*
 * Queries res.partner records for contact searches and address lists, plus res.currency lookups,
 * over a connection supplied at construction. A search merges a name match with a parent-company
 * match, removes duplicates by id and can then narrow the result by company. The address lookup
 * picks one of three filters depending on which ids are zero, then drops records that hold no
 * address or phone data. Single-record lookups take the first match, and several of them read a
 * field from it directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SOLRINEX.XMLRPCV2.Concrete;

namespace SOLRINEX.OdooAPI
{
    public class OdooContacts
    {
        private RpcConnection _OdooConnection;
        public OdooContacts(RpcConnection odooConnection)
        {
            _OdooConnection = odooConnection;
        }
        /// <summary>
        /// Search for Contacts
        /// </summary>
        /// <param name="CompanyId"></param>
        /// <param name="SearchValue"></param>
        /// <returns></returns>
        public List<RpcRecord> SearchContacts(string SearchValue, int CompanyId = 0)
        {
            // use the asterisk to search for names with double names, for example "Mc*Donald" 
            // or the % for contains, for example "%Bob%" to find records that have Bob in the name
            var lContacts = new List<RpcRecord>();
            // Collects people whose parent company name matches, so searching for a company also
            // returns its contacts. Name matches are listed first, so when an id appears twice the
            // copy from lContacts is kept.
            var lCompanyContacts = new List<RpcRecord>();

            RpcContext context = new RpcContext(this._OdooConnection, "res.partner");
            context.RpcFilter.ILike("name", SearchValue);
            lContacts = context.Execute().ToList();

            context = new RpcContext(this._OdooConnection, "res.partner");
            // Requires a non-empty name, which leaves out unnamed child records of the matching
            // company.
            context.RpcFilter.And().ILike("parent_name", SearchValue).NotEqual("name", "");
            lCompanyContacts = context.Execute().ToList();

            // A record matching both queries is listed once.
            var lResults = new List<RpcRecord>(new[] { lContacts, lCompanyContacts }.SelectMany(x => x).GroupBy(r => r.GetField("id").Value).Select(g => g.First()));
            
            // Company filtering is skipped when CompanyId is 0. Otherwise records whose company_id
            // differs are removed, while records with no company are kept.
            if (CompanyId != 0)
            {
                // Walks backwards so that RemoveAt does not skip the next record.
                for (var i = lResults.Count - 1; i >= 0; i--)
                {
                    var oRecord = lResults[i];
                    if (oRecord.GetField("company_id", null).Value != null)
                    {
                        // The first array element is the company id; for CompanyId 2, a record
                        // with company [2, ...] stays and one with [7, ...] is removed.
                        var foundCompany = (object[])oRecord.GetField("company_id", null).Value;
                        if (int.Parse(foundCompany[0].ToString()) != CompanyId)
                            lResults.RemoveAt(i);
                    }
                }
            }
            return lResults;
        }

        public List<RpcRecord> GetAddresses(int CompanyId, int ContactId)
        {
            var lContacts = new List<RpcRecord>();

            // With no contact given, the query fetches the company itself plus those of its child
            // partners whose type is not contact.
            if (ContactId == 0)
            {
                RpcContext context = new RpcContext(this._OdooConnection, "res.partner");
                context.RpcFilter.Or().Equal("id", CompanyId.ToString()).And().ILike("parent_id.id", CompanyId.ToString()).NotEqual("type", "contact");
                lContacts = context.Execute().ToList();
            }
            else
            {
                // With both ids set, the query fetches the contact itself plus the company's child
                // partners whose type is not contact.
                if (CompanyId != 0)
                {
                    RpcContext context = new RpcContext(this._OdooConnection, "res.partner");
                    context.RpcFilter.Or().Equal("id", ContactId.ToString()).And().ILike("parent_id.id", CompanyId.ToString()).NotEqual("type", "contact");
                    lContacts = context.Execute().ToList();
                }
                else
                {
                    // With only a contact, the contact acts as the parent, so its own children
                    // whose type is not contact are included.
                    RpcContext context = new RpcContext(this._OdooConnection, "res.partner");
                    context.RpcFilter.Or().Equal("id", ContactId.ToString()).And().ILike("parent_id.id", ContactId.ToString()).NotEqual("type", "contact");
                    lContacts = context.Execute().ToList();
                }
            }
            // we need to remove blank Addresses
            for (var i = lContacts.Count - 1; i >= 0; i--)
            {
                var oRecord = lContacts[i];

                // A record is removed only when all six values are null; one that has just a phone
                // number, for example, stays.
                if (oRecord.GetField("street", null).Value == null &&
                    oRecord.GetField("street2", null).Value == null &&
                    oRecord.GetField("city", null).Value == null &&
                    oRecord.GetField("state_id", null).Value == null &&
                    oRecord.GetField("zip", null).Value == null &&
                    oRecord.GetField("phone", null).Value == null
                    )
                {
                    lContacts.RemoveAt(i);
                }
            }
            return lContacts;
        }
        public int GetParentID(string ParentName)
        {
            // Get the new Parent Company ID
            RpcContext context = new RpcContext(this._OdooConnection, "res.partner");
            context.RpcFilter.And().Equal("is_company", "True").ILike("name", ParentName);
            // Takes the first company record whose name matches ParentName and parses its id from
            // the string form.
            return int.Parse(context.Execute().ToList().FirstOrDefault().GetField("id", null).Value.ToString());
        }
        public RpcRecord GetContactById(int ContactId)
        {
            RpcContext context = new RpcContext(this._OdooConnection, "res.partner");
            context.RpcFilter.Equal("id", ContactId);
            return context.Execute().ToList().FirstOrDefault();
        }
        public string GetCurrency(int CurrencyId)
        {
            RpcContext context = new RpcContext(this._OdooConnection, "res.currency");
            context.RpcFilter.Equal("id", CurrencyId);
            // Reads the name of the first matching currency; GetCurrencyId does the reverse lookup
            // from name to id.
            return context.Execute().ToList().FirstOrDefault().GetField("name", null).Value.ToString();
        }
        public int GetCurrencyId(string Currency)
        {
            RpcContext context = new RpcContext(this._OdooConnection, "res.currency");
            context.RpcFilter.Equal("name", Currency);
            RpcRecord record = context.Execute().ToList().FirstOrDefault();
            // The id is converted through its string form, so any numeric value type returned for
            // it is accepted.
            return Convert.ToInt32(record.GetField("id", null).Value.ToString());
        }
        public List<RpcField> GetFields()
        {
            RpcContext context = new RpcContext(this._OdooConnection, "res.partner");
            // Reads the field list from the partner with id 1, so the result reflects that
            // record's fields. OdooClient.GetFields asks the model instead.
            context.RpcFilter.Equal("id", 1);
            return context.Execute().ToList().FirstOrDefault().GetFields().ToList();
        }
    }

}
