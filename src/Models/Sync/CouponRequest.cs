/*
 * Payload of a queued request; each kind fills only some fields, e.g. refund sets only CouponId
 * and OrderNumber.
 */
using System;

namespace Plugin.App.Models.Sync
{
    public class CouponRequest
    {
        public Guid CouponId { get; set; }

        public string Number { get; set; }

        public Guid MarketingCampaignId { get; set; }

        public int UsageAmount { get; set; }

        public string OrderNumber { get; set; }
    }
}
