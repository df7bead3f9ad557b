namespace SOLRINEX.VeldaTro
{
    /// <summary>
    /// The state of a deal or opportunity, whatever the CRM calls it.
    /// </summary>
    public enum DealOppStatus
    {
        open,
        won,
        lost
    }
}
