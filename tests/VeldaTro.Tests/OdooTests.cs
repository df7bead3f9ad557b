/*
 * Calls the lower-level Odoo classes OdooClient, OdooContacts, OdooCRM and OdooSales directly
 * against the shared fixture server, without going through the CRM manager. Each test builds the
 * classes it needs on the client's one RpcConnection. The Ids helper turns the returned records
 * into their id values in the order returned, so the assertions pin result order as well as
 * content.
 */
using System.Collections.Generic;
using System.Linq;
using SOLRINEX.OdooAPI;
using SOLRINEX.XMLRPCV2.Concrete;
using Xunit;

namespace VeldaTro.Tests
{
    /// <summary>The Odoo classes (SOLRINEX.OdooAPI) through their XML-RPC client against the stand-in.</summary>
    public class OdooTests : IClassFixture<CrmServerFixture>
    {
        private const string Database = "acme", Login = "alice@acme.example", ApiKey = "c8d0851716e1a2c51b4a14d56c40bb6d1006f6c6";
        private readonly string _url;
        private readonly OdooClient _client;

        public OdooTests(CrmServerFixture server)
        {
            _url = server.Url;
            _client = new OdooClient(_url, Database, Login, ApiKey);
        }

        /// <summary>
        /// Casts each record's id field to int. A record without an id field, or with a value that
        /// is not an int, fails the test.
        /// </summary>
        private static int[] Ids(IEnumerable<RpcRecord> records) => records.Select(r => (int)r.GetField("id").Value).ToArray();

        [Fact]
        public void LoginIsAcceptedWithTheApiKeyOnly()
        {
            Assert.True(_client.ConnectionOK);
            Assert.Equal(2, _client.GetCurrentUser());
            Assert.Equal(2, _client.GetUserCount()); // active internal users: no portal, new or archived user
            Assert.False(new OdooClient(_url, Database, Login, "0000000000000000000000000000000000000000").ConnectionOK);
        }

        [Fact]
        public void ContactSearchFindsNamesAndCompanyPeopleAndKeepsOnlyTheCompanyAsked()
        {
            // SearchContacts takes a search term and an optional company id. With company 1, the
            // records of company 2 drop out, while contact 10, which has no company, is kept.
            var contacts = new OdooContacts(_client.RpcConnection);
            // by name, then people under a matching company (the unnamed delivery address 6 and the archived 14 left out)
            Assert.Equal(new[] { 3, 8, 10, 4, 5, 7, 9 }, Ids(contacts.SearchContacts("bright")));
            // 8 and 9 belong to company 2; 10 has no company and stays
            Assert.Equal(new[] { 3, 10, 4, 5, 7 }, Ids(contacts.SearchContacts("bright", 1)));
        }

        [Fact]
        public void CompanyAddressesAreTheCompanyAndItsNonBlankAddresses()
        {
            var addresses = new OdooContacts(_client.RpcConnection).GetAddresses(3, 0);
            Assert.Equal(new[] { 3, 5, 6 }, Ids(addresses)); // not contact 4, not the blank address 7
            // state_id comes back as an id and name pair, as Odoo many2one fields do over XML-RPC.
            // GetStateCode maps the id to its code and returns an empty string for id 0.
            var state = (object[])addresses[1].GetField("state_id").Value;
            Assert.Equal("Oregon", state[1]);
            Assert.Equal("OR", _client.GetStateCode((int)state[0]));
            Assert.Equal("", _client.GetStateCode(0));

            // an address holding only its state is not blank
            var stateOnly = new RpcRecord(_client.RpcConnection, "res.partner", -1, new[] { new RpcField { FieldName = "parent_id", Value = 11 },
                new RpcField { FieldName = "type", Value = "other" }, new RpcField { FieldName = "state_id", Value = 1 } });
            // The record is built with id -1 and has no id yet. Saving adds it on the server, and
            // its new id is then read from the same record.
            stateOnly.Save();
            // Partner 11 lists itself first, then the address that holds only a state.
            Assert.Equal(new[] { 11, (int)stateOnly.GetField("id").Value }, Ids(new OdooContacts(_client.RpcConnection).GetAddresses(11, 0)));
        }

        [Fact]
        public void ACurrencysNameIsReadFromItsId()
        {
            var contacts = new OdooContacts(_client.RpcConnection);
            // Round trip: the currency code maps to an id, and that id maps back to the same code.
            Assert.Equal("USD", contacts.GetCurrency(contacts.GetCurrencyId("USD")));
        }

        [Fact]
        public void OpportunitiesAndStages()
        {
            var crm = new OdooCRM(_client.RpcConnection);
            Assert.Equal("Brightwater - spare parts", crm.GetOpportunity(3).GetField("name").Value); // archived
            // Contact 4 lists opportunities 1 and 2 only. The archived opportunity 3 is left out,
            // although GetOpportunity still reads it by id.
            Assert.Equal(new[] { 1, 2 }, Ids(crm.GetOpportunitiesByContactID(4)));
            // shared stages and team 1's own stage, in sequence; team 2's Demo dropped
            Assert.Equal(new[] { 1, 2, 3, 5 }, Ids(crm.GetStagesByTeam(1)));
        }

        [Fact]
        public void LostReasonIsAdded()
        {
            var crm = new OdooCRM(_client.RpcConnection);
            // AddLostReason returns the new record, and its id is read from that record.
            int id = (int)crm.AddLostReason("Chose a competitor").GetField("id").Value;
            Assert.Equal("Chose a competitor", crm.GetLostReason(id).GetField("name").Value);
            // After the addition the list holds 4 reasons.
            Assert.Equal(4, crm.LostReasons().Count);
        }

        [Fact]
        public void QuotesAreFilteredByOpportunity()
        {
            var sales = new OdooSales(_client.RpcConnection);
            // GetQuotes(4, 0) returns quotes 1 to 3. With a second argument of 1 only quote 1
            // remains, so that argument narrows the result to one opportunity.
            Assert.Equal(new[] { 1, 2, 3 }, Ids(sales.GetQuotes(4, 0)));
            Assert.Equal(new[] { 1 }, Ids(sales.GetQuotes(4, 1)));
        }
    }
}
