using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ActiveCampaignApi
{
    /// <summary>
    /// JSON settings for reading ActiveCampaign's answers. Like the deal field value settings,
    /// date-like strings stay strings until a property asks for a date, and FieldValue is read
    /// from a string or an array. Nulls are skipped, so a null id leaves an int property at 0.
    /// </summary>
    internal static class Converter
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            NullValueHandling = NullValueHandling.Ignore,
            Converters =
            {
                ACDealFieldValueEntityService<ACDealFieldValue>.FieldValueConverter.Singleton,
                new IsoDateTimeConverter { DateTimeStyles = DateTimeStyles.AssumeUniversal, },
            },
        };
    }
}
