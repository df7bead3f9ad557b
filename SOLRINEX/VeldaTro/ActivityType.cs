/*
 * Holds a CRM activity type's numeric id and its display name.
 */
namespace SOLRINEX.VeldaTro
{
    public class ActivityType
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
