using System;

namespace ActiveCampaignApi
{
    /// <summary>
    /// Attribute for ActiveCampaign custom fields
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public sealed class CustomFieldAttribute : Attribute
    {
        readonly string _fieldApiKey;

        /// <summary>
        /// ActiveCampaign Field API key
        /// </summary>
        /// <param name="fieldApiKey"></param>
        public CustomFieldAttribute(string fieldApiKey)
        {
            // The key is stored exactly as given, without checks. The attribute applies once per
            // property and is not inherited.
            _fieldApiKey = fieldApiKey;
        }

        public string FieldApiKey
        {
            get { return _fieldApiKey; }
        }
    }
}
