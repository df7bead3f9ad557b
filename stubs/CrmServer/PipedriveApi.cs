/*
 * Holds every resource as JSON objects in memory and answers from them, so changes last only as
 * long as the object. Unlike Pipedrive, it authenticates only through the api_token query
 * parameter and takes no OAuth bearer token.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CrmServer
{
    /// <summary>
    /// Stand-in for Pipedrive's API v1 (https://yourcompany.pipedrive.com/api/v1/), not the
    /// service: the endpoints VeldaTro's CRM manager calls, answered in Pipedrive's shape
    /// ({success, data, additional_data.pagination}) from an in-memory store seeded from the
    /// "pipedrive" section of the seed (one array per resource, "apiTokens": token → user id,
    /// "company_domain"). Only the seeded api_tokens are let in. Lists page with start/limit (100
    /// by default, at most 500) and filter by their parameters (deals by status, all but deleted
    /// by default); persons and organizations are searched by term; records are created, changed
    /// and deleted in the store, links to other records checked. Uploaded files keep their name,
    /// size and deal, not their content.
    /// </summary>
    public class PipedriveApi : IApi
    {
        private const string Root = "/api/v1/";
        private const string ErrorInfo = "Please check developers.pipedrive.com for more information about Pipedrive API.";

        private static readonly string[] Resources = { "users", "persons", "organizations", "deals", "pipelines", "stages", "activities", "activityTypes", "notes", "files", "personFields", "organizationFields", "dealFields" };

        // A record's fields that link to another resource.
        private static readonly Dictionary<string, string> Links = new Dictionary<string, string>
        {
            { "person_id", "persons" }, { "org_id", "organizations" }, { "deal_id", "deals" },
            { "stage_id", "stages" }, { "pipeline_id", "pipelines" }, { "user_id", "users" },
        };

        // Lists under a record: (resource, list) → the field of the listed records that links them.
        private static readonly Dictionary<string, string> SubLists = new Dictionary<string, string>
        {
            { "persons/deals", "person_id" }, { "organizations/deals", "org_id" },
            { "organizations/persons", "org_id" }, { "deals/activities", "deal_id" },
        };

        private static readonly string[] Flags = { "done", "pinned_to_deal_flag", "active_flag" };

        private readonly Dictionary<string, List<JObject>> _store = new Dictionary<string, List<JObject>>();
        private readonly JObject _tokens;
        private readonly string _companyDomain;

        public PipedriveApi(JToken seed)
        {
            _tokens = (JObject)seed["apiTokens"] ?? new JObject();
            _companyDomain = (string)seed["company_domain"] ?? "company";
            foreach (string resource in Resources)
                _store[resource] = (seed[resource] as JArray ?? new JArray()).Cast<JObject>().Select(r => (JObject)r.DeepClone()).ToList();
        }

        public bool Handle(HttpListenerContext context, string body)
        {
            string path = context.Request.Url.AbsolutePath;
            if (!path.StartsWith(Root)) return false;

            Dictionary<string, string> query = Server.Query(context);
            if (!query.TryGetValue("api_token", out string token) || _tokens[token] == null)
                return Answer(context, 401, new JObject { ["success"] = false, ["error"] = "unauthorized access", ["errorCode"] = 401, ["error_info"] = ErrorInfo });
            int me = (int)_tokens[token];

            string[] parts = path.Substring(Root.Length).Trim('/').Split('/');
            string resource = parts[0], method = context.Request.HttpMethod;
            if (!_store.ContainsKey(resource) || parts.Length > 3)
                return Error(context, 404, "Unknown method .");

            if (method == "GET" && parts.Length == 1)
                return List(context, resource, _store[resource].Where(r => Matches(resource, r, query)), query);
            if (method == "GET" && parts.Length == 2 && parts[1] == "search" && (resource == "persons" || resource == "organizations"))
                return Search(context, resource, query);
            if (method == "GET" && parts.Length == 2 && resource == "users" && parts[1] == "me")
            {
                JObject user = (JObject)Find("users", me).DeepClone();
                user["company_domain"] = _companyDomain;
                return Answer(context, 200, new JObject { ["success"] = true, ["data"] = user });
            }
            if (method == "POST" && parts.Length == 1)
                return resource == "files" ? Upload(context, body, me) : Create(context, resource, (JObject)Parse(body), me);

            JObject record = int.TryParse(parts.ElementAtOrDefault(1), out int id) ? Find(resource, id) : null;
            if (record == null)
                return Error(context, 404, Kind(resource) + " not found");
            if (method == "GET" && parts.Length == 3)
            {
                if (!SubLists.TryGetValue(resource + "/" + parts[2], out string link))
                    return Error(context, 404, "Unknown method .");
                return List(context, parts[2], _store[parts[2]].Where(r => Id(r[link]) == id && Matches(parts[2], r, query)), query);
            }
            switch (method)
            {
                case "GET":
                    return Answer(context, 200, new JObject { ["success"] = true, ["data"] = Out(resource, record) });
                case "PUT":
                    return Save(context, resource, record, (JObject)Parse(body), 200);
                case "DELETE":
                    // The record leaves the store at once, while Pipedrive marks a deleted deal,
                    // person or organization as deleted and purges it later, so status=deleted
                    // never finds a deal removed through this call.
                    _store[resource].Remove(record);
                    return Answer(context, 200, new JObject { ["success"] = true, ["data"] = new JObject { ["id"] = id } });
            }
            return Error(context, 405, "Method not allowed");
        }

        /// <summary>
        /// A page of a list: start and limit, with pagination telling whether more follow; an
        /// empty list is data null, as Pipedrive sends it.
        /// </summary>
        private bool List(HttpListenerContext context, string resource, IEnumerable<JObject> rows, Dictionary<string, string> query, Func<JObject, JToken> shape = null)
        {
            List<JObject> found = rows.ToList();
            int start = query.TryGetValue("start", out string s) ? int.Parse(s) : 0;
            int limit = Math.Min(query.TryGetValue("limit", out string l) ? int.Parse(l) : 100, 500);
            JArray page = new JArray(found.Skip(start).Take(limit).Select(shape ?? (r => Out(resource, r))));
            JObject pagination = new JObject { ["start"] = start, ["limit"] = limit, ["more_items_in_collection"] = start + limit < found.Count };
            if (start + limit < found.Count) pagination["next_start"] = start + limit;
            return Answer(context, 200, new JObject
            {
                ["success"] = true,
                ["data"] = shape != null ? new JObject { ["items"] = page } : page.Count > 0 ? (JToken)page : JValue.CreateNull(),
                ["additional_data"] = new JObject { ["pagination"] = pagination }
            });
        }

        /// <summary>
        /// A list's parameters that name a field of its records narrow it; deals are all but the
        /// deleted ones unless a status is asked ("all_not_deleted" by default).
        /// </summary>
        private static bool Matches(string resource, JObject r, Dictionary<string, string> query)
        {
            // Any query parameter that names a field of the record filters the list here,
            // including ones Pipedrive's list endpoints do not take as filters, and a sort
            // parameter never orders the list as it does in Pipedrive.
            foreach (KeyValuePair<string, string> q in query)
            {
                if (q.Key == "status" && resource == "deals") continue;
                if (r.Property(q.Key) != null && !Same(r[q.Key], q.Value)) return false;
            }
            string status = query.TryGetValue("status", out string st) ? st : "all_not_deleted";
            return resource != "deals" || status == "all" || (status == "all_not_deleted" ? (string)r["status"] != "deleted" : (string)r["status"] == status);
        }

        /// <summary>
        /// persons/search and organizations/search: the term (2 characters at least, or exact_match)
        /// in the name, e-mails and phones of persons, the name and address of organizations, or the
        /// fields asked; best matches first.
        /// </summary>
        private bool Search(HttpListenerContext context, string resource, Dictionary<string, string> query)
        {
            string term = query.TryGetValue("term", out string t) ? t.Trim() : "";
            bool exact = query.TryGetValue("exact_match", out string e) && (e == "true" || e == "1");
            if (term.Length < (exact ? 1 : 2))
                return Error(context, 400, "Search term must be at least 2 characters long");
            string[] fields = query.TryGetValue("fields", out string f) ? f.Split(',') : new[] { "name", "email", "phone", "address", "custom_fields" };

            List<Tuple<double, JObject>> hits = new List<Tuple<double, JObject>>();
            foreach (JObject r in _store[resource])
            {
                if (query.TryGetValue("organization_id", out string org) && !Same(r["org_id"], org)) continue;
                List<string> texts = new List<string>();
                if (fields.Contains("name")) texts.Add((string)r["name"]);
                if (fields.Contains("email")) texts.AddRange(Values(r["email"]));
                if (fields.Contains("phone")) texts.AddRange(Values(r["phone"]));
                if (fields.Contains("address")) texts.Add((string)r["address"]);
                if (fields.Contains("custom_fields")) texts.AddRange(r.Properties().Where(p => IsCustom(p.Name) && p.Value.Type == JTokenType.String).Select(p => (string)p.Value));
                double score = texts.Where(x => !string.IsNullOrEmpty(x)).Select(x => Score(x, term, exact)).DefaultIfEmpty(0).Max();
                if (score > 0) hits.Add(Tuple.Create(score, r));
            }
            return List(context, resource, hits.OrderByDescending(h => h.Item1).ThenBy(h => Id(h.Item2["id"])).Select(h => h.Item2), query,
                r => new JObject { ["result_score"] = hits.First(h => h.Item2 == r).Item1, ["item"] = SearchItem(resource, r) });
        }

        /// <summary>
        /// Scores are fixed at 1 for the whole text, 0.75 for a prefix and 0.5 for a match
        /// elsewhere; Pipedrive computes result_score its own way, so these numbers do not match
        /// its numbers.
        /// </summary>
        private static double Score(string text, string term, bool exact)
        {
            if (string.Equals(text, term, StringComparison.OrdinalIgnoreCase)) return 1;
            if (exact) return 0;
            if (text.StartsWith(term, StringComparison.OrdinalIgnoreCase)) return 0.75;
            return text.IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0 ? 0.5 : 0;
        }

        private JObject SearchItem(string resource, JObject r)
        {
            JObject item = new JObject
            {
                ["id"] = r["id"],
                ["type"] = resource == "persons" ? "person" : "organization",
                ["name"] = r["name"],
                ["visible_to"] = r["visible_to"] ?? 3,
                ["owner"] = new JObject { ["id"] = r["owner_id"] },
                ["custom_fields"] = new JArray(),
                ["notes"] = new JArray()
            };
            if (resource == "organizations")
            {
                item["address"] = r["address"];
                return item;
            }
            item["phones"] = new JArray(Values(r["phone"]));
            item["emails"] = new JArray(Values(r["email"]));
            JObject org = Find("organizations", Id(r["org_id"]));
            item["organization"] = org == null ? null : new JObject { ["id"] = org["id"], ["name"] = org["name"], ["address"] = org["address"] };
            return item;
        }

        private bool Create(HttpListenerContext context, string resource, JObject fields, int me)
        {
            if (resource == "deals" && string.IsNullOrWhiteSpace((string)fields["title"]))
                return Error(context, 400, "Deal title must be given");
            if (resource == "notes" && (string.IsNullOrWhiteSpace((string)fields["content"]) || new[] { "deal_id", "person_id", "org_id" }.All(k => Id(fields[k]) == 0)))
                return Error(context, 400, "Note content and a deal, person or organization must be given");

            int id = _store[resource].Select(r => Id(r["id"])).DefaultIfEmpty(0).Max() + 1;
            JObject record = new JObject { ["id"] = id, ["add_time"] = Now() };
            if (resource == "deals" || resource == "activities" || resource == "notes")
                record["user_id"] = me;
            if (resource == "deals")
            {
                record["status"] = "open";
                record["value"] = 0;
                // With no currency sent, the deal gets USD; Pipedrive gives it the authorized
                // user's default currency instead.
                record["currency"] = "USD";
                record["cc_email"] = _companyDomain + "+deal" + id + "@pipedrivemail.com";
                // A deal without a stage goes to the first stage of its pipeline, or of the first one.
                record["stage_id"] = FirstStage(Id(fields["pipeline_id"]))?["id"];
            }
            if (resource == "activities")
            {
                JObject type = _store["activityTypes"].FirstOrDefault(a => a["key_string"].ToString() == (string)fields["type"])
                    ?? _store["activityTypes"].FirstOrDefault();
                record["type"] = type?["key_string"];
                record["subject"] = type?["name"];
                record["done"] = false;
            }
            if (resource == "notes")
                record["pinned_to_deal_flag"] = false;
            return Save(context, resource, record, fields, 201);
        }

        /// <summary>
        /// Stores the sent fields on the record (a new one is added here) once its links are
        /// found: 0/1 flags as true/false, a person's e-mail or phone text as its list, a deal's
        /// pipeline as its stage's.
        /// </summary>
        private bool Save(HttpListenerContext context, string resource, JObject record, JObject fields, int status)
        {
            foreach (JProperty p in fields.Properties().Where(p => Links.ContainsKey(p.Name) && Id(p.Value) != 0))
                if (Find(Links[p.Name], Id(p.Value)) == null)
                    return Error(context, 400, Kind(Links[p.Name]) + " not found");

            foreach (JProperty p in fields.Properties())
            {
                JToken value = p.Value;
                if (Flags.Contains(p.Name) && value.Type != JTokenType.Boolean)
                    value = value.ToString() == "1" || value.ToString().Equals("true", StringComparison.OrdinalIgnoreCase);
                if (resource == "persons" && (p.Name == "email" || p.Name == "phone") && value.Type == JTokenType.String)
                    value = new JArray(new JObject { ["label"] = "work", ["value"] = value, ["primary"] = true });
                record[p.Name] = value;
            }
            if (resource == "deals")
            {
                // A deal moved to another pipeline without a stage of it goes to its first stage.
                JObject stage = Find("stages", Id(record["stage_id"]));
                if (Id(fields["pipeline_id"]) != 0 && Id(stage?["pipeline_id"]) != Id(fields["pipeline_id"]))
                    stage = FirstStage(Id(fields["pipeline_id"]));
                record["stage_id"] = stage?["id"];
                record["pipeline_id"] = stage?["pipeline_id"];
            }
            if (resource == "activities" && (bool?)record["done"] == true && record["marked_as_done_time"] == null)
                record["marked_as_done_time"] = Now();
            record["update_time"] = Now();
            if (!_store[resource].Contains(record))
                _store[resource].Add(record);
            return Answer(context, status, new JObject { ["success"] = true, ["data"] = Out(resource, record) });
        }

        /// <summary>
        /// POST files (multipart/form-data): the file part's name and size and the deal, person or
        /// organization it is added to.
        /// </summary>
        private bool Upload(HttpListenerContext context, string body, int me)
        {
            Match boundary = Regex.Match(context.Request.ContentType ?? "", "boundary=\"?([^\";]+)");
            if (!boundary.Success)
                return Error(context, 400, "No files provided");
            JObject fields = new JObject();
            string fileName = null;
            long fileSize = 0;
            string delimiter = "--" + boundary.Groups[1].Value;
            foreach (string part in body.Split(new[] { delimiter }, StringSplitOptions.None).Skip(1))
            {
                int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (split < 0) continue;
                string headers = part.Substring(0, split);
                string content = part.Substring(split + 4);
                if (content.EndsWith("\r\n")) content = content.Substring(0, content.Length - 2);
                string name = Regex.Match(headers, "name=\"([^\"]*)\"").Groups[1].Value;
                Match file = Regex.Match(headers, "filename=\"([^\"]*)\"");
                if (file.Success && name == "file")
                {
                    fileName = file.Groups[1].Value;
                    // The body came as text: the file's bytes are what the request's length leaves
                    // beside the rest of the body.
                    long rest = Encoding.UTF8.GetByteCount(body) - Encoding.UTF8.GetByteCount(content);
                    fileSize = context.Request.ContentLength64 > 0 ? context.Request.ContentLength64 - rest : Encoding.UTF8.GetByteCount(content);
                }
                else if (!file.Success)
                    fields[name] = int.TryParse(content, out int n) ? (JToken)n : content;
            }
            if (fileName == null)
                return Error(context, 400, "No files provided");
            if (new[] { "deal_id", "person_id", "org_id" }.All(k => Id(fields[k]) == 0))
                return Error(context, 400, "A deal, person or organization must be given");

            int id = _store["files"].Select(r => Id(r["id"])).DefaultIfEmpty(0).Max() + 1;
            JObject record = new JObject
            {
                ["id"] = id, ["user_id"] = me, ["add_time"] = Now(), ["file_name"] = fileName, ["name"] = fileName,
                ["file_type"] = fileName.Contains('.') ? fileName.Substring(fileName.LastIndexOf('.') + 1).ToLowerInvariant() : "",
                ["file_size"] = fileSize, ["active_flag"] = true, ["inline_flag"] = false, ["remote_location"] = "s3",
            };
            return Save(context, "files", record, fields, 201);
        }

        /// <summary>
        /// A record as Pipedrive answers it: a deal's person, organization and owner, a person's
        /// organization and owner as small objects holding their id in "value".
        /// </summary>
        private JObject Out(string resource, JObject record)
        {
            JObject r = (JObject)record.DeepClone();
            if (resource == "deals")
            {
                JObject person = Find("persons", Id(record["person_id"])), org = Find("organizations", Id(record["org_id"]));
                r["person_id"] = person == null ? null : new JObject { ["name"] = person["name"], ["email"] = person["email"], ["phone"] = person["phone"], ["value"] = person["id"] };
                r["org_id"] = OrgRef(org);
                r["user_id"] = UserRef(Id(record["user_id"]));
                r["person_name"] = person?["name"];
                r["org_name"] = org?["name"];
            }
            if (resource == "persons")
            {
                r["org_id"] = OrgRef(Find("organizations", Id(record["org_id"])));
                r["owner_id"] = UserRef(Id(record["owner_id"]));
            }
            if (resource == "organizations")
            {
                r["owner_id"] = UserRef(Id(record["owner_id"]));
                r["people_count"] = _store["persons"].Count(p => Id(p["org_id"]) == Id(record["id"]));
            }
            return r;
        }

        private JToken OrgRef(JObject org) => org == null ? null : new JObject
        {
            ["name"] = org["name"], ["people_count"] = _store["persons"].Count(p => Id(p["org_id"]) == Id(org["id"])),
            ["owner_id"] = org["owner_id"], ["address"] = org["address"], ["cc_email"] = org["cc_email"], ["value"] = org["id"]
        };

        private JToken UserRef(int id)
        {
            JObject user = Find("users", id);
            return user == null ? null : new JObject { ["id"] = user["id"], ["name"] = user["name"], ["email"] = user["email"], ["active_flag"] = user["active_flag"], ["value"] = user["id"] };
        }

        private JObject FirstStage(int pipeline) => _store["stages"].Where(s => pipeline == 0 || Id(s["pipeline_id"]) == pipeline)
            .OrderBy(s => Id(s["pipeline_id"])).ThenBy(s => (int?)s["order_nr"] ?? 0).FirstOrDefault();

        // The values of a person's e-mails or phones, the primary one first.
        private static IEnumerable<string> Values(JToken list) =>
            (list as JArray ?? new JArray()).OrderByDescending(v => v is JObject && (bool?)v["primary"] == true).Select(v => v is JObject ? (string)v["value"] : (string)v).Where(v => !string.IsNullOrEmpty(v));

        private static bool IsCustom(string key) => Regex.IsMatch(key, "^[0-9a-f]{40}$");

        // A value against a parameter's text; true/false flags also as 1/0.
        private static bool Same(JToken value, string text)
        {
            if (value is JObject) value = value["value"];
            if (value == null || value.Type == JTokenType.Null) return text == "" || text == "0";
            if (value.Type == JTokenType.Boolean) return (bool)value == (text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase));
            return string.Equals(Convert.ToString(((JValue)value).Value, CultureInfo.InvariantCulture), text, StringComparison.OrdinalIgnoreCase);
        }

        private static int Id(JToken token)
        {
            if (token is JObject) token = token["value"];
            return token != null && int.TryParse(token.ToString(), out int id) ? id : 0;
        }

        private JObject Find(string resource, int id) => id == 0 ? null : _store[resource].FirstOrDefault(r => Id(r["id"]) == id);

        // "Deal", "Person", "Organization", "Activity type", ... for error texts.
        private static string Kind(string resource)
        {
            string kind = resource == "activities" ? "Activity" : resource == "activityTypes" ? "Activity type" : resource.TrimEnd('s');
            return char.ToUpperInvariant(kind[0]) + kind.Substring(1);
        }

        private static string Now() => DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        private static JToken Parse(string body) =>
            JsonConvert.DeserializeObject<JToken>(body == "" ? "{}" : body, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });

        private static bool Error(HttpListenerContext context, int status, string error) =>
            Answer(context, status, new JObject { ["success"] = false, ["error"] = error, ["error_info"] = ErrorInfo, ["data"] = null, ["additional_data"] = null });

        private static bool Answer(HttpListenerContext context, int status, JObject answer)
        {
            Server.Write(context, status, "application/json", answer.ToString(Formatting.None));
            return true;
        }
    }
}
