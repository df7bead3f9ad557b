/*
 * Connects the partial CRMManager class to Pipedrive's REST API to search persons and
 * organizations, read addresses and mapped field values, write mapped values back, and manage
 * deals, notes, activities, pipelines, stages and users. All traffic goes through a small request
 * layer. PipedriveRequest attaches the api_token, and PipedriveGet and PipedriveGetAll throw with
 * Pipedrive's error text when a read fails. PipedriveSend returns null for a failed change, which
 * callers turn into false. Raw JSON becomes ints and strings through PipedriveId and
 * PipedriveText. PipedriveReadRecords swaps enum option ids for labels, and async calls honour the
 * shared cancellation token _token.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using SOLRINEX.VeldaTro;

namespace SOLRINEX.CRMManager
{
    /// <summary>
    /// Pipedrive (API v1) through RestSharp, on the company's Pipedrive address from the settings
    /// (https://acme.pipedrive.com/api/v1/), every request with the user's api_token. Pipedrive
    /// answers {success, data, additional_data.pagination}; lists are read page by page. The
    /// entities are persons (contacts), organizations (companies) and deals; custom fields are
    /// keyed by 40-character hashes and enum values by option ids, shown here by their labels.
    /// </summary>
    public partial class CRMManager
    {
        /// <summary>
        /// Used for every number and date written to or parsed from Pipedrive, so decimal
        /// separators and date patterns never follow the machine's regional settings.
        /// </summary>
        private static readonly CultureInfo _Invariant = CultureInfo.InvariantCulture;

        #region Pipedrive Connection

        /// <summary>
        /// The token's user must be readable; CRMUsers counts the company's active users. An
        /// address or token that Pipedrive refuses gives false.
        /// </summary>
        private async Task<bool> PipedriveConnectionOK()
        {
            try
            {
                // A refused token or a wrong address makes PipedriveGet throw, which lands in the
                // catch below.
                await PipedriveGet("users/me");
                // Users whose active_flag is missing or null count as active; only an explicit
                // false excludes one. For example, flags true, null and false count 2.
                CRMUsers = (await PipedriveGetAll("users")).Count(u => (bool?)u["active_flag"] != false);
                return true;
            }
            catch (OperationCanceledException)
            {
                // Cancellation is passed on rather than being reported as a failed connection.
                throw;
            }
            catch (Exception)
            {
                // Any other failure counts as not connected. This includes the exception
                // PipedriveResult throws for an HTTP error or a success:false answer.
                return false;
            }
        }

        #endregion

        #region Pipedrive Contacts

        /// <summary>
        /// Contact: persons by name, e-mail or phone, with their organization. Company:
        /// organizations by name, each with its persons, or alone (ContactId 0) when it has none.
        /// </summary>
        private async Task<List<ContactSearchResult>> PipedriveContactSearch(string SearchText, LookupType lookupType)
        {
            List<ContactSearchResult> results = new List<ContactSearchResult>();
            if (lookupType == LookupType.Contact)
            {
                // PipedrivePage unwraps each search entry's item, so person here is the person
                // object itself.
                foreach (JObject person in await PipedriveGetAll("persons/search", "term", SearchText))
                {
                    // The search hit's organization is an object or absent. When it is absent,
                    // CompanyId becomes 0 and CompanyName "".
                    JToken org = person["organization"];
                    // Search hits hold e-mails and phones as lists under the plural keys.
                    // PipedriveText takes the entry marked primary, else the first, whether the
                    // entries are plain strings or objects with a value.
                    results.Add(new ContactSearchResult
                    {
                        ContactId = PipedriveId(person["id"]),
                        ContactName = PipedriveText(person["name"]),
                        PrimaryEmail = PipedriveText(person["emails"]),
                        PrimaryPhone = PipedriveText(person["phones"]),
                        CompanyId = org is JObject ? PipedriveId(org["id"]) : 0,
                        CompanyName = org is JObject ? PipedriveText(org["name"]) : ""
                    });
                }
                return results;
            }

            // A company lookup costs one extra paged read per organization found, to list that
            // organization's persons.
            foreach (JObject org in await PipedriveGetAll("organizations/search", "term", SearchText))
            {
                int companyId = PipedriveId(org["id"]);
                string companyName = PipedriveText(org["name"]);
                List<JObject> persons = await PipedriveGetAll("organizations/" + companyId + "/persons");
                foreach (JObject person in persons)
                {
                    // Persons from the organization's list are read from the singular email and
                    // phone keys, unlike the search hits above. PipedriveText reduces whatever
                    // list they hold to one value.
                    results.Add(new ContactSearchResult
                    {
                        CompanyId = companyId,
                        CompanyName = companyName,
                        ContactId = PipedriveId(person["id"]),
                        ContactName = PipedriveText(person["name"]),
                        PrimaryEmail = PipedriveText(person["email"]),
                        PrimaryPhone = PipedriveText(person["phone"])
                    });
                }
                // An organization without persons still appears once so it can be chosen;
                // ContactId is left unset and the text fields are "".
                if (persons.Count == 0)
                {
                    results.Add(new ContactSearchResult { CompanyId = companyId, CompanyName = companyName, ContactName = "", PrimaryEmail = "", PrimaryPhone = "" });
                }
            }
            return results;
        }

        /// <summary>
        /// The organization's address ("Company"; persons have none in Pipedrive), then one address
        /// per address group of the person, organization or deal, from its field values.
        /// </summary>
        private async Task<List<QWAddress>> PipedriveGetAllAddresses(int CompanyId, int ContactId, int DealId, AddressGroups addressGroups)
        {
            List<QWAddress> addresses = new List<QWAddress>();
            // With no address groups, only the organization is read.
            DataRow[] groups = addressGroups == null ? new DataRow[0] : addressGroups.AddressGroupTable.Select();
            // "Organization" is always appended so the Company address is read even when no group
            // uses it. PipedriveReadRecords drops duplicate names, so a group on Organization does
            // not cause a second read.
            Dictionary<string, JObject> records = await PipedriveReadRecords(CompanyId, ContactId, DealId,
                groups.Select(g => g["Entity"].ToString()).Concat(new[] { "Organization" }));

            // The key always exists because "Organization" was requested. Its value is null when
            // CompanyId is 0.
            JObject org = records["Organization"];
            if (org != null && PipedriveText(org["address"]) != "")
            {
                QWAddress address = new QWAddress { AddressType = "Company" };
                // Street number comes before the route, so "12" and "Main St" give "12 Main St".
                // When only one part is present, Trim removes the stray space.
                string street = (PipedriveText(org["address_street_number"]) + " " + PipedriveText(org["address_route"])).Trim();
                // An address Pipedrive could not split has only its text.
                address.Address1 = street != "" ? street : PipedriveText(org["address"]);
                address.Address2 = PipedriveText(org["address_subpremise"]);
                address.Address3 = "";
                address.City = PipedriveText(org["address_locality"]);
                address.State = PipedriveText(org["address_admin_area_level_1"]);
                address.PostalCode = PipedriveText(org["address_postal_code"]);
                address.Country = PipedriveText(org["address_country"]);
                // The Company address carries no phone data, so the chained assignment sets all
                // five phone fields to "".
                address.Phone = address.PhoneExt = address.Mobile = address.Fax = address.FaxExt = "";
                address.OriginalAddress = PipedriveText(org["address"]);
                // PipedriveFormat fills FormattedAddress on the same object and returns it, so it
                // can be added directly.
                addresses.Add(PipedriveFormat(address));
            }

            foreach (DataRow group in groups)
            {
                JObject record;
                // A null record means the group's entity id is 0, or its entity is none of Person,
                // Organization or Deal.
                if (!records.TryGetValue(group["Entity"].ToString(), out record) || record == null)
                {
                    continue;
                }
                // The group row names each part's field key in a column built as part +
                // "FieldKey", for example "CityFieldKey". An empty key or "***None***" means the
                // part is unmapped and yields "".
                Func<string, string> part = name =>
                {
                    string key = group[name + "FieldKey"].ToString();
                    return key == "" || key == "***None***" ? "" : PipedriveText(record[key]);
                };
                QWAddress address = new QWAddress
                {
                    AddressType = group["AddressGroupName"].ToString(),
                    Address1 = part("Address1"), Address2 = part("Address2"), Address3 = part("Address3"),
                    City = part("City"), State = part("State"), PostalCode = part("PostalCode"), Country = part("Country"),
                    Phone = part("Phone"), PhoneExt = part("PhoneExt"), Mobile = part("Mobile"), Fax = part("Fax"), FaxExt = part("FaxExt")
                };
                PipedriveFormat(address);
                // For groups, the original text is the formatted text. The Company address instead
                // keeps Pipedrive's raw address string.
                address.OriginalAddress = address.FormattedAddress;
                // A group address is kept when it has any address line, phone, mobile or fax. A
                // PhoneExt or FaxExt on its own does not keep it.
                if (address.FormattedAddress != "" || address.Phone + address.Mobile + address.Fax != "")
                {
                    addresses.Add(address);
                }
            }
            return addresses;
        }

        /// <summary>
        /// The address parts on lines: street lines, "City State PostalCode", country.
        /// </summary>
        private static QWAddress PipedriveFormat(QWAddress address)
        {
            // Empty parts are dropped before joining, so City "Springfield", State "" and
            // PostalCode "62701" give "Springfield 62701" with no double space.
            string cityLine = string.Join(" ", new[] { address.City, address.State, address.PostalCode }.Where(s => s != ""));
            // Empty lines are skipped, so an address with only a city line and a country becomes
            // two lines.
            address.FormattedAddress = string.Join(Environment.NewLine, new[] { address.Address1, address.Address2, address.Address3, cityLine, address.Country }.Where(s => s != ""));
            return address;
        }

        #endregion

        #region Pipedrive Fields

        /// <summary>
        /// The values of the Retrieve mappings, read from the person, organization and deal.
        /// </summary>
        private async Task<List<Mapping>> PipedriveGetMappedFields(DataLink dataLink, int CompanyId, int ContactId, int DealId)
        {
            List<Mapping> mappings = new List<Mapping>();
            // Only rows whose Action starts with "Retrieve" are read here; all other rows are
            // ignored.
            DataRow[] rows = dataLink.MappingTable.Select().Where(r => r["Action"].ToString().StartsWith("Retrieve")).ToArray();
            // Each distinct entity is read once, however many mappings point at it, and its enum
            // values arrive as labels.
            Dictionary<string, JObject> records = await PipedriveReadRecords(CompanyId, ContactId, DealId, rows.Select(r => r["CRMEntity"].ToString()));
            foreach (DataRow row in rows)
            {
                JObject record;
                if (!records.TryGetValue(row["CRMEntity"].ToString(), out record) || record == null)
                {
                    continue;
                }
                // CRMKey is either a standard field key or a 40-character custom field hash,
                // looked up directly on the record.
                string value = PipedriveText(record[row["CRMKey"].ToString()]);
                // An empty CRM value produces no mapping at all.
                if (value == "")
                {
                    continue;
                }
                // The DataType column must hold a qwType member name. Otherwise Enum.Parse throws
                // and the whole call fails.
                Mapping mapping = new Mapping
                {
                    Action = row["Action"].ToString(),
                    QuoteWerksField = row["QuoteWerksField"].ToString(),
                    QuoteWerksLabel = row["QuoteWerksLabel"].ToString(),
                    DataType = (qwType)Enum.Parse(typeof(qwType), row["DataType"].ToString()),
                    StringValue = value
                };
                decimal number;
                DateTime date;
                if (mapping.DataType == qwType.qwNumber)
                {
                    // With invariant Float parsing, "1234.5" or "1.2e3" parse, but "1,234.5" does
                    // not. Such a value is dropped rather than mapped as text.
                    if (!decimal.TryParse(value, NumberStyles.Float, _Invariant, out number))
                    {
                        continue;
                    }
                    mapping.DecimalValue = number;
                }
                else if (mapping.DataType == qwType.qwDate)
                {
                    // Answers are parsed with DateParseHandling.None, so the value is Pipedrive's
                    // own date text. A value that does not parse drops the mapping.
                    if (!DateTime.TryParse(value, _Invariant, DateTimeStyles.None, out date))
                    {
                        continue;
                    }
                    mapping.DateValue = date;
                }
                mappings.Add(mapping);
            }
            return mappings;
        }

        /// <summary>
        /// The active fields of persons, organizations and deals. Custom fields have hash keys;
        /// a field is writable where Pipedrive lets it be edited.
        /// </summary>
        private async Task<IEnumerable<Field>> PipedriveGetFields()
        {
            List<Field> fields = new List<Field>();
            foreach (string entity in Entities)
            {
                foreach (JObject field in await PipedriveGetAll(PipedriveFieldsResource(entity)))
                {
                    // Only an explicit false excludes a field; a missing flag keeps it.
                    if ((bool?)field["active_flag"] == false)
                    {
                        continue;
                    }
                    // A field counts as writable when either edit_flag or bulk_edit_allowed is
                    // true. It counts as custom only when its key is exactly 40 lowercase hex
                    // digits.
                    fields.Add(new Field
                    {
                        Entity = entity,
                        Key = PipedriveText(field["key"]),
                        Name = PipedriveText(field["name"]),
                        FieldType = PipedriveText(field["field_type"]),
                        Writable = (bool?)field["edit_flag"] == true || (bool?)field["bulk_edit_allowed"] == true,
                        CustomField = Regex.IsMatch(PipedriveText(field["key"]), "^[0-9a-f]{40}$")
                    });
                }
            }
            return fields;
        }

        /// <summary>
        /// One update of each record with the mapped values: numbers and dates as Pipedrive takes
        /// them, an enum's label as its option id. Records with id 0 are not there to update.
        /// </summary>
        private async Task<bool> PipedriveUpdateMappedFieldsToCRM(List<Mapping> mappedValues, int CompanyId, int ContactId, int DealId)
        {
            bool allWritten = true;
            // Grouping by entity sends one PUT per record, carrying all of that record's mapped
            // values.
            foreach (IGrouping<string, Mapping> entity in mappedValues.GroupBy(m => m.CRMEntity))
            {
                // Unknown entity names and records with id 0 are skipped without making the result
                // false.
                int id = PipedriveEntityId(entity.Key, CompanyId, ContactId, DealId);
                if (id == 0)
                {
                    continue;
                }
                // Field definitions are fetched only when some mapping in the group is an enum,
                // since they are needed only to turn labels into option ids.
                List<JObject> fields = entity.Any(m => m.CRMFieldType == "enum") ? await PipedriveGetAll(PipedriveFieldsResource(entity.Key)) : new List<JObject>();
                JObject body = new JObject();
                foreach (Mapping mapping in entity)
                {
                    switch (mapping.DataType)
                    {
                        case qwType.qwNumber:
                            // Numbers are sent as JSON numbers, not text.
                            body[mapping.CRMKey] = mapping.DecimalValue;
                            break;
                        case qwType.qwDate:
                            // Only the date part is sent; the time of day is dropped.
                            body[mapping.CRMKey] = mapping.DateValue.ToString("yyyy-MM-dd", _Invariant);
                            break;
                        default:
                            // When the mapping's field has an option whose label equals the value
                            // exactly, including case, that option's id is sent. Otherwise the
                            // text itself is sent. Without loaded definitions no option is ever
                            // found.
                            JToken option = fields.Where(f => PipedriveText(f["key"]) == mapping.CRMKey).SelectMany(f => f["options"] as JArray ?? new JArray())
                                .FirstOrDefault(o => PipedriveText(o["label"]) == mapping.StringValue);
                            body[mapping.CRMKey] = option != null ? option["id"] : mapping.StringValue;
                            break;
                    }
                }
                // A failed PUT does not stop the remaining records; the &= turns the result false
                // if any record failed.
                allWritten &= await PipedriveSend(PipedriveEntityResource(entity.Key) + "/" + id, Method.PUT, body) != null;
            }
            return allWritten;
        }

        #endregion

        #region Pipedrive Deals

        /// <summary>
        /// The open deals of the person and of the organization, each once.
        /// </summary>
        private async Task<List<DealOpportunity>> PipedriveGetDealsOpps(int CompanyId, int ContactId)
        {
            List<JObject> deals = new List<JObject>();
            if (ContactId != 0)
            {
                // The status=open filter is applied by Pipedrive, so won and lost deals never
                // arrive.
                deals.AddRange(await PipedriveGetAll("persons/" + ContactId + "/deals", "status", "open"));
            }
            if (CompanyId != 0)
            {
                deals.AddRange(await PipedriveGetAll("organizations/" + CompanyId + "/deals", "status", "open"));
            }
            // A deal linked to both person and organization arrives twice, and grouping by id
            // keeps the first copy. Person deals 5 and 7 with organization deals 7 and 9 give 5,
            // 7, 9.
            return deals.GroupBy(d => PipedriveId(d["id"])).Select(g => PipedriveDeal(g.First())).ToList();
        }

        private async Task<DealOpportunity> PipedriveGetDealOppById(int DealId)
        {
            // PipedriveGet throws when the deal cannot be read, so data is not checked for null.
            return PipedriveDeal((JObject)(await PipedriveGet("deals/" + DealId))["data"]);
        }

        /// <summary>
        /// The new open deal on the person and organization; Pipedrive gives it its BCC address
        /// (cc_email).
        /// </summary>
        private async Task<DealOpportunity> PipedriveAddDealOpp(DealOpportunity deal)
        {
            // Title, value, currency, pipeline and stage are always sent, even when unset on the
            // deal.
            JObject body = new JObject
            {
                ["title"] = deal.Title,
                ["value"] = deal.Value,
                ["currency"] = deal.Currency,
                ["pipeline_id"] = deal.PipelineId,
                ["stage_id"] = deal.StageId,
                ["status"] = "open"
            };
            if (deal.ContactId != 0)
            {
                body["person_id"] = deal.ContactId;
            }
            if (deal.CompanyId != 0)
            {
                body["org_id"] = deal.CompanyId;
            }
            if (deal.Probability != null)
            {
                body["probability"] = deal.Probability;
            }
            if (deal.ExpectedCloseDate != null)
            {
                body["expected_close_date"] = ((DateTime)deal.ExpectedCloseDate).ToString("yyyy-MM-dd", _Invariant);
            }
            JObject answer = await PipedriveSend("deals", Method.POST, body);
            // A refused POST returns an empty DealOpportunity rather than null or an exception.
            return answer != null ? PipedriveDeal((JObject)answer["data"]) : new DealOpportunity();
        }

        /// <summary>
        /// Title, stage (and pipeline when it changed) and status are sent; value and currency,
        /// close date and probability (where the pipeline takes one) only when set; the lost
        /// reason's text when lost.
        /// </summary>
        private async Task<bool> PipedriveEditDealOpp(DealOpportunity deal)
        {
            // Status is sent as the enum member's name, for example "lost". PipedriveDeal parses
            // those same names back.
            JObject body = new JObject { ["status"] = deal.Status.ToString() };
            if (!string.IsNullOrEmpty(deal.Title))
            {
                body["title"] = deal.Title;
            }
            if (deal.StageId != 0)
            {
                body["stage_id"] = deal.StageId;
            }
            // The pipeline is sent only when flagged as changed, so a stage move within one
            // pipeline leaves pipeline_id out.
            if (deal.PipelineChange && deal.PipelineId != 0)
            {
                body["pipeline_id"] = deal.PipelineId;
            }
            // A non-null Currency sends the value alongside it, so a Value of 0 with a currency
            // set is sent as 0.
            if (deal.Currency != null)
            {
                body["value"] = deal.Value;
                body["currency"] = deal.Currency;
            }
            if (deal.ExpectedCloseDate != null)
            {
                body["expected_close_date"] = ((DateTime)deal.ExpectedCloseDate).ToString("yyyy-MM-dd", _Invariant);
            }
            // Probability must be both set and flagged as changed to be sent.
            if (deal.Probability != null && deal.ProbabilityChange)
            {
                body["probability"] = deal.Probability;
            }
            // A lost reason is attached only when the status sent is lost.
            if (deal.Status == DealOppStatus.lost && !string.IsNullOrEmpty(deal.LostReason))
            {
                body["lost_reason"] = deal.LostReason;
            }
            return await PipedriveSend("deals/" + deal.Id, Method.PUT, body) != null;
        }

        private async Task<IEnumerable<Pipeline>> PipedriveGetAllPipelines()
        {
            // Pipelines are excluded only when active is explicitly false. DealProbability is true
            // only when Pipedrive's flag is exactly true.
            return (await PipedriveGetAll("pipelines")).Where(p => (bool?)p["active"] != false).Select(p => new Pipeline
            {
                Id = PipedriveId(p["id"]),
                Name = PipedriveText(p["name"]),
                DealProbability = (bool?)p["deal_probability"] == true
            }).ToList();
        }

        private async Task<IEnumerable<Stage>> PipedriveGetStagesForPipeline(int PipelineId)
        {
            // Stages are sorted by order_nr, and a missing order_nr counts as 0, which puts that
            // stage first.
            return (await PipedriveGetAll("stages", "pipeline_id", PipelineId.ToString())).Where(s => (bool?)s["active_flag"] != false)
                .OrderBy(s => (int?)s["order_nr"] ?? 0).Select(s => new Stage
                {
                    Id = PipedriveId(s["id"]),
                    Name = PipedriveText(s["name"]),
                    DealProbability = (int?)s["deal_probability"] ?? 0
                }).ToList();
        }

        /// <summary>
        /// Pipedrive keeps a lost reason as the lost deal's text: the texts the lost deals carry,
        /// numbered from 1. Synchronous, as the form calls it on its own thread.
        /// </summary>
        private IEnumerable<LostReason> PipedriveGetLostReasons()
        {
            RestClient client = PipedriveClient();
            List<string> reasons = new List<string>();
            int start = 0;
            // Paging works as in PipedriveGetAll, but with the blocking Execute and no
            // cancellation check.
            while (start >= 0)
            {
                RestRequest request = PipedriveRequest("deals", Method.GET);
                request.AddParameter("status", "lost");
                request.AddParameter("start", start);
                request.AddParameter("limit", 500);
                JObject answer = PipedriveResult(client.Execute(request), request);
                reasons.AddRange(PipedrivePage(answer).Select(d => PipedriveText(d["lost_reason"])));
                start = PipedriveNextStart(answer);
            }
            // Case-insensitive Distinct keeps the first spelling seen, and ids are positions in
            // that order. "Price", "price", "Timing" give 1 Price and 2 Timing, so ids shift when
            // the set of lost deals changes.
            return reasons.Where(r => r != "").Distinct(StringComparer.OrdinalIgnoreCase).Select((r, i) => new LostReason { Id = i + 1, Name = r }).ToList();
        }

        /// <summary>
        /// Uploads the file to the deal's files.
        /// </summary>
        private async Task<bool> PipedriveAddFileToDeal(int DealId, string FilePath)
        {
            RestRequest request = PipedriveRequest("files", Method.POST);
            // The file goes as a multipart upload, with deal_id as a form value.
            request.AddFile("file", FilePath);
            request.AddParameter("deal_id", DealId);
            // PipedriveAnswer rather than PipedriveResult is used, so a failed upload gives false
            // instead of throwing.
            JObject answer = PipedriveAnswer(await PipedriveClient().ExecuteAsync(request, _token));
            _token.ThrowIfCancellationRequested();
            return answer != null;
        }

        #endregion

        #region Pipedrive Notes

        private async Task<bool> PipedriveAddNote(Note note)
        {
            // The pinned flag is sent as 1 or 0.
            JObject body = new JObject
            {
                ["content"] = note.Content,
                ["deal_id"] = note.DealId,
                ["pinned_to_deal_flag"] = note.PinnedToDealFlag ? 1 : 0
            };
            return await PipedriveSend("notes", Method.POST, body) != null;
        }

        /// <summary>
        /// True when a note of the deal links to the document (its link ends with DocNo=...).
        /// </summary>
        private async Task<bool> PipedriveQuoteLinkNoteCreated(int DealId, string DocNo)
        {
            // Regex.Escape makes the document number match literally. The lookahead stops DocNo=12
            // from matching a link ending DocNo=123.
            Regex link = new Regex("DocNo=" + Regex.Escape(DocNo) + "(?![A-Za-z0-9])");
            // Notes are filtered by deal_id in the request and again on each returned note.
            return (await PipedriveGetAll("notes", "deal_id", DealId.ToString()))
                .Any(n => PipedriveId(n["deal_id"]) == DealId && link.IsMatch(PipedriveText(n["content"])));
        }

        #endregion

        #region Pipedrive Activities

        private async Task<IEnumerable<Activity>> PipedriveGetActivitiesForDeal(int DealId)
        {
            // Activity types are loaded on each call to turn each activity's key_string into its
            // display name.
            List<JObject> types = await PipedriveGetAll("activityTypes");
            return (await PipedriveGetAll("deals/" + DealId + "/activities")).Select(a => PipedriveActivity(a, types)).ToList();
        }

        private async Task<Activity> PipedriveGetActivity(int ActivityId)
        {
            List<JObject> types = await PipedriveGetAll("activityTypes");
            return PipedriveActivity((JObject)(await PipedriveGet("activities/" + ActivityId))["data"], types);
        }

        /// <summary>
        /// The activity on its deal, assigned to the chosen user (else the current one).
        /// </summary>
        private async Task<int> PipedriveAddActivity(Activity activity)
        {
            JObject body = await PipedriveActivityBody(activity);
            body["deal_id"] = activity.DealId;
            // PipedriveActivityBody has already set user_id from AssigneeId when that is nonzero.
            // UserId is used only when it is not set; with both 0, user_id is left out.
            if (body["user_id"] == null && activity.UserId != 0)
            {
                body["user_id"] = activity.UserId;
            }
            JObject answer = await PipedriveSend("activities", Method.POST, body);
            // Returns 0 when Pipedrive refuses the activity.
            return answer != null ? PipedriveId(answer["data"]["id"]) : 0;
        }

        private async Task<bool> PipedriveEditActivity(Activity activity)
        {
            // An edit sends only what PipedriveActivityBody sets, so the activity's deal is not
            // changed.
            return await PipedriveSend("activities/" + activity.Id, Method.PUT, await PipedriveActivityBody(activity)) != null;
        }

        private async Task<bool> PipedriveDeleteActivity(int ActivityId)
        {
            return await PipedriveSend("activities/" + ActivityId, Method.DELETE, null) != null;
        }

        private async Task<IEnumerable<ActivityType>> PipedriveGetActivityTypes()
        {
            return (await PipedriveGetAll("activityTypes")).Where(t => (bool?)t["active_flag"] != false)
                .Select(t => new ActivityType { Id = PipedriveId(t["id"]), Name = PipedriveText(t["name"]) }).ToList();
        }

        /// <summary>
        /// What is set of the activity, as Pipedrive takes it: the type's key_string, the due
        /// date with its time in UTC (no time when DueTimeSet is false), the duration as HH:MM,
        /// done as 0/1.
        /// </summary>
        private async Task<JObject> PipedriveActivityBody(Activity activity)
        {
            JObject body = new JObject();
            if (activity.Title != null)
            {
                body["subject"] = activity.Title;
            }
            if (activity.Type != null)
            {
                // The type is matched by display name, ignoring case, and sent as that type's
                // key_string. Unmatched text is sent unchanged.
                JObject type = (await PipedriveGetAll("activityTypes")).FirstOrDefault(t => string.Equals(PipedriveText(t["name"]), activity.Type, StringComparison.OrdinalIgnoreCase));
                body["type"] = type != null ? type["key_string"] : activity.Type;
            }
            if (activity.AssigneeId != 0)
            {
                body["user_id"] = activity.AssigneeId;
            }
            if (activity.DueDate != null)
            {
                DateTime due = (DateTime)activity.DueDate;
                if (activity.DueTimeSet)
                {
                    // Only a timed due date is converted to UTC. A date-only value keeps its
                    // calendar day, so it cannot shift to the day before. At UTC+2, 09:30 local
                    // becomes 07:30.
                    due = due.ToUniversalTime();
                }
                body["due_date"] = due.ToString("yyyy-MM-dd", _Invariant);
                // An empty due_time is sent when no time is set, so any stored time is removed.
                body["due_time"] = activity.DueTimeSet ? due.ToString("HH:mm", _Invariant) : "";
                // The form sends the whole schedule: no duration clears the one stored.
                TimeSpan duration = activity.duration ?? TimeSpan.Zero;
                // Hours come from truncated TotalHours and seconds are dropped. 1h30m gives
                // "01:30", and 26h gives "26:00" rather than wrapping.
                body["duration"] = activity.duration != null ? ((int)duration.TotalHours).ToString("00") + ":" + duration.Minutes.ToString("00") : "";
            }
            if (activity.Note != null)
            {
                body["note"] = activity.Note;
            }
            if (activity.Done != null)
            {
                body["done"] = (bool)activity.Done ? 1 : 0;
            }
            return body;
        }

        private static Activity PipedriveActivity(JObject a, List<JObject> types)
        {
            string typeKey = PipedriveText(a["type"]);
            JObject type = types.FirstOrDefault(t => PipedriveText(t["key_string"]) == typeKey);
            // UserId and AssigneeId both come from user_id. Done accepts a JSON boolean or a
            // number (0 or nonzero); a missing or null value means false.
            Activity activity = new Activity
            {
                Id = PipedriveId(a["id"]),
                Title = PipedriveText(a["subject"]),
                Type = type != null ? PipedriveText(type["name"]) : typeKey,
                UserId = PipedriveId(a["user_id"]),
                AssigneeId = PipedriveId(a["user_id"]),
                Note = PipedriveText(a["note"]),
                Done = a["done"] != null && a["done"].Type != JTokenType.Null && (a["done"].Type == JTokenType.Boolean ? (bool)a["done"] : (int)a["done"] != 0),
                DealId = PipedriveId(a["deal_id"])
            };
            DateTime date;
            // add_time is Pipedrive's UTC text. AssumeUniversal with AdjustToUniversal yields a
            // DateTime of kind Utc.
            if (DateTime.TryParseExact(PipedriveText(a["add_time"]), "yyyy-MM-dd HH:mm:ss", _Invariant, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out date))
            {
                activity.AssignedDate = date;
            }
            string dueTime = PipedriveText(a["due_time"]);
            activity.DueTimeSet = dueTime != "";
            // With a time, AssumeUniversal alone converts the UTC text to local time, undoing
            // PipedriveActivityBody's ToUniversalTime: 07:30 reads back as 09:30 at UTC+2. A
            // date-only value stays an unconverted date.
            if (DateTime.TryParseExact(PipedriveText(a["due_date"]) + (activity.DueTimeSet ? " " + dueTime : ""), activity.DueTimeSet ? "yyyy-MM-dd HH:mm" : "yyyy-MM-dd", _Invariant,
                activity.DueTimeSet ? DateTimeStyles.AssumeUniversal : DateTimeStyles.None, out date))
            {
                activity.DueDate = date;
            }
            string[] duration = PipedriveText(a["duration"]).Split(':');
            int hours, minutes;
            // "00:00", an empty value or an unparsable one leaves duration null. This matches
            // PipedriveActivityBody sending "" for no duration.
            if (duration.Length >= 2 && int.TryParse(duration[0], out hours) && int.TryParse(duration[1], out minutes) && hours + minutes > 0)
            {
                activity.duration = new TimeSpan(hours, minutes, 0);
            }
            return activity;
        }

        #endregion

        #region Pipedrive Users

        private async Task<IEnumerable<User>> PipedriveGetAllUsers()
        {
            // Only users with active_flag explicitly false are left out, the same rule
            // PipedriveConnectionOK uses to count users.
            return (await PipedriveGetAll("users")).Where(u => (bool?)u["active_flag"] != false).Select(u => new User
            {
                Id = PipedriveId(u["id"]),
                Name = PipedriveText(u["name"]),
                Email = PipedriveText(u["email"])
            }).ToList();
        }

        private async Task<int> PipedriveGetCurrentUser()
        {
            // The id of the token's own user, read from data.id of users/me; PipedriveGet throws
            // if the token is refused.
            return PipedriveId((await PipedriveGet("users/me"))["data"]["id"]);
        }

        #endregion

        #region Pipedrive Requests

        private RestClient PipedriveClient()
        {
            // A trailing slash on the account address is trimmed so "/api/v1/" is joined exactly
            // once. A new client is built per call or per paged loop.
            return new RestClient(_settings.Account.TrimEnd('/') + "/api/v1/");
        }

        private RestRequest PipedriveRequest(string resource, Method method)
        {
            RestRequest request = new RestRequest(resource, method);
            // The token goes in the query string on every request, including POST, PUT and DELETE.
            request.AddQueryParameter("api_token", APIToken);
            return request;
        }

        /// <summary>
        /// A read: the answer, or an exception with Pipedrive's error.
        /// </summary>
        private async Task<JObject> PipedriveGet(string resource)
        {
            RestRequest request = PipedriveRequest(resource, Method.GET);
            // PipedriveResult throws on failure. Cancellation is checked after the call so a
            // cancelled request is not mistaken for an answer.
            JObject answer = PipedriveResult(await PipedriveClient().ExecuteAsync(request, _token), request);
            _token.ThrowIfCancellationRequested();
            return answer;
        }

        /// <summary>
        /// Every item of a list, page after page (search answers hold theirs in data.items).
        /// </summary>
        private async Task<List<JObject>> PipedriveGetAll(string resource, params string[] parameters)
        {
            RestClient client = PipedriveClient();
            List<JObject> items = new List<JObject>();
            int start = 0;
            while (start >= 0)
            {
                RestRequest request = PipedriveRequest(resource, Method.GET);
                // Extra parameters come as name/value pairs, and an unpaired trailing name is
                // ignored. ("status", "open") adds status=open.
                for (int i = 0; i + 1 < parameters.Length; i += 2)
                {
                    request.AddParameter(parameters[i], parameters[i + 1]);
                }
                // Pages are 500 items each. start begins at 0 and moves to next_start until
                // PipedriveNextStart returns -1.
                request.AddParameter("start", start);
                request.AddParameter("limit", 500);
                JObject answer = PipedriveResult(await client.ExecuteAsync(request, _token), request);
                _token.ThrowIfCancellationRequested();
                items.AddRange(PipedrivePage(answer));
                start = PipedriveNextStart(answer);
            }
            return items;
        }

        /// <summary>
        /// A change: the answer, or null when Pipedrive did not make it.
        /// </summary>
        private async Task<JObject> PipedriveSend(string resource, Method method, JObject body)
        {
            RestRequest request = PipedriveRequest(resource, method);
            if (body != null)
            {
                // The body is sent as raw compact JSON with content type application/json.
                request.AddParameter("application/json", body.ToString(Formatting.None), ParameterType.RequestBody);
            }
            JObject answer = PipedriveAnswer(await PipedriveClient().ExecuteAsync(request, _token));
            _token.ThrowIfCancellationRequested();
            return answer;
        }

        private static JObject PipedriveAnswer(IRestResponse response)
        {
            // A transport error or a non-success status code gives null without reading the body.
            if (!response.IsSuccessful)
            {
                return null;
            }
            // DateParseHandling.None keeps dates as Pipedrive's text, so PipedriveText and
            // TryParseExact see its own formats rather than a culture-formatted DateTime.
            JObject answer = JsonConvert.DeserializeObject<JObject>(response.Content, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
            // success must be exactly true; a missing or false flag gives null.
            return answer != null && (bool?)answer["success"] == true ? answer : null;
        }

        private static JObject PipedriveResult(IRestResponse response, IRestRequest request)
        {
            JObject answer = PipedriveAnswer(response);
            if (answer == null)
            {
                // The message carries the transport error or, for a completed request, the status
                // code and response body.
                throw new Exception("Pipedrive request " + request.Resource + " failed: " +
                    (response.ResponseStatus != ResponseStatus.Completed ? response.ErrorMessage : (int)response.StatusCode + " " + response.Content));
            }
            return answer;
        }

        private static IEnumerable<JObject> PipedrivePage(JObject answer)
        {
            // Search answers hold their list in data.items, while list answers hold it in data. A
            // null or other data gives an empty page.
            JToken data = answer["data"] is JObject ? answer["data"]["items"] : answer["data"];
            // Each search entry's nested item is used when present; a plain list entry is used as
            // it is.
            return (data as JArray ?? new JArray()).OfType<JObject>().Select(i => i["item"] as JObject ?? i);
        }

        /// <summary>
        /// Where the next page starts, -1 after the last.
        /// </summary>
        private static int PipedriveNextStart(JObject answer)
        {
            JToken pagination = answer.SelectToken("additional_data.pagination");
            // The cursor continues only while more_items_in_collection is exactly true; otherwise
            // -1 ends the loop.
            return pagination != null && (bool?)pagination["more_items_in_collection"] == true ? (int)pagination["next_start"] : -1;
        }

        #endregion

        #region Pipedrive Records

        private static string PipedriveEntityResource(string entity)
        {
            // Any name other than Person or Organization maps to deals. PipedriveEntityId returns
            // 0 for unknown names, so those are skipped before any request uses this.
            return entity == "Person" ? "persons" : entity == "Organization" ? "organizations" : "deals";
        }

        private static string PipedriveFieldsResource(string entity)
        {
            return entity == "Person" ? "personFields" : entity == "Organization" ? "organizationFields" : "dealFields";
        }

        private static int PipedriveEntityId(string entity, int CompanyId, int ContactId, int DealId)
        {
            // Entity names are compared exactly; any other name gives 0, which callers treat as
            // "no record".
            return entity == "Person" ? ContactId : entity == "Organization" ? CompanyId : entity == "Deal" ? DealId : 0;
        }

        /// <summary>
        /// The person, organization and deal among the entities asked for (null where the id is 0),
        /// with the labels of their enum values in place of the option ids.
        /// </summary>
        private async Task<Dictionary<string, JObject>> PipedriveReadRecords(int CompanyId, int ContactId, int DealId, IEnumerable<string> entities)
        {
            Dictionary<string, JObject> records = new Dictionary<string, JObject>();
            // Distinct means each entity is fetched once per call.
            foreach (string entity in entities.Distinct())
            {
                int id = PipedriveEntityId(entity, CompanyId, ContactId, DealId);
                if (id == 0)
                {
                    // Stored as null rather than omitted, so callers' TryGetValue finds the key
                    // and skips the entity.
                    records[entity] = null;
                    continue;
                }
                JObject record = (JObject)(await PipedriveGet(PipedriveEntityResource(entity) + "/" + id))["data"];
                // Each read also pages through that entity's field definitions, one more paged
                // request per entity.
                foreach (JObject field in await PipedriveGetAll(PipedriveFieldsResource(entity)))
                {
                    string key = PipedriveText(field["key"]);
                    // Only fields typed enum are translated, by comparing the record's value and
                    // each option id as text, so 42 matches option 42. A value with no matching
                    // option is left as the id.
                    JToken option = PipedriveText(field["field_type"]) == "enum" && record[key] != null
                        ? (field["options"] as JArray ?? new JArray()).FirstOrDefault(o => PipedriveText(o["id"]) == PipedriveText(record[key]))
                        : null;
                    if (option != null)
                    {
                        record[key] = option["label"];
                    }
                }
                records[entity] = record;
            }
            return records;
        }

        private static DealOpportunity PipedriveDeal(JObject d)
        {
            // Probability goes through decimal and is truncated, so 62.5 becomes 62. A missing or
            // null value leaves the deal's Value at 0 and its Probability null.
            DealOpportunity deal = new DealOpportunity
            {
                Id = PipedriveId(d["id"]),
                Title = PipedriveText(d["title"]),
                Value = d["value"] == null || d["value"].Type == JTokenType.Null ? 0 : (decimal)d["value"],
                Currency = PipedriveText(d["currency"]),
                Probability = d["probability"] == null || d["probability"].Type == JTokenType.Null ? (int?)null : (int)(decimal)d["probability"],
                PipelineId = PipedriveId(d["pipeline_id"]),
                StageId = PipedriveId(d["stage_id"]),
                CompanyId = PipedriveId(d["org_id"]),
                ContactId = PipedriveId(d["person_id"]),
                UserId = PipedriveId(d["user_id"]),
                LostReason = PipedriveText(d["lost_reason"]),
                cc_email = PipedriveText(d["cc_email"])
            };
            DealOppStatus status;
            // A status text that is no DealOppStatus name falls back to open.
            deal.Status = Enum.TryParse(PipedriveText(d["status"]), out status) ? status : DealOppStatus.open;
            DateTime date;
            if (DateTime.TryParseExact(PipedriveText(d["expected_close_date"]), "yyyy-MM-dd", _Invariant, DateTimeStyles.None, out date))
            {
                deal.ExpectedCloseDate = date;
            }
            // AssumeUniversal without AdjustToUniversal returns add_time converted to local time.
            if (DateTime.TryParseExact(PipedriveText(d["add_time"]), "yyyy-MM-dd HH:mm:ss", _Invariant, DateTimeStyles.AssumeUniversal, out date))
            {
                deal.AddTime = date;
            }
            return deal;
        }

        /// <summary>
        /// An id as Pipedrive gives it: a number, or a linked record's object with its value (or
        /// id); 0 for none.
        /// </summary>
        private static int PipedriveId(JToken token)
        {
            if (token is JObject)
            {
                // A linked record's object carries its id under value, else under id. {"value":
                // 12, "name": "Shop"} gives 12.
                return PipedriveId(token["value"] ?? token["id"]);
            }
            int id;
            // Null, non-numeric or fractional text gives 0; "12.0" also gives 0 because
            // int.TryParse rejects it.
            return int.TryParse(PipedriveText(token), out id) ? id : 0;
        }

        /// <summary>
        /// A value as text, "" for none: the primary one of a list of e-mails or phones, a linked
        /// record's name, numbers in invariant form.
        /// </summary>
        private static string PipedriveText(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null)
            {
                return "";
            }
            if (token is JArray list)
            {
                // The entry flagged primary wins, else the first; an empty list gives null and so
                // "".
                JToken first = list.FirstOrDefault(i => i is JObject && (bool?)i["primary"] == true) ?? list.FirstOrDefault();
                return PipedriveText(first is JObject ? first["value"] : first);
            }
            if (token is JObject record)
            {
                // An object is reduced to its name, as for a linked organization.
                return PipedriveText(record["name"]);
            }
            // Other scalars are written in invariant form: 1.5 becomes "1.5" and true becomes
            // "True".
            return Convert.ToString(((JValue)token).Value, _Invariant);
        }

        #endregion
    }
}
