using System;

namespace Plugin.App.Models.Sync
{
    /// <summary>
    /// A change to a coupon for the coupon server; the queue item's type says which.
    /// </summary>
    public class CouponRequest
    {
        public Guid CouponId { get; set; }

        public string Number { get; set; }

        public Guid MarketingCampaignId { get; set; }

        public int UsageAmount { get; set; }

        public string OrderNumber { get; set; }
    }
}
