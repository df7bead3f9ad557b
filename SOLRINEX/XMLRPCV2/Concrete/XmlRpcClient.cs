/*
 * Carries out one XML-RPC call over HTTP. Call uses WriteCall and WriteValue to build the
 * methodCall XML, posts it as UTF-8, and loads the answer into an XmlDocument. If the answer is a
 * fault, Call throws; otherwise it converts the single returned value with ReadValue. WriteValue
 * and ReadValue each recurse for structs and arrays, and no state is kept between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace SOLRINEX.XMLRPCV2.Concrete
{
    /// <summary>
    /// XML-RPC over HTTP: sends a method call and returns the answer as .NET values (int, bool,
    /// string, double, DateTime, object[] for an array, Dictionary for a struct, null for nil).
    /// </summary>
    internal static class XmlRpcClient
    {
        public static object Call(string url, string methodName, bool validateCertificate, params object[] parameters)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "text/xml";
            // The callback is set on this request only, and it accepts every certificate for it.
            if (!validateCertificate)
                request.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;

            // The body is encoded before ContentLength is set, so the length counts bytes rather
            // than characters; for example "é" counts as 2.
            byte[] body = Encoding.UTF8.GetBytes(WriteCall(methodName, parameters));
            request.ContentLength = body.Length;
            using (Stream stream = request.GetRequestStream())
                stream.Write(body, 0, body.Length);

            var answer = new XmlDocument();
            using (var response = (HttpWebResponse)request.GetResponse())
            using (Stream stream = response.GetResponseStream())
                answer.Load(stream);

            // A fault answer has no params element, so the fault is checked first.
            XmlNode fault = answer.SelectSingleNode("/methodResponse/fault/value");
            if (fault != null)
            {
                // Odoo reports errors, such as a wrong API key, as a fault struct.
                var detail = (Dictionary<string, object>)ReadValue(fault);
                // The fault struct must hold faultCode and faultString; if either is missing, the
                // lookup throws instead.
                throw new Exception("XML-RPC fault " + detail["faultCode"] + ": " + detail["faultString"]);
            }
            // Only the first param is read, since an XML-RPC answer carries exactly one value.
            return ReadValue(answer.SelectSingleNode("/methodResponse/params/param/value"));
        }

        private static string WriteCall(string methodName, object[] parameters)
        {
            var text = new StringBuilder();
            // The declaration is left out because a writer over a StringBuilder would declare
            // utf-16, which would clash with the UTF-8 bytes sent.
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("methodCall");
                writer.WriteElementString("methodName", methodName);
                writer.WriteStartElement("params");
                // Each parameter becomes one param element in the given order, which is the order
                // the server reads them in.
                foreach (var parameter in parameters)
                {
                    writer.WriteStartElement("param");
                    WriteValue(writer, parameter);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            // The text is read only after the using block has disposed the writer and flushed it.
            return text.ToString();
        }

        private static void WriteValue(XmlWriter writer, object value)
        {
            writer.WriteStartElement("value");
            // Null is written as an empty nil element, and ReadValue turns nil back into null.
            if (value == null)
                writer.WriteElementString("nil", "");
            else if (value is string)
                writer.WriteElementString("string", (string)value);
            else if (value is bool)
                writer.WriteElementString("boolean", (bool)value ? "1" : "0");
            else if (value is int || value is long || value is short || value is byte)
                writer.WriteElementString("int", Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture));
            else if (value is double || value is float || value is decimal)
                writer.WriteElementString("double", Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
            else if (value is DateTime)
                writer.WriteElementString("dateTime.iso8601", ((DateTime)value).ToString("yyyyMMdd'T'HH:mm:ss", CultureInfo.InvariantCulture));
            else if (value is IDictionary)
            {
                // Dictionaries are tested before IEnumerable because they also enumerate. Strings
                // are tested even earlier, since a string is an IEnumerable of char.
                writer.WriteStartElement("struct");
                foreach (DictionaryEntry member in (IDictionary)value)
                {
                    writer.WriteStartElement("member");
                    // Whatever type the key has, its ToString text becomes the member name.
                    writer.WriteElementString("name", member.Key.ToString());
                    WriteValue(writer, member.Value);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            else if (value is IEnumerable)
            {
                // Any other enumerable, such as an array or a list, becomes an array, and each
                // item is written recursively.
                writer.WriteStartElement("array");
                writer.WriteStartElement("data");
                foreach (var item in (IEnumerable)value)
                    WriteValue(writer, item);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            else
                throw new ArgumentException("XML-RPC cannot send a " + value.GetType().Name);
            // Every branch writes exactly one type element, so this closes the value element
            // opened at the start.
            writer.WriteEndElement();
        }

        private static object ReadValue(XmlNode value)
        {
            // Only element children count, so whitespace from indented XML is skipped; if several
            // elements are present, the last one wins.
            XmlElement typed = null;
            foreach (XmlNode child in value.ChildNodes)
                if (child is XmlElement)
                    typed = (XmlElement)child;
            // A value without a type element is a string.
            if (typed == null)
                return value.InnerText;

            switch (typed.Name)
            {
                case "int":
                case "i4":
                    // The text is trimmed and parsed with the invariant culture; int and i4 mean
                    // the same type.
                    return int.Parse(typed.InnerText.Trim(), CultureInfo.InvariantCulture);
                case "i8":
                    return long.Parse(typed.InnerText.Trim(), CultureInfo.InvariantCulture);
                case "boolean":
                    // Only "1" reads as true; "0" or any other text reads as false.
                    return typed.InnerText.Trim() == "1";
                case "string":
                    // String content is not trimmed, so leading and trailing spaces are kept.
                    return typed.InnerText;
                case "double":
                    return double.Parse(typed.InnerText.Trim(), CultureInfo.InvariantCulture);
                case "dateTime.iso8601":
                    // Both the compact and the dashed ISO forms are accepted, and the result has
                    // an Unspecified Kind.
                    return DateTime.ParseExact(typed.InnerText.Trim(), new[] { "yyyyMMdd'T'HH:mm:ss", "yyyy-MM-dd'T'HH:mm:ss" },
                        CultureInfo.InvariantCulture, DateTimeStyles.None);
                case "nil":
                    return null;
                case "array":
                    var items = new List<object>();
                    // Items keep their document order, and an empty data element gives an empty
                    // object[].
                    foreach (XmlNode item in typed.SelectNodes("data/value"))
                        items.Add(ReadValue(item));
                    return items.ToArray();
                case "struct":
                    var members = new Dictionary<string, object>();
                    // If two members share a name, the later one overwrites the earlier.
                    foreach (XmlNode member in typed.SelectNodes("member"))
                        members[member.SelectSingleNode("name").InnerText] = ReadValue(member.SelectSingleNode("value"));
                    return members;
                default:
                    // Any other type name, for example base64, ends the read with a
                    // FormatException.
                    throw new FormatException("Unknown XML-RPC type " + typed.Name);
            }
        }
    }

}
