using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SOLRINEX.OdooAPI;
using SOLRINEX.VeldaTro;
using SOLRINEX.XMLRPCV2.Concrete;

namespace SOLRINEX.CRMManager
{
    /// <summary>
    /// Odoo (XML-RPC) through the SOLRINEX.OdooAPI classes. Contacts are res.partner records
    /// (companies, their people and their addresses), deals are crm.lead opportunities, pipelines
    /// sales teams (crm.team) and activities mail.activity records of the lead. Odoo reads an
    /// empty value as null and a many2one value as {id, name}.
    /// </summary>
    public partial class CRMManager
    {
        /// <summary>
        /// The logged-in client, kept from the last connection check.
        /// </summary>
        private OdooClient _odoo;

        #region Odoo_Connection

        /// <summary>
        /// Logs in with the server and database from the settings; false when Odoo refuses the
        /// login or cannot be reached.
        /// </summary>
        private bool OdooConnectionOK()
        {
            try
            {
                _odoo = new OdooClient(_settings.Account, _settings.Account2, DatabaseUser, APIToken);
                if (_odoo.ConnectionOK)
                    CRMUsers = _odoo.GetUserCount();
                return _odoo.ConnectionOK;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region Odoo_Contacts

        /// <summary>
        /// People and companies whose name, or whose company's name, holds the text, within the
        /// company chosen in the settings. Addresses (partners of another type than contact) are
        /// left out; each partner is listed once.
        /// </summary>
        private List<ContactSearchResult> OdooContactSearch(string SearchText)
        {
            return new OdooContacts(_odoo.RpcConnection).SearchContacts(SearchText, _settings.CompanyId)
                .Where(p => OdooText(p, "type") == "" || OdooText(p, "type") == "contact")
                .GroupBy(p => OdooId(p, "id")).Select(g => g.First())
                .Select(p =>
                {
                    bool company = OdooTrue(p, "is_company");
                    return new ContactSearchResult
                    {
                        CompanyName = company ? OdooText(p, "name") : OdooText(p, "parent_name"),
                        ContactName = company ? "" : OdooText(p, "name"),
                        PrimaryEmail = OdooText(p, "email"),
                        PrimaryPhone = OdooText(p, "phone") != "" ? OdooText(p, "phone") : OdooText(p, "mobile"),
                        ContactId = company ? 0 : OdooId(p, "id"),
                        CompanyId = company ? OdooId(p, "id") : OdooId(p, "parent_id")
                    };
                }).ToList();
        }

        /// <summary>
        /// The company's address, the contact's and those of the company's (or the lone contact's)
        /// other addresses; the deal has none of its own here.
        /// </summary>
        private List<QWAddress> OdooGetAllAddresses(int CompanyId, int ContactId, int DealId)
        {
            OdooContacts contacts = new OdooContacts(_odoo.RpcConnection);
            List<RpcRecord> partners = contacts.GetAddresses(CompanyId, ContactId);
            // With a contact, GetAddresses leaves the company itself out.
            if (CompanyId != 0 && ContactId != 0)
                partners.InsertRange(0, contacts.GetAddresses(CompanyId, 0));

            List<QWAddress> addresses = new List<QWAddress>();
            foreach (RpcRecord p in partners.GroupBy(p => OdooId(p, "id")).Select(g => g.First()))
            {
                int id = OdooId(p, "id");
                int stateId = OdooId(p, "state_id");
                QWAddress address = new QWAddress
                {
                    AddressType = id == CompanyId ? "Company" : id == ContactId ? "Contact" : CultureInfo.InvariantCulture.TextInfo.ToTitleCase(OdooText(p, "type")),
                    Address1 = OdooText(p, "street"),
                    Address2 = OdooText(p, "street2"),
                    Address3 = "",
                    City = OdooText(p, "city"),
                    State = stateId != 0 ? _odoo.GetStateCode(stateId) : "",
                    PostalCode = OdooText(p, "zip"),
                    Country = OdooName(p, "country_id"),
                    Phone = OdooText(p, "phone"),
                    PhoneExt = "",
                    Mobile = OdooText(p, "mobile"),
                    Fax = "",
                    FaxExt = ""
                };
                string[] lines = new[] { address.Address1, address.Address2, string.Join(" ", new[] { address.City, address.State, address.PostalCode }.Where(s => s != "")), address.Country }
                    .Where(s => s != "").ToArray();
                address.OriginalAddress = string.Join(", ", lines);
                address.FormattedAddress = string.Join("\r\n", lines);
                addresses.Add(address);
            }
            return addresses;
        }

        private IEnumerable<Company> OdooGetCompanies()
        {
            return _odoo.GetCompanies().Select(c => new Company { CompanyId = OdooId(c, "id"), Name = OdooText(c, "name") }).ToList();
        }

        #endregion

        #region Odoo_Fields

        /// <summary>
        /// The fields of contacts (res.partner) and opportunities (crm.lead) as fields_get gives
        /// them; the type is Odoo's, custom fields are those named x_...
        /// </summary>
        private IEnumerable<Field> OdooGetFields()
        {
            List<Field> fields = new List<Field>();
            foreach (KeyValuePair<string, string> entity in new Dictionary<string, string> { { "Contact", "res.partner" }, { "Opportunity", "crm.lead" } })
            {
                _token.ThrowIfCancellationRequested();
                foreach (RpcField f in _odoo.GetFields(entity.Value))
                {
                    Dictionary<string, object> description = (Dictionary<string, object>)f.Value;
                    fields.Add(new Field
                    {
                        Entity = entity.Key,
                        Key = f.FieldName,
                        Name = description.ContainsKey("string") ? description["string"].ToString() : f.FieldName,
                        FieldType = description["type"].ToString(),
                        Writable = !Equals(description.ContainsKey("readonly") ? description["readonly"] : false, true),
                        CustomField = f.FieldName.StartsWith("x_")
                    });
                }
            }
            return fields;
        }

        #endregion

        #region Odoo_Deals

        /// <summary>
        /// The open opportunities of the contact and of its company (or of the company alone).
        /// Lost ones are archived in Odoo and not found; won ones are left out.
        /// </summary>
        private List<DealOpportunity> OdooGetDealsOpps(int CompanyId, int ContactId)
        {
            OdooCRM crm = new OdooCRM(_odoo.RpcConnection);
            List<RpcRecord> leads = crm.GetOpportunitiesByContactID(ContactId != 0 ? ContactId : CompanyId);
            if (ContactId != 0 && CompanyId != 0)
                leads.AddRange(crm.GetOpportunitiesByContactID(CompanyId));
            List<int> wonStages = OdooWonStages(crm);
            return leads.Where(l => OdooText(l, "type") != "lead")
                .Select(l => OdooDeal(l, wonStages)).Where(d => d.Status == DealOppStatus.open).ToList();
        }

        private DealOpportunity OdooGetDealOppById(int DealId)
        {
            OdooCRM crm = new OdooCRM(_odoo.RpcConnection);
            RpcRecord lead = crm.GetOpportunity(DealId);
            return lead == null ? null : OdooDeal(lead, OdooWonStages(crm));
        }

        /// <summary>
        /// Creates the opportunity for the contact (else the company) in the settings' company.
        /// Odoo keeps the value in the company's currency, so Currency is not sent.
        /// </summary>
        private DealOpportunity OdooAddDealOpp(DealOpportunity deal)
        {
            List<RpcField> values = new List<RpcField>
            {
                new RpcField { FieldName = "type", Value = "opportunity" },
                new RpcField { FieldName = "name", Value = deal.Title },
                new RpcField { FieldName = "partner_id", Value = OdooPartner(deal) },
                new RpcField { FieldName = "team_id", Value = deal.PipelineId },
                new RpcField { FieldName = "stage_id", Value = deal.StageId },
                new RpcField { FieldName = "expected_revenue", Value = (double)deal.Value },
                new RpcField { FieldName = "user_id", Value = _odoo.RpcConnection.UserID }
            };
            if (_settings.CompanyId != 0)
                values.Add(new RpcField { FieldName = "company_id", Value = _settings.CompanyId });
            if (deal.Probability != null)
                values.Add(new RpcField { FieldName = "probability", Value = (double)deal.Probability });
            if (deal.ExpectedCloseDate != null)
                values.Add(new RpcField { FieldName = "date_deadline", Value = ((DateTime)deal.ExpectedCloseDate).ToString("yyyy-MM-dd") });

            RpcRecord lead = new RpcRecord(_odoo.RpcConnection, "crm.lead", -1, values);
            lead.Save();
            return OdooGetDealOppById(OdooId(lead, "id"));
        }

        /// <summary>
        /// Writes what is set. Won moves the opportunity to a won stage of its team, lost archives
        /// it with its reason (a reason typed but not listed is added first), open restores it.
        /// </summary>
        private bool OdooEditDealOpp(DealOpportunity deal)
        {
            OdooCRM crm = new OdooCRM(_odoo.RpcConnection);
            RpcRecord lead = crm.GetOpportunity(deal.Id);
            if (lead == null)
                return false;

            int stageId = deal.StageId;
            if (deal.Status == DealOppStatus.won && !OdooWonStages(crm).Contains(stageId))
            {
                RpcRecord won = crm.GetStagesByTeam(deal.PipelineId).FirstOrDefault(s => OdooTrue(s, "is_won"));
                if (won != null)
                    stageId = OdooId(won, "id");
            }
            lead.GetField("name").Value = deal.Title;
            lead.GetField("stage_id").Value = stageId;
            if (deal.PipelineChange)
                lead.GetField("team_id").Value = deal.PipelineId;
            if (OdooPartner(deal) != null)
                lead.GetField("partner_id").Value = OdooPartner(deal);
            if (deal.UserId != 0)
                lead.GetField("user_id").Value = deal.UserId;
            if (deal.Currency != null)
                lead.GetField("expected_revenue").Value = (double)deal.Value;
            if (deal.ExpectedCloseDate != null)
                lead.GetField("date_deadline").Value = ((DateTime)deal.ExpectedCloseDate).ToString("yyyy-MM-dd");
            if (deal.Probability != null)
                lead.GetField("probability").Value = (double)deal.Probability;

            lead.GetField("active").Value = deal.Status != DealOppStatus.lost;
            int lostReasonId = deal.LostReasonId;
            if (deal.Status == DealOppStatus.lost && lostReasonId == 0 && !string.IsNullOrEmpty(deal.LostReason))
                lostReasonId = OdooId(crm.AddLostReason(deal.LostReason), "id");
            lead.GetField("lost_reason_id").Value = deal.Status == DealOppStatus.lost && lostReasonId != 0 ? (object)lostReasonId : null;
            lead.Save();
            return true;
        }

        /// <summary>
        /// The sales teams; every team's opportunities take a probability.
        /// </summary>
        private IEnumerable<Pipeline> OdooGetAllPipelines()
        {
            return new OdooCRM(_odoo.RpcConnection).GetSalesTeams()
                .Select(t => new Pipeline { Id = OdooId(t, "id"), Name = OdooText(t, "name"), DealProbability = true }).ToList();
        }

        /// <summary>
        /// The team's stages and the shared ones; a stage's probability where Odoo still has it,
        /// else 0.
        /// </summary>
        private IEnumerable<Stage> OdooGetStagesForPipeline(int PipelineId)
        {
            return new OdooCRM(_odoo.RpcConnection).GetStagesByTeam(PipelineId)
                .Select(s => new Stage { Id = OdooId(s, "id"), Name = OdooText(s, "name"), DealProbability = Convert.ToInt32(s.GetField("probability")?.Value) }).ToList();
        }

        private IEnumerable<LostReason> OdooGetLostReasons()
        {
            return new OdooCRM(_odoo.RpcConnection).LostReasons()
                .Select(r => new LostReason { Id = OdooId(r, "id"), Name = OdooText(r, "name") }).ToList();
        }

        #endregion

        #region Odoo_Notes

        /// <summary>
        /// Posts the note as a comment in the opportunity's chatter.
        /// </summary>
        private bool OdooAddNote(Note note)
        {
            RpcRecord message = new RpcRecord(_odoo.RpcConnection, "mail.message", -1, new List<RpcField>
            {
                new RpcField { FieldName = "model", Value = "crm.lead" },
                new RpcField { FieldName = "res_id", Value = note.DealId },
                new RpcField { FieldName = "body", Value = note.Content },
                new RpcField { FieldName = "message_type", Value = "comment" }
            });
            message.Save();
            return OdooId(message, "id") != 0;
        }

        #endregion

        #region Odoo_Activities

        /// <summary>
        /// The opportunity's planned activities. Odoo keeps no done activities, so none is done.
        /// </summary>
        private IEnumerable<Activity> OdooGetActivitiesForDeal(int DealId)
        {
            return new OdooMail(_odoo.RpcConnection).GetActivities(DealId).Select(OdooActivity).ToList();
        }

        private Activity OdooGetActivity(int ActivityId)
        {
            RpcRecord activity = OdooFindActivity(ActivityId);
            return activity == null ? null : OdooActivity(activity);
        }

        /// <summary>
        /// Plans the activity on the opportunity for its assignee, due on its day. One added as
        /// done is marked done at once.
        /// </summary>
        private int OdooAddActivity(Activity activity)
        {
            RpcContext model = new RpcContext(_odoo.RpcConnection, "ir.model");
            model.RpcFilter.Equal("model", "crm.lead");
            RpcRecord record = new RpcRecord(_odoo.RpcConnection, "mail.activity", -1, new List<RpcField>
            {
                new RpcField { FieldName = "res_model_id", Value = OdooId(model.Execute().First(), "id") },
                new RpcField { FieldName = "res_id", Value = activity.DealId },
                new RpcField { FieldName = "activity_type_id", Value = new OdooMail(_odoo.RpcConnection).GetActivityTypeId(activity.Type) },
                new RpcField { FieldName = "summary", Value = activity.Title },
                new RpcField { FieldName = "note", Value = activity.Note },
                new RpcField { FieldName = "date_deadline", Value = (activity.DueDate ?? DateTime.Today).ToString("yyyy-MM-dd") },
                new RpcField { FieldName = "user_id", Value = activity.AssigneeId != 0 ? activity.AssigneeId : activity.UserId }
            });
            record.Save();
            int id = OdooId(record, "id");
            if (activity.Done == true)
                OdooDeleteActivity(id);
            return id;
        }

        /// <summary>
        /// Writes what is set. Marking an activity done removes it, as Odoo does with done
        /// activities.
        /// </summary>
        private bool OdooEditActivity(Activity activity)
        {
            if (activity.Done == true)
                return OdooDeleteActivity(activity.Id);

            RpcRecord record = OdooFindActivity(activity.Id);
            if (record == null)
                return false;
            if (activity.Title != null)
                record.GetField("summary").Value = activity.Title;
            if (activity.Type != null)
                record.GetField("activity_type_id").Value = new OdooMail(_odoo.RpcConnection).GetActivityTypeId(activity.Type);
            if (activity.AssigneeId != 0)
                record.GetField("user_id").Value = activity.AssigneeId;
            if (activity.DueDate != null)
                record.GetField("date_deadline").Value = ((DateTime)activity.DueDate).ToString("yyyy-MM-dd");
            if (activity.Note != null)
                record.GetField("note").Value = activity.Note;
            record.Save();
            return true;
        }

        private bool OdooDeleteActivity(int ActivityId)
        {
            return Equals(_odoo.RpcConnection.Execute("mail.activity", "unlink", new object[] { new[] { ActivityId } }), true);
        }

        /// <summary>
        /// The activity types for opportunities and for any model.
        /// </summary>
        private IEnumerable<ActivityType> OdooGetActivityTypes()
        {
            return new OdooMail(_odoo.RpcConnection).GetActivityTypes("crm.lead")
                .Select(t => new ActivityType { Id = OdooId(t, "id"), Name = OdooText(t, "name") }).ToList();
        }

        #endregion

        #region Odoo_Users

        /// <summary>
        /// The active internal users; the login is the user's e-mail.
        /// </summary>
        private IEnumerable<User> OdooGetAllUsers()
        {
            return _odoo.GetAllUsers().Select(u => new User { Id = OdooId(u, "id"), Name = OdooText(u, "name"), Email = OdooText(u, "login") }).ToList();
        }

        private int OdooGetCurrentUser()
        {
            return _odoo.RpcConnection.UserID;
        }

        #endregion

        #region Odoo_Helpers

        /// <summary>
        /// The opportunity as a deal: lost when archived, won in a won stage. The partner is the
        /// contact when it is a person, else the company.
        /// </summary>
        private DealOpportunity OdooDeal(RpcRecord lead, List<int> wonStages)
        {
            int partnerId = OdooId(lead, "partner_id");
            RpcRecord partner = partnerId != 0 ? new OdooContacts(_odoo.RpcConnection).GetContactById(partnerId) : null;
            bool company = partner != null && OdooTrue(partner, "is_company");
            object probability = lead.GetField("probability")?.Value;
            string deadline = OdooText(lead, "date_deadline");
            string created = OdooText(lead, "create_date");
            return new DealOpportunity
            {
                Id = OdooId(lead, "id"),
                Title = OdooText(lead, "name"),
                Value = Convert.ToDecimal(lead.GetField("expected_revenue")?.Value),
                Currency = OdooName(lead, "company_currency"),
                Probability = probability == null ? (int?)null : Convert.ToInt32(probability),
                ExpectedCloseDate = deadline == "" ? (DateTime?)null : DateTime.Parse(deadline, CultureInfo.InvariantCulture),
                AddTime = created == "" ? DateTime.MinValue : DateTime.Parse(created, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal),
                PipelineId = OdooId(lead, "team_id"),
                StageId = OdooId(lead, "stage_id"),
                Status = !OdooTrue(lead, "active") ? DealOppStatus.lost : wonStages.Contains(OdooId(lead, "stage_id")) ? DealOppStatus.won : DealOppStatus.open,
                CompanyId = company ? partnerId : partner != null ? OdooId(partner, "parent_id") : 0,
                ContactId = company ? 0 : partnerId,
                UserId = OdooId(lead, "user_id"),
                LostReasonId = OdooId(lead, "lost_reason_id"),
                LostReason = OdooName(lead, "lost_reason_id")
            };
        }

        private static List<int> OdooWonStages(OdooCRM crm)
        {
            return crm.GetStages().Where(s => OdooTrue(s, "is_won")).Select(s => OdooId(s, "id")).ToList();
        }

        /// <summary>
        /// The deal's partner: its contact, else its company; null with neither.
        /// </summary>
        private static object OdooPartner(DealOpportunity deal)
        {
            return deal.ContactId != 0 ? deal.ContactId : deal.CompanyId != 0 ? (object)deal.CompanyId : null;
        }

        private RpcRecord OdooFindActivity(int ActivityId)
        {
            RpcContext context = new RpcContext(_odoo.RpcConnection, "mail.activity");
            context.RpcFilter.Equal("id", ActivityId);
            return context.Execute().FirstOrDefault();
        }

        private static Activity OdooActivity(RpcRecord a)
        {
            string deadline = OdooText(a, "date_deadline");
            return new Activity
            {
                Id = OdooId(a, "id"),
                Title = OdooText(a, "summary"),
                Type = OdooName(a, "activity_type_id"),
                UserId = OdooId(a, "user_id"),
                AssigneeId = OdooId(a, "user_id"),
                DueDate = deadline == "" ? (DateTime?)null : DateTime.Parse(deadline, CultureInfo.InvariantCulture),
                DueTimeSet = false,
                Note = OdooText(a, "note"),
                Done = false,
                DealId = OdooId(a, "res_id")
            };
        }

        /// <summary>
        /// A text field's value, "" when empty.
        /// </summary>
        private static string OdooText(RpcRecord record, string field)
        {
            return record.GetField(field)?.Value?.ToString() ?? "";
        }

        /// <summary>
        /// The id of a record, a number field or a many2one field; 0 when empty.
        /// </summary>
        private static int OdooId(RpcRecord record, string field)
        {
            object value = record.GetField(field)?.Value;
            return Convert.ToInt32(value is object[] ? ((object[])value)[0] : value);
        }

        /// <summary>
        /// The name of a many2one field's record, "" when empty.
        /// </summary>
        private static string OdooName(RpcRecord record, string field)
        {
            object[] value = record.GetField(field)?.Value as object[];
            return value == null ? "" : value[1].ToString();
        }

        private static bool OdooTrue(RpcRecord record, string field)
        {
            return Equals(record.GetField(field)?.Value, true);
        }

        #endregion
    }
}
