/*
 * Holds a deal lost reason's numeric id and its name.
 */
namespace SOLRINEX.VeldaTro
{
    public class LostReason
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
