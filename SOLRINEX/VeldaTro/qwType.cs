namespace SOLRINEX.VeldaTro
{
    /// <summary>
    /// The data type of a QuoteWerks document field in a data-link mapping. The names are stored
    /// with each mapping and parsed back with Enum.Parse.
    /// </summary>
    public enum qwType
    {
        qwText,
        qwNumber,
        qwDate
    }
}
