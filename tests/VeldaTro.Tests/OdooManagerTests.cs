/*
 * Checks the CRM manager built for the Odoo back end against the server of the shared
 * CrmServerFixture: connection, contact search, addresses, opportunities, pipelines, activities,
 * notes and field lists. xUnit creates a new instance of the class for each test. The constructor
 * opens a QuoteWerks application on an empty document, saves company id 1 into the VeldaTro
 * settings, and then creates the manager through CrmManagers.Create. It asserts that the RPC
 * connection works before the test body runs. Dispose releases the document after each test, while
 * one fixture instance serves all tests of the class.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SOLRINEX.VeldaTro;
using SOLRINEX.XMLRPCV2.Concrete;
using Xunit;
using CRMManager = SOLRINEX.CRMManager.CRMManager;

namespace VeldaTro.Tests
{
    /// <summary>
    /// The CRM manager on Odoo against the stand-in, set up as the program does: the server,
    /// database and company (Acme Ltd, 1) in the settings, the user's login and API key.
    /// </summary>
    public class OdooManagerTests : IClassFixture<CrmServerFixture>, IDisposable
    {
        /// <summary>
        /// Credentials the manager logs in with. The key goes where a password would, and the
        /// connection test shows that changing either the key or the database name makes the
        /// connection check fail.
        /// </summary>
        internal const string Database = "acme", Login = "alice@acme.example", ApiKey = "c8d0851716e1a2c51b4a14d56c40bb6d1006f6c6";
        private readonly string _url;
        /// <summary>
        /// The document is created per instance and disposed in Dispose, so each test starts from a
        /// fresh empty QuoteWerks document.
        /// </summary>
        private readonly QuoteWerksData _data = new QuoteWerksData("<QuoteWerks />");
        private readonly QuoteWerks.Application _app;
        private readonly CRMManager _crm;

        public OdooManagerTests(CrmServerFixture server)
        {
            _url = server.Url;
            _app = _data.Connect();
            // Stores company 1 in the settings on the same application the manager is given. The
            // contact search test expects people of another company to be left out, which relies
            // on this setting.
            new VeldaTroSettings(_app) { CompanyId = 1 }.Save();
            // The second argument picks the back end by name. The Pipedrive tests build their
            // manager through the same factory.
            _crm = CrmManagers.Create(_app, "Odoo", _url, Database, Login, ApiKey);
            // If this fails, every test in the class fails before reaching its own assertions.
            Assert.True(_crm.RPCConnectionOK());
        }

        public void Dispose() => _data.Dispose();

        [Fact]
        public void ConnectionIsAcceptedWithTheApiKeyAndDatabaseOnly()
        {
            // Two users are counted and the logged-in user is id 2. A manager built with a
            // different key, or with a different database name, returns false from RPCConnectionOK
            // rather than throwing.
            Assert.Equal(2, _crm.CRMUsers);
            Assert.Equal(2, _crm.GetCurrentUser());
            Assert.False(CrmManagers.Create(_app, "Odoo", _url, Database, Login, "0000000000000000000000000000000000000000").RPCConnectionOK());
            Assert.False(CrmManagers.Create(_app, "Odoo", _url, "other", Login, ApiKey).RPCConnectionOK());
        }

        [Fact]
        public void ContactSearchListsCompaniesAndPeopleOnceWithinTheCompany()
        {
            // Brighton Traders and Tom Brown (company 2) and the addresses Accounts and Old site are
            // left out; Jane matches by name and by company but is listed once.
            var found = _crm.ContactSearch("h");
            // Each row prints as CompanyId/ContactId CompanyName/ContactName Phone, then trimmed.
            // A company row has contact id 0 and no contact name, and a person with no company has
            // company id 0 and an empty company name. The comparison pins the manager's own row
            // order, and the third row (index 2) also has its email checked.
            Assert.Equal(new[] { "1/2 Acme Ltd/Alice Archer", "3/0 Brightwater Ltd/ +1 503 555 0100", "3/4 Brightwater Ltd/Jane Smith +1 503 555 0101", "0/10 /Sam Bright +1 916 555 0120" },
                found.Select(r => $"{r.CompanyId}/{r.ContactId} {r.CompanyName}/{r.ContactName} {r.PrimaryPhone}".Trim()));
            Assert.Equal("jane@brightwater.example", found[2].PrimaryEmail);
        }

        [Fact]
        public void AddressesAreTheCompanysTheContactsAndTheCompanysOtherAddresses()
        {
            // The arguments are company 3, contact 4 and 0 for the third id. The list opens with
            // the company's own address, then the company's invoice and delivery addresses, and
            // ends with the contact's.
            var addresses = _crm.GetAllAddresses(3, 4, 0);
            Assert.Equal(new[] { "Company", "Invoice", "Delivery", "Contact" }, addresses.Select(a => a.AddressType));
            var company = addresses[0];
            // Missing parts come back as empty strings, as Address2 does here, not as null.
            Assert.Equal(new[] { "12 Harbour Road", "", "Portland", "OR", "97201", "United States", "+1 503 555 0100" },
                new[] { company.Address1, company.Address2, company.City, company.State, company.PostalCode, company.Country, company.Phone });
            // FormattedAddress puts street, then city, state and postal code joined by spaces,
            // then country, on lines separated by CRLF. The empty Address2 gets no line.
            Assert.Equal("12 Harbour Road\r\nPortland OR 97201\r\nUnited States", company.FormattedAddress);
            Assert.Equal("40 Harbour Road", addresses[2].Address2);
            Assert.Equal("+1 503 555 0199", addresses[3].Mobile);
        }

        [Fact]
        public void DealIsAddedListedWonAndLostWithANewReason()
        {
            // No UserId is set on the new deal, yet it comes back with user 2, the logged-in user,
            // and with status open.
            var added = _crm.AddDealOpp(new DealOpportunity { Title = "Brightwater - valves", PipelineId = 1, StageId = 1, Value = 1250.5m, Currency = "USD",
                Probability = 20, ExpectedCloseDate = new DateTime(2025, 8, 15), CompanyId = 3, ContactId = 4 });
            Assert.Equal(new object[] { "Brightwater - valves", 1250.5m, "USD", 20, new DateTime(2025, 8, 15), DealOppStatus.open, 3, 4, 2 },
                new object[] { added.Title, added.Value, added.Currency, added.Probability, added.ExpectedCloseDate, added.Status, added.CompanyId, added.ContactId, added.UserId });
            // AddTime must fall within one minute of the local clock, so the returned deal carries
            // its creation time.
            Assert.True(DateTime.Now - added.AddTime < TimeSpan.FromMinutes(1));
            // the contact's open opportunities: not the lost one (3)
            Assert.Equal(new[] { 1, 2, added.Id }, _crm.GetDealsOpps(3, 4).Select(d => d.Id));

            // Builds the edit sent for both outcomes: a new title, stage 3, user 3 and the same
            // company and contact. Only status and probability differ between the won and lost
            // edits, and Value, Currency and ExpectedCloseDate are left unset.
            Func<DealOppStatus, int?, DealOpportunity> edit = (status, probability) => new DealOpportunity { Id = added.Id, Title = "Brightwater - 30 valves",
                PipelineId = 1, StageId = 3, CompanyId = 3, ContactId = 4, UserId = 3, Status = status, Probability = probability };
            var won = edit(DealOppStatus.won, 100);
            // Only the won edit sets value and currency. The lost deal still reads back 1800
            // later, so the lost edit does not clear them.
            won.Value = 1800m;
            won.Currency = "USD";
            Assert.True(_crm.EditDealOpp(won));
            var deal = _crm.GetDealOppById(added.Id);
            // The edit asked for stage 3, yet the won deal reads back stage 5, the Won stage
            // listed for pipeline 1. The close date, which was not sent, is kept. A won deal no
            // longer appears among the contact's open deals.
            Assert.Equal(new object[] { "Brightwater - 30 valves", 1800m, 100, 5, DealOppStatus.won, 3, new DateTime(2025, 8, 15) },
                new object[] { deal.Title, deal.Value, deal.Probability, deal.StageId, deal.Status, deal.UserId, deal.ExpectedCloseDate });
            Assert.DoesNotContain(added.Id, _crm.GetDealsOpps(3, 4).Select(d => d.Id));

            var lost = edit(DealOppStatus.lost, 0);
            // The lost reason is given only as text, with no id.
            lost.LostReason = "Chose a competitor";
            Assert.True(_crm.EditDealOpp(lost));
            deal = _crm.GetDealOppById(added.Id);
            // The lost deal keeps stage 3 from the edit, value 1800 from the earlier won edit, and
            // probability 0.
            Assert.Equal(new object[] { DealOppStatus.lost, 3, 1800m, 0 }, new object[] { deal.Status, deal.StageId, deal.Value, deal.Probability });
            // The deal's LostReasonId equals the id of the one reason with that name, so the
            // manager resolves or creates the reason from its text.
            Assert.Equal(deal.LostReasonId, _crm.GetLostReasons().Single(r => r.Name == "Chose a competitor").Id);
        }

        [Fact]
        public void PipelinesAreTheActiveTeamsWithTheirAndTheSharedStages()
        {
            // Each pipeline prints as id, name and DealProbability, and both report True.
            Assert.Equal(new[] { "1 Sales True", "2 Website True" }, _crm.GetAllPipelines().Select(p => $"{p.Id} {p.Name} {p.DealProbability}"));
            // Pipeline 1 lists stages 1, 2, 3 and 5 with no stage 4, each with probability 0.
            Assert.Equal(new[] { "1 New 0", "2 Qualified 0", "3 Proposition 0", "5 Won 0" }, _crm.GetStagesForPipeline(1).Select(s => $"{s.Id} {s.Name} {s.DealProbability}"));
        }

        [Fact]
        public async Task ActivityIsAddedEditedMarkedDoneAndDeleted()
        {
            // The type names and user ids listed here are the ones the activity below uses.
            Assert.Equal(new[] { "Email", "Call", "Meeting", "To-Do" }, _crm.GetActivityTypes().Select(t => t.Name));
            Assert.Equal(new[] { "Alice Archer alice@acme.example", "Bob Baker bob@acme.example" }, _crm.GetAllUsers().Select(u => $"{u.Name} {u.Email}"));

            // UserId 2 and AssigneeId 3 are both sent, but UserId reads back as 3, so the assignee
            // is the stored user. The time of day is not kept: DueDate reads back as the date
            // alone and DueTimeSet as false.
            int id = await _crm.AddActivity(new Activity { Title = "Call about the valves", Type = "Call", UserId = 2, AssigneeId = 3, DueDate = new DateTime(2025, 7, 1, 14, 30, 0),
                DueTimeSet = true, Note = "Ask for the drawing", DealId = 1, Done = false }, CancellationToken.None);
            var activity = _crm.GetActivity(id);
            Assert.Equal(new object[] { "Call about the valves", "Call", 3, new DateTime(2025, 7, 1), false, "Ask for the drawing", false, 1 },
                new object[] { activity.Title, activity.Type, activity.UserId, activity.DueDate, activity.DueTimeSet, activity.Note, activity.Done, activity.DealId });

            // The edit sends no Note and no DealId. The note still reads back unchanged, so the
            // edit does not clear it.
            Assert.True(await _crm.EditActivity(new Activity { Id = id, Title = "Meet about the valves", Type = "Meeting", AssigneeId = 2, DueDate = new DateTime(2025, 7, 2) }, CancellationToken.None));
            activity = _crm.GetActivity(id);
            Assert.Equal(new object[] { "Meet about the valves", "Meeting", 2, new DateTime(2025, 7, 2), "Ask for the drawing" },
                new object[] { activity.Title, activity.Type, activity.UserId, activity.DueDate, activity.Note });
            // The new activity is listed for deal 1 after the two already there.
            Assert.Equal(new[] { 1, 2, id }, _crm.GetActivitiesForDeal(1).Select(a => a.Id));

            // done activities leave Odoo's list
            Assert.True(await _crm.EditActivity(new Activity { Id = id, Done = true }, CancellationToken.None));
            // Deleting activity 1 after marking the new one done leaves only activity 2 listed for
            // the deal.
            Assert.True(await _crm.DeleteActivity(1, CancellationToken.None));
            Assert.Equal(new[] { 2 }, _crm.GetActivitiesForDeal(1).Select(a => a.Id));
        }

        [Fact]
        public async Task NoteIsPostedOnTheOpportunity()
        {
            // AddNote only reports success. The next lines read the message back through a
            // separate RpcContext on mail.message, built on its own connection with the same
            // credentials.
            Assert.True(await _crm.AddNote(new Note { DealId = 2, Content = "<p>Quote QWQ1001 sent</p>" }, CancellationToken.None));
            var messages = new RpcContext(new RpcConnection(new RpcConnectionSetting { ServerUrl = _url, DbName = Database, DbUser = Login, DbPassword = ApiKey, ImmediateLogin = true }), "mail.message");
            messages.RpcFilter.And().Equal("model", "crm.lead").Equal("res_id", 2);
            // The filter must match exactly one message, and its body must be the HTML that was
            // sent.
            Assert.Equal("<p>Quote QWQ1001 sent</p>", messages.Execute().Single().GetField("body").Value);
        }

        [Fact]
        public async Task FieldsOfContactsAndOpportunitiesForMappings()
        {
            // GetFields covers both entities. The field helper picks the one field with that
            // entity and key and prints its name, type, writable and custom flags, and Single
            // fails if none or several match.
            var fields = (await _crm.GetFields(CancellationToken.None)).ToList();
            Func<string, string, string> field = (entity, key) => fields.Where(f => f.Entity == entity && f.Key == key)
                .Select(f => $"{f.Name} {f.FieldType} {f.Writable} {f.CustomField}").Single();
            Assert.Equal("Street char True False", field("Contact", "street"));
            // parent_name and create_date are reported not writable. The key starting with x_ is
            // flagged custom, and its name, X Po Number, is the key with underscores turned to
            // spaces and each word capitalised.
            Assert.Equal("Parent Name char False False", field("Contact", "parent_name"));
            Assert.Equal("Expected Revenue monetary True False", field("Opportunity", "expected_revenue"));
            Assert.Equal("Create Date datetime False False", field("Opportunity", "create_date"));
            Assert.Equal("X Po Number char True True", field("Opportunity", "x_po_number"));
        }
    }
}
