using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CrmServer
{
    /// <summary>
    /// Stand-in for ActiveCampaign's API v3 (https://youraccount.api-us1.com/api/3/), not the
    /// service: the resources VeldaTro's ActiveCampaignApi services call, answered in the API's own
    /// shapes from an in-memory store seeded from the "activecampaign" section of the seed (one
    /// array per resource, plus "apiTokens": token → user id). Only the seeded tokens are let in.
    /// Lists take offset/limit (20 by default, at most 100), orders[field], search, filters[...] and
    /// plain field=value parameters; records are created, changed and deleted in the store. The
    /// tokens in "tokensWithoutDeals" stand for a plan without deals: their deal resources answer 403.
    /// </summary>
    public class ActiveCampaignApi : IApi
    {
        private const string Root = "/api/3/";

        // Resource (URL path and list key) → key of one record in an answer.
        private static readonly Dictionary<string, string> Single = new Dictionary<string, string>
        {
            { "accounts", "account" }, { "contacts", "contact" }, { "deals", "deal" },
            { "dealGroups", "dealGroup" }, { "dealStages", "dealStage" }, { "dealTasks", "dealTask" },
            { "dealTasktypes", "dealTasktype" }, { "notes", "note" }, { "users", "user" },
            { "fields", "field" }, { "fieldValues", "fieldValue" },
            { "accountCustomFieldMeta", "accountCustomFieldMetum" }, { "accountCustomFieldData", "accountCustomFieldDatum" },
            { "dealCustomFieldMeta", "dealCustomFieldMetum" }, { "dealCustomFieldData", "dealCustomFieldDatum" },
            { "eventTrackingEvents", "eventTrackingEvent" },
        };

        private readonly Dictionary<string, List<JObject>> _store = new Dictionary<string, List<JObject>>();
        private readonly JObject _tokens;
        private readonly JArray _tokensWithoutDeals;

        public ActiveCampaignApi(JToken seed)
        {
            _tokens = (JObject)seed["apiTokens"] ?? new JObject();
            _tokensWithoutDeals = (JArray)seed["tokensWithoutDeals"] ?? new JArray();
            foreach (string resource in Single.Keys)
                _store[resource] = (seed[resource] as JArray ?? new JArray()).Cast<JObject>().Select(r => (JObject)Strings(r)).ToList();
        }

        public bool Handle(HttpListenerContext context, string body)
        {
            string path = context.Request.Url.AbsolutePath;
            if (!path.StartsWith(Root)) return false;

            string token = context.Request.Headers["Api-Token"];
            if (token == null || _tokens[token] == null)
                return Answer(context, 403, new JObject { ["message"] = "You are not authorized to access this resource" });

            string[] parts = path.Substring(Root.Length).Trim('/').Split('/');
            if (parts[0].StartsWith("deal") && _tokensWithoutDeals.Any(t => (string)t == token))
                return Answer(context, 403, new JObject { ["message"] = "You are not authorized to access this resource" });
            if (!_store.ContainsKey(parts[0]) || parts.Length > 3)
                return Answer(context, 404, new JObject { ["message"] = "No route found" });
            string resource = parts[0];
            string method = context.Request.HttpMethod;

            if (parts.Length > 1 && parts[1] == "bulkCreate" && (method == "POST" || method == "PUT"))
                return BulkCreate(context, resource, (JArray)Parse(body));
            if (method == "GET" && parts.Length == 1)
                return List(context, resource, resource, Server.Query(context), r => true);
            if (method == "GET" && parts.Length == 3)
                return List(context, parts[2], parts[2], Server.Query(context), r => (string)r[Single[resource]] == parts[1]);
            if (method == "GET" && resource == "users" && parts[1] == "me")
                return Answer(context, 200, new JObject { ["user"] = Find("users", (string)_tokens[token]) });
            if (method == "POST" && parts.Length == 1)
                return Create(context, resource, (JObject)Parse(body));

            JObject record = parts.Length == 2 ? Find(resource, parts[1]) : null;
            if (record == null)
                return Answer(context, 404, new JObject { ["message"] = $"No Result found for {Single[resource]} with id {parts.ElementAtOrDefault(1)}" });
            switch (method)
            {
                case "GET":
                    return One(context, resource, record);
                case "PUT":
                    return Update(context, resource, record, (JObject)Parse(body));
                case "DELETE":
                    _store[resource].Remove(record);
                    return Answer(context, 200, new JObject());
            }
            return Answer(context, 405, new JObject { ["message"] = "Method not allowed" });
        }

        /// <summary>
        /// A list: filtered, searched, sorted, then the page asked for, with meta.total counting
        /// every match.
        /// </summary>
        private bool List(HttpListenerContext context, string resource, string listKey, Dictionary<string, string> query, Func<JObject, bool> where)
        {
            if (!_store.ContainsKey(resource))
                return Answer(context, 404, new JObject { ["message"] = "No route found" });
            IEnumerable<JObject> rows = _store[resource].Where(where);
            foreach (KeyValuePair<string, string> q in query)
            {
                string name = q.Key.StartsWith("filters[") ? q.Key.Substring(8).TrimEnd(']') : q.Key;
                if (name == "limit" || name == "offset" || name == "search_field" || name.StartsWith("orders[")) continue;
                if (name == "search")
                {
                    string field = query.ContainsKey("filters[search_field]") ? query["filters[search_field]"] : "all";
                    rows = rows.Where(r => SearchTexts(resource, r, field).Any(t => t != null && t.IndexOf(q.Value, StringComparison.OrdinalIgnoreCase) >= 0));
                    continue;
                }
                if (name == "d_groupid") name = "group"; // stages by their deal group
                if (name == "organization") name = "orgid"; // contacts by their account
                if (name == "customerAccountId") name = "accountId"; // account field data by account
                // A parameter naming no field of the record does not narrow the list.
                rows = rows.Where(r => r.Property(name) == null || string.Equals((string)r[name], q.Value, StringComparison.OrdinalIgnoreCase));
            }

            List<JObject> found = rows.OrderBy(r => r, new FieldOrder("id")).ToList();
            foreach (KeyValuePair<string, string> q in query.Where(q => q.Key.StartsWith("orders[")))
            {
                FieldOrder order = new FieldOrder(q.Key.Substring(7).TrimEnd(']'));
                found = (q.Value.Equals("DESC", StringComparison.OrdinalIgnoreCase) ? found.OrderByDescending(r => r, order) : found.OrderBy(r => r, order)).ToList();
            }

            int offset = query.ContainsKey("offset") ? int.Parse(query["offset"]) : 0;
            int limit = Math.Min(query.ContainsKey("limit") ? int.Parse(query["limit"]) : 20, 100);
            return Answer(context, 200, new JObject
            {
                [listKey] = new JArray(found.Skip(offset).Take(limit)),
                ["meta"] = new JObject { ["total"] = found.Count.ToString() }
            });
        }

        /// <summary>
        /// Texts a search looks in. Deals search by title, contact (name, e-mail) or org (account
        /// name), "all" meaning every one; other resources by the named field or every field.
        /// </summary>
        private IEnumerable<string> SearchTexts(string resource, JObject r, string field)
        {
            if (resource == "deals")
            {
                JObject contact = Find("contacts", (string)r["contact"]);
                JObject account = Find("accounts", (string)r["account"]);
                if (field == "title" || field == "all") yield return (string)r["title"];
                if ((field == "contact" || field == "all") && contact != null)
                {
                    yield return contact["firstName"] + " " + contact["lastName"];
                    yield return (string)contact["email"];
                }
                if ((field == "org" || field == "all") && account != null) yield return (string)account["name"];
                yield break;
            }
            if (field != "all")
            {
                yield return (string)r[field];
                yield break;
            }
            foreach (JProperty p in r.Properties().Where(p => p.Value.Type == JTokenType.String))
                yield return (string)p.Value;
            if (resource == "contacts") yield return r["firstName"] + " " + r["lastName"];
        }

        /// <summary>
        /// One record, with what the API sends beside it: a contact's field values, a deal's custom
        /// field data, a deal group's stages.
        /// </summary>
        private bool One(HttpListenerContext context, string resource, JObject record)
        {
            string id = (string)record["id"];
            JObject answer = new JObject { [Single[resource]] = record };
            if (resource == "contacts")
                answer["fieldValues"] = new JArray(_store["fieldValues"].Where(v => (string)v["contact"] == id));
            if (resource == "deals")
                answer["fieldValues"] = new JArray(_store["dealCustomFieldData"].Where(v => (string)v["dealId"] == id));
            if (resource == "dealGroups")
                answer["dealStages"] = new JArray(_store["dealStages"].Where(s => (string)s["group"] == id));
            return Answer(context, 200, answer);
        }

        private bool Create(HttpListenerContext context, string resource, JObject body)
        {
            if (!(body[Single[resource]] is JObject fields))
                return Missing(context, resource);
            return Answer(context, 201, new JObject { [Single[resource]] = Save(resource, null, fields) });
        }

        private bool Update(HttpListenerContext context, string resource, JObject record, JObject body)
        {
            if (!(body[Single[resource]] is JObject fields))
                return Missing(context, resource);

            // A contact's custom field values come inside the contact and go to fieldValues.
            if (resource == "contacts" && fields["fieldValues"] is JArray values)
            {
                fields.Remove("fieldValues");
                foreach (JObject value in values)
                {
                    value["contact"] = record["id"];
                    Save("fieldValues", null, value);
                }
            }
            return Answer(context, 200, new JObject { [Single[resource]] = Save(resource, record, fields) });
        }

        private bool Missing(HttpListenerContext context, string resource) =>
            Answer(context, 422, new JObject { ["errors"] = new JArray(new JObject { ["title"] = $"The {Single[resource]} is missing", ["code"] = "field_missing" }) });

        /// <summary>
        /// Stores the sent fields on the record (a new one when null) as the API answers them:
        /// numbers as strings, a task's ownerType "deal" as its reltype "Deal". A contact's value
        /// of a field is set again rather than added twice.
        /// </summary>
        private JObject Save(string resource, JObject record, JObject fields)
        {
            if (record == null && resource == "fieldValues")
                record = _store[resource].FirstOrDefault(v => (string)v["contact"] == (string)fields["contact"] && (string)v["field"] == (string)fields["field"]);
            if (record == null)
            {
                record = new JObject { ["id"] = NextId(resource), ["cdate"] = Now() };
                _store[resource].Add(record);
            }
            foreach (JProperty p in fields.Properties())
                record[p.Name] = Strings(p.Value);
            if (resource == "dealTasks" && record["ownerType"] != null)
            {
                record["reltype"] = "Deal";
                record.Remove("ownerType");
            }
            record[resource == "deals" || resource == "notes" ? "mdate" : "udate"] = Now();
            return record;
        }

        /// <summary>
        /// Custom field data in bulk: a plain array of values; a value for the same record and
        /// field replaces the one stored.
        /// </summary>
        private bool BulkCreate(HttpListenerContext context, string resource, JArray values)
        {
            foreach (JObject value in values.Cast<JObject>().Select(v => (JObject)Strings(v)))
            {
                JObject record = _store[resource].FirstOrDefault(r => value.Properties()
                    .Where(p => p.Name != "fieldValue" && p.Name != "fieldCurrency")
                    .All(p => (string)r[p.Name] == (string)p.Value));
                if (record == null)
                {
                    record = new JObject { ["id"] = NextId(resource), ["createdTimestamp"] = Now() };
                    _store[resource].Add(record);
                }
                record.Merge(value);
                record["updatedTimestamp"] = Now();
            }
            return Answer(context, 200, new JObject { ["success"] = 1 });
        }

        private static JToken Strings(JToken token)
        {
            if (token.Type == JTokenType.Integer || token.Type == JTokenType.Float)
                return ((JValue)token).ToString(CultureInfo.InvariantCulture);
            if (token.Type == JTokenType.Date)
                return new DateTimeOffset((DateTime)token).ToString("yyyy-MM-ddTHH:mm:sszzz");
            if (token is JObject o)
                return new JObject(o.Properties().Select(p => new JProperty(p.Name, Strings(p.Value))));
            if (token is JArray a)
                return new JArray(a.Select(Strings));
            return token.DeepClone();
        }

        private JObject Find(string resource, string id) =>
            id == null ? null : _store[resource].FirstOrDefault(r => (string)r["id"] == id);

        private string NextId(string resource) =>
            (_store[resource].Select(r => int.TryParse((string)r["id"], out int i) ? i : 0).DefaultIfEmpty(0).Max() + 1).ToString();

        private static string Now() => DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");

        // Dates in a body stay the text that was sent; a body that is not whole JSON is refused.
        private static JToken Parse(string body) =>
            JToken.Load(new JsonTextReader(new System.IO.StringReader(body)) { DateParseHandling = DateParseHandling.None });

        private static bool Answer(HttpListenerContext context, int status, JObject answer)
        {
            Server.Write(context, status, "application/json", answer.ToString(Formatting.None));
            return true;
        }

        /// <summary>Orders records by one field, as numbers where both values are numbers.</summary>
        private class FieldOrder : IComparer<JObject>
        {
            private readonly string _field;
            public FieldOrder(string field) { _field = field; }

            public int Compare(JObject x, JObject y)
            {
                string a = (string)x[_field], b = (string)y[_field];
                if (decimal.TryParse(a, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal m) &&
                    decimal.TryParse(b, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal n))
                    return m.CompareTo(n);
                return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
