namespace SelleTo
{
    /// <summary>
    /// One named setting of a product in the QuoteWerks system settings. KeyValue is read when
    /// constructed ("" when not stored) and written back by Save.
    /// </summary>
    internal class Settings
    {
        private readonly QuoteWerks.Application _QWApp;
        private readonly string _ProductName;
        private readonly string _KeyName;

        internal Settings(QuoteWerks.Application QWApp, string ProductName, string KeyName)
        {
            _QWApp = QWApp;
            _ProductName = ProductName;
            _KeyName = KeyName;
            KeyValue = _QWApp.SystemSettingRead(_ProductName, _KeyName);
        }

        internal string KeyValue { get; set; }

        /// <summary>
        /// Any exception is swallowed and reported only as a false return.
        /// </summary>
        internal bool Save()
        {
            try
            {
                _QWApp.SystemSettingWrite(_ProductName, _KeyName, KeyValue);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
