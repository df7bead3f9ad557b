/*
 * Checks the CRM manager built for Pipedrive against the fixture's HTTP server. It covers
 * connection and user counts, person and organization search, addresses and mapped fields, field
 * lists and write-back, deals with lost reasons, quote link notes, file upload and activities.
 * Each test opens its own QuoteWerks document and builds the manager through Manager, which passes
 * empty database and login strings and relies on the token alone. Stored reads the server's v1
 * REST API directly with the same token, so values written by the manager are checked apart from
 * the manager's own reads.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using SOLRINEX.VeldaTro;
using Xunit;
using CRMManager = SOLRINEX.CRMManager.CRMManager;

namespace VeldaTro.Tests
{
    /// <summary>The CRM manager's Pipedrive side against the stand-in.</summary>
    public class PipedriveManagerTests : IClassFixture<CrmServerFixture>
    {
        /// <summary>
        /// Sent by both Manager and Stored.
        /// </summary>
        private const string Token = "c0e07db8b65accfa6d90ee5fb233446081092353";
        private readonly CrmServerFixture _crm;
        private readonly CancellationToken _none = CancellationToken.None;

        public PipedriveManagerTests(CrmServerFixture crm) { _crm = crm; }

        /// <summary>
        /// Connects a fresh application to the given document on each call. The token parameter
        /// lets a test try a different token.
        /// </summary>
        private CRMManager Manager(QuoteWerksData data, string token = Token) => CrmManagers.Create(data.Connect(), "Pipedrive", _crm.Url, "", "", token);

        /// <summary>
        /// Blocks on Result and returns the response's data member. It throws if the request fails
        /// or the body is not JSON. The query goes after the token, so Stored("notes", "deal_id=2")
        /// requests notes with deal_id=2, and an empty query leaves a trailing ampersand.
        /// </summary>
        private JToken Stored(string resource, string query) =>
            JObject.Parse(new HttpClient().GetStringAsync(_crm.Url + "/api/v1/" + resource + "?api_token=" + Token + "&" + query).Result)["data"];

        [Fact]
        public async Task ConnectionChecksTheTokenAndCountsActiveUsers()
        {
            using (var data = new QuoteWerksData("<QuoteWerks />"))
            {
                CRMManager crm = Manager(data);
                // Unlike the Odoo manager, ConnectionOK and GetCurrentUser are awaited here. Two
                // active users are counted and the current user is id 1.
                Assert.True(await crm.ConnectionOK());
                Assert.Equal(2, crm.CRMUsers);
                Assert.Equal(1, await crm.GetCurrentUser(_none));
                // A different token makes ConnectionOK return false rather than throw.
                Assert.False(await Manager(data, new string('0', 40)).ConnectionOK());
            }
        }

        [Fact]
        public async Task SearchFindsPersonsOrOrganizationsWithTheirAddressesAndMappedFields()
        {
            using (var data = new QuoteWerksData("<QuoteWerks />"))
            {
                CRMManager crm = Manager(data);
                // A person search returns each person with its organization id, or 0 when it has
                // none. Rows are ordered by contact id before comparing, so the manager's own
                // order is not pinned.
                var persons = await crm.ContactSearch("bright", LookupType.Contact, _none);
                Assert.Equal(new[] { "1 Anna Adams anna.adams@brightwater.example", "1 Ben Bright ben@brightwater.example", "0 Dan Bright dan@brightconsulting.example" },
                    persons.OrderBy(p => p.ContactId).Select(p => p.CompanyId + " " + p.ContactName + " " + p.PrimaryEmail));
                var companies = await crm.ContactSearch("bright", LookupType.Company, _none);
                // A matching organization gives one row per person under it, here 1/1 and 1/2.
                // Organization 3, which has no persons, gives a single row with contact 0.
                Assert.Equal(new[] { "1/1", "1/2", "3/0" }, companies.Select(c => c.CompanyId + "/" + c.ContactId).OrderBy(s => s));

                // The group tells GetAllAddresses which Person fields hold an extra address.
                // Fields set to ***None*** are left empty, and every key except phone is a custom
                // field key.
                var groups = new AddressGroups(data.Connect(), crm);
                Func<string, AddressField> f = key => new AddressField("", key);
                AddressField none = f("***None***");
                groups.Add(new AddressGroup
                {
                    Id = 1, AddressGroupName = "Delivery", Entity = "Person", Address1 = f("7c1c48c3d169271bb55f0a704250f309712faf67"), Address2 = none, Address3 = none,
                    City = f("3fe219f7adb52fff3e45b2a41d1baab51d6952de"), State = none, PostalCode = f("0a8653530c318fe05c2a9d46028babc5648a986a"),
                    Country = f("9354d53c39569cec79a2eb9e85a61e26b5578d1a"), Phone = f("phone"), PhoneExt = none, Mobile = none, Fax = none, FaxExt = none
                });
                // For organization 1 and person 1, the organization's address comes first, split
                // into parts. Then comes one entry named after the group, filled from the person's
                // fields including phone, with Address2 and State empty because those fields were
                // None.
                var addresses = await crm.GetAllAddresses(1, 1, 0, groups, _none);
                Assert.Equal(new[] { "Company|12 Harbour Road|Unit 4|Portland|Oregon|97201|United States|", "Delivery|40 Dock Street||Portland||97209|United States|+1 503 555 0101" },
                    addresses.Select(a => string.Join("|", a.AddressType, a.Address1, a.Address2, a.City, a.State, a.PostalCode, a.Country, a.Phone)));
                // an address Pipedrive could not split stays whole
                Assert.Equal("Old Mill Lane, Bray", (await crm.GetAllAddresses(3, 0, 0, null, _none)).Single().Address1);

                // Each mapping reads one CRM field, chosen by entity and key, into a QuoteWerks
                // field. GetMappedFields takes organization, person and deal ids and returns one
                // value per mapping in the order added, in the member that matches its DataType.
                var link = new DataLink(data.Connect(), crm);
                link.Add(new Mapping { Id = 1, Action = "RetrieveSoldTo", QuoteWerksField = "CustomText01", CRMEntity = "Organization", CRMKey = "fd811ada0356794587bf86913d7b511b62bf315f", DataType = qwType.qwText });
                link.Add(new Mapping { Id = 2, Action = "RetrieveSoldTo", QuoteWerksField = "CustomNumber01", CRMEntity = "Deal", CRMKey = "00781f217cf7e2aa0c21c767ae47c002d45aa170", DataType = qwType.qwNumber });
                link.Add(new Mapping { Id = 3, Action = "RetrieveSoldTo", QuoteWerksField = "CustomDate01", CRMEntity = "Person", CRMKey = "4e2265f5fd6034a1d95f883d676a7c8e4bf1083c", DataType = qwType.qwDate });
                var mapped = await crm.GetMappedFields(link, 1, 1, 1, _none);
                Assert.Equal("Marine", mapped[0].StringValue); // the enum's label, not its option id
                Assert.Equal(15000m, mapped[1].DecimalValue);
                Assert.Equal(new DateTime(1985, 4, 12), mapped[2].DateValue);
                Assert.Single(await crm.GetMappedFields(link, 1, 0, 0, _none)); // no person, no deal
            }
        }

        [Fact]
        public async Task MappedFieldsAreOfferedByTypeAndWrittenAsPipedriveTakesThem()
        {
            using (var data = new QuoteWerksData("<QuoteWerks />"))
            {
                CRMManager crm = Manager(data);
                // The column names match what the manager's filter texts refer to, so
                // NumberFilterText and DateFilterText work as DataTable.Select expressions. A
                // trailing asterisk marks a custom field.
                var fields = new DataTable();
                fields.Columns.Add("CRMFieldType");
                fields.Columns.Add("CRMName");
                fields.Columns.Add("CRMWritable", typeof(bool));
                foreach (Field f in await crm.GetFields(_none))
                    fields.Rows.Add(f.FieldType, f.Entity + "." + f.Name + (f.CustomField ? "*" : ""), f.Writable);
                // The number filter alone picks these four fields. The date filter is combined
                // with CRMWritable = true, which leaves three writable date fields.
                Assert.Equal(new[] { "Deal.Budget*", "Deal.Probability", "Deal.Value", "Organization.People" }, fields.Select(crm.NumberFilterText).Select(r => (string)r["CRMName"]).OrderBy(n => n));
                Assert.Equal(new[] { "Deal.Delivery date*", "Deal.Expected close date", "Person.Birthday*" }, fields.Select("CRMWritable = true AND " + crm.DateFilterText).Select(r => (string)r["CRMName"]).OrderBy(n => n));
                Assert.Empty(fields.Select("CRMName = 'Person.Fax (old)*'")); // inactive

                const string sector = "fd811ada0356794587bf86913d7b511b62bf315f", budget = "00781f217cf7e2aa0c21c767ae47c002d45aa170", birthday = "4e2265f5fd6034a1d95f883d676a7c8e4bf1083c";
                // Each value is given in the form its type needs: the enum as its label, the
                // monetary value as a decimal, the date as a DateTime, and the email as text.
                var values = new[]
                {
                    new Mapping { CRMEntity = "Organization", CRMKey = sector, CRMFieldType = "enum", DataType = qwType.qwText, StringValue = "Healthcare" },
                    new Mapping { CRMEntity = "Deal", CRMKey = budget, CRMFieldType = "monetary", DataType = qwType.qwNumber, StringValue = "20000.5", DecimalValue = 20000.5m },
                    new Mapping { CRMEntity = "Person", CRMKey = birthday, CRMFieldType = "date", DataType = qwType.qwDate, StringValue = "1990/01/02", DateValue = new DateTime(1990, 1, 2) },
                    new Mapping { CRMEntity = "Person", CRMKey = "email", CRMFieldType = "varchar", DataType = qwType.qwText, StringValue = "carla@northwind.example" },
                };
                // The arguments are organization 2, person 3 and deal 4. The organization stores
                // the enum's option id, 13, not the label. The birthday is stored as yyyy-MM-dd
                // text, and the email as a list whose first entry's value is the address.
                Assert.True(await crm.UpdateMappedFieldsToCRM(values.ToList(), 2, 3, 4, _none));
                Assert.Equal(13, (int)Stored("organizations/2", "")[sector]); // the option id of the label
                Assert.Equal(new object[] { 20000.5m, "1990-01-02", "carla@northwind.example" },
                    new object[] { (decimal)Stored("deals/4", "")[budget], (string)Stored("persons/3", "")[birthday], (string)Stored("persons/3", "")["email"][0]["value"] });
                // With deal 999, which does not exist, the update returns false.
                Assert.False(await crm.UpdateMappedFieldsToCRM(values.Take(2).ToList(), 2, 3, 999, _none));
            }
        }

        [Fact]
        public async Task DealIsAddedWithItsBccAddressThenLostWithItsReason()
        {
            using (var data = new QuoteWerksData("<QuoteWerks />"))
            {
                CRMManager crm = Manager(data);
                // open deals of the person and of the organization, each once; lost and deleted ones left out
                var deals = await crm.GetDealsOpps(1, 1, _none);
                Assert.Equal(new[] { 1, 2, 9 }, deals.Select(d => d.Id).OrderBy(i => i));
                // Each deal carries its BCC address in cc_email.
                Assert.Equal("acme+deal1@pipedrivemail.com", deals.Single(d => d.Id == 1).cc_email);

                // Pipeline 2 reports DealProbability False.
                Assert.Equal(new[] { "1 Sales True", "2 Renewals False", "3 Partners True" }, (await crm.GetAllPipelines(_none)).Select(p => p.Id + " " + p.Name + " " + p.DealProbability));
                Assert.Equal(new[] { "1 Qualified 10", "2 Proposal made 50", "3 Negotiation 80" }, (await crm.GetStagesForPipeline(1, _none)).Select(t => t.Id + " " + t.Name + " " + t.DealProbability));
                // Pipeline 3 has no stages, and the result is an empty list, not null.
                Assert.Empty(await crm.GetStagesForPipeline(3, _none));

                var added = await crm.AddDealOpp(new DealOpportunity { Title = "Brightwater - winches", Value = 999.5m, Currency = "USD", PipelineId = 1, StageId = 1, Probability = 20, ExpectedCloseDate = new DateTime(2025, 9, 30), CompanyId = 1, ContactId = 1 }, _none);
                // The added deal's BCC address contains its new id, so it is checked against the
                // id the server assigned.
                Assert.Equal("acme+deal" + added.Id + "@pipedrivemail.com", added.cc_email);
                Assert.Equal(new object[] { 20, 1, 1, DealOppStatus.open }, new object[] { added.Probability, added.ContactId, added.CompanyId, added.Status });

                // The edit sets ProbabilityChange with probability 0 and sends no value or
                // currency. The lost deal still reads back 999.5 USD, so unsent fields keep their
                // values.
                Assert.True(await crm.EditDealOpp(new DealOpportunity { Id = added.Id, Title = added.Title, PipelineId = 1, StageId = 2, Status = DealOppStatus.lost, Probability = 0, ProbabilityChange = true, ExpectedCloseDate = new DateTime(2025, 10, 15), LostReason = "Went with a competitor" }, _none));
                var lost = await crm.GetDealOppById(added.Id, _none);
                Assert.Equal(new object[] { DealOppStatus.lost, 0, new DateTime(2025, 10, 15), "Went with a competitor", 999.5m, "USD", 2 },
                    new object[] { lost.Status, lost.Probability, lost.ExpectedCloseDate, lost.LostReason, lost.Value, lost.Currency, lost.StageId });
                // The reason given as text joins the list as id 3, after the two already there.
                Assert.Equal(new[] { "Price too high", "No budget this year", "Went with a competitor" }, crm.GetLostReasons().Select(r => r.Name));
                Assert.Equal(new[] { 1, 2, 3 }, crm.GetLostReasons().Select(r => r.Id));

                // Editing a missing deal returns false. Adding with an unknown stage returns a
                // deal with id 0 rather than throwing.
                Assert.False(await crm.EditDealOpp(new DealOpportunity { Id = 999, Status = DealOppStatus.won }, _none));
                Assert.Equal(0, (await crm.AddDealOpp(new DealOpportunity { Title = "No such stage", StageId = 99 }, _none)).Id);
            }
        }

        [Fact]
        public async Task QuoteLinkNoteIsPinnedAndFoundOnce()
        {
            using (var data = new QuoteWerksData("<QuoteWerks />"))
            {
                CRMManager crm = Manager(data);
                // Deal 1 already has a link note for its document number, while deal 2 has none
                // until the note is added.
                Assert.True(await crm.QuoteLinkNoteCreated(1, "QWQ1042", _none));
                Assert.False(await crm.QuoteLinkNoteCreated(2, "QWQ2001", _none));
                Assert.True(await crm.AddNote(new Note { DealId = 2, Content = "<p><a href=\"x?DocNo=QWQ2001\">Open Quote (QWQ2001)</a></p>", PinnedToDealFlag = true }, _none));
                Assert.True(await crm.QuoteLinkNoteCreated(2, "QWQ2001", _none));
                // The document number must match whole: QWQ200 is not found in a note for QWQ2001.
                Assert.False(await crm.QuoteLinkNoteCreated(2, "QWQ200", _none));
                // Read straight from the server: deal 2 holds exactly one note, and it is pinned.
                Assert.True((bool)Stored("notes", "deal_id=2").Single()["pinned_to_deal_flag"]);
                // Adding a note to a missing deal returns false.
                Assert.False(await crm.AddNote(new Note { DealId = 999, Content = "lost" }, _none));
            }
        }

        [Fact]
        public async Task PreviewPdfIsUploadedToTheDeal()
        {
            string pdf = Path.Combine(Path.GetTempPath(), "Quote_QWQ2001.pdf");
            // 3000 bytes in a repeating pattern. The stored file_size must equal this length.
            byte[] bytes = Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(pdf, bytes);
            // The finally block deletes the temporary file even when an assertion fails.
            try
            {
                using (var data = new QuoteWerksData("<QuoteWerks />"))
                {
                    CRMManager crm = Manager(data);
                    Assert.True(await crm.AddFileToDeal(1, pdf, _none));
                    JObject file = (JObject)Stored("files", "").Single();
                    // The stored name is the local file's name, and the file is attached to deal
                    // 1.
                    Assert.Equal(new object[] { "Quote_QWQ2001.pdf", bytes.Length, 1 }, new object[] { (string)file["file_name"], (int)file["file_size"], (int)file["deal_id"] });
                    // Uploading to a missing deal returns false.
                    Assert.False(await crm.AddFileToDeal(999, pdf, _none));
                }
            }
            finally { File.Delete(pdf); }
        }

        [Fact]
        public async Task ActivityIsAddedByTypeNameThenMarkedDoneAndDeleted()
        {
            using (var data = new QuoteWerksData("<QuoteWerks />"))
            {
                CRMManager crm = Manager(data);
                Assert.Equal(new[] { "1 Alex Morgan", "2 Jane Smith" }, (await crm.GetAllUsers(_none)).Select(u => u.Id + " " + u.Name)); // active ones
                // AddActivity takes the type by its name. The server stores a type key, site_visit
                // for Site visit, which is checked below.
                Assert.Equal(new[] { "Call", "Meeting", "Task", "Deadline", "Email", "Site visit" }, (await crm.GetActivityTypes(_none)).Select(t => t.Name));
                var due = new DateTime(2025, 7, 3, 15, 45, 0);
                // The duration is one day, two hours and thirty minutes. UserId 1 and AssigneeId 2
                // are both sent, and UserId reads back as 2.
                int id = await crm.AddActivity(new Activity { Title = "Site survey", Type = "Site visit", AssigneeId = 2, UserId = 1, DueDate = due, DueTimeSet = true, duration = new TimeSpan(1, 2, 30, 0), Note = "Bring the drawings", DealId = 2, Done = false }, _none);
                // The edit sends only the id and Done. Unlike on Odoo, the done activity stays
                // listed for the deal, with its title, type, due time, duration and note
                // unchanged.
                Assert.True(await crm.EditActivity(new Activity { Id = id, Done = true }, _none));
                var activity = (await crm.GetActivitiesForDeal(2, _none)).Single();
                Assert.Equal(new object[] { id, "Site survey", "Site visit", 2, due, true, new TimeSpan(1, 2, 30, 0), "Bring the drawings", true },
                    new object[] { activity.Id, activity.Title, activity.Type, activity.UserId, activity.DueDate, activity.DueTimeSet, activity.duration, activity.Note, activity.Done });
                Assert.Equal("site_visit", (string)Stored("activities", "deal_id=2").Single()["type"]);

                // A date-only DueDate with DueTimeSet false drops the time, and the duration then
                // reads back as null.
                Assert.True(await crm.EditActivity(new Activity { Id = id, DueDate = new DateTime(2025, 7, 4), DueTimeSet = false }, _none));
                activity = await crm.GetActivity(id, _none);
                Assert.Equal(new object[] { new DateTime(2025, 7, 4), false, null }, new object[] { activity.DueDate, activity.DueTimeSet, activity.duration });

                // After deletion the deal lists no activities.
                Assert.True(await crm.DeleteActivity(id, _none));
                Assert.Empty(await crm.GetActivitiesForDeal(2, _none));
            }
        }
    }
}
