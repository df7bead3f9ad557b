/*
 * Reads a document header field's text and parses it as a date, giving null when the text won't
 * parse.
 */
using System;

namespace SelleTo
{
    public partial class DocumentHeader
    {
        private DateTime? GetQWDate(string QWField)
        {
            DateTime val = default(DateTime);
            // Parsing uses the current culture's date formats.
            if (DateTime.TryParse(_QWApp.DocFunctions.GetDocumentHeaderValue(QWField), out val))
            {
                return val;
            }
            // Null, empty or unparseable text gives null instead of DateTime.MinValue.
            return default(DateTime?);
        }
    }
}
