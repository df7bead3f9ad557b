namespace SOLRINEX.VeldaTro
{
    /// <summary>
    /// A note on a deal; where the CRM has pinned notes, PinnedToDealFlag pins it.
    /// </summary>
    public class Note
    {
        public int DealId { get; set; }
        public string Content { get; set; }
        public bool PinnedToDealFlag { get; set; }
    }
}
