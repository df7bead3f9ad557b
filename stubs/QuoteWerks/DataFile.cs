// Stand-in for QuoteWerks' database, as far as its automation object shows it: one XML data file
// (QUOTEWERKS_DATA, else QuoteWerks.xml beside this DLL), read on each use, so every instance and
// every edit of the file are seen at once, and written on each change. A missing file reads as
// empty.
using System;
using System.IO;
using System.Xml;

namespace QuoteWerksStandIn
{
    internal static class DataFile
    {
        private static readonly object _Lock = new object();

        internal static string Path
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("QUOTEWERKS_DATA");
                return string.IsNullOrEmpty(path) ? System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(DataFile).Assembly.Location), "QuoteWerks.xml") : path;
            }
        }

        /// <summary>
        /// The text of the entry at EntryPath (e.g. "SystemSettings/Setting") whose attributes
        /// match Keys (name, value, name, value…), or null when there is none.
        /// </summary>
        internal static string Get(string EntryPath, params string[] Keys)
        {
            lock (_Lock)
            {
                XmlElement entry = Find(Load(), EntryPath, false, Keys);
                return entry == null ? null : entry.InnerText;
            }
        }

        internal static void Set(string EntryPath, string Value, params string[] Keys)
        {
            lock (_Lock)
            {
                XmlDocument doc = Load();
                Find(doc, EntryPath, true, Keys).InnerText = Value ?? "";
                doc.Save(Path);
            }
        }

        internal static void Delete(string EntryPath, params string[] Keys)
        {
            lock (_Lock)
            {
                XmlDocument doc = Load();
                XmlElement entry = Find(doc, EntryPath, false, Keys);
                if (entry != null)
                {
                    entry.ParentNode.RemoveChild(entry);
                    doc.Save(Path);
                }
            }
        }

        /// <summary>
        /// Runs Change on the data and writes the file after it; for changes of more than one entry.
        /// </summary>
        internal static T Change<T>(Func<XmlElement, T> Change)
        {
            lock (_Lock)
            {
                XmlDocument doc = Load();
                T result = Change(doc.DocumentElement);
                doc.Save(Path);
                return result;
            }
        }

        internal static T Read<T>(Func<XmlElement, T> Read)
        {
            lock (_Lock)
            {
                return Read(Load().DocumentElement);
            }
        }

        /// <summary>
        /// The element at Path under Parent ("Document/Header"), created when Create is set,
        /// else null when missing.
        /// </summary>
        internal static XmlElement Element(XmlElement Parent, string Path, bool Create)
        {
            foreach (string name in Path.Split('/'))
            {
                XmlElement child = Parent[name];
                if (child == null)
                {
                    if (!Create) return null;
                    child = (XmlElement)Parent.AppendChild(Parent.OwnerDocument.CreateElement(name));
                }
                Parent = child;
            }
            return Parent;
        }

        /// <summary>
        /// The child of Parent named Name whose attributes match Keys; created when Create is set.
        /// </summary>
        internal static XmlElement Entry(XmlElement Parent, string Name, bool Create, params string[] Keys)
        {
            foreach (XmlNode node in Parent.ChildNodes)
            {
                XmlElement entry = node as XmlElement;
                bool match = entry != null && entry.Name == Name;
                for (int i = 0; match && i < Keys.Length; i += 2)
                {
                    match = entry.GetAttribute(Keys[i]) == Keys[i + 1];
                }
                if (match) return entry;
            }
            if (!Create) return null;
            XmlElement created = (XmlElement)Parent.AppendChild(Parent.OwnerDocument.CreateElement(Name));
            for (int i = 0; i < Keys.Length; i += 2)
            {
                created.SetAttribute(Keys[i], Keys[i + 1]);
            }
            return created;
        }

        private static XmlElement Find(XmlDocument doc, string EntryPath, bool Create, string[] Keys)
        {
            int slash = EntryPath.LastIndexOf('/');
            XmlElement parent = Element(doc.DocumentElement, EntryPath.Substring(0, slash), Create);
            return parent == null ? null : Entry(parent, EntryPath.Substring(slash + 1), Create, Keys);
        }

        private static XmlDocument Load()
        {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(Path))
            {
                doc.Load(Path);
            }
            else
            {
                doc.AppendChild(doc.CreateElement("QuoteWerks"));
            }
            return doc;
        }
    }
}
