/*
 * Parses calls with XmlDocument and writes answers with XmlWriter, covering only the types listed
 * above; unlike a full XML-RPC implementation, it cannot write a DateTime back, and WriteValue
 * raises ArgumentException for one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace CrmServer
{
    /// <summary>
    /// The XML-RPC side of the Odoo stand-in (OdooApi): reads a method call into .NET values
    /// (int, bool, string, double, DateTime, object[] for an array, Dictionary for a struct,
    /// null for nil) and writes an answer or a fault.
    /// </summary>
    internal static class OdooXmlRpc
    {
        public static object[] ReadCall(string xml, out string method)
        {
            XmlDocument call = new XmlDocument();
            call.LoadXml(xml);
            method = call.SelectSingleNode("/methodCall/methodName").InnerText.Trim();
            List<object> parameters = new List<object>();
            foreach (XmlNode value in call.SelectNodes("/methodCall/params/param/value"))
                parameters.Add(Read(value));
            return parameters.ToArray();
        }

        public static string Answer(object value)
        {
            return Write(w =>
            {
                w.WriteStartElement("params");
                w.WriteStartElement("param");
                WriteValue(w, value);
                w.WriteEndElement();
                w.WriteEndElement();
            });
        }

        public static string Fault(int code, string message)
        {
            return Write(w =>
            {
                w.WriteStartElement("fault");
                WriteValue(w, new Dictionary<string, object> { { "faultCode", code }, { "faultString", message } });
                w.WriteEndElement();
            });
        }

        private static string Write(Action<XmlWriter> body)
        {
            StringBuilder text = new StringBuilder("<?xml version=\"1.0\"?>\n");
            using (XmlWriter w = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("methodResponse");
                body(w);
                w.WriteEndElement();
            }
            return text.ToString();
        }

        private static void WriteValue(XmlWriter w, object value)
        {
            w.WriteStartElement("value");
            if (value == null)
                w.WriteElementString("nil", "");
            else if (value is string s)
                w.WriteElementString("string", s);
            else if (value is bool b)
                w.WriteElementString("boolean", b ? "1" : "0");
            else if (value is int i)
                w.WriteElementString("int", i.ToString(CultureInfo.InvariantCulture));
            else if (value is double d)
                w.WriteElementString("double", d.ToString("R", CultureInfo.InvariantCulture));
            else if (value is IDictionary members)
            {
                w.WriteStartElement("struct");
                foreach (DictionaryEntry member in members)
                {
                    w.WriteStartElement("member");
                    w.WriteElementString("name", member.Key.ToString());
                    WriteValue(w, member.Value);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
            else if (value is IEnumerable items)
            {
                w.WriteStartElement("array");
                w.WriteStartElement("data");
                foreach (object item in items)
                    WriteValue(w, item);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            else
                throw new ArgumentException("cannot marshal " + value.GetType().Name);
            w.WriteEndElement();
        }

        private static object Read(XmlNode value)
        {
            XmlElement typed = null;
            foreach (XmlNode child in value.ChildNodes)
                if (child is XmlElement e) typed = e;
            if (typed == null) return value.InnerText;
            string text = typed.InnerText;
            switch (typed.Name)
            {
                case "int":
                case "i4":
                case "i8": return int.Parse(text.Trim(), CultureInfo.InvariantCulture);
                case "boolean": return text.Trim() == "1";
                case "string": return text;
                case "double": return double.Parse(text.Trim(), CultureInfo.InvariantCulture);
                case "dateTime.iso8601":
                    return DateTime.ParseExact(text.Trim(), new[] { "yyyyMMdd'T'HH:mm:ss", "yyyy-MM-dd'T'HH:mm:ss" },
                        CultureInfo.InvariantCulture, DateTimeStyles.None);
                case "nil": return null;
                case "array":
                    List<object> items = new List<object>();
                    foreach (XmlNode item in typed.SelectNodes("data/value")) items.Add(Read(item));
                    return items.ToArray();
                case "struct":
                    Dictionary<string, object> members = new Dictionary<string, object>();
                    foreach (XmlNode member in typed.SelectNodes("member"))
                        members[member.SelectSingleNode("name").InnerText] = Read(member.SelectSingleNode("value"));
                    return members;
                // base64, a standard XML-RPC type, ends here as a FormatException, which OdooApi
                // answers as fault 1.
                default: throw new FormatException("unknown XML-RPC type " + typed.Name);
            }
        }
    }
}
