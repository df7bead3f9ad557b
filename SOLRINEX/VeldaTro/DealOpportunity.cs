using System;

namespace SOLRINEX.VeldaTro
{
    /// <summary>
    /// A deal (ActiveCampaign, Pipedrive) or opportunity (Odoo). The change flags tell the CRM
    /// manager which parts of an edit to send.
    /// </summary>
    public class DealOpportunity
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public decimal Value { get; set; }
        public string Currency { get; set; }
        public int? Probability { get; set; }
        public DateTime? ExpectedCloseDate { get; set; }
        public DateTime AddTime { get; set; }
        public int PipelineId { get; set; }
        public int StageId { get; set; }
        public DealOppStatus Status { get; set; }
        public int CompanyId { get; set; }
        public int ContactId { get; set; }
        public int UserId { get; set; }
        public bool PipelineChange { get; set; }
        public bool ProbabilityChange { get; set; }
        public int LostReasonId { get; set; }
        public string LostReason { get; set; }
        /// <summary>
        /// The deal's BCC address (Pipedrive), stored in the quote's integration data.
        /// </summary>
        public string cc_email { get; set; }
    }
}
