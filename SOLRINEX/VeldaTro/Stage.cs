namespace SOLRINEX.VeldaTro
{
    /// <summary>
    /// A stage of a pipeline, with its default deal probability in percent.
    /// </summary>
    public class Stage
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int DealProbability { get; set; }
    }
}
