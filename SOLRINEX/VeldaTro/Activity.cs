using System;

namespace SOLRINEX.VeldaTro
{
    /// <summary>
    /// An activity (ActiveCampaign: a deal task) of a deal. Type is the activity type's name.
    /// </summary>
    public class Activity
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Type { get; set; }
        public int UserId { get; set; }
        public int AssigneeId { get; set; }
        public DateTime AssignedDate { get; set; }
        public DateTime? DueDate { get; set; }
        public bool DueTimeSet { get; set; }
        public TimeSpan? duration { get; set; }
        public string Note { get; set; }
        public bool? Done { get; set; }
        public int DealId { get; set; }
    }
}
