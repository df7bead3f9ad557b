/*
 * Calls the ActiveCampaign client's entity services directly against the fixture's server, using
 * the seed's token. Each test builds its services on one client made in the constructor. Since the
 * store is shared across the class, a test that adds records either deletes them or checks only
 * what it added.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ActiveCampaignApi;
using Xunit;

namespace VeldaTro.Tests
{
    /// <summary>
    /// The ActiveCampaign services against the stand-in, with the seed's API token.
    /// </summary>
    public class ActiveCampaignTests : IClassFixture<CrmServerFixture>
    {
        /// <summary>
        /// The same seeded token the manager tests use.
        /// </summary>
        private const string Token = "9f3b1c7e5a2d4f6081b3c5e7a9d1f2b4c6e8a0d2f4b6c8e0a1c3e5b7d9f1a3c5e7b9d1f3";
        private readonly string _url;
        private readonly IActiveCampaignClient _client;

        public ActiveCampaignTests(CrmServerFixture crm)
        {
            _url = crm.Url;
            _client = new ActiveCampaignClient(_url, Token);
        }

        [Fact]
        public async Task ListsArePagedToTheEnd()
        {
            var contacts = new ACContactEntityService<ACContact>(_client);

            // GetAllAsync follows the pages until the server says none are left.
            var all = await contacts.GetAllAsync();
            // The page that starts after the first 20 of 27 contacts holds 27 - 20 = 7, so no more
            // items follow. The first page of 20 does leave more.
            var last = await contacts.GetAsync(20, 20);

            Assert.Equal(27, all.Select(c => c.Id).Distinct().Count());
            Assert.Equal(27, last.Meta.Total);
            Assert.Equal(7, last.Data.Count);
            Assert.False(last.MoreItemsInCollection);
            Assert.True((await contacts.GetAsync(0, 20)).MoreItemsInCollection);
        }

        [Fact]
        public async Task ContactSearchFindsMatchesOnEveryPageWithTheirFields()
        {
            var contacts = new ACContactEntityService<ACContact>(_client);
            var deals = new ACDealEntityService<ACDeal>(_client);

            // There are 23 matches, more than one page of 20, so FindAsync must read every page.
            var found = await contacts.FindAsync(new SearchTerm { Field = "search", Value = "acme.example" });
            var openAcmeDeals = await deals.Search(new SearchTerm { Field = "org", Value = "acme" });
            // Custom field values are read by contact id, and field 2 holds the city.
            var fields = await contacts.GetCustomFieldsByID(found.First(c => c.LastName == "Adams").Id);

            Assert.Equal(23, found.Count);
            Assert.All(found, c => Assert.Equal("Acme Corp", c.Orgname));
            Assert.Equal(new[] { 1, 2 }, openAcmeDeals.Select(d => d.Id).OrderBy(i => i));
            Assert.Equal("Springfield", fields.Single(f => f.Field == 2).Value.String);
        }

        [Fact]
        public async Task DealIsAddedToAPipelineStageAndEdited()
        {
            var pipelines = new ACPipelineEntityService<ACPipeline>(_client);
            var stages = new ACStageEntityService<ACStage>(_client);
            var deals = new ACDealEntityService<ACDeal>(_client);

            // The pipeline is found by title, and its stages come back in order.
            var sales = (await pipelines.GetAll()).Single(p => p.Title == "Sales");
            var salesStages = (await stages.GetStagesForPipeline(sales.Id)).ToList();
            // The quotes in the title check that escaping round-trips through the request and the
            // response.
            var added = await deals.AddDeal(new ACDeal
            {
                Title = "Quote \"Q-2001\"", Contact = 3, Account = 1, Currency = "usd",
                Group = sales.Id, Stage = salesStages[0].Id, Owner = 1, Status = 0, Value = 99900
            });
            // The object AddDeal returns already carries the new Id, so it can be edited and sent
            // back as it is.
            added.Stage = salesStages[1].Id;
            added.Value = 120000;
            added.Status = 1;
            await deals.EditDeal(added);
            var read = await deals.GetByID(added.Id);

            Assert.Equal(new[] { "To Contact", "Quote Sent", "Negotiation" }, salesStages.Select(s => s.Title));
            Assert.Equal("Quote \"Q-2001\"", read.Title);
            Assert.Equal(salesStages[1].Id, read.Stage);
            Assert.Equal(120000, read.Value);
            Assert.Equal(1, read.Status);
            Assert.Contains(await deals.OpenDealsForContact(1), d => d.Id == 1);
        }

        [Fact]
        public async Task AContactsOpenDealsLeaveOutItsWonAndLostDeals()
        {
            var contactDeals = new ACContactDealsAssociatedEntityService<ACDeal>(_client);

            // Contact 1 has deal 1 open.
            Assert.Equal(new[] { 1 }, (await contactDeals.GetOpenDeals(1)).Select(d => d.Id));
            Assert.Empty(await contactDeals.GetOpenDeals(24)); // its one deal is won
        }

        [Fact]
        public async Task TaskIsAddedDoneAndDeleted()
        {
            var tasks = new ACTaskEntityService<ACTask>(_client);
            var call = (await new ACTaskTypeEntityService<ACTaskType>(_client).GetAll()).Single(t => t.Title == "Call");

            // Relid is the deal id, and the task reads back with Reltype "Deal".
            int id = await tasks.AddTask(new ACTask
            {
                Relid = 2, Title = "Call about renewal", Note = "Ask for \"two\" years",
                DueDate = new DateTime(2024, 4, 2, 10, 0, 0), Assignee = 2, DealTasktype = call.Id
            });
            var added = await tasks.GetTask(id);
            // Only Id, Status and Title are sent, and the deal's task list shows the new status
            // and title.
            var edited = await tasks.EditTask(new ACTask { Id = id, Status = 1, Title = "Called about renewal" });
            var forDeal = await tasks.GetTasksForDeal(2);
            Assert.True(await tasks.DeleteTask(id));

            Assert.Equal(("Deal", "Ask for \"two\" years", call.Id), (added.Reltype, added.Note, added.DealTasktype.Value));
            Assert.True(edited.Success);
            Assert.Equal((1, "Called about renewal"), forDeal.Where(t => t.Id == id).Select(t => (t.Status.Value, t.Title)).Single());
            // Reading a deleted task throws rather than returning null.
            await Assert.ThrowsAnyAsync<Exception>(() => tasks.GetTask(id));
            Assert.DoesNotContain(await tasks.GetTasksForDeal(2), t => t.Id == id);
        }

        [Fact]
        public async Task WrongTokenIsRefused()
        {
            // The two services report a refused token differently: the read throws with 403 in its
            // message, while AddNote returns a result with Success false.
            var client = new ActiveCampaignClient(_url, "not-a-token");

            var read = await Assert.ThrowsAnyAsync<Exception>(() => new ACUserEntityService<ACUser>(client).GetUsers());
            var note = await new ACNoteEntityService<ACNote>(client).AddNote(new ACNote { Note = "x", Relid = 1 });

            Assert.Contains("403", read.Message);
            Assert.False(note.Success);
            Assert.Contains("not authorized", note.Message);
        }
    }
}
