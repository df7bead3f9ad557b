namespace SelleTo
{
    /// <summary>
    /// The kind of QuoteWerks installation, from the first letter of its unique install ID: "S" a
    /// remote site, "R" a remote PC, anything else the main installation. Stored by name.
    /// </summary>
    internal enum qwInstallType
    {
        MainInstallation,
        RemoteSite,
        RemotePC
    }
}
