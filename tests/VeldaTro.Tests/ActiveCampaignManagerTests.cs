/*
 * Runs the CRM manager's ActiveCampaign side against the server that CrmServerFixture starts from
 * the seed file, with each manager built through CrmManagers.Create so the CRM name and URL pass
 * through saved settings first. xunit makes a new instance per test, so each test gets a fresh
 * QuoteWerksData with an empty root, connects it to get the application object and disposes it
 * afterwards. The server's store lives as long as the class fixture, so whatever one test writes
 * stays there for the others. Tests therefore assert on seeded records or on records they create
 * themselves, such as a new deal, activity or note.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SOLRINEX.VeldaTro;
using Xunit;
using CRMManager = SOLRINEX.CRMManager.CRMManager;

namespace VeldaTro.Tests
{
    /// <summary>
    /// The CRM manager's ActiveCampaign side against the stand-in, built as the program builds it.
    /// </summary>
    public class ActiveCampaignManagerTests : IClassFixture<CrmServerFixture>, IDisposable
    {
        /// <summary>
        /// The seed's API token, which the server accepts.
        /// </summary>
        private const string Token = "9f3b1c7e5a2d4f6081b3c5e7a9d1f2b4c6e8a0d2f4b6c8e0a1c3e5b7d9f1a3c5e7b9d1f3";
        /// <summary>
        /// A second token the server accepts, but its manager ends up with DisableDeals set, as the
        /// first test shows.
        /// </summary>
        private const string TokenWithoutDeals = "5d2e8f4a6c0b1d3e5f7a9c2b4d6e8f0a1b3c5d7e9f2a4c6b8d0e1f3a5b7c9d2e4f6a8b0c";
        /// <summary>
        /// Passed as the cancellation token to every manager call.
        /// </summary>
        private static readonly CancellationToken None = CancellationToken.None;
        private readonly CrmServerFixture _crm;
        private readonly QuoteWerksData _data = new QuoteWerksData("<QuoteWerks />");
        private readonly QuoteWerks.Application _app;
        private readonly CRMManager _manager;

        public ActiveCampaignManagerTests(CrmServerFixture crm)
        {
            _crm = crm;
            // Must run before Manager, because CrmManagers.Create saves and rereads the settings
            // through _app.
            _app = _data.Connect();
            _manager = Manager(Token);
        }

        public void Dispose() => _data.Dispose();

        /// <summary>
        /// The server URL goes in as the account, account2 and the user are empty, and the token is
        /// the API token.
        /// </summary>
        private CRMManager Manager(string token) => CrmManagers.Create(_app, "ActiveCampaign", _crm.Url, "", "", token);

        private static AddressGroup Group(int id, string name, string entity, params string[] keys)
        {
            // Keys fill the twelve fields in the order Address1 to FaxExt, and any position past
            // the keys given gets "***None***". For example, Group(3, "Site", "Deal", "1") maps
            // only Address1.
            AddressField[] f = Enumerable.Range(0, 12).Select(i => new AddressField("", i < keys.Length ? keys[i] : "***None***")).ToArray();
            return new AddressGroup
            {
                Id = id, AddressGroupName = name, Entity = entity, Address1 = f[0], Address2 = f[1], Address3 = f[2], City = f[3], State = f[4],
                PostalCode = f[5], Country = f[6], Phone = f[7], PhoneExt = f[8], Mobile = f[9], Fax = f[10], FaxExt = f[11]
            };
        }

        [Fact]
        public async Task ConnectionIsAcceptedWithTheTokenAndDealsMayBeRefused()
        {
            // Each Manager call saves the same CRM name and URL again, so building this second
            // manager leaves _manager's settings unchanged.
            CRMManager withoutDeals = Manager(TokenWithoutDeals);

            Assert.True(await _manager.ConnectionOK());
            // The server reports 3 users, and deals stay enabled for the seed token.
            Assert.Equal((3, false), (_manager.CRMUsers, _manager.DisableDeals));
            Assert.True(await withoutDeals.ConnectionOK());
            Assert.True(withoutDeals.DisableDeals);
            // An unknown token makes ConnectionOK return false rather than throw.
            Assert.False(await Manager("not-a-token").ConnectionOK());
        }

        [Fact]
        public async Task ContactSearchFindsPeopleOrCompaniesWithTheirContacts()
        {
            // A contact lookup for a person with no account gives an empty company name and
            // CompanyId 0.
            var person = (await _manager.ContactSearch("sato", LookupType.Contact, None)).Single();
            var acme = await _manager.ContactSearch("acme", LookupType.Company, None);
            var stark = (await _manager.ContactSearch("stark", LookupType.Company, None)).Single();

            Assert.Equal(("", "Elena Sato", "elena.sato@mail.example", "+1 555 0227", 27, 0),
                (person.CompanyName, person.ContactName, person.PrimaryEmail, person.PrimaryPhone, person.ContactId, person.CompanyId));
            // There are more matches than the 20 a page holds, so 23 distinct ids prove later
            // pages were fetched.
            Assert.Equal(23, acme.Select(r => r.ContactId).Distinct().Count()); // every page of the account's contacts
            Assert.All(acme, r => Assert.Equal(("Acme Corp", 1), (r.CompanyName, r.CompanyId)));
            // An account with no contacts still comes back as one row, with an empty contact name
            // and ContactId 0.
            Assert.Equal(("Stark Industries", "", 0, 5), (stark.CompanyName, stark.ContactName, stark.ContactId, stark.CompanyId));
        }

        [Fact]
        public async Task AddressesAreBuiltFromTheAddressGroupsOfTheRecordsGiven()
        {
            // The groups are saved through the settings and then read back at the next call by a
            // fresh AddressGroups, so the test also covers the round trip.
            var groups = new AddressGroups(_app, _manager);
            // Both "***None***" and "" leave a field empty. Here Address2, Address3 and State come
            // back as "", and Phone, left at the default, is "" too.
            groups.Add(Group(1, "Head Office", "Account", "1", "***None***", "", "2", "***None***", "3", "4"));
            groups.Add(Group(2, "Home", "Contact", "1", "", "", "2", "3", "4", "5", "phone"));
            groups.Add(Group(3, "Site", "Deal", "1"));
            groups.Save();

            var addresses = await _manager.GetAllAddresses(1, 1, 0, new AddressGroups(_app, _manager), None);

            Assert.Equal(new[] { "Head Office", "Home" }, addresses.Select(a => a.AddressType)); // no deal given
            var office = addresses[0];
            Assert.Equal(("500 Industrial Road", "", "Springfield", "", "62702", "United States", ""),
                (office.Address1, office.Address2, office.City, office.State, office.PostalCode, office.Country, office.Phone));
            // FormattedAddress joins the non-empty parts with CRLF. The Home group maps Address2
            // and Address3 to "", so they are left out and five lines remain.
            Assert.Equal("12 Main Street\r\nSpringfield\r\nIL\r\n62701\r\nUnited States", addresses[1].FormattedAddress);
            // The key "phone" sits at index 7 of the group, which is the Phone field.
            Assert.Equal("+1 555 0101", addresses[1].Phone);
        }

        [Fact]
        public async Task DealIsAddedListedWonAndLost()
        {
            // The seeded deal is read before anything changes, so its values are still those of
            // the seed.
            var seeded = await _manager.GetDealOppById(1, None);
            // No UserId is given, yet the deal comes back with UserId 1, as the assertions below
            // check.
            var added = await _manager.AddDealOpp(new DealOpportunity { Title = "Quote QWQ2001", Value = 1234.56m, Currency = "USD", PipelineId = 1, StageId = 1, CompanyId = 1, ContactId = 3 }, None);
            var forContact = await _manager.GetDealsOpps(1, 3, None);
            // ContactId 0 lists every open deal of the account: seeded deals 1 and 2 plus the new
            // one.
            var forCompany = await _manager.GetDealsOpps(1, 0, None);
            // An edit changes only the fields it sets. Value, Currency and ContactId are left out
            // here and stay 1234.56, USD and 3.
            Assert.True(await _manager.EditDealOpp(new DealOpportunity { Id = added.Id, Title = "Quote QWQ2001", PipelineId = 1, StageId = 2, UserId = 2, Status = DealOppStatus.won }, None));
            var won = await _manager.GetDealOppById(added.Id, None);
            // Title and StageId are left out here and keep the values from the won edit.
            Assert.True(await _manager.EditDealOpp(new DealOpportunity { Id = added.Id, Value = 99.5m, Currency = "EUR", Status = DealOppStatus.lost }, None));
            var lost = await _manager.GetDealOppById(added.Id, None);

            Assert.Equal((12500m, "USD", DealOppStatus.open, 1, 2), (seeded.Value, seeded.Currency, seeded.Status, seeded.PipelineId, seeded.StageId));
            Assert.Equal((1234.56m, "USD", DealOppStatus.open, 1, 3, 1), (added.Value, added.Currency, added.Status, added.CompanyId, added.ContactId, added.UserId));
            Assert.Contains(forContact, d => d.Id == added.Id);
            Assert.Equal(new[] { 1, 2, added.Id }, forCompany.Select(d => d.Id).OrderBy(i => i));
            Assert.Equal((DealOppStatus.won, 2, 1234.56m, "USD", 2, 3), (won.Status, won.StageId, won.Value, won.Currency, won.UserId, won.ContactId));
            Assert.Equal((DealOppStatus.lost, 99.5m, "EUR", "Quote QWQ2001", 2), (lost.Status, lost.Value, lost.Currency, lost.Title, lost.StageId));
            Assert.DoesNotContain(await _manager.GetDealsOpps(1, 3, None), d => d.Id == added.Id); // only open deals
        }

        [Fact]
        public async Task PipelinesHaveTheirStages()
        {
            // Both pipelines come back with DealProbability false.
            var pipelines = (await _manager.GetAllPipelines(None)).ToList();
            // Only pipeline 2's stages are returned, in order.
            var stages = await _manager.GetStagesForPipeline(2, None);

            Assert.Equal(new[] { (1, "Sales", false), (2, "Renewals", false) }, pipelines.Select(p => (p.Id, p.Name, p.DealProbability)));
            Assert.Equal(new[] { (4, "Due"), (5, "Renewed") }, stages.Select(s => (s.Id, s.Name)));
        }

        [Fact]
        public async Task ActivityIsAddedEditedDoneAndDeleted()
        {
            var due = new DateTime(2024, 4, 2, 10, 0, 0);
            // UserId 1 and AssigneeId 2 are given, yet the activity reads back with UserId 2.
            int id = await _manager.AddActivity(new Activity { Title = "Call about the quote", Type = "Call", UserId = 1, AssigneeId = 2, AssignedDate = DateTime.UtcNow, DueDate = due, DueTimeSet = true, duration = TimeSpan.FromMinutes(30), Note = "Ask about delivery", DealId = 2, Done = false }, None);
            var added = await _manager.GetActivity(id, None);
            Assert.True(await _manager.EditActivity(new Activity { Id = id, Title = "Meet about the quote", Type = "Meeting", AssigneeId = 3, DueDate = due.AddDays(1), duration = TimeSpan.FromHours(1), Note = "On site", Done = false }, None));
            var edited = await _manager.GetActivity(id, None);
            // An edit that sets only Done keeps the title, type and due date of the previous edit.
            Assert.True(await _manager.EditActivity(new Activity { Id = id, Done = true }, None));
            // GetActivitiesForDeal also lists activities marked done.
            var done = (await _manager.GetActivitiesForDeal(2, None)).Single(a => a.Id == id);
            Assert.True(await _manager.DeleteActivity(id, None));

            Assert.Equal(("Call", 2, due, TimeSpan.FromMinutes(30), false, 2), (added.Type, added.UserId, added.DueDate.Value, added.duration.Value, added.Done.Value, added.DealId));
            Assert.Equal(("Meet about the quote", "Meeting", 3, due.AddDays(1), TimeSpan.FromHours(1), "On site"),
                (edited.Title, edited.Type, edited.AssigneeId, edited.DueDate.Value, edited.duration.Value, edited.Note));
            Assert.Equal((true, "Meet about the quote", "Meeting", due.AddDays(1)), (done.Done.Value, done.Title, done.Type, done.DueDate.Value));
            Assert.DoesNotContain(await _manager.GetActivitiesForDeal(2, None), a => a.Id == id);
        }

        [Fact]
        public async Task NoteIsAddedAndItsQuoteLinkSeen()
        {
            Assert.False(await _manager.QuoteLinkNoteCreated(2, "QWQ1001", None));
            // The note's HTML link carries the document number both in its query and in its text.
            Assert.True(await _manager.AddNote(new Note { DealId = 2, Content = "<p><a href=\"http://www.qwcontent.com/QuoteWerksURLProtocolRedirector.aspx?RedirectorAction=opendocument?DocNo=QWQ1001\" target=\"_blank\">Open Quote Office (QWQ1001) </a></p>", PinnedToDealFlag = true }, None));

            Assert.True(await _manager.QuoteLinkNoteCreated(2, "QWQ1001", None));
            // "QWQ100" appears inside the note text, but it is only part of the number, so it is
            // not taken as a match.
            Assert.False(await _manager.QuoteLinkNoteCreated(2, "QWQ100", None));
            // The note belongs to deal 2, so deal 1 does not see the link.
            Assert.False(await _manager.QuoteLinkNoteCreated(1, "QWQ1001", None));
        }

        [Fact]
        public async Task MappedFieldsAreOfferedReadAndWrittenBack()
        {
            // The manager's filter strings are applied with DataTable.Select, so the columns must
            // carry these names.
            var offered = new DataTable();
            offered.Columns.Add("CRMEntity");
            offered.Columns.Add("CRMKey");
            offered.Columns.Add("CRMFieldType");
            foreach (Field f in await _manager.GetFields(None))
                offered.Rows.Add(f.Entity, f.Key, f.FieldType);
            Assert.Equal(14, offered.Select(_manager.StringFilterText).Length); // contact's own 4 and 5 custom, account's 4, deal's 1
            // Of all the offered fields, only the deal's field 2 is a date.
            Assert.Equal(new[] { "Deal 2" }, offered.Select(_manager.DateFilterText).Select(r => r[0] + " " + r[1]));

            var link = new DataLink(_app, _manager);
            // These become five RetrieveSoldTo mappings, F0 to F4, with Ids 1 to 5.
            var fields = new[] { ("Contact", "2", qwType.qwText), ("Contact", "phone", qwType.qwText), ("Account", "2", qwType.qwText), ("Deal", "1", qwType.qwText), ("Deal", "2", qwType.qwDate) };
            for (int i = 0; i < fields.Length; i++)
                link.Add(new Mapping { Id = i + 1, Action = "RetrieveSoldTo", QuoteWerksField = "F" + i, QuoteWerksLabel = "Field " + i, CRMEntity = fields[i].Item1, CRMKey = fields[i].Item2, DataType = fields[i].Item3, CRMWritable = true });
            link.Add(new Mapping { Id = 6, Action = "SaveDocument", QuoteWerksField = "DocNo", QuoteWerksLabel = "Doc No", CRMEntity = "Deal", CRMKey = "1", DataType = qwType.qwText, CRMWritable = true });
            link.Save();
            // A fresh DataLink reads the saved mappings back. The last argument is the deal, and 0
            // at the end of the test means no deal.
            Func<Task<List<Mapping>>> read = () => _manager.GetMappedFields(new DataLink(_app, _manager), 4, 24, 1, None);
            var before = await read();

            var values = new List<Mapping>
            {
                new Mapping { CRMEntity = "Contact", CRMKey = "2", DataType = qwType.qwText, StringValue = "Shelbyville" },
                new Mapping { CRMEntity = "Contact", CRMKey = "phone", DataType = qwType.qwText, StringValue = "+1 555 0199" },
                new Mapping { CRMEntity = "Account", CRMKey = "2", DataType = qwType.qwText, StringValue = "Capital City" },
                new Mapping { CRMEntity = "Deal", CRMKey = "1", DataType = qwType.qwText, StringValue = "QWQ2002" },
                new Mapping { CRMEntity = "Deal", CRMKey = "2", DataType = qwType.qwDate, StringValue = "2024/05/31", DateValue = new DateTime(2024, 5, 31) },
            };
            // All five values are written, including the date given as both a string and a
            // DateValue.
            Assert.True(await _manager.UpdateMappedFieldsToCRM(values, 4, 24, 1, None));
            var after = await read();

            // the deal's close date is empty at first, and the SaveDocument row is not read
            Assert.Equal(new[] { "Cypress Creek", "+1 555 0224", "Berlin", "Q1001" }, before.Select(m => m.StringValue));
            Assert.All(before, m => Assert.Equal("RetrieveSoldTo", m.Action));
            // The date is written with slashes and read back as year-month-day with dashes.
            Assert.Equal(new[] { "Shelbyville", "+1 555 0199", "Capital City", "QWQ2002", "2024-05-31" }, after.Select(m => m.StringValue));
            // The value read back keeps the QuoteWerks field, label and type from the saved link.
            Assert.Equal(("F4", "Field 4", qwType.qwDate, new DateTime(2024, 5, 31)), (after[4].QuoteWerksField, after[4].QuoteWerksLabel, after[4].DataType, after[4].DateValue));
            Assert.False(await _manager.UpdateMappedFieldsToCRM(values.Skip(3).ToList(), 4, 24, 0, None)); // no deal to write to
        }
    }
}
