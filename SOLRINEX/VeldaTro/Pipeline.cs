namespace SOLRINEX.VeldaTro
{
    /// <summary>
    /// A deal pipeline (Odoo: a sales team). DealProbability tells whether its deals take a
    /// probability.
    /// </summary>
    public class Pipeline
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool DealProbability { get; set; }
    }
}
