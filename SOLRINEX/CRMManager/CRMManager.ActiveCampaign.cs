/*
 * Each private AC method builds a fresh client and calls one or more entity services. It then maps
 * the ActiveCampaign records onto the program's own models: search results, addresses, mappings,
 * fields, deals, activities, pipelines, stages and users. The methods share the settings, the API
 * token and the _token cancellation token, plus DisableDeals, which ACConnectionOK sets and
 * ACGetFields reads. Field values for addresses and mappings go through ACFieldValues, which
 * caches one dictionary per entity in a records dictionary owned by the calling method. Where a
 * method makes several requests, it checks _token between them, so a cancellation stops it before
 * the next request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ActiveCampaignApi;
using Newtonsoft.Json.Linq;
using SOLRINEX.VeldaTro;

namespace SOLRINEX.CRMManager
{
    /// <summary>
    /// ActiveCampaign (API v3) through the ActiveCampaignApi services, on the account's API URL
    /// from the settings with the user's API token. Companies are accounts, pipelines are deal
    /// groups, activities are deal tasks. Deal values are held in cents and currencies in lower
    /// case. Contacts and accounts have no address of their own: addresses come from custom
    /// fields through the address groups.
    /// </summary>
    public partial class CRMManager
    {
        /// <summary>
        /// The contact's own fields offered beside its custom fields, by key.
        /// </summary>
        private static readonly Dictionary<string, string> ACContactFields = new Dictionary<string, string>
        {
            { "firstName", "First Name" }, { "lastName", "Last Name" }, { "email", "Email" }, { "phone", "Phone" }
        };

        /// <summary>
        /// A new client is built for every operation from the account URL and the current APIToken,
        /// so a changed setting or token takes effect on the next call. No client is kept between
        /// calls.
        /// </summary>
        private ActiveCampaignClient ACClient()
        {
            return new ActiveCampaignClient(_settings.Account, APIToken);
        }

        #region Connection

        /// <summary>
        /// The token is good when the users can be read. A plan without deals refuses the deals
        /// list (403): the connection still counts, with deals disabled.
        /// </summary>
        private async Task<bool> ACConnectionOK()
        {
            // Any failure while reading the users makes the method return false, whether the token
            // is refused or the request fails in transport.
            try
            {
                ActiveCampaignClient client = ACClient();
                // Reading the users is the actual token check. Their count is kept in CRMUsers as
                // a side effect.
                CRMUsers = (await new ACUserEntityService<ACUser>(client).GetUsers()).Count;
                try
                {
                    // This small deal read only probes whether the plan allows deals, and its
                    // result is thrown away.
                    await new ACDealEntityService<ACDeal>(client).GetAsync(0, 1);
                    DisableDeals = false;
                }
                catch (Exception ex) when (ex.Message.Contains(" 403 "))
                {
                    // The filter looks for the status code inside the client's error text, which
                    // reads "failed: code description body". A 403 therefore disables deals, while
                    // any other failure of the deal read falls through to the outer catch and
                    // fails the whole connection.
                    DisableDeals = true;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region Contacts

        /// <summary>
        /// People by the search text, or accounts whose name starts with it, each with its
        /// contacts (or alone, with ContactId 0).
        /// </summary>
        private async Task<List<ContactSearchResult>> ACContactSearch(string SearchText, LookupType lookupType)
        {
            ActiveCampaignClient client = ACClient();
            ACContactEntityService<ACContact> contacts = new ACContactEntityService<ACContact>(client);
            List<ContactSearchResult> results = new List<ContactSearchResult>();
            if (lookupType == LookupType.Contact)
            {
                // The search text is sent as the contact search term. Each person's company comes
                // from the contact's own orgname and orgid, which stay empty and 0 when the
                // contact has no account.
                foreach (ACContact contact in await contacts.FindAsync(new SearchTerm { Field = "search", Value = SearchText }))
                {
                    results.Add(ACSearchResult(contact.Orgname, contact.Orgid, contact));
                }
                return results;
            }

            // For each account matched by name, one further request reads its contacts by the
            // organization filter. Cancellation is therefore checked before each account's
            // request.
            foreach (ACAccount account in await new ACAccountEntityService<ACAccount>(client).FindByName(SearchText))
            {
                _token.ThrowIfCancellationRequested();
                IReadOnlyList<ACContact> people = await contacts.FindAsync(new SearchTerm { Field = "organization", Value = account.Id.ToString() });
                foreach (ACContact contact in people)
                {
                    results.Add(ACSearchResult(account.Name, account.Id, contact));
                }
                if (people.Count == 0)
                {
                    // An account with no contacts still shows up once. It is built from an empty
                    // ACContact, so ContactId is 0 and the name, email and phone are empty.
                    results.Add(ACSearchResult(account.Name, account.Id, new ACContact()));
                }
            }
            return results;
        }

        /// <summary>
        /// Null parts become empty strings, and the joined name is trimmed. For example, FirstName
        /// null and LastName "Smith" gives "Smith", not " Smith".
        /// </summary>
        private static ContactSearchResult ACSearchResult(string CompanyName, int CompanyId, ACContact contact)
        {
            return new ContactSearchResult
            {
                CompanyName = CompanyName ?? "",
                ContactName = ((contact.FirstName ?? "") + " " + (contact.LastName ?? "")).Trim(),
                PrimaryEmail = contact.Email ?? "",
                PrimaryPhone = contact.Phone ?? "",
                ContactId = contact.Id,
                CompanyId = CompanyId
            };
        }

        /// <summary>
        /// One address for each address group whose entity has a record here, built from that
        /// record's field values; groups that give no value are left out.
        /// </summary>
        private async Task<List<QWAddress>> ACGetAllAddresses(int CompanyId, int ContactId, int DealId, AddressGroups addressGroups)
        {
            List<QWAddress> addresses = new List<QWAddress>();
            // With no address groups configured, the method returns an empty list without making
            // any request.
            if (addressGroups == null)
            {
                return addresses;
            }

            ActiveCampaignClient client = ACClient();
            // This cache is shared with ACFieldValues across the loop, so several groups on the
            // same entity read that record only once.
            Dictionary<string, Dictionary<string, string>> records = new Dictionary<string, Dictionary<string, string>>();
            foreach (DataRow group in addressGroups.AddressGroupTable.Rows)
            {
                // The group's Entity column picks Contact, Account or Deal, and the record id
                // comes from the matching parameter.
                Dictionary<string, string> values = await ACFieldValues(client, group["Entity"].ToString(), CompanyId, ContactId, DealId, records);
                // Null means there is no record id for that entity, so the group produces no
                // address.
                if (values == null)
                {
                    continue;
                }

                // Each address part reads its field key from the column named after the part, for
                // example City from CityFieldKey. A key with no value, or a null value, gives "".
                Func<string, string> part = name =>
                {
                    string value;
                    return values.TryGetValue(group[name + "FieldKey"].ToString(), out value) && value != null ? value : "";
                };
                QWAddress address = new QWAddress
                {
                    AddressType = group["AddressGroupName"].ToString(),
                    Address1 = part("Address1"),
                    Address2 = part("Address2"),
                    Address3 = part("Address3"),
                    City = part("City"),
                    State = part("State"),
                    PostalCode = part("PostalCode"),
                    Country = part("Country"),
                    Phone = part("Phone"),
                    PhoneExt = part("PhoneExt"),
                    Mobile = part("Mobile"),
                    Fax = part("Fax"),
                    FaxExt = part("FaxExt")
                };
                // Only non-empty lines are joined, so no empty segments sit between the
                // separators.
                string[] lines = new[] { address.Address1, address.Address2, address.Address3, address.City, address.State, address.PostalCode, address.Country }.Where(l => l != "").ToArray();
                // A group is dropped only when it has no address line and no phone, extension,
                // mobile, fax or fax extension either.
                if (lines.Length == 0 && address.Phone + address.PhoneExt + address.Mobile + address.Fax + address.FaxExt == "")
                {
                    continue;
                }
                // If only Address1 "X" and City "Y" are set, OriginalAddress is "X, Y" and
                // FormattedAddress puts X and Y on two lines.
                address.OriginalAddress = string.Join(", ", lines);
                address.FormattedAddress = string.Join("\r\n", lines);
                addresses.Add(address);
            }
            return addresses;
        }

        #endregion

        #region Fields

        /// <summary>
        /// The id of the entity's record among those given, 0 where there is none.
        /// </summary>
        private static int ACRecordId(string Entity, int CompanyId, int ContactId, int DealId)
        {
            // Entity names match exactly and case-sensitively. Any other name gives 0, which every
            // caller treats as "no record".
            switch (Entity)
            {
                case "Contact":
                    return ContactId;
                case "Account":
                    return CompanyId;
                case "Deal":
                    return DealId;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The field values of the entity's record by field key (a contact's own fields by name,
        /// custom fields by id), read once per call into records; null when there is no record.
        /// </summary>
        private async Task<Dictionary<string, string>> ACFieldValues(ActiveCampaignClient client, string Entity, int CompanyId, int ContactId, int DealId, Dictionary<string, Dictionary<string, string>> records)
        {
            Dictionary<string, string> values;
            // A repeated entity returns the cached result without a request. This includes a
            // cached null, since TryGetValue finds a stored null value.
            if (records.TryGetValue(Entity, out values))
            {
                return values;
            }

            int id = ACRecordId(Entity, CompanyId, ContactId, DealId);
            // A zero id stores null, so none of the branches below runs and later lookups for this
            // entity also get null.
            values = id == 0 ? null : new Dictionary<string, string>();
            _token.ThrowIfCancellationRequested();
            if (id != 0 && Entity == "Contact")
            {
                ACContactEntityService<ACContact> contacts = new ACContactEntityService<ACContact>(client);
                // The contact's own fields are keyed by the same names as ACContactFields, so a
                // mapping on "email" finds the contact's email.
                ACContact contact = await contacts.GetByID(id);
                values["firstName"] = contact.FirstName;
                values["lastName"] = contact.LastName;
                values["email"] = contact.Email;
                values["phone"] = contact.Phone;
                // Custom values are keyed by the field id as text, the same Key ACGetFields gives
                // custom fields. A later value for the same id overwrites an earlier one.
                foreach (ACContactFieldValue value in await contacts.GetCustomFieldsByID(id))
                {
                    values[value.Field.ToString()] = ACText(value.Value);
                }
            }
            else if (id != 0 && Entity == "Account")
            {
                // Account values are found through the customerAccountId filter. A multi-value
                // field is joined with ", ", and a null value list gives "".
                foreach (ACAccountFieldValue value in await new ACAccountFieldValueEntityService<ACAccountFieldValue>(client).FindAsync(new SearchTerm { Field = "filters[customerAccountId]", Value = id.ToString() }))
                {
                    values[value.CustomFieldId.ToString()] = string.Join(", ", value.FieldValue ?? new List<string>());
                }
            }
            else if (id != 0)
            {
                // Only Deal can reach this branch, because ACRecordId returns 0 for any other
                // entity name.
                foreach (ACDealFieldValue value in await new ACDealEntityService<ACDeal>(client).GetCustomFieldsByID(id))
                {
                    values[value.CustomFieldId.ToString()] = ACText(value.FieldValue);
                }
            }
            records[Entity] = values;
            return values;
        }

        /// <summary>
        /// A single string wins. Otherwise the array entries are joined, so ["a","b"] gives "a, b",
        /// and with neither a string nor an array the result is "".
        /// </summary>
        private static string ACText(FieldValue value)
        {
            return value.String ?? string.Join(", ", value.StringArray ?? new string[0]);
        }

        /// <summary>
        /// The values of the data link's Retrieve mappings, from the records given.
        /// </summary>
        private async Task<List<Mapping>> ACGetMappedFields(DataLink dataLink, int CompanyId, int ContactId, int DealId)
        {
            ActiveCampaignClient client = ACClient();
            Dictionary<string, Dictionary<string, string>> records = new Dictionary<string, Dictionary<string, string>>();
            List<Mapping> mappings = new List<Mapping>();
            foreach (DataRow row in dataLink.MappingTable.Rows)
            {
                string action = row["Action"].ToString();
                // Only rows whose Action text starts with "Retrieve" are read here.
                if (!action.StartsWith("Retrieve"))
                {
                    continue;
                }

                Dictionary<string, string> values = await ACFieldValues(client, row["CRMEntity"].ToString(), CompanyId, ContactId, DealId, records);
                string value;
                // A row gets no mapping when its entity has no record, its key is absent, or its
                // value is null or empty.
                if (values == null || !values.TryGetValue(row["CRMKey"].ToString(), out value) || string.IsNullOrEmpty(value))
                {
                    continue;
                }

                // DataType must hold the exact name of a qwType member. Enum.Parse throws on any
                // other text, which stops the whole read.
                Mapping mapping = new Mapping
                {
                    Action = action,
                    QuoteWerksField = row["QuoteWerksField"].ToString(),
                    QuoteWerksLabel = row["QuoteWerksLabel"].ToString(),
                    DataType = (qwType)Enum.Parse(typeof(qwType), row["DataType"].ToString()),
                    StringValue = value
                };
                decimal number;
                DateTime date;
                // Numbers are parsed in invariant culture with NumberStyles.Any, so "1,234.50"
                // gives 1234.50. Text that does not parse leaves DecimalValue unset while
                // StringValue keeps the text.
                if (mapping.DataType == qwType.qwNumber && decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out number))
                {
                    mapping.DecimalValue = number;
                }
                // Dates parse in invariant culture, so yyyy-MM-dd text is read. Text that does not
                // parse leaves DateValue unset.
                if (mapping.DataType == qwType.qwDate && DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                {
                    mapping.DateValue = date;
                }
                mappings.Add(mapping);
            }
            return mappings;
        }

        /// <summary>
        /// The contact's own fields and the custom fields of contacts, accounts and (where the
        /// plan has them) deals.
        /// </summary>
        private async Task<IEnumerable<Field>> ACGetFields()
        {
            ActiveCampaignClient client = ACClient();
            // The contact's own fields come first, keyed by their API names and marked non-custom.
            // ACUpdateMappedFieldsToCRM relies on those names to write them onto the contact
            // itself.
            List<Field> fields = ACContactFields.Select(f => new Field { Entity = "Contact", Key = f.Key, Name = f.Value, FieldType = "text", Writable = true, CustomField = false }).ToList();
            foreach (ACContactField field in await new ACContactFieldEntityService<ACContactField>(client).GetAllAsync())
            {
                // Custom keys are field ids as text, the same keys that ACFieldValues reads and
                // the update path parses back with int.Parse.
                fields.Add(new Field { Entity = "Contact", Key = field.Id.ToString(), Name = field.Title, FieldType = field.Type, Writable = true, CustomField = true });
            }
            _token.ThrowIfCancellationRequested();
            foreach (ACAccountField field in await new ACAccountFieldEntityService<ACAccountField>(client).GetAllAsync())
            {
                fields.Add(new Field { Entity = "Account", Key = field.Id.ToString(), Name = field.FieldLabel, FieldType = field.FieldType, Writable = true, CustomField = true });
            }
            _token.ThrowIfCancellationRequested();
            // DisableDeals is set by ACConnectionOK. While the plan refuses deals, deal fields are
            // not requested at all.
            if (!DisableDeals)
            {
                foreach (ACDealField field in await new ACDealFieldEntityService<ACDealField>(client).GetAllAsync())
                {
                    fields.Add(new Field { Entity = "Deal", Key = field.Id.ToString(), Name = field.FieldLabel, FieldType = field.FieldType, Writable = true, CustomField = true });
                }
            }
            return fields;
        }

        /// <summary>
        /// Writes the values, dates as yyyy-MM-dd and numbers with a decimal point: a contact's
        /// in one edit, an account's and a deal's in one bulk call each. False when a value's
        /// record is not given.
        /// </summary>
        private async Task<bool> ACUpdateMappedFieldsToCRM(List<Mapping> mappedValues, int CompanyId, int ContactId, int DealId)
        {
            // This stays true unless some mapping's entity has no record id. Those mappings are
            // skipped, and the rest are still written.
            bool written = true;
            JObject contact = new JObject();
            JArray contactFieldValues = new JArray();
            List<ACAccountFieldValue> accountFieldValues = new List<ACAccountFieldValue>();
            List<ACDealFieldValue> dealFieldValues = new List<ACDealFieldValue>();
            foreach (Mapping mapping in mappedValues)
            {
                if (ACRecordId(mapping.CRMEntity, CompanyId, ContactId, DealId) == 0)
                {
                    written = false;
                    continue;
                }

                // A date is written as yyyy-MM-dd, dropping the time. A number is written in
                // invariant form, such as 1234.5 for 1234.50m. Anything else is sent as
                // StringValue.
                string value = mapping.DataType == qwType.qwDate ? mapping.DateValue.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                    : mapping.DataType == qwType.qwNumber ? mapping.DecimalValue.ToString(CultureInfo.InvariantCulture)
                    : mapping.StringValue;
                // Own contact fields become top-level properties of the contact object; any other
                // contact key is treated as a custom field id.
                if (mapping.CRMEntity == "Contact" && ACContactFields.ContainsKey(mapping.CRMKey))
                {
                    contact[mapping.CRMKey] = value;
                }
                else if (mapping.CRMEntity == "Contact")
                {
                    contactFieldValues.Add(new JObject { ["field"] = mapping.CRMKey, ["value"] = value });
                }
                else if (mapping.CRMEntity == "Account")
                {
                    // int.Parse needs a numeric field id. A non-numeric key throws here, before
                    // any write is sent.
                    accountFieldValues.Add(new ACAccountFieldValue { AccountId = CompanyId, CustomFieldId = int.Parse(mapping.CRMKey), FieldValue = new List<string> { value } });
                }
                else
                {
                    // Every mapping that reaches this branch is a Deal, since ACRecordId already
                    // skipped unknown entity names.
                    dealFieldValues.Add(new ACDealFieldValue { DealId = DealId, CustomFieldId = int.Parse(mapping.CRMKey), FieldValue = value });
                }
            }

            ActiveCampaignClient client = ACClient();
            // One edit carries both the own fields and the custom values. The body has the form
            // {"contact": {..., "fieldValues": [...]}}, and fieldValues may be an empty array.
            if (contact.Count > 0 || contactFieldValues.Count > 0)
            {
                contact["fieldValues"] = contactFieldValues;
                await new ACContactEntityService<ACContact>(client).EditContactByJson(ContactId, new JObject { ["contact"] = contact }.ToString());
            }
            // Writes go in the order contact, account, deal. A cancellation or failure between
            // them leaves the earlier writes in place.
            _token.ThrowIfCancellationRequested();
            if (accountFieldValues.Count > 0)
            {
                await new ACAccountFieldValueEntityService<ACAccountFieldValue>(client).BulkCreate(CompanyId, accountFieldValues);
            }
            _token.ThrowIfCancellationRequested();
            if (dealFieldValues.Count > 0)
            {
                await new ACDealFieldValueEntityService<ACDealFieldValue>(client).BulkCreate(DealId, dealFieldValues);
            }
            return written;
        }

        #endregion

        #region Deals

        /// <summary>
        /// Cents become units, so 12345 gives 123.45, and the currency is upper-cased. A missing
        /// creation date becomes default(DateTime). Status is cast directly, so 0, 1 and 2 map to
        /// the DealOppStatus members with those values.
        /// </summary>
        private static DealOpportunity ACDealOpportunity(ACDeal deal)
        {
            return new DealOpportunity
            {
                Id = deal.Id,
                Title = deal.Title,
                Value = deal.Value / 100m,
                Currency = deal.Currency?.ToUpperInvariant(),
                Probability = deal.Percent,
                AddTime = deal.Cdate ?? default(DateTime),
                PipelineId = deal.Group,
                StageId = deal.Stage,
                Status = (DealOppStatus)deal.Status,
                CompanyId = deal.Account,
                ContactId = deal.Contact,
                UserId = deal.Owner
            };
        }

        private static long ACCents(decimal value)
        {
            // Math.Round on a decimal rounds halves to even, so 10.005 gives 1000 and 10.015 gives
            // 1002. A value too large for a long throws OverflowException on the cast.
            return (long)Math.Round(value * 100);
        }

        /// <summary>
        /// The contact's open deals; without a contact, the account's open deals (searched by the
        /// account's name, kept where the account is this one).
        /// </summary>
        private async Task<List<DealOpportunity>> ACGetDealsOpps(int CompanyId, int ContactId)
        {
            ActiveCampaignClient client = ACClient();
            ACDealEntityService<ACDeal> deals = new ACDealEntityService<ACDeal>(client);
            IEnumerable<ACDeal> found;
            if (ContactId != 0)
            {
                found = await deals.OpenDealsForContact(ContactId);
            }
            else
            {
                // The account is read first for its name, because the deal search matches on
                // organisation name.
                ACAccount account = await new ACAccountEntityService<ACAccount>(client).GetByID(CompanyId);
                _token.ThrowIfCancellationRequested();
                // The name search can also return deals of other accounts whose names match, so
                // only deals whose Account id is this CompanyId are kept.
                found = (await deals.Search(new SearchTerm { Field = "org", Value = account.Name })).Where(d => d.Account == CompanyId);
            }
            return found.Select(ACDealOpportunity).ToList();
        }

        private async Task<DealOpportunity> ACGetDealOppById(int DealId)
        {
            return ACDealOpportunity(await new ACDealEntityService<ACDeal>(ACClient()).GetByID(DealId));
        }

        /// <summary>
        /// Without a user the deal is owned by the token's user.
        /// </summary>
        private async Task<DealOpportunity> ACAddDealOpp(DealOpportunity deal)
        {
            ActiveCampaignClient client = ACClient();
            // UserId 0 means no owner was chosen. The token's user is then read, which costs one
            // extra request.
            int owner = deal.UserId != 0 ? deal.UserId : (await new ACUserEntityService<ACUser>(client).GetCurrentUser()).Id;
            _token.ThrowIfCancellationRequested();
            ACDeal added = await new ACDealEntityService<ACDeal>(client).AddDeal(new ACDeal
            {
                Title = deal.Title,
                Contact = deal.ContactId,
                Account = deal.CompanyId,
                Currency = deal.Currency?.ToLowerInvariant(),
                Group = deal.PipelineId,
                Stage = deal.StageId,
                Owner = owner,
                Status = (int)deal.Status,
                Value = ACCents(deal.Value)
            });
            // The deal as AddDeal returns it is mapped back, so the caller receives the stored
            // values rather than those it sent.
            return ACDealOpportunity(added);
        }

        /// <summary>
        /// EditDeal sends every field, so the deal is read first and what is set is changed on it.
        /// </summary>
        private async Task<bool> ACEditDealOpp(DealOpportunity deal)
        {
            ACDealEntityService<ACDeal> deals = new ACDealEntityService<ACDeal>(ACClient());
            ACDeal current = await deals.GetByID(deal.Id);
            _token.ThrowIfCancellationRequested();
            // A null title and zero ids keep the stored values, so a caller can change one part
            // without knowing the rest.
            current.Title = deal.Title ?? current.Title;
            current.Group = deal.PipelineId != 0 ? deal.PipelineId : current.Group;
            current.Stage = deal.StageId != 0 ? deal.StageId : current.Stage;
            current.Account = deal.CompanyId != 0 ? deal.CompanyId : current.Account;
            current.Contact = deal.ContactId != 0 ? deal.ContactId : current.Contact;
            current.Owner = deal.UserId != 0 ? deal.UserId : current.Owner;
            // Value changes only together with a currency. With a null Currency, the stored value
            // stays even if Value is set.
            if (deal.Currency != null)
            {
                current.Value = ACCents(deal.Value);
                current.Currency = deal.Currency.ToLowerInvariant();
            }
            // Status has no "unset" form, so it is always written. A caller must pass the current
            // status to keep it.
            current.Status = (int)deal.Status;
            return await deals.EditDeal(current);
        }

        /// <summary>
        /// Deal groups; ActiveCampaign deals take no probability here.
        /// </summary>
        private async Task<IEnumerable<Pipeline>> ACGetAllPipelines()
        {
            // Each pipeline is marked as carrying no deal probability.
            return (await new ACPipelineEntityService<ACPipeline>(ACClient()).GetAll())
                .Select(p => new Pipeline { Id = p.Id, Name = p.Title, DealProbability = false }).ToList();
        }

        private async Task<IEnumerable<Stage>> ACGetStagesForPipeline(int PipelineId)
        {
            // Each stage gets probability 0. The stages keep the order GetStagesForPipeline
            // returns them in.
            return (await new ACStageEntityService<ACStage>(ACClient()).GetStagesForPipeline(PipelineId))
                .Select(s => new Stage { Id = s.Id, Name = s.Title, DealProbability = 0 }).ToList();
        }

        #endregion

        #region Notes

        private async Task<bool> ACAddNote(Note note)
        {
            // The note is tied to the deal through Relid. Only the Success flag of the result is
            // passed on, and its message is dropped.
            return (await new ACNoteEntityService<ACNote>(ACClient()).AddNote(new ACNote { Note = note.Content, Relid = note.DealId })).Success;
        }

        /// <summary>
        /// True when a note of the deal holds the document's link (DocNo=...).
        /// </summary>
        private async Task<bool> ACQuoteLinkNoteCreated(int DealId, string DocNo)
        {
            IReadOnlyList<ACNote> notes = await new ACNoteEntityService<ACNote>(ACClient()).FindAsync(new SearchTerm { Field = "filters[relid]", Value = DealId.ToString() });
            // DocNo is escaped so it matches literally, and the lookahead rules out a longer
            // number. For DocNo "Q12", "DocNo=Q123" does not match, but "DocNo=Q12&" does.
            Regex link = new Regex("DocNo=" + Regex.Escape(DocNo) + @"(?!\w)");
            // Relid and Reltype are checked again on every note, so only notes of this deal count
            // whatever the filter returns. A null note body counts as "".
            return notes.Any(n => n.Relid == DealId && n.Reltype == "Deal" && link.IsMatch(n.Note ?? ""));
        }

        #endregion

        #region Activities

        /// <summary>
        /// A deal task as an activity: its type's name, its assignee as user, its end as the
        /// duration.
        /// </summary>
        private static Activity ACActivity(ACTask task, IEnumerable<ACTaskType> types)
        {
            // Type is the title of the first type whose id matches, or null. Assignee fills both
            // UserId and AssigneeId. The duration is null unless both dates are set; for example,
            // due 10:00 and end 10:30 give 30 minutes. Only status 1 counts as done, so a null
            // status gives false.
            return new Activity
            {
                Id = task.Id ?? 0,
                Title = task.Title,
                Type = types.Where(t => t.Id == task.DealTasktype).Select(t => t.Title).FirstOrDefault(),
                UserId = task.Assignee ?? 0,
                AssigneeId = task.Assignee ?? 0,
                AssignedDate = task.AssignedDate ?? default(DateTime),
                DueDate = task.DueDate,
                DueTimeSet = task.DueDate.HasValue,
                duration = task.Edate - task.DueDate,
                Note = task.Note,
                Done = task.Status == 1,
                DealId = task.Relid
            };
        }

        /// <summary>
        /// The set parts of the activity as a deal task; the due date is the user's local time
        /// and the end is the due date plus the duration.
        /// </summary>
        private static ACTask ACTaskOf(Activity activity, IEnumerable<ACTaskType> types)
        {
            // A due time of unspecified kind is marked Local. Utc and Local values pass through
            // unchanged.
            DateTime? due = activity.DueDate.HasValue && activity.DueDate.Value.Kind == DateTimeKind.Unspecified
                ? DateTime.SpecifyKind(activity.DueDate.Value, DateTimeKind.Local) : activity.DueDate;
            // With due 09:00 and a 45-minute duration, the end is 09:45. No duration makes the end
            // equal the due time, and no due time leaves both null. Done null, assignee 0, a
            // default assigned date or an unknown type name each leave that part null.
            return new ACTask
            {
                Id = activity.Id,
                Relid = activity.DealId,
                Title = activity.Title,
                Note = activity.Note,
                Status = activity.Done.HasValue ? (activity.Done.Value ? 1 : 0) : (int?)null,
                DueDate = due,
                Edate = due + (activity.duration ?? TimeSpan.Zero),
                Assignee = activity.AssigneeId != 0 ? activity.AssigneeId : (int?)null,
                AssignedDate = activity.AssignedDate != default(DateTime) ? activity.AssignedDate : (DateTime?)null,
                DealTasktype = types.Where(t => t.Title == activity.Type).Select(t => (int?)t.Id).FirstOrDefault()
            };
        }

        private async Task<IEnumerable<Activity>> ACGetActivitiesForDeal(int DealId)
        {
            ActiveCampaignClient client = ACClient();
            // The task types are read once and reused to name every task's type.
            IReadOnlyCollection<ACTaskType> types = await new ACTaskTypeEntityService<ACTaskType>(client).GetAll();
            _token.ThrowIfCancellationRequested();
            return (await new ACTaskEntityService<ACTask>(client).GetTasksForDeal(DealId)).Select(t => ACActivity(t, types)).ToList();
        }

        private async Task<Activity> ACGetActivity(int ActivityId)
        {
            ActiveCampaignClient client = ACClient();
            IReadOnlyCollection<ACTaskType> types = await new ACTaskTypeEntityService<ACTaskType>(client).GetAll();
            _token.ThrowIfCancellationRequested();
            return ACActivity(await new ACTaskEntityService<ACTask>(client).GetTask(ActivityId), types);
        }

        /// <summary>
        /// A task is created open; one added as done is then marked done.
        /// </summary>
        private async Task<int> ACAddActivity(Activity activity)
        {
            ActiveCampaignClient client = ACClient();
            ACTaskEntityService<ACTask> tasks = new ACTaskEntityService<ACTask>(client);
            IReadOnlyCollection<ACTaskType> types = await new ACTaskTypeEntityService<ACTaskType>(client).GetAll();
            _token.ThrowIfCancellationRequested();
            // The task is created first, and its id is needed for the follow-up edit.
            int id = await tasks.AddTask(ACTaskOf(activity, types));
            if (activity.Done == true)
            {
                _token.ThrowIfCancellationRequested();
                // This edit carries only the id and status 1. Every other part stays null.
                await tasks.EditTask(new ACTask { Id = id, Status = 1 });
            }
            return id;
        }

        private async Task<bool> ACEditActivity(Activity activity)
        {
            ActiveCampaignClient client = ACClient();
            // Task types are read only when a type name is given. Otherwise the empty list leaves
            // DealTasktype null.
            IEnumerable<ACTaskType> types = activity.Type != null ? await new ACTaskTypeEntityService<ACTaskType>(client).GetAll() : new List<ACTaskType>();
            _token.ThrowIfCancellationRequested();
            return (await new ACTaskEntityService<ACTask>(client).EditTask(ACTaskOf(activity, types))).Success;
        }

        private async Task<bool> ACDeleteActivity(int ActivityId)
        {
            return await new ACTaskEntityService<ACTask>(ACClient()).DeleteTask(ActivityId);
        }

        private async Task<IEnumerable<ActivityType>> ACGetActivityTypes()
        {
            return (await new ACTaskTypeEntityService<ACTaskType>(ACClient()).GetAll())
                .Select(t => new ActivityType { Id = t.Id, Name = t.Title }).ToList();
        }

        #endregion

        #region Users

        private async Task<IEnumerable<User>> ACGetAllUsers()
        {
            // First and last names are joined and trimmed, so a user with only a first name gets
            // no trailing space.
            return (await new ACUserEntityService<ACUser>(ACClient()).GetUsers())
                .Select(u => new User { Id = u.Id, Name = ((u.FirstName ?? "") + " " + (u.LastName ?? "")).Trim(), Email = u.Email }).ToList();
        }

        private async Task<int> ACGetCurrentUser()
        {
            // Returns the id of the user ACUserEntityService reports as current, the one
            // ACAddDealOpp uses as the default deal owner.
            return (await new ACUserEntityService<ACUser>(ACClient()).GetCurrentUser()).Id;
        }

        #endregion
    }
}
