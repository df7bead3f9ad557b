/*
 * Keeps the seeded models only in memory, so every create, write and unlink is gone once the
 * object is. Unlike a real Odoo server, it checks no access rights or record rules once a user has
 * authenticated, and it never reads a context, so asking for archived records or another language
 * through the context changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Record = System.Collections.Generic.Dictionary<string, object>;

namespace CrmServer
{
    /// <summary>
    /// Stand-in for an Odoo server's external API (XML-RPC), not Odoo itself: /xmlrpc/2/common
    /// (version, authenticate) and /xmlrpc/2/object (execute_kw with search_read, read,
    /// search_count, fields_get, create, write, unlink) on the models of the seed's "odoo"
    /// section, each given by its fields and records. Only the seed's database and its users'
    /// API keys are accepted. Domains are evaluated as Odoo does (prefix &amp;, | and !, the
    /// remaining terms joined by AND; =, !=, ilike, in; dotted paths; active records only unless
    /// active is in the domain); empty values are answered as false, many2one values as
    /// [id, display name]; create_date is set on create.
    /// </summary>
    public class OdooApi : IApi
    {
        private class Model
        {
            // A field's spec as the seed gives it: "char", "many2one res.partner",
            // "related parent_id.name", ...
            public Dictionary<string, string[]> Fields = new Dictionary<string, string[]>();
            public List<Record> Records = new List<Record>();
            public string Order;
            public int NextId = 1;
        }

        private class Fault : Exception
        {
            public int Code { get; }
            public Fault(int code, string message) : base(message) { Code = code; }
        }

        private readonly string _database;
        private readonly Dictionary<string, string> _apiKeys = new Dictionary<string, string>();
        private readonly Dictionary<string, Model> _models = new Dictionary<string, Model>();

        public OdooApi(JToken seed)
        {
            _database = (string)seed["database"];
            foreach (JProperty key in seed["api_keys"])
                _apiKeys[key.Name] = (string)key.Value;
            foreach (JProperty m in seed["models"])
            {
                Model model = new Model { Order = (string)m.Value["order"] ?? "id" };
                foreach (JProperty field in m.Value["fields"])
                    model.Fields[field.Name] = ((string)field.Value).Split(' ');
                _models[m.Name] = model;
                foreach (JObject r in m.Value["records"] ?? new JArray())
                {
                    Record record = New(model, (int)r["id"]);
                    Assign(m.Name, record, r.Properties().Where(p => p.Name != "id").ToDictionary(p => p.Name, p => ((JValue)p.Value).Value));
                    model.Records.Add(record);
                }
            }
        }

        public bool Handle(HttpListenerContext context, string body)
        {
            string path = context.Request.Url.AbsolutePath;
            if (path != "/xmlrpc/2/common" && path != "/xmlrpc/2/object") return false;
            string answer;
            try
            {
                object[] args = OdooXmlRpc.ReadCall(body, out string method);
                answer = OdooXmlRpc.Answer(path == "/xmlrpc/2/common" ? Common(method, args) : Object(method, args));
            }
            catch (Fault f) { answer = OdooXmlRpc.Fault(f.Code, f.Message); }
            catch (Exception e) { answer = OdooXmlRpc.Fault(1, e.Message); }
            Server.Write(context, 200, "text/xml", answer);
            return true;
        }

        private object Common(string method, object[] a)
        {
            switch (method)
            {
                case "version":
                    // The version is fixed at 17.0 whatever server is being imitated; a real Odoo
                    // server reports its own release.
                    return new Record { { "server_version", "17.0" }, { "server_version_info", new object[] { 17, 0, 0, "final", 0, "" } },
                        { "server_serie", "17.0" }, { "protocol_version", 1 } };
                case "authenticate":
                    CheckDatabase(a[0]);
                    Record user = Table("res.users").Records.FirstOrDefault(u => Equals(u["login"], a[1]) && Active(u));
                    // Only the API key seeded under the user's login counts as the password here,
                    // while real Odoo also accepts the user's own password.
                    return user != null && Key(user) == a[2] as string ? user["id"] : false;
                default:
                    throw new Fault(1, "Method not found: " + method);
            }
        }

        private object Object(string method, object[] a)
        {
            if (method != "execute_kw") throw new Fault(1, "Method not found: " + method);
            CheckDatabase(a[0]);
            Record user = Table("res.users").Records.FirstOrDefault(u => Equals(u["id"], a[1]) && Active(u));
            if (user == null || Key(user) != a[2] as string) throw new Fault(3, "Access Denied");

            string name = (string)a[3];
            Model model = Table(name);
            object[] args = a.Length > 5 ? (object[])a[5] : new object[0];
            Record kwargs = a.Length > 6 ? (Record)a[6] : new Record();
            // A context kwarg is never looked up, so active_test or lang in it has no effect,
            // unlike Odoo.
            Func<int, string, object> arg = (i, key) => i < args.Length ? args[i] : kwargs.TryGetValue(key, out object v) ? v : null;
            switch ((string)a[4])
            {
                case "search_read":
                    IEnumerable<Record> found = Search(name, arg(0, "domain"), arg(4, "order") as string).Skip(arg(2, "offset") as int? ?? 0);
                    if (arg(3, "limit") is int limit && limit > 0) found = found.Take(limit);
                    return found.Select(r => Read(name, r, arg(1, "fields"))).ToArray();
                case "read":
                    return Find(name, arg(0, "ids")).Select(r => Read(name, r, arg(1, "fields"))).ToArray();
                case "search_count":
                    return Search(name, arg(0, "domain"), null).Count();
                case "fields_get":
                    object[] attributes = arg(1, "attributes") as object[];
                    return model.Fields.Keys.Concat(new[] { "id", "display_name" }).ToDictionary(f => f, f => (object)Describe(name, f)
                        .Where(d => attributes == null || attributes.Length == 0 || attributes.Contains(d.Key)).ToDictionary(d => d.Key, d => d.Value));
                case "create":
                    if (arg(0, "vals_list") is object[] list) return list.Select(v => Create(name, (Record)v)).ToArray();
                    return Create(name, (Record)arg(0, "vals"));
                case "write":
                    // Only the sent values change; a write_date field is not stamped as Odoo
                    // stamps it on every write.
                    foreach (Record r in Find(name, arg(0, "ids"))) Assign(name, r, (Record)arg(1, "vals"));
                    return true;
                case "unlink":
                    // Records are removed with no ondelete handling, so many2one values on other
                    // records keep the removed id; real Odoo empties them, cascades or refuses, as
                    // each field declares.
                    foreach (Record r in Find(name, arg(0, "ids"))) model.Records.Remove(r);
                    return true;
                default:
                    throw new Fault(1, "The method '" + a[4] + "' does not exist on the model '" + name + "'");
            }
        }

        private void CheckDatabase(object db)
        {
            if (!Equals(db, _database)) throw new Fault(1, "database \"" + db + "\" does not exist");
        }

        private string Key(Record user)
        {
            return _apiKeys.TryGetValue(user["login"] as string ?? "", out string key) ? key : null;
        }

        private Model Table(string name)
        {
            if (!_models.TryGetValue(name, out Model model)) throw new Fault(1, "Object " + name + " doesn't exist");
            return model;
        }

        private static bool Active(Record r)
        {
            return !r.ContainsKey("active") || Equals(r["active"], true);
        }

        private Record New(Model model, int id)
        {
            Record record = new Record { { "id", id } };
            foreach (KeyValuePair<string, string[]> field in model.Fields.Where(f => f.Value[0] != "related"))
                record[field.Key] = field.Key == "active" ? true
                    : field.Key == "create_date" ? DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : (object)null;
            model.NextId = Math.Max(model.NextId, id + 1);
            return record;
        }

        private object Create(string name, Record values)
        {
            Model model = Table(name);
            Record record = New(model, model.NextId);
            Assign(name, record, values);
            model.Records.Add(record);
            return record["id"];
        }

        // Stores values by their field's type; false or null is an empty value (except for a boolean).
        private void Assign(string name, Record record, Record values)
        {
            foreach (KeyValuePair<string, object> v in values)
            {
                if (!Table(name).Fields.TryGetValue(v.Key, out string[] spec) || spec[0] == "related")
                    throw new Fault(1, "Invalid field '" + v.Key + "' on model '" + name + "'");
                object value = v.Value;
                if (value == null || (Equals(value, false) && spec[0] != "boolean")) value = null;
                else if (spec[0] == "integer" || spec[0] == "many2one") value = Convert.ToInt32(value);
                else if (spec[0] == "float" || spec[0] == "monetary") value = Convert.ToDouble(value);
                else if (spec[0] == "boolean") value = Convert.ToBoolean(value);
                else value = Convert.ToString(value, CultureInfo.InvariantCulture);
                record[v.Key] = value;
            }
        }

        private IEnumerable<Record> Find(string name, object ids)
        {
            return (ids as object[] ?? new[] { ids }).Select(id => Table(name).Records.FirstOrDefault(r => Equals(r["id"], id))
                ?? throw new Fault(1, "Record does not exist or has been deleted. (Record: " + name + "(" + id + ",))")).ToList();
        }

        private Record Get(string name, object id)
        {
            return Table(name).Records.FirstOrDefault(r => Equals(r["id"], id));
        }

        private Record Read(string name, Record record, object fields)
        {
            IEnumerable<string> names = fields is object[] f && f.Length > 0 ? f.Cast<string>() : Table(name).Fields.Keys.Concat(new[] { "display_name" });
            Record answer = new Record { { "id", record["id"] } };
            foreach (string field in names.Where(n => n != "id"))
            {
                string[] spec = Spec(name, field);
                object value = Value(name, record, field);
                answer[field] = value == null ? false : spec[0] == "many2one" ? new object[] { value, DisplayName(spec[1], Get(spec[1], value)) } : value;
            }
            return answer;
        }

        private Record Describe(string name, string field)
        {
            string[] spec = Spec(name, field);
            bool own = Table(name).Fields.TryGetValue(field, out string[] stored) && stored[0] != "related";
            string label = field == "id" ? "ID" : CultureInfo.InvariantCulture.TextInfo.ToTitleCase(Regex.Replace(field, "_id$", "").Replace('_', ' '));
            // Every field is reported as not required, and its label is built from its name,
            // whereas Odoo gives each field's own defined label and required flag.
            Record description = new Record { { "type", spec[0] }, { "string", label }, { "readonly", !own || field == "create_date" }, { "required", false } };
            if (spec[0] == "many2one") description["relation"] = spec[1];
            return description;
        }

        private string DisplayName(string name, Record record)
        {
            if (record == null) return "";
            string own = record.TryGetValue("name", out object n) ? n as string : null;
            // A contact or address shows under its company: "Company, Name".
            if (name == "res.partner" && record["parent_id"] != null)
            {
                string parent = DisplayName(name, Get(name, record["parent_id"]));
                return own == null ? parent : parent + ", " + own;
            }
            return own ?? name + "," + record["id"];
        }

        // The spec of the field a path ends at, e.g. "parent_id.name" on res.partner gives char.
        private string[] Spec(string name, string path)
        {
            string[] parts = path.Split(new[] { '.' }, 2);
            string[] spec = parts[0] == "id" ? new[] { "integer" } : parts[0] == "display_name" ? new[] { "char" }
                : Table(name).Fields.TryGetValue(parts[0], out string[] s) ? s : throw new Fault(1, "Invalid field '" + parts[0] + "' on model '" + name + "'");
            if (spec[0] == "related") spec = Spec(name, spec[1]);
            if (parts.Length == 1) return spec;
            if (spec[0] != "many2one") throw new Fault(1, "Invalid field path '" + path + "' on model '" + name + "'");
            return Spec(spec[1], parts[1]);
        }

        // The value at a path from a record; null when empty.
        private object Value(string name, Record record, string path)
        {
            string[] parts = path.Split(new[] { '.' }, 2);
            string[] spec = Spec(name, parts[0]);
            Table(name).Fields.TryGetValue(parts[0], out string[] own);
            object value = parts[0] == "display_name" ? DisplayName(name, record)
                : own != null && own[0] == "related" ? Value(name, record, own[1])
                : record[parts[0]];
            if (parts.Length == 1 || value == null) return value;
            Record target = Get(spec[1], value);
            return target == null ? null : Value(spec[1], target, parts[1]);
        }

        private IEnumerable<Record> Search(string name, object domainArg, string order)
        {
            Model model = Table(name);
            object[] domain = domainArg as object[] ?? new object[0];
            Func<Record, bool> test = r => true;
            for (int pos = 0; pos < domain.Length;)
            {
                Func<Record, bool> before = test, term = Term(name, domain, ref pos);
                test = r => before(r) && term(r);
            }
            // Archived records are left out unless the domain asks about active.
            bool activeOnly = model.Fields.ContainsKey("active") && !domain.OfType<object[]>().Any(l => l.Length == 3 && (l[0] as string ?? "").Split('.')[0] == "active");
            IEnumerable<Record> found = model.Records.Where(r => (!activeOnly || Active(r)) && test(r)).ToList();

            IOrderedEnumerable<Record> sorted = null;
            foreach (string[] term in (order ?? model.Order).Split(',').Select(t => t.Trim().Split(' ')).Where(t => t[0] != ""))
            {
                Func<Record, object> key = r => Value(name, r, term[0]);
                bool desc = term.Length > 1 && term[1].ToLowerInvariant() == "desc";
                sorted = sorted == null ? (desc ? found.OrderByDescending(key, Order) : found.OrderBy(key, Order))
                    : (desc ? sorted.ThenByDescending(key, Order) : sorted.ThenBy(key, Order));
            }
            return sorted ?? found;
        }

        // Empty values sort last; text without regard to case.
        private static readonly IComparer<object> Order = Comparer<object>.Create((x, y) =>
            x == null || y == null ? (x == null ? 1 : 0) - (y == null ? 1 : 0)
            : x is string || y is string ? string.Compare(x.ToString(), y.ToString(), StringComparison.OrdinalIgnoreCase)
            : Convert.ToDouble(x).CompareTo(Convert.ToDouble(y)));

        // One term of a prefix domain from pos on: an operator with its operands, or a leaf.
        private Func<Record, bool> Term(string name, object[] domain, ref int pos)
        {
            if (pos >= domain.Length) throw new Fault(1, "Invalid domain: an operator misses its terms");
            object item = domain[pos++];
            if ("!".Equals(item))
            {
                Func<Record, bool> a = Term(name, domain, ref pos);
                return r => !a(r);
            }
            if ("&".Equals(item) || "|".Equals(item))
            {
                Func<Record, bool> a = Term(name, domain, ref pos), b = Term(name, domain, ref pos);
                if ("&".Equals(item)) return r => a(r) && b(r);
                return r => a(r) || b(r);
            }
            object[] leaf = item as object[];
            string op = leaf != null && leaf.Length == 3 ? (leaf[1] as string ?? "").ToLowerInvariant() : null;
            // Only =, !=, ilike and in are understood; other Odoo operators such as like, not in,
            // < or child_of end in fault 1 here, where Odoo evaluates them.
            if (!(leaf?[0] is string path) || !new[] { "=", "!=", "ilike", "in" }.Contains(op))
                throw new Fault(1, "Invalid leaf " + (leaf == null ? item : "(" + string.Join(", ", leaf) + ")"));
            string type = Spec(name, path)[0];
            return r => Match(Value(name, r, path), type, op, leaf[2]);
        }

        private static bool Match(object stored, string type, string op, object value)
        {
            if (op == "in")
                return (value as object[] ?? new[] { value }).Any(v => Match(stored, type, "=", v));
            if (op == "ilike")
            {
                // Odoo compares the text of any field, looking for %value%.
                string pattern = Convert.ToString(value, CultureInfo.InvariantCulture);
                return pattern == "" || (stored != null && Regex.IsMatch(Convert.ToString(stored, CultureInfo.InvariantCulture),
                    "^.*" + Regex.Escape(pattern).Replace("%", ".*").Replace("_", ".") + ".*$", RegexOptions.IgnoreCase | RegexOptions.Singleline));
            }
            if (type == "boolean")
                return Equals(stored, true) == Truth(value) ^ op == "!=";
            if (Equals(value, false))
                return (stored == null) ^ op == "!=";
            if (op == "=")
                return stored != null && Same(stored, value);
            // != on a falsy value ("", 0) leaves out empty fields; on any other value it keeps them.
            return stored == null ? !(value as string == "" || Equals(value, 0)) : !Same(stored, value);
        }

        private static bool Truth(object value)
        {
            return value is string s ? new[] { "true", "t", "1", "yes", "y", "on" }.Contains(s.ToLowerInvariant()) : Convert.ToBoolean(value);
        }

        // Numbers compare as numbers (also against a number given as text, as PostgreSQL does).
        private static bool Same(object stored, object value)
        {
            if (stored is int || stored is double)
                return double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out double d)
                    && d == Convert.ToDouble(stored);
            return Convert.ToString(stored, CultureInfo.InvariantCulture) == Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
