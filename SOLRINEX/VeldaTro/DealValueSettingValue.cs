namespace SOLRINEX.VeldaTro
{
    /// <summary>
    /// Which quote amount becomes the deal value: the subtotal without tax, the grand total with
    /// tax, or a custom number field of the document.
    /// </summary>
    public enum DealValueSettingValue
    {
        ExcludeTax,
        IncludeTax,
        CustomField
    }
}
